/*
 * Keeps the cash-register ledger (Financeiro_Caixa entries) for a branch and register: it
 * validates and saves entries, opens a register day by carrying the last balance forward, computes
 * running balances, and builds totals and summaries for register sessions. Two data-access styles
 * sit side by side. The old_ methods use the shared static repository `db` with LINQ expressions
 * and an optional UnitOfWork context. The newer methods build a fresh Financeiro_CaixaDAL per call
 * and fill in its where, param, join and orderby strings. Queries that test Caixa_MovIde against
 * Guid.Empty select entries not attached to a register session. Transfers and withdrawals run
 * inside DbHelper transactions and roll back when any step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Util;
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Entity;
using DAL;
using DAL.Repositorys;
using Util.Extensions;
using Entity.Parameters.Reports.Financeiro;
using ApiPlugNotas.Enums;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;

namespace BLL
{
    public class Financeiro_CaixaBLL
    {
        /// <summary>
        /// One repository instance is shared by every static method that uses `db` without
        /// declaring its own. Methods that declare a local `db` of type Financeiro_CaixaDAL shadow
        /// this field for their whole body, so inside them `db` always means the local DAL.
        /// </summary>
        private static Financeiro_CaixaRepository db = new Financeiro_CaixaRepository();

        /// <summary>
        /// Checks the required fields in a fixed order and throws ExceptionFP carrying the message
        /// of the first check that fails. It reads o.Filial, o.Caixa and o.Usuario_Caixa through
        /// their members, so those objects must be non-null before the call. Both save paths call
        /// it after an Ide has been assigned.
        /// </summary>
        public static void isValid(Financeiro_Caixa o)
        {
            if (o.Filial.Codigo == 0)
                throw new ExceptionFP("Filial é obrigatório no registro de caixa");
            if (o.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Identificador incorreto, entre em contato com o suporte");
            if (o.Caixa.Codigo == 0)
                throw new ExceptionFP("Caixa é obrigatório");
            if (o.Usuario_Caixa.Ide == Guid.Empty)
                throw new ExceptionFP("Usuario do Caixa é obrigatório");
            if (string.IsNullOrEmpty(o.Tipo_Movimentacao))
                throw new ExceptionFP("Tipo da movimentação incorreto, entre em contato com o suporte");
            // 1900-01-01 at midnight is the "no date" sentinel used elsewhere in this class (see
            // old_getLastDataMovimentoCaixa). Only that exact value is rejected here.
            if (o.Data == new DateTime(1900, 1, 1))
                throw new ExceptionFP("Data é obrigatório");
            if (string.IsNullOrEmpty(o.Descricao))
                throw new ExceptionFP("Descrição é obrigatório");
        }

        /// <summary>
        /// Builds a one-condition query on the entry's Ide, binding the value as a UniqueIdentifier
        /// parameter, and returns the DAL's notExists result. save uses it to choose between insert
        /// and update.
        /// </summary>
        public static bool valNotExists(Financeiro_Caixa obj)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// Same Ide filter as valNotExists but returns the DAL's exists result.
        /// imprimirFinanceiroCaixa uses it so that a receipt is printed only for an entry that has
        /// been stored.
        /// </summary>
        public static bool valExists(Financeiro_Caixa obj)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.exists();
        }

        /// <summary>
        /// Saves an entry through a fresh DAL. The steps run in this order: prepare properties,
        /// assign an Ide, validate, resolve the register session, insert with links or update, then
        /// adjust the logged-in PDV's cached cash balance. Parent and child account links are
        /// created only on the insert branch.
        /// </summary>
        public static void save(Financeiro_Caixa obj)
        {
            Financeiro_CaixaDAL DB = new Financeiro_CaixaDAL();
            // Runs before validation, so isValid sees the object as setSaveProperties leaves it.
            obj.setSaveProperties();

            // A new entry gets its Ide here, because isValid rejects an empty Ide. An existing Ide
            // is kept, so the existence check below can find the stored row and update it instead
            // of inserting.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            isValid(obj);

            // With no session given, the entry is attached to the open session for its register
            // and branch. With a session given, and outside sync-bridge mode, an entry pointing at
            // a closed session is refused. In sync-bridge mode that check is skipped, so entries
            // for closed sessions can still be stored.
            if (obj.Caixa_MovIde.isEmpty())
                obj.Caixa_MovIde = Financeiro_Caixa_MovBLL.getCaixaMovAbertoByCaixa(obj.Caixa__Codigo, obj.Filial__Codigo).Ide;
            else if (Entity.Login.get.isNotSyncBridge() && Financeiro_Caixa_MovBLL.isCloseCaixaMov(obj.Caixa_MovIde))
                throw new ExceptionFP("Não tem caixa aberto!");

            // Only a first-time insert writes links. Updating an existing entry leaves its links
            // as they were, so changes to Financeiro_Conta__Pais or Financeiro_Conta__Filhos after
            // the first save are not applied here.
            if (valNotExists(obj))
            {
                DB.insert(obj);
                // Each parent account id becomes a link whose child is this entry, each with its
                // own new link Ide.
                foreach (Guid ide in obj.Financeiro_Conta__Pais)
                {
                    Financeiro_Caixa_Link link = new Financeiro_Caixa_Link
                    {
                        Ide = Guid.NewGuid(),
                        Ide_Filho = obj.Ide,
                        Ide_Pai = ide
                    };
                    Financeiro_Caixa_LinkBLL.save(link);
                }
                // Each child id becomes a link whose parent is this entry, the mirror image of the
                // loop above.
                foreach (Guid ide in obj.Financeiro_Conta__Filhos)
                {
                    Financeiro_Caixa_Link link = new Financeiro_Caixa_Link
                    {
                        Ide = Guid.NewGuid(),
                        Ide_Filho = ide,
                        Ide_Pai = obj.Ide
                    };
                    Financeiro_Caixa_LinkBLL.save(link);
                }
            }
            else
            {
                DB.update(obj);
            }

            // Runs after both insert and update and passes the saved entry, so its Dinheiro may be
            // added to the cached balance of the current PDV session.
            addSaldoDinheiroCaixaPdv(obj);
        }

        /// <summary>
        /// Same flow as save, but it works through the shared repository inside the caller's
        /// UnitOfWork context. Links go through Financeiro_Caixa_LinkBLL.old_save with the same
        /// unitOfWork, so they share that context.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_save(Financeiro_Caixa obj, UnitOfWork unitOfWork)
        {
            obj.setSaveProperties();

            if (obj.Ide.Equals(System.Guid.Empty))
                obj.Ide = System.Guid.NewGuid();

            isValid(obj);

            if (obj.Caixa_MovIde.Equals(System.Guid.Empty))
                obj.Caixa_MovIde = Financeiro_Caixa_MovBLL.getCaixa_MovAbertoByCaixaLight(obj.Caixa__Codigo, obj.Filial__Codigo, unitOfWork).Ide;
            else if (Entity.Login.get.isNotSyncBridge() && Financeiro_Caixa_MovBLL.old_isCloseCaixaMov(obj.Caixa_MovIde, unitOfWork))
                throw new ExceptionFP("Não tem caixa aberto!");

            // Looks the entry up inside the unit of work's context. No result means the entry is
            // new, so it is added and its links are written.
            if (db.Find(unitOfWork.Context, obj.Ide) == null)
            {
                db.Add(obj, unitOfWork.Context);
                foreach (Guid ide in obj.Financeiro_Conta__Pais)
                {
                    Financeiro_Caixa_Link link = new Financeiro_Caixa_Link
                    {
                        Ide = System.Guid.NewGuid(),
                        Ide_Filho = obj.Ide,
                        Ide_Pai = ide
                    };
                    Financeiro_Caixa_LinkBLL.old_save(link, unitOfWork);
                }
                foreach (Guid ide in obj.Financeiro_Conta__Filhos)
                {
                    Financeiro_Caixa_Link link = new Financeiro_Caixa_Link
                    {
                        Ide = System.Guid.NewGuid(),
                        Ide_Filho = ide,
                        Ide_Pai = obj.Ide
                    };
                    Financeiro_Caixa_LinkBLL.old_save(link, unitOfWork);
                }
            }
            else
                db.Update(obj, unitOfWork.Context);
            // Commits the shared repository after the add or update and before the cash-balance
            // step, which then reads through the same unit of work.
            db.Commit();

            // Passing unitOfWork makes addSaldoDinheiroCaixaPdv reload a zero cached balance
            // through the LINQ query instead of the SQL one.
            addSaldoDinheiroCaixaPdv(obj, unitOfWork);
        }

        /// <summary>
        /// Stores an entry arriving through bridge synchronisation. Unlike save, it does not call
        /// setSaveProperties, writes no account links and leaves the PDV cached balance alone. When
        /// the entry has no session it may first create the register's opening entry for that day,
        /// then attach the entry to the open session.
        /// </summary>
        public static void saveToBridge(Financeiro_Caixa obj)
        {
            if (obj.Ide.Equals(System.Guid.Empty))
                obj.Ide = System.Guid.NewGuid();
            isValid(obj);

            // An opening entry is created only when the entry has no session and
            // old_valInicializarCaixa finds no session-less entry for that register on the entry's
            // day. The opening carries forward the last balance and is stamped one second before
            // obj.Data.
            if (obj.Caixa_MovIde.Equals(Guid.Empty) && old_valInicializarCaixa(obj.Filial.Codigo, obj.Caixa.Codigo, obj.Data))
                old_setInicializarCaixa(obj.Filial.Codigo, obj.Caixa.Codigo, obj.Data, obj.Usuario_Caixa);
            // Runs after the possible opening, so the entry is attached to whatever session is
            // open for its register and branch at this point.
            if (obj.Caixa_MovIde.Equals(Guid.Empty))
                obj.Caixa_MovIde = Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(obj.Caixa__Codigo, obj.Filial__Codigo);
            if (db.Find(obj.Ide) == null)
                db.Add(obj);
            else
                db.Update(obj);
            db.Commit();
        }

        /// <summary>
        /// When an employee's Ide is replaced, rows that reference the old value are moved to the
        /// new one. Usuario_Caixa__Ide is the only column in this table that it updates.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateUsuario_Caixa__Ide(ideAntigo, ideNovo);
        }

        /// <summary>
        /// Issues a single-column update that sets Usuario_Caixa__Ide to ideNovo where it currently
        /// equals ideAntigo. The "old" suffix gives the WHERE parameter a name distinct from the
        /// SET parameter, since both refer to the same column. With no matching rows, nothing
        /// changes.
        /// </summary>
        public static void updateUsuario_Caixa__Ide(Guid ideAntigo, Guid ideNovo)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Usuario_Caixa__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Usuario_Caixa__Ide, "old") + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Usuario_Caixa__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Usuario_Caixa__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Compares the newest opening and the newest closing of the register, across all branches
        /// because no branch filter is applied. For an opening it returns true when the latest
        /// opening is later than the latest closing; for any other tipoMov, when the latest closing
        /// is later. Example: opening at 10:00 and closing at 09:00 gives true for an opening and
        /// false otherwise. Equal times give false either way.
        /// </summary>
        public static bool verifCaixaAberto_OnServer(int caixa, string tipoMov)
        {
            string abertura = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.Abertura.toStringDescription();
            string fechamento = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.Fechamento.toStringDescription();

            // When a kind has no record at all, getDataFinanceiro_Caixa returns a new empty entry,
            // and that entry's default Data takes part in the comparison.
            DateTime dataFinCaixaAbertura = Financeiro_CaixaBLL.getDataFinanceiro_Caixa(caixa, abertura).Data;
            DateTime dataFinCaixaFechamento = Financeiro_CaixaBLL.getDataFinanceiro_Caixa(caixa, fechamento).Data;
            if (tipoMov == abertura)
            {
                if (dataFinCaixaAbertura > dataFinCaixaFechamento)
                    return true;
            }
            else if (dataFinCaixaFechamento > dataFinCaixaAbertura)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the repository's list of cancelled notes for the given register session,
        /// materialised into a list.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listNotasCanceladasByCaixaMovIde(). Necessita refatorar as referências", false)]
        public static List<MovimentoWrapper> old_getByNotasCanceladas(Guid ide)
        {
            return db.listNotasCanceladas(ide).ToList();
        }

        /// <summary>
        /// Loads cancelled items for a session with "C" as the session code argument. Each item
        /// whose product uses a grade gets its grade loaded by id, one lookup per item. The result
        /// is then ordered by the movement's Sequencia.
        /// </summary>
        [Obsolete("Método substituído pelo Financeiro_Caixa_MovBLL.getItensCancelados(). Necessita refatorar as referências", false)]
        public static List<Movimento_ProdutoWrapper> old_getItemCancelado(Guid ide)
        {
            string session = 'C'.ToString();
            List<Movimento_ProdutoWrapper> listItensCancelados = db.listItemCancelado(ide, session).ToList();
            foreach (var item in listItensCancelados.Where(i => i.Produto.isGrade()))
            {
                item.Produto.SelectedGrade = ProdutoGradeBLL.get(item.Movimento_Produto.ProdutoGrade__Ide);
            }
            List<Movimento_ProdutoWrapper> listOrder = listItensCancelados.OrderBy(i => i.Movimento.Sequencia).ToList();
            return listOrder;
        }

        /// <summary>
        /// Returns the entry of the given kind with the latest Data for a register, across
        /// branches. It returns a new empty entry instead of null when none exists, so callers can
        /// read .Data safely.
        /// </summary>
        public static Financeiro_Caixa getDataFinanceiro_Caixa(int caixa, string tipomov)
        {
            return db.Get(i => i.Caixa__Codigo == caixa && i.Tipo_Movimentacao == tipomov).OrderByDescending(i => i.Data).FirstOrDefault() ?? new Financeiro_Caixa { };
        }

        #region Inicializar caixa

        /// <summary>
        /// Tells whether a day still needs an opening entry. It returns false in bridge mode that
        /// is not syncing. Otherwise it returns true when no session-less entry exists for the
        /// branch and register on data's calendar day. Truncating both sides to the date makes the
        /// &gt;= and &lt;= pair mean "same day". The query runs on unitOfWork's context when one is
        /// supplied.
        /// </summary>
        [Obsolete("Método substituído pelo valInicializarCaixa(). Necessita refatorar as referências com UnitOfWork", false)]
        public static bool old_valInicializarCaixa(int filial, int caixa, DateTime data, UnitOfWork unitOfWork = null)
        {
            if (Login.get.ModoBridge && !Login.get.IsSyncBridge)
                return false;
            Expression<Func<Financeiro_Caixa, bool>> where = null;
            where = (i => System.Data.Entity.DbFunctions.TruncateTime(i.Data) >= data.Date && System.Data.Entity.DbFunctions.TruncateTime(i.Data) <= data.Date);
            where = where.And(i => i.Filial__Codigo == filial);
            where = where.And(i => i.Caixa__Codigo == caixa);
            where = where.And(i => i.Caixa_MovIde.Equals(Guid.Empty));
            if (unitOfWork == null)
                return !db.Get(where).Take(1).Any();
            else
                return !db.Get(where, unitOfWork.Context).Take(1).Any();
        }

        /// <summary>
        /// SQL version of the day check. It counts entries for the branch and register from
        /// midnight to endOfDay of data and returns true only when the count is zero. Unlike the
        /// old version it does not filter Caixa_MovIde, so an entry attached to a session also
        /// counts as activity that day. It returns false in bridge mode that is not syncing.
        /// </summary>
        public static bool valInicializarCaixa(int filial, int caixa, DateTime data)
        {
            if (Login.get.ModoBridge && !Login.get.IsSyncBridge)
                return false;

            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.where = "(" +
                SqlFilter.between<int>(() => db.tbl.Data, null, "IN", "FN") + " AND " +
                SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) + " AND " +
                SqlFilter.equal<int>(() => db.tbl.Caixa__Codigo) +
                ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, data.Date),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, data.endOfDay()),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, caixa)
            };
            return db.count().Equals(0);
        }
        #endregion

        /// <summary>
        /// Deletes every row whose Ide is not Guid.Empty through the shared repository, then
        /// commits.
        /// </summary>
        public static void delAll()
        {
            db.Delete(i => i.Ide != Guid.Empty);
            db.Commit();
        }

        #region Saldos
        #region Anterior

        #region Última movimentação do caixa

        /// <summary>
        /// Finds the Data of the latest session-less entry for a branch and register. Without
        /// datafn it looks at every day up to and including data's day; with datafn it looks at the
        /// inclusive day range data..datafn. It returns 1900-01-01, the sentinel
        /// old_setInicializarCaixa tests, when nothing matches. Casting to DateTime? before
        /// FirstOrDefault makes an empty result come out as null instead of DateTime's default.
        /// </summary>
        [Obsolete("Método substituído pelo getLastDataMovimentoCaixa(). Necessita refatorar as referências.", false)]
        public static DateTime old_getLastDataMovimentoCaixa(int filial, int caixa, DateTime data, UnitOfWork unitOfWork = null, DateTime? datafn = null)
        {
            Expression<Func<Financeiro_Caixa, bool>> where = null;
            Expression<Func<Financeiro_Caixa, bool>> whereData;
            if (datafn == null)
                whereData = i => System.Data.Entity.DbFunctions.TruncateTime(i.Data) <= data.Date;
            else
                whereData = i => System.Data.Entity.DbFunctions.TruncateTime(i.Data) >= data.Date && System.Data.Entity.DbFunctions.TruncateTime(i.Data) <= datafn.Value.Date;
            where = whereData;
            where = where.And(i => i.Filial__Codigo == filial);
            where = where.And(i => i.Caixa__Codigo == caixa);
            where = where.And(i => i.Caixa_MovIde.Equals(Guid.Empty));
            if (unitOfWork == null)
                return db.Get(where).OrderByDescending(i => i.Data).Take(1).Select(i => (DateTime?)i.Data).FirstOrDefault() ?? new DateTime(1900, 1, 1);
            else
                return db.Get(where, unitOfWork.Context).OrderByDescending(i => i.Data).Take(1).Select(i => (DateTime?)i.Data).FirstOrDefault() ?? new DateTime(1900, 1, 1);
        }
        #endregion

        /// <summary>
        /// Starts the shared part of the last-movement query: branch and register filters plus
        /// descending order by Data. data and datafn are not used here. Callers append the date
        /// conditions, so this must run before they Add to db.param, which it replaces with a new
        /// list.
        /// </summary>
        private static void createDalForLastDataMovimentoCaixa(Financeiro_CaixaDAL db, int filial, int caixa, DateTime data, DateTime? datafn = null)
        {
            db.where = SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) + @" AND 
                          " + SqlFilter.equal<int>(() => db.tbl.Caixa__Codigo);
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, caixa),
            };
            db.orderby = SqlOrderBy.descending<int>(() => db.tbl.Data) ?? "";
        }

        /// <summary>
        /// "Continuo" variant: it filters on data without truncation and restricts to session-less
        /// entries. Example with data at 14:30 and no datafn: an entry at 10:00 the same day is
        /// included here, while getLastDataMovimentoCaixa compares with data.Date (midnight) and
        /// leaves it out.
        /// </summary>
        public static DateTime getLastDataMovimentoCaixaContinuo(int filial, int caixa, DateTime data, DateTime? datafn = null)
        {
            try
            {
                #region filtros

                Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
                createDalForLastDataMovimentoCaixa(db, filial, caixa, data, datafn);
                if (datafn != null)
                {
                    db.where += " AND " + SqlFilter.between<int>(() => db.tbl.Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, data));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, datafn.Value.endOfDay()));
                }
                else
                {
                    db.where += " AND " + SqlFilter.lessEqual<int>(() => db.tbl.Data);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data), System.Data.SqlDbType.DateTime, data));
                }
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Caixa_MovIde);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa_MovIde), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty));

                #endregion
                // Returns the Data of the row that getOrderBy yields under the descending Data
                // order, which is the latest matching entry.
                return db.getOrderBy().Data;
            }
            catch (Exception)
            {
                // The bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Same query as the Continuo variant except that the bounds use data.Date (midnight) and
        /// entries of every session are included. Without datafn this finds the latest entry at or
        /// before midnight of data's day, so entries later that same day are left out.
        /// setInicializarCaixa relies on it to find the previous day with activity.
        /// </summary>
        public static DateTime getLastDataMovimentoCaixa(int filial, int caixa, DateTime data, DateTime? datafn = null)
        {
            try
            {
                #region filtros

                Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
                createDalForLastDataMovimentoCaixa(db, filial, caixa, data, datafn);
                if (datafn != null)
                {
                    db.where += " AND " + SqlFilter.between<int>(() => db.tbl.Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, data.Date));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, datafn.Value.endOfDay()));
                }
                else
                {
                    db.where += " AND " + SqlFilter.lessEqual<int>(() => db.tbl.Data);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data), System.Data.SqlDbType.DateTime, data.Date));
                }

                #endregion
                // The Data of the latest matching row, taken from the DAL's ordered read.
                return db.getOrderBy().Data;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sums the session-less entries of a branch and register on data's calendar day,
        /// optionally for one Tipo_Movimentacao only, through the repository's getSaldoFinal under
        /// the optional unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo getSaldoFinal(). Necessita refatorar as referências.", false)]
        public static Financeiro_Caixa old_getSaldoFinal(int filial, int caixa, DateTime data, UnitOfWork unitOfWork = null, string tipo = null)
        {
            Expression<Func<Financeiro_Caixa, bool>> where = null;
            where = (i => System.Data.Entity.DbFunctions.TruncateTime(i.Data) >= data.Date && System.Data.Entity.DbFunctions.TruncateTime(i.Data) <= data.Date);

            where = where.And(i => i.Filial__Codigo == filial);
            where = where.And(i => i.Caixa__Codigo == caixa);
            where = where.And(i => i.Caixa_MovIde.Equals(Guid.Empty));
            if (!string.IsNullOrEmpty(tipo))
                where = where.And(i => i.Tipo_Movimentacao.Equals(tipo));
            return db.getSaldoFinal(where, unitOfWork);
        }

        /// <summary>
        /// Criar dal para consulta de saldo
        /// </summary>
        private static void createDalForSaldoFinal(Financeiro_CaixaDAL db, int filial, int caixa, DateTime data, string tipo = "")
        {
            // Covers the whole calendar day of data, from data.Date to data.endOfDay(), for the
            // branch and register. The parameters are created in the same order as the
            // placeholders they bind.
            db.where = SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) + " AND " + SqlFilter.equal<int>(() => db.tbl.Caixa__Codigo) + " AND " + SqlFilter.between<int>(() => db.tbl.Data, null, "IN", "FN");

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, caixa),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, data.Date),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, data.endOfDay())
            };

            // With the default empty tipo, every movement kind is summed. Otherwise one more
            // equality on Tipo_Movimentacao is appended and bound as VarChar.
            if (tipo.isNotEmpty())
            {
                db.where += "AND " + SqlFilter.equal<int>(() => db.tbl.Tipo_Movimentacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Tipo_Movimentacao), System.Data.SqlDbType.VarChar, tipo));
            }
        }

        /// <summary>
        /// Somar os itens, já que os itens da lista tem as infomarçãos calculadas do saldo
        /// </summary>
        private static Financeiro_Caixa sumAllFinanceiroCaixaForSaldoFinal(List<Financeiro_Caixa> lfc)
        {

            // Callers filter to one register, so grouping by register code yields at most one
            // group, and FirstOrDefault takes it. Only the payment columns are summed; other
            // fields of the result keep their defaults. Example: rows with Dinheiro 100 and -30
            // give Dinheiro 70. An empty list gives a new empty entry instead of null.
            IEnumerable<Financeiro_Caixa> re =
                lfc
                .GroupBy(m => new { m.Caixa__Codigo })
                .Select(gp => new Financeiro_Caixa
                {
                    Dinheiro = gp.Sum(i => i.Dinheiro),
                    Cheque = gp.Sum(i => i.Cheque),
                    Cartao = gp.Sum(i => i.Cartao),
                    Cartao_Credito = gp.Sum(i => i.Cartao_Credito),
                    Cartao_Debito = gp.Sum(i => i.Cartao_Debito),
                    Parcelamento_Boleto = gp.Sum(i => i.Parcelamento_Boleto),
                    Parcelamento_Carne = gp.Sum(i => i.Parcelamento_Carne),
                    Parcelamento_Carteira = gp.Sum(i => i.Parcelamento_Carteira),
                    Outros = gp.Sum(i => i.Outros),
                    Troco = gp.Sum(i => i.Troco)
                });

            return re.FirstOrDefault() ?? new Financeiro_Caixa { };
        }

        /// <summary>
        /// Day totals limited to session-less entries: it adds the Caixa_MovIde = Guid.Empty
        /// condition to the shared saldo query before listing and summing.
        /// </summary>
        public static Financeiro_Caixa getSaldoFinalCaixaContinuo(int filial, int caixa, DateTime data, string tipo = "")
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            createDalForSaldoFinal(db, filial, caixa, data, tipo);
            db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Caixa_MovIde);
            db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa_MovIde), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty));
            return sumAllFinanceiroCaixaForSaldoFinal(db.list());
        }

        /// <summary>
        /// Day totals over every entry of the branch and register on data's day, whichever session
        /// they belong to.
        /// </summary>
        public static Financeiro_Caixa getSaldoFinal(int filial, int caixa, DateTime data, string tipo = "")
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            createDalForSaldoFinal(db, filial, caixa, data, tipo);
            return sumAllFinanceiroCaixaForSaldoFinal(db.list());
        }

        /// <summary>
        /// Opens a register day. It finds the last day with session-less activity, sums that day's
        /// entries and writes an Abertura entry that carries the cash, cheque and card totals
        /// forward. When no earlier activity exists (the 1900-01-01 sentinel), the opening starts
        /// from zero totals. The entry is stored through save, or through old_save when a unit of
        /// work is given.
        /// </summary>
        [Obsolete("Método substituído pelo setInicializarCaixa(). Necessita refatorar as referências com UnitOfWork.", false)]
        public static void old_setInicializarCaixa(int filial, int caixa, DateTime data, Funcionario usuario_caixa, UnitOfWork unitOfWork = null)
        {
            DateTime ultDataMov =
                old_getLastDataMovimentoCaixa(filial, caixa, data, unitOfWork);
            Financeiro_Caixa ultSaldoFinal = new Financeiro_Caixa();
            if (unitOfWork == null)
            {
                if (ultDataMov != new DateTime(1900, 1, 1))
                    ultSaldoFinal = Financeiro_CaixaBLL.old_getSaldoFinal(filial, caixa, ultDataMov);
            }
            else
            {
                if (ultDataMov != new DateTime(1900, 1, 1))
                    ultSaldoFinal = Financeiro_CaixaBLL.old_getSaldoFinal(filial, caixa, ultDataMov, unitOfWork);
            }

            Financeiro_Caixa fin = new Financeiro_Caixa();
            fin.Filial.Codigo = filial;
            fin.Caixa.Codigo = caixa;
            fin.Usuario_Caixa = usuario_caixa;
            fin.Movimento_Filial = 0;
            fin.Movimento_Sequencia = 0;
            fin.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Abertura.toStringDescription();
            // Stamped one second before data, so it sorts ahead of entries stamped at data.
            // Example: 08:00:00 becomes 07:59:59. A midnight data moves to the previous day.
            fin.Data = data.AddSeconds(-1);
            fin.Descricao = "Abertura do caixa";
            fin.Dinheiro = ultSaldoFinal.Dinheiro;
            fin.Cheque = ultSaldoFinal.Cheque;
            fin.Cartao = ultSaldoFinal.Cartao;
            fin.Cartao_Credito = ultSaldoFinal.Cartao_Credito;
            fin.Cartao_Debito = ultSaldoFinal.Cartao_Debito;
            // Instalment, change and "other" totals are not carried forward. The new day starts
            // them at zero while cash, cheque and cards inherit the previous balance.
            fin.Parcelamento_Boleto = 0.00M;
            fin.Parcelamento_Carne = 0.00M;
            fin.Parcelamento_Carteira = 0.00M;
            fin.Troco = 0.00m;
            fin.Outros = 0.00m;

            if (unitOfWork == null)
                save(fin);
            else
                old_save(fin, unitOfWork);
        }

        /// <summary>
        /// Adds one payment of a movement into the matching column of financeiroCaixa. The branches
        /// are tested in order and only the first match applies; a payment that matches none leaves
        /// the entry unchanged. Money returned on an incoming movement counts as cash in. Change
        /// and money returned on an outgoing movement subtract from Dinheiro. Generating credit on
        /// an outgoing movement saves a separate entry instead of changing financeiroCaixa.
        /// </summary>
        public static void fillValoresCaixaByMovimentoFinanceiro(Financeiro_Caixa financeiroCaixa, Movimento_Financeiro movimentoFinanceiro, Movimento movimento, bool desefetivando = false)
        {
            // Cash, or cash returned on an incoming (entrada) movement, raises Dinheiro by the
            // payment's Valor.
            if (movimentoFinanceiro.isDinheiro() || (movimentoFinanceiro.isDevolveDinheiro() && movimento.isEntrada()))
            {
                financeiroCaixa.Dinheiro = financeiroCaixa.Dinheiro + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isCheque())
            {
                financeiroCaixa.Cheque = financeiroCaixa.Cheque + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isCartao())
            {
                // A card payment goes to the Cartao total and also to exactly one of
                // Cartao_Credito or Cartao_Debito, chosen by the card administrator's credit flag.
                // With Valor 40 on a credit card, Cartao and Cartao_Credito both rise by 40.
                financeiroCaixa.Cartao = financeiroCaixa.Cartao + movimentoFinanceiro.Valor;
                if (movimentoFinanceiro.AdministradoraCartao.isCredito())
                    financeiroCaixa.Cartao_Credito = financeiroCaixa.Cartao_Credito + movimentoFinanceiro.Valor;
                else
                    financeiroCaixa.Cartao_Debito = financeiroCaixa.Cartao_Debito + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isBoleto())
            {
                financeiroCaixa.Parcelamento_Boleto = financeiroCaixa.Parcelamento_Boleto + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isCarnet())
            {
                financeiroCaixa.Parcelamento_Carne = financeiroCaixa.Parcelamento_Carne + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isCarteira())
            {
                financeiroCaixa.Parcelamento_Carteira = financeiroCaixa.Parcelamento_Carteira + movimentoFinanceiro.Valor;
            }
            else if (movimentoFinanceiro.isGerarCredito() && movimento.isSaida())
            {
                // The new entry starts from the current entry's values and takes the movement's
                // operator as register user. All payment columns are zeroed and it gets its own
                // Ide. Clearing Caixa_MovIde lets save attach it to the register's open session.
                Entity.Financeiro_Caixa fin = new Financeiro_Caixa();
                financeiroCaixa.CopyTo(fin);
                fin.Usuario_Caixa = movimento.Operador;
                fin.Dinheiro = 0;
                fin.Cheque = 0;
                fin.Cartao = 0;
                fin.Cartao_Credito = 0;
                fin.Cartao_Debito = 0;
                fin.Parcelamento_Boleto = 0;
                fin.Parcelamento_Carne = 0;
                fin.Parcelamento_Carteira = 0;
                fin.Ide = Guid.NewGuid();
                // Only Outros carries the amount: Valor 20 is stored as -20, or as +20 when
                // desefetivando is true, which reverses a previously generated credit.
                fin.Outros = desefetivando ? movimentoFinanceiro.Valor : movimentoFinanceiro.Valor * -1;
                fin.Descricao = "Gerado crédito de troco na Saída: " + movimento.getSeqOrIde;
                fin.Caixa_MovIde = Guid.Empty;
                // Saved at once through save, independently of whatever the caller later does with
                // financeiroCaixa.
                save(fin);
            }
            else if ((movimentoFinanceiro.isTroco() && !movimento.isTrocaValorMaiorVenda())
                  || (movimentoFinanceiro.isDevolveDinheiro() && movimento.isSaida() && movimento.hasNotTroca())
                  || (movimentoFinanceiro.isDevolveDinheiro() && movimento.isSaida() && movimento.isTrocaValorMenorVenda())
                  || movimentoFinanceiro.isTrocoEntrada())
            {
                // Reached for change given on a sale that is not a higher-value exchange, money
                // returned on an outgoing movement without an exchange or with a lower-value
                // exchange, and incoming change. All of these reduce the cash total.
                financeiroCaixa.Dinheiro = financeiroCaixa.Dinheiro - movimentoFinanceiro.Valor;

            }
            else if (movimentoFinanceiro.isContaBancaria()
                    || (movimentoFinanceiro.isGerarCredito() && movimento.isEntrada())
                    || movimentoFinanceiro.isContaPagar()
                    || movimentoFinanceiro.isContaBancariaEntrada()
                    || movimentoFinanceiro.isCreditoCliente()
                    || movimentoFinanceiro.isCreditoTroca())
            {
                // Bank account, payable, customer credit, exchange credit and credit generated on
                // an incoming movement are all recorded in Outros.
                financeiroCaixa.Outros = financeiroCaixa.Outros + movimentoFinanceiro.Valor;
            }
        }

        /// <summary>
        /// Current version of opening a register day. getLastDataMovimentoCaixa finds the latest
        /// entry at or before midnight of data's day, and getSaldoFinal sums that whole day across
        /// every session. Example: if the last activity was two days earlier with Dinheiro
        /// totalling 150, the new opening has Dinheiro 150 and zero instalments. isNotDefaultDate
        /// skips the balance lookup when no earlier activity exists.
        /// </summary>
        public static void setInicializarCaixa(int filial, int caixa, DateTime data, Funcionario usuario_caixa)
        {
            DateTime ultDataMov = getLastDataMovimentoCaixa(filial, caixa, data);
            Financeiro_Caixa ultSaldoFinal = new Financeiro_Caixa();
            if (ultDataMov.isNotDefaultDate())
                ultSaldoFinal = getSaldoFinal(filial, caixa, ultDataMov);

            Financeiro_Caixa fin = new Financeiro_Caixa();
            fin.Filial.Codigo = filial;
            fin.Caixa.Codigo = caixa;
            fin.Usuario_Caixa = usuario_caixa;
            fin.Movimento_Filial = 0;
            fin.Movimento_Sequencia = 0;
            fin.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Abertura.toStringDescription();
            fin.Data = data.AddSeconds(-1);
            fin.Descricao = "Abertura do caixa";
            fin.Dinheiro = ultSaldoFinal.Dinheiro;
            fin.Cheque = ultSaldoFinal.Cheque;
            fin.Cartao = ultSaldoFinal.Cartao;
            fin.Cartao_Credito = ultSaldoFinal.Cartao_Credito;
            fin.Cartao_Debito = ultSaldoFinal.Cartao_Debito;
            fin.Parcelamento_Boleto = 0.00M;
            fin.Parcelamento_Carne = 0.00M;
            fin.Parcelamento_Carteira = 0.00M;
            fin.Troco = 0.00m;
            fin.Outros = 0.00m;
            save(fin);
        }
        #endregion
        #endregion

        /// <summary>
        /// Replaces Filial, Caixa and Usuario_Caixa with objects loaded by their keys: three
        /// lookups per entry. It returns the same instance it received.
        /// </summary>
        private static Financeiro_Caixa fill(Financeiro_Caixa o)
        {
            o.Filial = FilialBLL.get(o.Filial.Codigo);
            o.Caixa = CaixaBLL.get(o.Caixa.Codigo);
            o.Usuario_Caixa = FuncionarioBLL.get(o.Usuario_Caixa.Ide);
            return o;
        }

        /// <summary>
        /// Saves an entry and, when it qualifies for opening and the register has no entry yet
        /// today, first writes the day's opening entry. The "today" check uses DateTime.Now, while
        /// the opening is stamped from caixa.Data minus one second. The opening is saved before
        /// caixa.
        /// </summary>
        public static Financeiro_Caixa setMovCaixa(Financeiro_Caixa caixa)
        {
            if (caixa.isValidForAbrirCaixa && valInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, DateTime.Now))
                setInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, caixa.Data, caixa.Usuario_Caixa);
            save(caixa);
            return caixa;
        }

        #region Totalizadores

        /// <summary>
        /// Counts sale movements of one session through the repository, passing the Venda
        /// description as the kind.
        /// </summary>
        [Obsolete("Método substituído pelo getTotalVendasByCaixaMov(). Necessita refatorar as referências.", false)]
        public static int old_getTotalVendasByCaixaMov(Guid idecaixamov)
        {
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            return db.countMovimentos(idecaixamov, tipo_venda);
        }

        /// <summary>
        /// Counts the movements behind the Venda entries of the given sessions, limited to
        /// effective movements that have not been reversed. The inner join on Movimento__Ide leaves
        /// out entries without a movement. The session ids go into the IN clause through
        /// SqlFilter.inForGuid; only the flags and the kind are bound as parameters, with the bit
        /// values passed as the strings "True" and "False".
        /// </summary>
        public static int getTotalVendasByCaixaMov(List<Guid> idesCaixaMov)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.field = SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Ide);
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.inForGuid<int>(() => db.tbl.Caixa_MovIde, idesCaixaMov) + @") 
                AND (" + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Efetivado) + @") 
                AND (" + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Desefetivado) + @")
                AND (" + SqlFilter.equal<int>(() => db.tbl.Tipo_Movimentacao) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Tipo_Movimentacao), System.Data.SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription())
            };
            return db.countMovimentos();
        }

        /// <summary>
        /// Sums the people served in one session's sales through the repository.
        /// </summary>
        [Obsolete("Método substituído pelo getTotalPessoasAtendidas(). Necessita refatorar as referências", false)]
        public static int getTotalPessoasAtendidasByCaixaMov(Guid idecaixamov)
        {
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            return db.sumPessoasAtendidas(idecaixamov, tipo_venda);
        }

        /// <summary>
        /// Sums Qtde_Pessoas of the table records reached from each sale's movement, for the given
        /// sessions, counting only effective, non-reversed Venda entries. Both joins are inner, so
        /// sales without a table record add nothing. The value is read from the
        /// QtdePessoasAtendidas field of the DAL result.
        /// </summary>
        public static int getTotalPessoasAtendidas(List<Guid> caixaMovIde)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.select = "SUM(" + SqlField.tableAndField<int>(() => db.tbl.MovimentoDR.Movimento_MesaDR.Qtde_Pessoas) + ")";
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.TABLE_ALIAS) + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.MovimentoDR.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_Mesa__Ide, () => db.tbl.MovimentoDR.Movimento_MesaDR.Ide);
            db.where = "(" + SqlFilter.inForGuid<int>(() => db.tbl.Caixa_MovIde, caixaMovIde) + @"
                AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Efetivado) + @" 
                AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Desefetivado) + @"
                AND " + SqlFilter.equal<int>(() => db.tbl.Tipo_Movimentacao) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Tipo_Movimentacao), System.Data.SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription())
            };
            return db.getTotalPessoasAtendidas().QtdePessoasAtendidas;
        }

        /// <summary>
        /// Projects each sale to its consumption mode, commission and final total, then groups by
        /// mode and sums. Example: two sales in the same mode with totals 30 and 20 become one row
        /// with Total_Venda 50.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listResumoModoConsumoByCaixaMov(). Necessita refatorar as referências", false)]
        public static List<MovimentoWrapper> old_listResumoModoConsumoByCaixaMov(Guid idecaixamov)
        {
            List<MovimentoWrapper> lmw = new List<MovimentoWrapper>();
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            List<MovimentoWrapper> lmovw = db.listResumoModoConsumoByCaixaMov(idecaixamov, tipo_venda);
            lmovw.ForEach(i =>
                {
                    MovimentoWrapper mov1 = new MovimentoWrapper()
                    {
                        Modo_Consumo = i.getModo_Consumo,
                        Total_Comissao = i.Mov.Total_Comissao,
                        Total_Venda = i.Mov.Total_Final
                    };
                    lmw.Add(mov1);
                });
            lmw = lmw.GroupBy(i => i.Modo_Consumo)
                        .Select(i => new MovimentoWrapper
                        {
                            Modo_Consumo = i.First().Modo_Consumo,
                            Total_Comissao = i.Sum(g => g.Total_Comissao),
                            Total_Venda = i.Sum(g => g.Total_Venda)
                        }).ToList();
            return lmw;
        }

        /// <summary>
        /// Same per-mode grouping and sums as old_listResumoModoConsumoByCaixaMov, but the source
        /// rows come from the repository's open-movement query for the given session object.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listResumoMovAbertoByCaixaMov(). Necessita refatorar as referências", false)]
        public static List<MovimentoWrapper> old_listResumoMovAbertoByCaixaMov(Financeiro_Caixa_Mov caixaMov)
        {
            List<MovimentoWrapper> lmw = new List<MovimentoWrapper>();
            List<MovimentoWrapper> lmovw = db.listResumoMovAbertoByCaixaMov(caixaMov);
            lmovw.ForEach(i =>
            {
                MovimentoWrapper mov1 = new MovimentoWrapper()
                {
                    Modo_Consumo = i.getModo_Consumo,
                    Total_Comissao = i.Mov.Total_Comissao,
                    Total_Venda = i.Mov.Total_Final
                };
                lmw.Add(mov1);
            });
            lmw = lmw.GroupBy(i => i.Modo_Consumo)
                        .Select(i => new MovimentoWrapper
                        {
                            Modo_Consumo = i.First().Modo_Consumo,
                            Total_Comissao = i.Sum(g => g.Total_Comissao),
                            Total_Venda = i.Sum(g => g.Total_Venda)
                        }).ToList();
            return lmw;
        }

        /// <summary>
        /// Returns the repository's cancelled-movement summary for one session's Venda entries.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listResumoMovCanceladosByCaixaMov(). Necessita refatorar as referências", false)]
        public static List<MovimentoWrapper> old_listResumoMovCanceladosByCaixaMov(Guid idecaixamov)
        {
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            return db.listResumoMovCanceladosByCaixaMov(idecaixamov, tipo_venda);
        }

        /// <summary>
        /// Returns the repository's cancelled-item summary for one session's Venda entries.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listResumoItensCanceladosByCaixaMov(). Necessita refatorar as referências", false)]
        public static List<Movimento_ProdutoWrapper> old_listResumoItensCanceladosByCaixaMov(Guid idecaixamov)
        {
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            return db.listResumoItensCanceladosByCaixaMov(idecaixamov, tipo_venda);
        }

        /// <summary>
        /// Keeps a sale when its total commission is zero, or when any product among
        /// ProdutosOnlyEntradaSaida has zero commission. Sales that keep the service fee on every
        /// product are left out.
        /// </summary>
        public static List<MovimentoWrapper> old_listResumoIsencaoTaxaServicoByCaixaMov(Guid idecaixamov)
        {
            List<MovimentoWrapper> movs_isentos = new List<MovimentoWrapper>();

            var tipoMovimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            var lMovWrapper = db.listResumoIsencaoTaxaServicoByCaixaMov(idecaixamov, tipoMovimentacao);
            lMovWrapper.ForEach(i =>
            {
                if (i.Mov.Total_Comissao.Equals(0.0M) || i.Mov.ProdutosOnlyEntradaSaida.Any(g => g.Comissao.Equals(0.0M)))
                {
                    movs_isentos.Add(i);
                }
            });

            return movs_isentos;
        }

        /// <summary>
        /// Groups sold items by Produto, summing quantity and final value. The grouping depends on
        /// how Produto instances compare for equality.
        /// </summary>
        [Obsolete("Método substituído pelo MovimentoBLL.listResumoProdutosVendidosByCaixaMov()")]
        public static List<Movimento_ProdutoWrapper> old_listResumoProdutosVendidosByCaixaMov(Guid idecaixamov)
        {
            string tipo_venda = Financeiro_Caixa.TIPO_MOVIMENTACAO.Venda.toStringDescription();
            List<Movimento_ProdutoWrapper> lprow = db.listResumoProdutosVendidosByCaixaMov(idecaixamov, tipo_venda);
            lprow = lprow.GroupBy(i => i.Produto)
                         .Select(i => new Movimento_ProdutoWrapper
                           {
                               Produto = i.First().Produto,
                               Quantidade = i.Sum(g => g.Movimento_Produto.Qtde),
                               Valor_Final = i.Sum(g => g.Movimento_Produto.Valor_Final)
                           })
                         .ToList();
            return lprow;
        }
        #endregion

        /// <summary>
        /// Runs fill on every entry in place and returns the same list, which costs three lookups
        /// per entry.
        /// </summary>
        private static List<Financeiro_Caixa> fillList(List<Financeiro_Caixa> lo)
        {
            lo.ForEach((i) =>
            {
                fill(i);
            });
            return lo;
        }

        #region Listagem

        /// <summary>
        /// Gives one page of entries for bridge sync: entries of the logged-in branch changed
        /// inside BridgeBLL.DateRangeToSync, ordered by Data. BridgeBLL.SKIP and TAKE pick the
        /// page, so the order must stay stable between calls.
        /// </summary>
        public static List<Financeiro_Caixa> listByBridge()
        {
            Expression<Func<Financeiro_Caixa, bool>> where = null;
            Expression<Func<Financeiro_Caixa, bool>> whereRangeCadastro;
            Expression<Func<Financeiro_Caixa, bool>> whereFilial;

            whereRangeCadastro = (i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate);
            whereFilial = (i => i.Filial__Codigo.Equals(Login.get.Filial.Codigo));
            where = whereRangeCadastro;
            where = where.And(whereFilial);
            return db.Get(where).OrderBy(i => i.Data).Skip(BridgeBLL.SKIP)
                    .Take(BridgeBLL.TAKE).ToList();
        }

        /// <summary>
        /// Counts entries with the same filter as listByBridge but without paging.
        /// </summary>
        public static int countFinanceiroCaixas()
        {
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate
                            && i.Filial__Codigo.Equals(Login.get.Filial.Codigo)).Count();
        }

        /// <summary>
        /// Returns a session's entries ordered by Data and then Descricao, with branch, register
        /// and user loaded for each one.
        /// </summary>
        public static List<Financeiro_Caixa> getListWithFillByFin_Caixa_Mov(Guid ideCaixa_Mov)
        {

            return fillList(db.Get(i => i.Caixa_MovIde.Equals(ideCaixa_Mov)).OrderBy(i => i.Data).ThenBy(i => i.Descricao).ToList() ?? new List<Financeiro_Caixa>());

        }

        /// <summary>
        /// Lists a session's entries in the same order as getListWithFillByFin_Caixa_Mov but
        /// without loading related objects. It uses unitOfWork's context when one is given.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static List<Financeiro_Caixa> old_getListByFin_Caixa_Mov(Guid ideCaixa_Mov, UnitOfWork unitOfWork = null)
        {
            if (unitOfWork == null)
                return db.Get(i => i.Caixa_MovIde.Equals(ideCaixa_Mov)).OrderBy(i => i.Data).ThenBy(i => i.Descricao).ToList() ?? new List<Financeiro_Caixa>();
            else
                return db.Get(i => i.Caixa_MovIde.Equals(ideCaixa_Mov), unitOfWork.Context).OrderBy(i => i.Data).ThenBy(i => i.Descricao).ToList() ?? new List<Financeiro_Caixa>();
        }

        /// <summary>
        /// Single-session convenience overload that wraps the id in a one-element list.
        /// </summary>
        public static List<Financeiro_Caixa> getListByCaixaMovIde(Guid ideCaixaMov)
        {
            return getListByCaixaMovIde(new List<Guid> { ideCaixaMov });
        }

        /// <summary>
        /// Lists the entries of several sessions ordered by session, then Data, then Descricao. The
        /// ids are written into the IN clause, so the parameter list stays empty.
        /// </summary>
        public static List<Financeiro_Caixa> getListByCaixaMovIde(List<Guid> ideCaixaMov)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.where = "(" + SqlFilter.inForGuid<int>(() => db.tbl.Caixa_MovIde, ideCaixaMov) + ")";
            db.orderby = SqlOrderBy.ascending<int>(() => db.tbl.Caixa_MovIde) + ", " + SqlOrderBy.ascending<int>(() => db.tbl.Data) + ", " + SqlOrderBy.ascending<int>(() => db.tbl.Descricao);
            db.param = new List<System.Data.SqlClient.SqlParameter> { };
            return db.listOrderBy();
        }
        #endregion

        /// <summary>
        /// Returns the attention style name when the PDV has a non-zero withdrawal threshold and
        /// the cached cash balance is at or above it. Example: threshold 500 and balance 520 give
        /// "ButtonAttentionStyle"; with no PDV or a zero threshold it returns the normal style.
        /// </summary>
        public static string getStylePdvButton()
        {
            if (Entity.Login.get.PDV != null
               && Entity.Login.get.PDV.ValorParaSangriaCaixa != 0.0M
                && Entity.Login.get.SaldoDinheiroCaixa >= Entity.Login.get.PDV.ValorParaSangriaCaixa)
            {
                return "ButtonAttentionStyle";
            }
            else
                return "ButtonWithTextStyle";
        }

        /// <summary>
        /// Keeps Login.get.SaldoDinheiroCaixa current, but only when a PDV with a positive
        /// withdrawal threshold is logged in. A cached balance of exactly zero is reloaded from the
        /// database, and in that case obj is not added, so the reload is not topped up again.
        /// Otherwise obj.Dinheiro is added when obj belongs to the register of the login's current
        /// session. Example: cached 300 and an entry with Dinheiro 50 on that register give 350.
        /// </summary>
        public static void addSaldoDinheiroCaixaPdv(Financeiro_Caixa obj = null, UnitOfWork unitOfWork = null)
        {
            bool isGetUltimoSaldoDinheiroCaixaUser = false;
            if (Entity.Login.get.PDV != null && Entity.Login.get.PDV.ValorParaSangriaCaixa > 0M)
            {
                if (Entity.Login.get.SaldoDinheiroCaixa.Equals(0.0M))
                {
                    if (unitOfWork == null)
                        Entity.Login.get.SaldoDinheiroCaixa = getUltimoSaldoDinheiroCaixaUsuario();
                    else
                        Entity.Login.get.SaldoDinheiroCaixa = getUltimoSaldoDinheiroCaixaUsuarioLinq(unitOfWork);
                    isGetUltimoSaldoDinheiroCaixaUser = true;
                }
                if (obj != null && Entity.Login.get.CaixaMov != null && obj.Caixa.Codigo.Equals(Entity.Login.get.CaixaMov.Caixa) && !isGetUltimoSaldoDinheiroCaixaUser)
                    Entity.Login.get.SaldoDinheiroCaixa += obj.Dinheiro;
            }
        }

        /// <summary>
        /// Reloads the user's cash balance through the repository under the given unit of work;
        /// used by addSaldoDinheiroCaixaPdv when a unit of work is present.
        /// </summary>
        [Obsolete("Método substituído pelo getUltimoSaldoDinheiroCaixaUsuario(). Necessita refatorar as referências", false)]
        public static decimal getUltimoSaldoDinheiroCaixaUsuarioLinq(UnitOfWork unitOfWork)
        {
            return db.sumUltimoSaldoDinheiroCaixaUsuario(unitOfWork);
        }

        /// <summary>
        /// Sums Dinheiro over entries whose session was opened by the logged-in user in the
        /// logged-in branch and whose session Fechamento is still the 1900-01-01 sentinel. ISNULL
        /// turns an empty sum into 0. Because the WHERE clause tests session columns, entries with
        /// no matching session drop out despite the LEFT JOIN.
        /// </summary>
        public static decimal getUltimoSaldoDinheiroCaixaUsuario()
        {
            try
            {
                Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
                db.field = "ISNULL(SUM(" + SqlField.tableAndField<int>(() => db.tbl.Dinheiro) + "), 0)";
                db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_LEFT, db.tbl.Financeiro_Caixa_MovDR.TABLE_ALIAS, () => db.tbl.Caixa_MovIde, () => db.tbl.Financeiro_Caixa_MovDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
                db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Financeiro_Caixa_MovDR.Abertura_Usuario__Ide) + @") 
                AND (" + SqlFilter.equal<int>(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento) + @") 
                AND (" + SqlFilter.equal<int>(() => db.tbl.Financeiro_Caixa_MovDR.Filial) + ")";
                db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Financeiro_Caixa_MovDR.Abertura_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, Entity.Login.get.User.Ide),
                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento), System.Data.SqlDbType.DateTime, new DateTime(1900, 1, 1)),
                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Financeiro_Caixa_MovDR.Filial), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo)
                };
                return db.execScalarJoin();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads one entry, or a new empty one when the id is not found, and fills its related
        /// objects. It then recomputes running balances for that entry's day and copies Saldo_Final
        /// from the matching row. listByDate returns only session-less entries, so an entry
        /// attached to a session finds no match and its Saldo_Final is not set here.
        /// </summary>
        public static Financeiro_Caixa get(Guid ide)
        {
            Financeiro_Caixa o = fill(db.Find(ide) ?? new Financeiro_Caixa());
            var lo = listByDate(o.Filial.Codigo, o.Caixa.Codigo, o.Data.Date, o.Data.Date);
            foreach (var item in lo)
            {
                if (o.Ide.Equals(item.Ide))
                {
                    o.Saldo_Final = item.Saldo_Final;
                    break;
                }
            }
            return o;
        }

        /// <summary>
        /// Loads several entries with the default joined columns, the ids written into the IN
        /// clause as strings. For each entry it recomputes its day's running balances to pick up
        /// Saldo_Final, which means one listByDate query per entry.
        /// </summary>
        public static List<Financeiro_Caixa> listByIde(List<Guid> loIdes)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.select = db.tbl.selectDefaultForJoin();
            db.join = db.tbl.joinDefault();
            db.where = "(" + SqlFilter.inForString<int>(() => db.tbl.Ide, loIdes.Select(i => i.ToString()).ToList()) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>();
            var lo = db.listJoin();
            foreach (var o in lo)
            {
                var lf = listByDate(o.Filial.Codigo, o.Caixa.Codigo, o.Data.Date, o.Data.Date);
                foreach (var item in lf)
                {

                    if (o.Ide.Equals(item.Ide))
                    {
                        o.Saldo_Final = item.Saldo_Final;
                        break;
                    }
                }
            }
            return lo;
        }

        /// <summary>
        /// Wraps the arguments in a report parameter with TipoData.ULTIMA_ALTERACAO, so the
        /// overload below extends dataFN to the end of that day.
        /// </summary>
        public static List<Financeiro_Caixa> listMovimentacao(Filial filial, Caixa caixa, DateTime dataIN, DateTime dataFN)
        {
            RelCaixaFechamentoParameter parameter = new RelCaixaFechamentoParameter(filial, new DateRange(dataIN, dataFN), TipoData.ULTIMA_ALTERACAO, caixa);
            return listMovimentacao(parameter);
        }

        /// <summary>
        /// Lists a branch's entries whose session closed inside the report range. Closing-kind
        /// entries are excluded, and the results are narrowed to one register when its code is
        /// non-zero. Branch, session and register are inner-joined, so entries without a session
        /// are excluded; the user is left-joined so entries without a user still appear.
        /// </summary>
        public static List<Financeiro_Caixa> listMovimentacao(RelCaixaFechamentoParameter parameter)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            // Writes the extended end date back into the caller's parameter object, so the caller
            // sees EndDate moved to the end of that day.
            if (parameter.TipoData.Equals(TipoData.ULTIMA_ALTERACAO))
                parameter.ReportBase.DateRange.EndDate = parameter.ReportBase.DateRange.EndDate.endOfDay();
            db.select = db.tbl.allFields() + ", " + db.tbl.Financeiro_Caixa_MovDR.allFields() + ", " + db.tbl.FilialDR.allFields() + ", " + db.tbl.CaixaDR.allFields() + ", " + db.tbl.Usuario_CaixaDR.allFields();
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Filial__Codigo, () => db.tbl.FilialDR.Codigo, db.tbl.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.Financeiro_Caixa_MovDR.TABLE_ALIAS, () => db.tbl.Caixa_MovIde, () => db.tbl.Financeiro_Caixa_MovDR.Ide) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Caixa__Codigo, () => db.tbl.CaixaDR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.JOIN_LEFT, db.tbl.Usuario_CaixaDR.TABLE_ALIAS, () => db.tbl.Usuario_Caixa__Ide, () => db.tbl.Usuario_CaixaDR.Ide);
            db.where = @" " + SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) + @"
                       AND " + SqlFilter.notEqual<int>(() => db.tbl.Tipo_Movimentacao) + @"
                       AND " + SqlFilter.between<int>(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, null, "IN", "FN");
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Tipo_Movimentacao), System.Data.SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.Fechamento.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Financeiro_Caixa_MovDR.Fechamento, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            if (parameter.Caixa.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Caixa__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, parameter.Caixa.Codigo));
            }
            return db.listMovimentacao();
        }

        /// <summary>
        /// Sums one day's session-less entries through old_getSaldoFinal and sets Saldo_Final to
        /// the summed line total.
        /// </summary>
        public static Financeiro_Caixa getUltimo_Saldo(int filial, int caixa, DateTime data)
        {
            Financeiro_Caixa fc = old_getSaldoFinal(filial, caixa, data);
            fc.Saldo_Final = fc.getTotalLinha;
            return fc;
        }

        /// <summary>
        /// Sums all entries of one session through the repository and sets Saldo_Final to the
        /// resulting line total.
        /// </summary>
        public static Financeiro_Caixa getUltimo_SaldoByCaixa_Mov(Guid ideCx_Mov)
        {
            Expression<Func<Financeiro_Caixa, bool>> where = null;
            where = (i => i.Caixa_MovIde.Equals(ideCx_Mov));
            Financeiro_Caixa fc = db.getSaldoFinal(where);
            fc.Saldo_Final = fc.getTotalLinha;
            return fc;
        }

        #region Validations
        /// <summary>
        /// True when at least one entry references the register code, in any branch.
        /// </summary>
        public static bool verifAnyByCaixa(int caixa)
        {
            return db.Get(i => i.Caixa__Codigo.Equals(caixa)).Any();
        }
        #endregion

        #region Ticket
        /// <summary>
        /// Prints the register summary for today. The discount total covers today only.
        /// fillMovimentacaoContinuo runs before printing, so the caixa passed to the printer
        /// carries today's entries and their running balances.
        /// </summary>
        public static void printTermica_ResumoCaixa(Entity.Caixa caixa)
        {
            decimal totalDesconto = MovimentoBLL.getDescontoByDate(DateTime.Now.Date, DateTime.Now.Date, caixa);
            fillMovimentacaoContinuo(caixa);
            TicketBLL.printTermica_ResumoCaixaContinuo(Entity.Login.get.copyFilial, caixa, totalDesconto);
        }
        #endregion

        /// <summary>
        /// Fills the register with today's session-less entries, using the logged-in branch instead
        /// of one taken from caixa.
        /// </summary>
        public static void fillMovimentacaoContinuo(Entity.Caixa caixa)
        {
            caixa.Movimentacao = listByDate(Login.get.Filial.Codigo, caixa.Codigo, DateTime.Now.Date, DateTime.Now.Date)
                .ToList();
        }

        /// <summary>
        /// Numbers rows from 0 and builds a running balance in list order. An Abertura row resets
        /// the running total to its own line total. Example: Abertura 100, sale 50, withdrawal -30
        /// give 100, 150, 120; a later Abertura of 200 restarts at 200. The result depends on the
        /// caller's ordering by Data then Descricao.
        /// </summary>
        private static List<Financeiro_Caixa> calculateSaldoFinal(List<Financeiro_Caixa> lo)
        {

            int c = 0;
            decimal totalLinhaAnterior = 0M;
            foreach (Financeiro_Caixa item in lo)
            {
                item.Linha = c;
                c++;
                if (item.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Abertura.toStringDescription()))
                {
                    totalLinhaAnterior = item.getTotalLinha;
                    item.Saldo_Final = item.getTotalLinha;
                }
                else
                {
                    totalLinhaAnterior += item.getTotalLinha;
                    item.Saldo_Final = totalLinhaAnterior;
                }
            }
            return lo;
        }

        /// <summary>
        /// Lists session-less entries of a branch and register whose date part falls between datain
        /// and datafn inclusive. They are ordered by Data then Descricao and passed through
        /// calculateSaldoFinal. Both bounds are truncated to midnight, and the filter compares
        /// dates only.
        /// </summary>
        public static List<Financeiro_Caixa> listByDate(int filial, int caixa, DateTime datain, DateTime datafn)
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();

            db.where = @"(" +
                SqlFilter.betweenOnlyDate<int>(() => db.tbl.Data, null, "IN", "FN") +
                @") AND (" +
                SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) +
                @") AND (" +
                SqlFilter.equal<int>(() => db.tbl.Caixa__Codigo) +
                @") AND (" +
                SqlFilter.equal<int>(() => db.tbl.Caixa_MovIde) +
                ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, datain.Date),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, datafn.Date),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, caixa),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa_MovIde), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty)
            };
            db.orderby = SqlOrderBy.ascending<int>(() => db.tbl.Data) + ", " + SqlOrderBy.ascending<int>(() => db.tbl.Descricao);
            return calculateSaldoFinal(db.listOrderBy());
        }

        #region Caixa_Mov
        /// <summary>
        /// Running balance over one session's entries in the order getListByCaixaMovIde gives.
        /// Unlike calculateSaldoFinal, an Abertura row does not reset the total, and Linha is not
        /// set. The in-memory list is returned as an IQueryable.
        /// </summary>
        public static IQueryable<Financeiro_Caixa> listByCaixa_Mov(Guid ideCx_Mov)
        {
            decimal totalLinhaAnterior = 0.0M;
            List<Financeiro_Caixa> lfc = getListByCaixaMovIde(ideCx_Mov);
            foreach (var item in lfc)
            {
                totalLinhaAnterior += item.getTotalLinha;
                item.Saldo_Final = totalLinhaAnterior;
            }

            return lfc.AsQueryable();
        }

        #endregion

        #region Ajustes de caixa

        /// <summary>
        /// True when qt is positive and valor is negative, or when qt is zero and valor is
        /// non-zero. Examples: (2, -5) gives true, (2, 5) gives false, (0, 3) gives true, (0, 0)
        /// gives false, (-1, -5) gives false.
        /// </summary>
        public static bool checkNeedAdjust(decimal qt, decimal valor)
        {
            return (qt != 0 && valor != 0 && qt >= 0 && valor <= 0) || (qt == 0 && valor != 0);
        }

        #region Transferência entre caixas

        /// <summary>
        /// Moves money from a session to its register's configured destination register as one
        /// transaction. It withdraws from the source, then writes a TransferenciaCaixa cash entry
        /// on the destination through setMovCaixa, which may first open the destination's day. It
        /// logs the operation, commits and returns the withdrawal entry. Any exception rolls
        /// everything back and is rethrown.
        /// </summary>
        private static Financeiro_Caixa transferenciaParaCaixaDestinoTransaction(Financeiro_Caixa_Mov caixa_Mov, Funcionario func, decimal valor, string descricao, bool imprimir)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // This check sits inside the try, so its exception also rolls back the transaction
                // begun just above.
                if (caixa_Mov.CaixaObj.Caixa_Destino.isZero())
                    throw new ExceptionFP("O caixa selecionado não possui caixa destino configurado");

                // With no description given, a text naming the source and destination registers is
                // used for both the withdrawal and the credit.
                if (Util.Extensions.StringExtension.isEmpty(descricao))
                    descricao = string.Format("Retirada do caixa {0} para o caixa {1}", caixa_Mov.Caixa, caixa_Mov.CaixaObj.Caixa_Destino);
                Financeiro_Caixa retirada = Financeiro_Caixa_MovBLL.retirada(caixa_Mov, func, valor, imprimir, descricao);

                Financeiro_Caixa credito = new Financeiro_Caixa();
                credito.Filial.Codigo = caixa_Mov.Filial;
                credito.Caixa.Codigo = caixa_Mov.CaixaObj.Caixa_Destino;
                credito.Usuario_Caixa = func;
                credito.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.TransferenciaCaixa.toStringDescription();
                credito.Data = DateTime.Now;
                credito.Descricao = descricao;
                // The credited cash goes through toPositiveValue before being stored as Dinheiro
                // on the destination entry.
                credito.Dinheiro = valor.toPositiveValue();
                setMovCaixa(credito);

                LogBLL.save(Tipo.Permitir, descricao, Entity.Tela.Retirada_Caixa, func, caixa_Mov.Ide);

                DbHelper.get.Commit();
                return retirada;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        #endregion

        #region Tipos de movimentação caixa

        /// <summary>
        /// Prints a withdrawal receipt with the entry's Dinheiro, but only when imprimir is set and
        /// the entry exists in the database.
        /// </summary>
        public static void imprimirFinanceiroCaixa(bool imprimir, Entity.Financeiro_Caixa financeiroCaixaImprimir, Funcionario func, Financeiro_Caixa_Mov caixaMov, string descricao, PlanoConta1 planoConta = null, Cli_For fornecedor = null)
        {
            if (imprimir && valExists(financeiroCaixaImprimir))
                TicketBLL.printTermica_ComprovanteRetiradaCaixa(caixaMov, func, financeiroCaixaImprimir.Dinheiro, descricao, planoConta, fornecedor);
        }

        /// <summary>
        /// Rejects a zero value, then runs either the register-to-register transfer or a credit on
        /// the session. Any other TipoMovimentacaoCaixa value matches no case and does nothing.
        /// </summary>
        public static void aplicarMovimentacaoTransaction(decimal valor, Financeiro_CaixaWrapper.TipoMovimentacaoCaixa tipoMovimentacao, Entity.Funcionario func, Financeiro_Caixa_Mov caixa_Mov, bool imprimir = true, string descricao = "")
        {
            if (valor.isZero())
                throw new ExceptionFP("Valor não pode ser zero");
            switch (tipoMovimentacao)
            {
                //Quando for por caixa destino cadastrado
                case Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.TransferenciaCaixa:
                    transferenciaParaCaixaDestinoTransaction(caixa_Mov, func, valor, descricao, imprimir);
                    break;
                case Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Credito:
                    Financeiro_Caixa_MovBLL.creditarTransaction(caixa_Mov, func, valor, descricao, imprimir);
                    break;
            }
        }

        /// <summary>
        /// Records a cash withdrawal paid to a supplier as one transaction. The withdrawal comes
        /// first because the payable account is generated from the entry it returns. The log and
        /// the account save follow, then the commit. Any exception rolls back the transaction and
        /// is rethrown.
        /// </summary>
        public static void efetuarRetiradaComContaPagaTransaction(Financeiro_Caixa_Mov caixa_Mov, Cli_For fornecedor, Caixa caixa, PlanoConta1 planoConta, string descricao, decimal valor, Funcionario func, bool imprimir = true)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                Financeiro_Caixa fin = Financeiro_Caixa_MovBLL.retirada(caixa_Mov, func, valor, imprimir, descricao, planoConta, fornecedor);
                Financeiro_Conta fcPagar = Financeiro_ContaBLL.genContaDinheiro(fin, caixa, fornecedor, planoConta, descricao, valor);

                LogBLL.save(Tipo.Permitir, "Retirada de Caixa", Entity.Tela.Retirada_Caixa, func, caixa_Mov.Ide);
                Financeiro_ContaBLL.save(fcPagar, false);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #endregion


        #region Bridge
        /// <summary>
        /// Lists entries changed inside the bridge sync window that carry the logged-in bridge
        /// token. Unlike listByBridge it has no branch filter and no paging.
        /// </summary>
        public static List<Financeiro_Caixa> listAllBridge()
        {
            Financeiro_CaixaDAL db = new Financeiro_CaixaDAL();
            db.where = "(" +
                       SqlFilter.between<int>(() => db.tbl.Data_Alteracao, null, "IN", "FN") + " AND " +
                       SqlFilter.equal<int>(() => db.tbl.TokenBridge) +
                       ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.TokenBridge), System.Data.SqlDbType.UniqueIdentifier, Login.get.TokenBridge)
            };

            return db.list();

        }
        #endregion

        /// <summary>
        /// Older form of setMovCaixa. It uses old_valInicializarCaixa, where only session-less
        /// entries count as the day's activity, and stamps the opening from DateTime.Now instead of
        /// caixa.Data. When a unit of work is given, every step uses it and the entry is stored
        /// through old_save.
        /// </summary>
        public static Financeiro_Caixa old_setMovCaixa(Financeiro_Caixa caixa, UnitOfWork unitOfWork = null)
        {
            if (unitOfWork == null)
            {
                if (caixa.isValidForAbrirCaixa && old_valInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, DateTime.Now))
                    old_setInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, DateTime.Now, caixa.Usuario_Caixa);
                Financeiro_CaixaBLL.save(caixa);
            }
            else
            {
                if (caixa.isValidForAbrirCaixa && old_valInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, DateTime.Now, unitOfWork))
                    old_setInicializarCaixa(caixa.Filial.Codigo, caixa.Caixa.Codigo, DateTime.Now, caixa.Usuario_Caixa, unitOfWork);
                Financeiro_CaixaBLL.old_save(caixa, unitOfWork);
            }
            return caixa;
        }

    }
}
