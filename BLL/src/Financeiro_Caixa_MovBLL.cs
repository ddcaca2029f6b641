/*
 * Handles cash-register movement records (Financeiro_Caixa_Mov): it validates and saves them,
 * finds open ones, opens, credits, debits and closes them. Most queries build a new
 * Financeiro_Caixa_MovDAL per call and set its select, join, where and typed SqlParameter list
 * before one final call. A few older methods use the shared repository field with LINQ predicates
 * instead. A movement counts as open while its Fechamento still holds the default date. Lookups
 * use the logged-in filial unless a filial is passed in or the Bridge settings supply one. Each
 * amount posted to a register is a Financeiro_Caixa entry whose Caixa_MovIde points back to the
 * movement, and opening, crediting, closing and balance transfer group their writes in DbHelper
 * transactions.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Static business rules for cash-register movements. It keeps no state of its own beyond the
    /// shared repository below, and it reads the session (user, filial, PDV, bridge mode) from
    /// Login.get on each call.
    /// </summary>
    public class Financeiro_Caixa_MovBLL
    {
        /// <summary>
        /// Shared repository used only by the LINQ-based methods (old_save, delAll, nextMov_Caixa,
        /// the First/Get lookups, list). The SQL-builder methods create their own DAL instance
        /// instead.
        /// </summary>
        private static DAL.Repositorys.Financeiro_Caixa_MovRepository db = new DAL.Repositorys.Financeiro_Caixa_MovRepository();

        /// <summary>
        /// Rejects a movement with no caixa code or an empty opening-user Ide. A zero Mov_Caixa is
        /// rejected only outside bridge mode, because in bridge mode the number can be filled later
        /// (see nextCaixaMovNumeroForBridge).
        /// </summary>
        public static void isValid(Entity.Financeiro_Caixa_Mov obj)
        {
            if (obj.CaixaObj.Codigo == 0) { throw new ExceptionFP("É obrigatório informar o caixa"); }
            if (obj.Abertura_UsuarioObj.Ide == Guid.Empty) { throw new ExceptionFP("É obrigatório informar o usuário de abertura"); }
            if (obj.Mov_Caixa == 0 && !Entity.Login.get.ModoBridge) { throw new ExceptionFP("Não foi gerado número de movimentação de caixa, entre em contato com o suporte"); }
        }

        /// <summary>
        /// Throws only when the movement is already closed and the summed total is zero. An open
        /// movement with a zero total, or a closed one that still has values, passes this first
        /// check. The second check stops closing when the destination register code is zero.
        /// </summary>
        public static void validFechamento(Entity.Financeiro_Caixa_Mov caixaMov, decimal totalGeralValoresNoCaixa, Entity.Caixa caixaDestino)
        {
            if (caixaMov.isFechado() && totalGeralValoresNoCaixa.isZero())
            {
                throw new ExceptionFP("Caixa já fechado ou sem valores.");
            }
            if (caixaDestino.Codigo.isZero())
            {
                throw new ExceptionFP("Caixa informado não possui caixa destino configurado");
            }
        }

        /// <summary>
        /// Loads the movement's register again by code to read its Caixa_Destino, then loads that
        /// destination register. A destination code of zero means none is configured, so it throws
        /// a plain Exception.
        /// </summary>
        public static void isValidCaixaDestinoConfig(Entity.Financeiro_Caixa_Mov obj)
        {
            Entity.Caixa caixaDestino = CaixaBLL.get(CaixaBLL.get(obj.CaixaObj.Codigo).Caixa_Destino);
            if (caixaDestino.Codigo == 0)
            { throw new Exception("Caixa informado não possui caixa destino configurado"); }
        }

        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.")]
        public static void old_save(ref Entity.Financeiro_Caixa_Mov obj, DAL.dbEntities context)
        {
            // Assigns an Ide before validating, so the Find below can tell a new record (no row
            // with that Ide) from an existing one.
            if (obj.Ide.Equals(Guid.Empty)) { obj.Ide = Guid.NewGuid(); }
            // During bridge sync the incoming Data_Alteracao is kept, so the synced record keeps
            // its source timestamp and is not re-stamped with the local clock.
            if (!Login.get.IsSyncBridge) { obj.Data_Alteracao = DateTime.Now; }
            isValid(obj);
            // Adds or updates through the given context depending on whether the Ide is already
            // stored, then commits through the shared repository.
            if (db.Find(context, obj.Ide) == null) { db.Add(obj, context); }
            else { db.Update(obj, context); }
            db.Commit();
        }

        /// <summary>
        /// Queries by Ide alone and returns true when no row has that Ide. save uses it to choose
        /// between insert and update.
        /// </summary>
        public static bool valNotExists(Entity.Financeiro_Caixa_Mov obj)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.@where = $"({SqlFilter.equal(() => db.tbl.Ide, isAlias: false)})";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// Preferred save path: the same Ide and timestamp rules as old_save, but insert or update
        /// is chosen by an SQL existence check on the Ide. No transaction is opened here, so
        /// callers such as abrir and creditarTransaction supply one.
        /// </summary>
        public static void save(Entity.Financeiro_Caixa_Mov obj)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            // A fresh Ide never matches a stored row, so a new movement goes down the insert
            // branch.
            if (obj.Ide.Equals(Guid.Empty)) { obj.Ide = Guid.NewGuid(); }
            if (!Login.get.IsSyncBridge) { obj.Data_Alteracao = DateTime.Now; }
            isValid(obj);
            if (valNotExists(obj)) { db.insert(obj); }
            else { db.update(obj); }
        }


        /// <summary>
        /// Moves every movement that references a given employee Ide, in either the opening or the
        /// closing role, to a new Ide. Both columns are updated, in two separate statements.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateAbertura_Usuario__Ide(ideAntigo, ideNovo);
            updateFechamento_Usuario__Ide(ideAntigo, ideNovo);
        }

        public static void updateAbertura_Usuario__Ide(Guid ideAntigo, Guid ideNovo)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            // The SET target and the WHERE test use the same column. Passing "old" to the filter
            // and parameter helpers gives the WHERE side its own parameter name, so the new value
            // and the old value can be bound separately.
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Abertura_Usuario__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Abertura_Usuario__Ide, "old")})";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Abertura_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Abertura_Usuario__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            // Updates only the single column set in field: every row whose opening user equals
            // ideAntigo gets ideNovo.
            db.updateField();
        }
        public static void updateFechamento_Usuario__Ide(Guid ideAntigo, Guid ideNovo)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Fechamento_Usuario__Ide)}";
            // Same pattern as the opening-user update, applied to the closing-user column.
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Fechamento_Usuario__Ide, "old")})";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento_Usuario__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        /// <summary>
        /// Usar esse método sempre que ocorrer erro ao gerar o caixa, ele insere definitivamente o caixa no MOV_CAIXA
        /// </summary>
        /// <param name="obj"></param>
        public static void upCaixaMov(Entity.Financeiro_Caixa_Mov obj)
        {
            // Delegates directly to the repository's upCaixaMov. No validation or Ide generation
            // happens here.
            db.upCaixaMov(obj);
        }

        /// <summary>
        /// Deletes every row whose Ide is not empty, which removes every stored movement with a
        /// real Ide, and then commits through the shared repository.
        /// </summary>
        public static void delAll()
        {
            db.Delete(e => e.Ide != Guid.Empty);
            db.Commit();
        }
        /// <summary>
        /// True when the employee appears as either the opening or the closing user of any
        /// movement. The same pk value is bound to both parameters of the OR filter.
        /// </summary>
        public static bool valExisteByFuncionario(Guid pk)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Abertura_Usuario__Ide, isAlias: false)}) OR\r\n" +
                          $"({SqlFilter.equal(() => db.tbl.Fechamento_Usuario__Ide, isAlias: false)})";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Abertura_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
            };
            return db.exists();
        }

        /// <summary>
        /// Replaces the movement's Movimentacao list with the entries returned for its Ide. The
        /// private list overload further down also computes running balances.
        /// </summary>
        public static void fillMovimentacoes(Entity.Financeiro_Caixa_Mov caixaMov)
        {
            caixaMov.Movimentacao = Financeiro_CaixaBLL.listByCaixa_Mov(caixaMov.Ide).ToList();
        }

        /// <summary>
        /// Requires an open movement (non-empty Ide) and a configured ticket printer before
        /// printing a summary.
        /// </summary>
        public static void isValidForPrintResumoCaixa(Entity.Financeiro_Caixa_Mov fcm)
        {
            if (fcm.Ide.isEmpty()) { throw new ExceptionFP("Não tem caixa aberto!"); }
            if (Impressoras.printTicket.isEmpty()) { throw new ExceptionFP("Sem impressora de Ticket configurada!"); }
        }

        /// <summary>
        /// The movement always comes from the logged-in user's open movement. The funcionario
        /// argument is used only as the actor recorded in the log entry written after printing.
        /// </summary>
        public static void printResumoCaixa(Entity.Funcionario funcionario)
        {
            // old_getCaixaAbertoByUsuario returns an empty movement when none is open, and the
            // validation on the next line then throws "Não tem caixa aberto!".
            Entity.Financeiro_Caixa_Mov caixaMov = old_getCaixaAbertoByUsuario(Login.get.User.Ide);
            isValidForPrintResumoCaixa(caixaMov);
            printTermica_ResumoCaixaAberto(caixaMov);
            LogBLL.save(Tipo.Permitir, "Imprimiu resumo de caixa", Tela.RelatorioResumoCaixaPdvGourmet, funcionario, caixaMov.Ide);
        }
        /// <summary>
        /// Prints the thermal summary using the movement's Ide, through the closing-ticket printer
        /// routine.
        /// </summary>
        public static void printTermica_ResumoCaixaAberto(Entity.Financeiro_Caixa_Mov caixa) => TicketBLL.printTermica_FechamentoCaixa(caixa.Ide);

        /// <summary>
        /// Gives a station movement a Mov_Caixa number when it has none, and leaves existing
        /// numbers untouched. The number already stored for the same Ide is reused first, so
        /// syncing the same movement twice does not take a second number.
        /// </summary>
        public static void nextCaixaMovNumeroForBridge(Entity.Financeiro_Caixa_Mov financeiroCaixaMovEstacao)
        {
            if (financeiroCaixaMovEstacao.Mov_Caixa.isZero())
            {
                Entity.Financeiro_Caixa_Mov movCaixa = getOnlyFinanceiroCaixaMov(financeiroCaixaMovEstacao.Ide);

                if (movCaixa.Ide.isNotEmpty() && movCaixa.Mov_Caixa.isNotZero())
                {
                    financeiroCaixaMovEstacao.Mov_Caixa = movCaixa.Mov_Caixa;
                }
                else
                {
                    // bridge: true skips the bridge-mode short-circuit in nextMov_Caixa, so a real
                    // number is computed here.
                    financeiroCaixaMovEstacao.Mov_Caixa = nextMov_Caixa(bridge: true);
                }
            }
        }

        /// <summary>
        /// In bridge mode, unless called with bridge: true, returns 0 so the number is assigned
        /// later. Otherwise it returns the highest Mov_Caixa from db.GetAll() plus one. Example: a
        /// highest value of 41 gives 42, and no rows (null max) gives 1.
        /// </summary>
        public static int nextMov_Caixa(bool bridge = false)
        {
            if (Login.get.ModoBridge && !bridge) { return 0; }
            Nullable<int> max = db.GetAll().Max(e => e.Mov_Caixa);
            if (!max.HasValue) { return 1; } else { return max.Value + 1; }
        }

        /// <summary>
        /// Loads the related filial, register and opening and closing employees onto the object by
        /// their keys. During bridge sync the object is returned unchanged, with no lookups.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov fill(Entity.Financeiro_Caixa_Mov o)
        {
            if (!Login.get.IsSyncBridge)
            {
                o.FilialObj = FilialBLL.get(o.Filial);
                o.CaixaObj = CaixaBLL.get(o.Caixa);
                o.Abertura_UsuarioObj = FuncionarioBLL.get(o.Abertura_Usuario__Ide);
                o.Fechamento_UsuarioObj = FuncionarioBLL.get(o.Fechamento_Usuario__Ide);
            }
            return o;
        }
        /// <summary>
        /// Counts the movements that listByBridge pages through: Data_Alteracao inside the sync
        /// date range, limited to the logged-in filial.
        /// </summary>
        public static int countFinanceiroCaixaMov()
        => db.Get(i =>
                         i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate &&
                         i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate &&
                         i.Filial.Equals(Login.get.Filial.Codigo)
                              ).Count();
        /// <summary>
        /// Returns one page of movements to sync, with the same filter as countFinanceiroCaixaMov.
        /// Ordering by Data_Alteracao before Skip/Take keeps each page in a fixed place between
        /// calls, so pages neither overlap nor leave gaps.
        /// </summary>
        public static List<Financeiro_Caixa_Mov> listByBridge()
        {
            Expression<Func<Financeiro_Caixa_Mov, bool>> filter = null;

            Expression<Func<Financeiro_Caixa_Mov, bool>> dateRange_where = i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate &&
                                                                                 i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate;
            Expression<Func<Financeiro_Caixa_Mov, bool>> sucursal_where = i => i.Filial.Equals(Login.get.Filial.Codigo);

            filter = dateRange_where;
            // The date-range and filial predicates are combined into one expression, so both are
            // applied by the query.
            filter = filter.And(sucursal_where);


            return db
                .Get(filter)
                .OrderBy(i => i.Data_Alteracao)
                .Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList();
        }
        /// <summary>
        /// Reads only the movement row by Ide, with no joins. Callers check the returned Ide for
        /// emptiness to detect "not found".
        /// </summary>
        public static Financeiro_Caixa_Mov getOnlyFinanceiroCaixaMov(Guid ide)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Ide, isAlias: false)}";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide)
            };
            return db.get();
        }

        /// <summary>
        /// Reads one movement by Ide together with its register, filial and opening and closing
        /// employees.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov get(Guid ide)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();

            // The employee table is selected twice, so the prefixes "abertura" and "fechamento"
            // keep the two sets of columns apart. They must match the aliases in the joins below.
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.CaixaDR.allFields()},
                           {db.tbl.FilialObjDR.allFields()},
                           {db.tbl.Abertura_UsuarioObjDR.allFields("abertura")},
                           {db.tbl.Fechamento_UsuarioObjDR.allFields("fechamento")}";

            // Register and filial are INNER joins, so a movement whose register or filial row is
            // missing is not returned. The employee joins are LEFT, so an open movement without a
            // closing user is still found.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Caixa, () => db.tbl.CaixaDR.Codigo, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.FilialObjDR.TABLE_ALIAS, () => db.tbl.Filial, () => db.tbl.FilialObjDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Abertura_UsuarioObjDR.TABLE_ALIAS, () => db.tbl.Abertura_Usuario__Ide, () => db.tbl.Abertura_UsuarioObjDR.Ide, alias: "abertura")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Fechamento_UsuarioObjDR.TABLE_ALIAS, () => db.tbl.Fechamento_Usuario__Ide, () => db.tbl.Fechamento_UsuarioObjDR.Ide, alias: "fechamento")}";

            db.where = $"{SqlFilter.equal(() => db.tbl.Ide, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide)
            };

            return db.getJoin();
        }


        /// <summary>
        /// Loads several movements by Ide with the same joined data as get, then attaches their
        /// entries and running balances in one extra query.
        /// </summary>
        public static List<Financeiro_Caixa_Mov> listAndFillMovimentos(List<Guid> idesCaixaMov)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();

            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.FilialObjDR.allFields()},
                           {db.tbl.CaixaDR.allFields()},
                           {db.tbl.Abertura_UsuarioObjDR.allFields("abertura")},
                           {db.tbl.Fechamento_UsuarioObjDR.allFields("fechamento")}";

            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.FilialObjDR.TABLE_ALIAS, () => db.tbl.Filial, () => db.tbl.FilialObjDR.Codigo, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Caixa, () => db.tbl.CaixaDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Abertura_UsuarioObjDR.TABLE_ALIAS, () => db.tbl.Abertura_Usuario__Ide, () => db.tbl.Abertura_UsuarioObjDR.Ide, alias: "abertura")}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Fechamento_UsuarioObjDR.TABLE_ALIAS, () => db.tbl.Fechamento_Usuario__Ide, () => db.tbl.Fechamento_UsuarioObjDR.Ide, alias: "fechamento")}";

            // inForGuid builds the IN filter directly from the id list, so the parameter list
            // stays empty.
            db.where = $"({SqlFilter.inForGuid(() => db.tbl.Ide, idesCaixaMov)})";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {

            };
            return fillMovimentacoes(db.listJoin());
        }

        /// <summary>
        /// Fetches the entries for all the given movements in a single call, then groups them in
        /// memory by Caixa_MovIde.
        /// </summary>
        private static List<Financeiro_Caixa_Mov> fillMovimentacoes(List<Financeiro_Caixa_Mov> caixasMov)
        {
            var caixas = Financeiro_CaixaBLL.getListByCaixaMovIde(caixasMov.Select(i => i.Ide).ToList());

            foreach (var caixaMov in caixasMov)
            {
                var total = 0M;
                // Deferred query over the fetched list. The loop below changes the entry objects
                // themselves, and ToList afterwards collects those same objects with their
                // Saldo_Final values set.
                var caixaMovimentacao = caixas.Where(i => i.Caixa_MovIde.Equals(caixaMov.Ide));

                foreach (var caixa in caixaMovimentacao)
                {
                    // Running balance in the order the entries were returned. Example: line totals
                    // 100, -20 and 5 give Saldo_Final values of 100, 80 and 85.
                    total += caixa.getTotalLinha;
                    caixa.Saldo_Final = total;
                }

                caixaMov.Movimentacao = caixaMovimentacao.ToList();
            }


            return caixasMov;
        }

        /// <summary>
        /// Finds the open movement of a user by integer code, in the logged-in filial, using the
        /// shared repository. It fills the related objects, or returns a new empty movement (empty
        /// Ide) when none is open.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getCaixaAbertoByUsuario(int codUser)
        {
            return fill(db.First(e => e.Abertura_Usuario == codUser && e.Fechamento == new DateTime(1900, 1, 1) && e.Filial == Entity.Login.get.Filial.Codigo) ?? new Entity.Financeiro_Caixa_Mov());
        }

        /// <summary>
        /// SQL version of the open-movement lookup by user Ide and the current filial, returning
        /// only the movement row with no joins.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getOnlyCaixaMovAbertoByUsuario(Guid ideUser)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Abertura_Usuario__Ide, isAlias: false)} \r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Filial, isAlias: false)}\r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Abertura_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideUser),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime()),
            };
            return db.get();
        }

        /// <summary>
        /// Same open-movement filter as getOnlyCaixaMovAbertoByUsuario, plus an INNER join to the
        /// register so CaixaObj comes back filled.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getCaixaAbertoByUsuario(Guid ideUser)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();

            db.select = $"{db.tbl.allFields()}, {db.tbl.CaixaDR.allFields()}";

            db.join = $"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.CaixaDR.Codigo, () => db.tbl.Caixa, db.tbl.TABLE_ALIAS)}";

            db.where = $"{SqlFilter.equal(() => db.tbl.Abertura_Usuario__Ide, isAlias: false)} \r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Filial, isAlias: false)}\r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Abertura_Usuario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideUser),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime())
            };

            return db.getJoinCaixa();
        }

        /// <summary>
        /// Finds the open movement of the register flagged CaixaPadraoBridge in the bridge's
        /// default filial. It also loads the opening employee and that employee's permission group.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getCaixaAbertoForBridge()
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();

            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.CaixaDR.allFields()},
                           {db.tbl.Abertura_UsuarioObjDR.allFields()},
                           {db.tbl.Abertura_UsuarioObjDR.Permissao_GrupoDR.allFields()}";

            // Every join is INNER, so an open bridge movement whose opening user or permission
            // group row is missing is not found.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.CaixaDR.Codigo, () => db.tbl.Caixa, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Abertura_UsuarioObjDR.TABLE_ALIAS, () => db.tbl.Abertura_UsuarioObjDR.Ide, () => db.tbl.Abertura_Usuario__Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Abertura_UsuarioObjDR.Permissao_GrupoDR.TABLE_ALIAS, () => db.tbl.Abertura_UsuarioObjDR.Permissao_GrupoDR.Ide, () => db.tbl.Abertura_UsuarioObjDR.Permissao_Grupo__Ide)}
                        ";

            db.where = $"{SqlFilter.equal(() => db.tbl.CaixaDR.CaixaPadraoBridge, isAlias: false)} \r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Filial, isAlias: false)}\r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CaixaDR.CaixaPadraoBridge), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Bridge.FilialPadrao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime()),
            };

            return db.getJoinCaixaAndFuncionario();
        }

        public static Entity.Financeiro_Caixa_Mov old_getCaixaAbertoByUsuario(Guid ideUser)
        {
            return fill(db.First(e => e.Abertura_Usuario__Ide == ideUser && e.Fechamento == new DateTime(1900, 1, 1) && e.Filial == Entity.Login.get.Filial.Codigo) ?? new Entity.Financeiro_Caixa_Mov());
        }

        /// <param name="caixa"> Caixa do Mov aberto. Usa o Login.get.CaixaMov; caso ele seja nulo ou Empty, roda o método getIdeCaixa_MovAbertoByCaixa(caixa)</param>
        public static Guid getIdeCaixaMovAbertoByCaixaAndVerifyLogin(Entity.Caixa caixa)
        {
            // Uses the session's open movement when it has a non-empty Ide. Otherwise (null
            // CaixaMov or empty Ide) it queries the open movement of the given register, so the
            // caixa argument only matters in that fallback.
            return (Entity.Login.get.CaixaMov ?? new Entity.Financeiro_Caixa_Mov()).Ide.isEmpty() ? getIdeCaixa_MovAbertoByCaixa(caixa.Codigo) : Entity.Login.get.CaixaMov.Ide;
        }

        /// <summary>
        /// Returns only the Ide of the open movement for a register. Passing filial 0 (the default)
        /// means the logged-in filial.
        /// </summary>
        public static Guid getIdeCaixa_MovAbertoByCaixa(int codCaixa, int filial = 0)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.field = $"{SqlField.tableAndField(() => db.tbl.Ide)}";
            db.where = $"({SqlFilter.equal(() => db.tbl.Caixa, isAlias: false)}) AND ({SqlFilter.equal(() => db.tbl.Filial, isAlias: false)}) AND ({SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)})";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa), System.Data.SqlDbType.Int, codCaixa),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, filial.Equals(0) ? Entity.Login.get.Filial.Codigo : filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, new DateTime(1900, 1, 1))
            };
            return db.getIdeFinanceiroCaixaMovByCaixa();
        }

        [Obsolete("Método substituído pelo getCaixaMovAbertoByCaixaSQL(). Necessita refatorar as referências.")]
        public static Entity.Financeiro_Caixa_Mov getCaixa_MovAbertoByCaixaLight(int codCaixa, int filial, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            // A filial of 0 is replaced with the logged-in filial before querying through the
            // given unit of work's context.
            if (filial == 0) { filial = Entity.Login.get.Filial.Codigo; }
            return db.First(e => e.Caixa == codCaixa && e.Fechamento == new DateTime(1900, 1, 1) && e.Filial == filial, unitOfWork.Context) ?? new Entity.Financeiro_Caixa_Mov();
        }

        /// <summary>
        /// Returns the full open movement row for a register, with filial 0 meaning the logged-in
        /// filial. It has no joins, so related objects such as CaixaObj are not filled here.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getCaixaMovAbertoByCaixa(int codCaixa, int filial = 0)
        {
            if (filial.isZero()) { filial = Entity.Login.get.Filial.Codigo; }
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Filial, isAlias: false)} \r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Caixa, isAlias: false)}\r\n" +
                          $"AND {SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa), System.Data.SqlDbType.Int, codCaixa),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime())
            };
            return db.get();
        }

        /// <summary>
        /// Verfica se caixa mov informado está fechado ou não
        /// </summary>
        [Obsolete("Método substituído pelo isCloseCaixaMov(). Necessita refatorar as referências.")]
        public static bool old_isCloseCaixaMov(Guid ideCaixaMov, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            // Looks for the movement only among open ones. A closed movement and an unknown Ide
            // both yield the empty fallback, and both are reported as closed.
            Entity.Financeiro_Caixa_Mov obj = db.First(e => e.Ide.Equals(ideCaixaMov) && e.Fechamento == new DateTime(1900, 1, 1), unitOfWork.Context) ?? new Entity.Financeiro_Caixa_Mov();
            return obj.Ide.isEmpty();
        }

        /// <summary>
        /// Verfica se caixa mov informado está fechado ou não
        /// </summary>
        public static bool isCloseCaixaMov(Guid ideCaixaMov)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Ide, isAlias: false)} AND\r\n" +
                          $"{SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideCaixaMov),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime())
            };

            return db.notExists();
        }

        /// <summary>
        /// Finds the open movement of the origin's destination register in the logged-in filial. It
        /// needs origem.CaixaObj.Caixa_Destino to be filled, and it returns an empty-Ide movement
        /// when the destination is not open.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getCaixa_MovDestino(Entity.Financeiro_Caixa_Mov origem) => getCaixaMovAbertoByCaixa(origem.CaixaObj.Caixa_Destino);

        /// <summary>
        /// Verifica se o caixa que esta sendo aberto precisa ser zerado.
        /// </summary>
        public static bool needsZerarCaixa(Entity.Financeiro_Caixa_Mov obj)
        {
            if (hasSaldoRemanescente(obj))
            {
                if (Login.get.PDV == null || !Login.get.PDV.PermiteZerarCaixa) { throw new ExceptionFP("Saldo pendente no caixa contínuo. Para abrir caixa no PDV ele deve estar zerado."); }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Verifica se o caixa possue valores para ser transferido para outro caixa ao ser aberto
        /// </summary>
        public static bool hasSaldoRemanescente(Entity.Financeiro_Caixa_Mov obj)
        {
            return Financeiro_CaixaBLL.getUltimo_Saldo(Login.get.Filial.Codigo,
                                                       obj.CaixaObj.Codigo,
                                                       Financeiro_CaixaBLL.getLastDataMovimentoCaixa(Login.get.Filial.Codigo, obj.CaixaObj.Codigo, DateTime.Now.Date.AddDays(1))).getTotalDinChCartao.isNotZero();
        }

        /// <summary>
        /// Checks run in this order: register given, destination configured, register not already
        /// open in the current filial, and initial balance not negative. A zero initial balance is
        /// allowed.
        /// </summary>
        private static void isValidToOpen(Entity.Financeiro_Caixa_Mov obj, decimal saldoInicial)
        {
            if (obj.CaixaObj.Codigo.isZero()) { throw new ExceptionFP("É obrigatório informar o caixa"); }
            if (obj.CaixaObj.Caixa_Destino.isZero()) { throw new ExceptionFP("Caixa informado não possui caixa destino configurado"); }
            var caixa = getCaixaMovAbertoByCaixa(obj.CaixaObj.Codigo);
            if (caixa.Ide.isNotEmpty())
            {
                // The existing opener is loaded only to put their code and name in the error
                // message.
                var fun = FuncionarioBLL.get(caixa.Abertura_Usuario__Ide);
                throw new ExceptionFP($"{"O caixa já se encontra aberto para o usuário"} {fun.Codigo} - {fun.Nome}");
            }
            if (saldoInicial < 0) { throw new ExceptionFP("Saldo inicial não pode ser negativo"); }
        }

        /// <summary>
        /// Same two guards as validFechamento's destination check, but for the balance transfer
        /// made on opening.
        /// </summary>
        private static void isvalidTransfereDinheiroCartaoChequeParaCaixaDestino(Entity.Caixa caixa, Entity.Caixa caixaDestino)
        {
            if (caixa.Codigo.isZero()) { throw new ExceptionFP("O caixa é obrigatório."); }
            if (caixaDestino.Codigo.isZero()) { throw new ExceptionFP("Caixa informado não possui caixa destino configurado"); }
        }

        /// <summary>
        /// Moves a register's remaining balance to its destination register as a pair of entries:
        /// an outgoing entry on the origin and an incoming one on the destination. Cheque and card
        /// receivables are reassigned to the destination too. All the reads happen before the
        /// transaction starts, and the writes are committed together or rolled back.
        /// </summary>
        private static void transfereDinheiroCartaoChequeParaCaixaDestino(Entity.Caixa caixa)
        {
            try
            {
                var caixaDestino = CaixaBLL.get(caixa.Caixa_Destino);
                isvalidTransfereDinheiroCartaoChequeParaCaixaDestino(caixa, caixaDestino);

                // Same last-balance lookup as hasSaldoRemanescente, so the amounts moved here are
                // the ones that made needsZerarCaixa return true.
                Entity.Financeiro_Caixa financeiroCaixaMovimentacao = Financeiro_CaixaBLL.getUltimo_Saldo(Login.get.Filial.Codigo,
                                                                                                           caixa.Codigo,
                                                                                                           Financeiro_CaixaBLL.getLastDataMovimentoCaixa(Login.get.Filial.Codigo, caixa.Codigo, DateTime.Now.Date.AddDays(1)));

                Entity.Financeiro_Caixa origem = new Entity.Financeiro_Caixa();
                origem.Ide = Guid.NewGuid();
                origem.Filial = Entity.Login.get.copyFilial;
                origem.Caixa = caixa;
                origem.Usuario_Caixa = Entity.Login.get.copyUser;
                origem.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.SaidaTeclado.toStringDescription();
                origem.Data = DateTime.Now;
                origem.Descricao = "Transferência de saldo remanescente para acerto.";
                origem.Data_Alteracao = DateTime.Now;
                // The outgoing entry is tied to the register's currently open movement. The
                // incoming entry gets no Caixa_MovIde.
                origem.Caixa_MovIde = getIdeCaixa_MovAbertoByCaixa(caixa.Codigo);

                Entity.Financeiro_Caixa destino = new Entity.Financeiro_Caixa();
                destino.Ide = Guid.NewGuid();
                destino.Usuario_Caixa = Entity.Login.get.copyUser;
                destino.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.EntradaTeclado.toStringDescription();
                destino.Data = DateTime.Now;
                destino.Descricao = "Transferência de saldo remanescente para acerto.";
                destino.Data_Alteracao = DateTime.Now;
                destino.Filial = Entity.Login.get.Filial;
                destino.Caixa = caixaDestino;

                if (financeiroCaixaMovimentacao.Dinheiro.isNotZero())
                {
                    // Both branches give the balance back with its sign, so destino equals the
                    // cash balance and origem its negation. Example: -30 gives destino -30 and
                    // origem 30, and 50 gives destino 50 and origem -50.
                    destino.Dinheiro = financeiroCaixaMovimentacao.Dinheiro >= 0 ? Math.Abs(financeiroCaixaMovimentacao.Dinheiro) : Math.Abs(financeiroCaixaMovimentacao.Dinheiro) * -1;
                    origem.Dinheiro = destino.Dinheiro * -1;
                }

                //cheque
                if (financeiroCaixaMovimentacao.Cheque.isGreaterThanZero())
                {
                    destino.Cheque = financeiroCaixaMovimentacao.Cheque;
                    // The cheque receivable ids are attached to the incoming entry, linking it to
                    // the accounts being handed over.
                    destino.Financeiro_Conta__Pais.AddRange(Financeiro_ContaBLL.listIdeRecebiveis(Entity.Login.get.Filial.Codigo, caixa.Codigo, Tipo: Entity.Financeiro_Conta.TIPO.Recebivel_Cheque.toStringDescription()));
                    origem.Cheque = destino.Cheque * - 1;
                }
                //cartao  
                if (financeiroCaixaMovimentacao.Cartao.isGreaterThanZero())
                {
                    destino.Cartao_Credito = financeiroCaixaMovimentacao.Cartao_Credito;
                    destino.Cartao_Debito = financeiroCaixaMovimentacao.Cartao_Debito;
                    // The card total is rebuilt from the credit and debit parts, and the origin
                    // gets each part negated, so each field cancels out across the two entries.
                    destino.Cartao = destino.Cartao_Credito + destino.Cartao_Debito;
                    destino.Financeiro_Conta__Pais.AddRange(Financeiro_ContaBLL.listIdeRecebiveis(Entity.Login.get.Filial.Codigo, caixa.Codigo, Tipo: Entity.Financeiro_Conta.TIPO.Recebivel_Cartao.toStringDescription()));
                    origem.Cartao_Credito = destino.Cartao_Credito * - 1;
                    origem.Cartao_Debito = destino.Cartao_Debito * - 1;
                    origem.Cartao = destino.Cartao *- 1;
                }

                DbHelper.get.BeginTransaction();

                if (DXSplashScreen.IsActive) { DXSplashScreen.SetState("Efetivando cheques..."); }

                // Reassigns the cheque receivables from the origin register to the destination
                // register. The origin filial and register come first, then the destination filial
                // and register.
                Financeiro_ContaBLL.upCaixaRecebiveis(Login.get.Filial.Codigo,
                                                caixa.Codigo,
                                                Entity.Login.get.copyFilial.Codigo,
                                                caixaDestino.Codigo,
                                                Tipo: Entity.Financeiro_Conta.TIPO.Recebivel_Cheque.toStringDescription());

                if (DXSplashScreen.IsActive) { DXSplashScreen.SetState("Efetivando cartões..."); }

                Financeiro_ContaBLL.upCaixaRecebiveis(Login.get.Filial.Codigo,
                                                caixa.Codigo,
                                                Entity.Login.get.copyFilial.Codigo,
                                                caixaDestino.Codigo,
                                                Tipo: Entity.Financeiro_Conta.TIPO.Recebivel_Cartao.toStringDescription());

                if (DXSplashScreen.IsActive) { DXSplashScreen.SetState("Finalizando..."); }

                // The outgoing entry is saved first. The incoming one is saved only when the
                // destination register code is positive.
                Financeiro_CaixaBLL.setMovCaixa(origem);

                if (destino.Caixa.Codigo.isGreaterThanZero())
                {
                    Financeiro_CaixaBLL.setMovCaixa(destino);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // Any failure undoes the entries and the receivable moves, and the exception is
                // rethrown to the caller.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Counts open movements in bridge-default registers. It uses the bridge's default filial,
        /// or the logged-in filial when no Bridge configuration is loaded.
        /// </summary>
        public static int countCaixaPadraoBridgeAberto()
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.join = $"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.CaixaDR.Codigo, () => db.tbl.Caixa, db.tbl.TABLE_ALIAS)}";
            db.where = $"{SqlFilter.equal(() => db.tbl.CaixaDR.CaixaPadraoBridge, isAlias: false)} AND \r\n" +
                          $"{SqlFilter.equal(() => db.tbl.Filial, isAlias: false)} AND \r\n" +
                          $"{SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CaixaDR.CaixaPadraoBridge), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, Login.get.Bridge?.FilialPadrao ?? Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime())
            };

            return db.countJoin();
        }

        /// <summary>
        /// 2 - Caixa integração precisa estar em aberto
        /// </summary>
        public static void validCaixaPadraoBridge()
        {
            var caixa = countCaixaPadraoBridgeAberto();
            if (caixa.isZero())
            {
                throw new ExceptionFP("Necessário abrir o caixa padrão Bridge para o funcionamento das integrações.");
            }
            else if (caixa != 1)
            {
                throw new ExceptionFP("Já existe um outro caixa padrão do Bridge(Caixa integração) aberto.");
            }
        }

        /// <summary>
        /// Stops a second bridge-default register from opening. It throws only when the register
        /// being opened is bridge-default and one is already open.
        /// </summary>
        public static void validCaixaPadraoBridge(Entity.Financeiro_Caixa_Mov obj)
        {
            //existe um outro caixa padrao bridge aberto
            if (obj.CaixaObj.CaixaPadraoBridge && countCaixaPadraoBridgeAberto().isNotZero())
            {
                throw new ExceptionFP("Já existe um outro caixa padrão do Bridge(Caixa integração) aberto.");
            }
        }

        /// <summary>
        /// Runs the bridge check, then optionally transfers the remaining balance, then opens. The
        /// transfer commits in its own transaction before abrir starts, so a failure inside abrir
        /// does not undo a completed transfer.
        /// </summary>
        public static void zerarCaixaEAbrir(bool needsZerarCaixa, Entity.Financeiro_Caixa_Mov obj, decimal saldoInicial)
        {
            validCaixaPadraoBridge(obj);
            if (needsZerarCaixa)
            {
                if (DXSplashScreen.IsActive) { DXSplashScreen.SetState("Transferindo saldo para caixa destino"); }
                transfereDinheiroCartaoChequeParaCaixaDestino(obj.CaixaObj);
            }
            if (DXSplashScreen.IsActive) { DXSplashScreen.SetState("Efetuando abertura de caixa"); }
            abrir(obj, saldoInicial);
        }

        /// <summary>
        /// Método verifica e insere a abertura de caixa
        /// </summary>
        public static void abrir(Entity.Financeiro_Caixa_Mov obj, decimal saldoInicial)
        {
            // Validation happens before the transaction, so an invalid request never opens one.
            isValidToOpen(obj, saldoInicial);
            try
            {
                DbHelper.get.BeginTransaction();
                // save assigns the movement's Ide if it is empty, so the opening entry created
                // next can point to it through Caixa_MovIde.
                save(obj);

                Entity.Financeiro_Caixa financeiroCaixaMovimentacao = new Entity.Financeiro_Caixa();
                financeiroCaixaMovimentacao.Filial.Codigo = obj.Filial;
                financeiroCaixaMovimentacao.Caixa.Codigo = obj.CaixaObj.Codigo;
                financeiroCaixaMovimentacao.Usuario_Caixa = obj.Abertura_UsuarioObj;
                financeiroCaixaMovimentacao.Movimento_Filial = 0;
                financeiroCaixaMovimentacao.Movimento_Sequencia = 0;
                // The opening entry records the initial balance as cash, dated at the movement's
                // Abertura. Movement filial and sequence are 0 because it has no sales movement
                // behind it.
                financeiroCaixaMovimentacao.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.AberturaCaixa.toStringDescription();
                financeiroCaixaMovimentacao.Data = obj.Abertura;
                financeiroCaixaMovimentacao.Descricao = "Abertura do caixa";
                financeiroCaixaMovimentacao.Dinheiro = saldoInicial;
                financeiroCaixaMovimentacao.Caixa_MovIde = obj.Ide;

                Financeiro_CaixaBLL.save(financeiroCaixaMovimentacao);
                DbHelper.get.Commit();
            }
            catch
            {
                // A failure in either save rolls back both, so a movement is never left open
                // without its opening entry.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Records a cash withdrawal. It saves the movement, then posts an outgoing entry whose
        /// cash is forced negative: 50 or -50 both become -50. No transaction is opened here.
        /// </summary>
        public static Entity.Financeiro_Caixa old_retirada(Entity.Financeiro_Caixa_Mov obj,
                                                       Entity.Funcionario func,
                                                       decimal dinheiro,
                                                       bool imprimir,
                                                       DAL.Repositorys.UnitOfWork unitExterno = null,
                                                       string descricao = "Retirada do caixa",
                                                       PlanoConta1 planoConta = null,
                                                       Cli_For fornecedor = null)
        {
            try
            {
                save(obj);

                Entity.Financeiro_Caixa financeiroCaixaMovimentacao = new Entity.Financeiro_Caixa();
                financeiroCaixaMovimentacao.Filial.Codigo = obj.Filial;
                financeiroCaixaMovimentacao.Caixa.Codigo = obj.CaixaObj.Codigo;
                financeiroCaixaMovimentacao.Usuario_Caixa = func;
                financeiroCaixaMovimentacao.Movimento_Filial = 0;
                financeiroCaixaMovimentacao.Movimento_Sequencia = 0;
                financeiroCaixaMovimentacao.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.SaidaTeclado.toStringDescription();
                financeiroCaixaMovimentacao.Data = DateTime.Now;
                financeiroCaixaMovimentacao.Descricao = descricao;
                financeiroCaixaMovimentacao.Dinheiro = Math.Abs(dinheiro) * -1;
                financeiroCaixaMovimentacao.Caixa_MovIde = obj.Ide;

                Financeiro_CaixaBLL.save(financeiroCaixaMovimentacao);

                // The receipt prints only when printing is requested, no external unit of work is
                // passed, and the entry is found stored. Note that it prints the original dinheiro
                // argument, not the negated value.
                if (imprimir && unitExterno == null && Financeiro_CaixaBLL.valExists(financeiroCaixaMovimentacao))
                    TicketBLL.printTermica_ComprovanteRetiradaCaixa(obj, func, dinheiro, descricao, planoConta, fornecedor);

                return financeiroCaixaMovimentacao;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Records a cash withdrawal: it saves the movement, then posts an outgoing entry with the
        /// amount negated by toNegativeValue. No transaction is opened here, so the caller decides
        /// whether the two saves are grouped.
        /// </summary>
        public static Entity.Financeiro_Caixa retirada(Entity.Financeiro_Caixa_Mov obj,
                                                    Entity.Funcionario func,
                                                    decimal dinheiro,
                                                    bool imprimir,
                                                    string descricao = "Retirada do caixa",
                                                    PlanoConta1 planoConta = null,
                                                    Cli_For fornecedor = null)
        {
            save(obj);

            Entity.Financeiro_Caixa financeiroCaixaMovimentacao = new Entity.Financeiro_Caixa();
            financeiroCaixaMovimentacao.Filial.Codigo = obj.Filial;
            financeiroCaixaMovimentacao.Caixa.Codigo = obj.CaixaObj.Codigo;
            financeiroCaixaMovimentacao.Usuario_Caixa = func;
            financeiroCaixaMovimentacao.Movimento_Filial = 0;
            financeiroCaixaMovimentacao.Movimento_Sequencia = 0;
            financeiroCaixaMovimentacao.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.SaidaTeclado.toStringDescription();
            financeiroCaixaMovimentacao.Data = DateTime.Now;
            financeiroCaixaMovimentacao.Descricao = descricao;
            financeiroCaixaMovimentacao.Dinheiro = dinheiro.toNegativeValue();
            financeiroCaixaMovimentacao.Caixa_MovIde = obj.Ide;

            Financeiro_CaixaBLL.save(financeiroCaixaMovimentacao);
            // Whether and how the receipt prints is decided inside imprimirFinanceiroCaixa.
            Financeiro_CaixaBLL.imprimirFinanceiroCaixa(imprimir, financeiroCaixaMovimentacao, func, obj, descricao, planoConta, fornecedor);

            return financeiroCaixaMovimentacao;
        }

        /// <summary>
        /// Credits cash to an open movement inside one transaction. It saves the movement, posts an
        /// incoming entry made positive by toPositiveValue, and writes a log entry.
        /// </summary>
        public static Entity.Financeiro_Caixa creditarTransaction(Entity.Financeiro_Caixa_Mov financeiroCaixaMovimentacao,
                                                                 Entity.Funcionario funcionarioOperacional,
                                                                 decimal dinheiro,
                                                                 string descricao,
                                                                 bool imprimir = true)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                save(financeiroCaixaMovimentacao);

                Entity.Financeiro_Caixa financeiroCaixa = new Entity.Financeiro_Caixa();
                financeiroCaixa.Filial.Codigo = financeiroCaixaMovimentacao.Filial;
                financeiroCaixa.Caixa.Codigo = financeiroCaixaMovimentacao.CaixaObj.Codigo;
                financeiroCaixa.Usuario_Caixa = funcionarioOperacional;
                financeiroCaixa.Movimento_Filial = 0;
                financeiroCaixa.Movimento_Sequencia = 0;
                financeiroCaixa.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.EntradaTeclado.toStringDescription();
                financeiroCaixa.Data = DateTime.Now;
                financeiroCaixa.Descricao = descricao;
                financeiroCaixa.Dinheiro = dinheiro.toPositiveValue();
                financeiroCaixa.Caixa_MovIde = financeiroCaixaMovimentacao.Ide;

                Financeiro_CaixaBLL.save(financeiroCaixa);
                // The log message reads the entry's Caixa_Mov object, while the link itself was
                // set through Caixa_MovIde above.
                LogBLL.save(Tipo.Permitir, $"Creditar caixa {financeiroCaixa.Caixa.Codigo} - Caixa mov:{financeiroCaixa.Caixa_Mov.Ide}", Tela.Creditar_Caixa, funcionarioOperacional);

                DbHelper.get.Commit();

                // The receipt is printed after the commit, and only when the entry is found
                // stored.
                if (imprimir && Financeiro_CaixaBLL.valExists(financeiroCaixa))
                    TicketBLL.printTermica_ComprovanteEntradaCaixa(financeiroCaixaMovimentacao, funcionarioOperacional, dinheiro, financeiroCaixa.Descricao);

                return financeiroCaixa;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Counts movements still open in the logged-in filial, across all registers and users.
        /// </summary>
        public static int countCaixasEmAberto()
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Fechamento, isAlias: false)}) AND ({SqlFilter.equal(() => db.tbl.Filial, isAlias: false)})";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fechamento), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo),
            };
            return db.count();
        }

        /// <summary>
        /// Builds a LINQ filter step by step. Only numbered movements (Mov_Caixa not 0) of the
        /// logged-in filial are included, and results are ordered newest number first.
        /// </summary>
        public static IQueryable<Entity.Financeiro_Caixa_Mov> list(bool caixaAberto, bool caixaFechado, DateTime dtIni, DateTime dtFim, int caixa, Entity.Funcionario func)
        {
            Expression<Func<Financeiro_Caixa_Mov, bool>> filter = null;

            Expression<Func<Financeiro_Caixa_Mov, bool>> mov_caixaFilter = (e => !e.Mov_Caixa.Equals(0) && e.Filial.Equals(Entity.Login.get.Filial.Codigo));
            filter = mov_caixaFilter;

            // caixaAberto takes precedence: when both flags are true only open movements are
            // listed, and when both are false open and closed are both included.
            if (caixaAberto)
            {
                Expression<Func<Financeiro_Caixa_Mov, bool>> caixaAbertoFilter = (e => e.Fechamento == new DateTime(1900, 1, 1));
                filter = filter.And(caixaAbertoFilter);
            }
            else if (caixaFechado)
            {
                Expression<Func<Financeiro_Caixa_Mov, bool>> caixaFechadoFilter = (e => e.Fechamento != new DateTime(1900, 1, 1));
                filter = filter.And(caixaFechadoFilter);
            }
            // The default date as dtIni or dtFim means "no bound" on that side.
            if (dtIni != new DateTime(1900, 1, 1))
            {
                Expression<Func<Financeiro_Caixa_Mov, bool>> aberturaFilter = (e => e.Abertura >= dtIni);
                filter = filter.And(aberturaFilter);
            }
            if (dtFim != new DateTime(1900, 1, 1))
            {
                // Moves the end bound to the last second of that day, so a date-only dtFim
                // includes the whole day. Example: midnight of day D becomes 23:59:59 of D.
                dtFim = dtFim.AddHours(23).AddMinutes(59).AddSeconds(59);
                Expression<Func<Financeiro_Caixa_Mov, bool>> aberturaFilter = (e => e.Abertura <= dtFim);
                filter = filter.And(aberturaFilter);
            }
            return db.listByJoinProd(filter, caixa, func).OrderByDescending(e => e.Mov_Caixa);
        }

        /// <summary>
        /// Closes a movement by posting all of its totals to the destination register. If the
        /// movement is already closed, only its conferência values are updated and the change is
        /// logged.
        /// </summary>
        public static void fecharTransaction(Entity.Financeiro_Caixa_Mov obj, decimal dinheiro, decimal cheque, decimal cartaoCredito, decimal cartaoDebito,
                                  decimal parceladoBoleto, decimal parceladoCarteira, decimal parceladoCarne, decimal outros)
        {
            try
            {
                // In bridge mode a movement without a number is replaced by the logged-in user's
                // open movement from the database, and that movement is also stored as the
                // session's CaixaMov.
                if (Login.get.ModoBridge && obj.Mov_Caixa.isZero())
                {
                    obj = Login.get.CaixaMov = getCaixaAbertoByUsuario(Login.get.User.Ide);
                }

                // Captures the conferência values before they are overwritten, so the log message
                // can show before and after.
                string descAlt = $"Alterou conferencia de Mov Caixa: {obj.Mov_Caixa}. Antes: {obj.getLogAlteracaoConfere()}";

                // atualizando os conferidos
                obj.Confere_Dinheiro = dinheiro;
                obj.Confere_Cheque = cheque;
                obj.Confere_Cartao_Credito = cartaoCredito;
                obj.Confere_Cartao_Debito = cartaoDebito;
                // The conferência card total comes from getConfereCartaoTotal after the credit and
                // debit fields are set, so it reflects the new values.
                obj.Confere_Cartao = obj.getConfereCartaoTotal();
                obj.Confere_Parcelamento_Boleto = parceladoBoleto;
                obj.Confere_Parcelamento_Carteira = parceladoCarteira;
                obj.Confere_Parcelamento_Carne = parceladoCarne;
                obj.Confere_Outros = outros;

                if (obj.isFechado())
                {
                    descAlt = $"{descAlt}Alterado para:  {obj.getLogAlteracaoConfere()}";

                    // Already closed: only the conferência values change, under the
                    // PermiteAlterarFechamentoCaixa log entry, and no amounts are moved.
                    LogBLL.save(Tipo.Permitir, descAlt, Tela.PermiteAlterarFechamentoCaixa);
                    save(obj);
                }
                else
                {
                    Entity.Caixa caixaDestino = CaixaBLL.get(obj.CaixaObj.Caixa_Destino);

                    //Obtém valores do caixa aberto
                    List<Entity.Financeiro_Caixa> caixaMovimentacao = Financeiro_CaixaBLL.getListByCaixaMovIde(obj.Ide);

                    decimal totalDinheiro = caixaMovimentacao.Sum(c => c.Dinheiro);

                    decimal totalCartao = caixaMovimentacao.Sum(c => c.Cartao);
                    decimal totalCartaoCredito = caixaMovimentacao.Sum(c => c.Cartao_Credito);
                    decimal totalCartaoDebito = caixaMovimentacao.Sum(c => c.Cartao_Debito);

                    decimal totalCheque = caixaMovimentacao.Sum(c => c.Cheque);

                    decimal totalParcelamentoBoleto = caixaMovimentacao.Sum(c => c.Parcelamento_Boleto);
                    decimal totalParcelamentoCarne = caixaMovimentacao.Sum(c => c.Parcelamento_Carne);
                    decimal totalParcelamentoCarteira = caixaMovimentacao.Sum(c => c.Parcelamento_Carteira);

                    decimal totalOutros = caixaMovimentacao.Sum(i => i.Outros);

                    decimal totalGeralValoresNoCaixa = totalDinheiro + totalCartao + totalCheque + totalParcelamentoBoleto + totalParcelamentoCarne + totalParcelamentoCarteira + totalOutros;
                    // Checked before any write. A closed movement never reaches this branch, so
                    // here the check mainly stops closing when the destination register is not
                    // configured.
                    validFechamento(obj, totalGeralValoresNoCaixa, caixaDestino);

                    //Obtém os recebíveis de cartão e cheque
                    List<Guid> chequeIdeRecebiveis = Financeiro_ContaBLL.listIdeRecebiveisSQL(Entity.Login.get.Filial.Codigo, obj.CaixaObj.Codigo, Entity.Financeiro_Conta.TIPO.Recebivel_Cheque.toStringDescription());
                    List<Guid> cartaoIdeRecebiveis = Financeiro_ContaBLL.listIdeRecebiveisSQL(Entity.Login.get.Filial.Codigo, obj.CaixaObj.Codigo, Entity.Financeiro_Conta.TIPO.Recebivel_Cartao.toStringDescription());

                    // The destination's open movement receives the incoming entry. If the
                    // destination is not open, its Ide is empty and destino.Caixa_MovIde stays
                    // empty.
                    Entity.Financeiro_Caixa_Mov financeiroCaixaMovDestino = getCaixa_MovDestino(obj);

                    Entity.Financeiro_Caixa origem = new Entity.Financeiro_Caixa();
                    origem.Filial = Entity.Login.get.copyFilial;
                    origem.Caixa = obj.CaixaObj;
                    origem.Usuario_Caixa = Entity.Login.get.copyUser;
                    origem.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.TransporteDeafaka.toStringDescription();
                    origem.Data = DateTime.Now;
                    origem.Descricao = obj.Mov_Caixa.Equals(0) ? $"Fechamento do caixa {obj.CaixaObj.Codigo} - ide {obj.Ide}" : $"Fechamento do caixa {obj.CaixaObj.Codigo} - movimento {obj.Mov_Caixa}";
                    origem.Caixa_MovIde = obj.Ide;
                    // The outgoing entry negates each total, so the closed movement's sums drop to
                    // zero. Example: totalDinheiro 70 posts -70 here and +70 on the destination.
                    origem.Dinheiro = totalDinheiro * -1;
                    origem.Cartao = totalCartao * -1;
                    origem.Cartao_Credito = totalCartaoCredito * -1;
                    origem.Cartao_Debito = totalCartaoDebito * -1;
                    origem.Cheque = totalCheque * -1;
                    origem.Parcelamento_Boleto = totalParcelamentoBoleto * -1;
                    origem.Parcelamento_Carne = totalParcelamentoCarne * -1;
                    origem.Parcelamento_Carteira = totalParcelamentoCarteira * -1;

                    // The transaction starts only after all reads and validation, and it covers
                    // the entries, the closing stamp and the receivable moves together.
                    DbHelper.get.BeginTransaction();

                    Financeiro_CaixaBLL.save(origem);

                    // If valInicializarCaixa says the destination register needs initialising for
                    // today, setInicializarCaixa runs before the incoming entry is saved.
                    if (Financeiro_CaixaBLL.valInicializarCaixa(Entity.Login.get.copyFilial.Codigo, caixaDestino.Codigo, DateTime.Now))
                    {
                        Financeiro_CaixaBLL.setInicializarCaixa(Entity.Login.get.copyFilial.Codigo, caixaDestino.Codigo, DateTime.Now, Entity.Login.get.copyUser);
                    }

                    Entity.Financeiro_Caixa destino = new Entity.Financeiro_Caixa();
                    destino.Filial = Entity.Login.get.copyFilial;
                    destino.Caixa = caixaDestino;
                    destino.Usuario_Caixa = Entity.Login.get.copyUser;
                    destino.Tipo_Movimentacao = Entity.Financeiro_Caixa.TIPO_MOVIMENTACAO.EntradaTransporteDeafaka.toStringDescription();
                    destino.Data = DateTime.Now;
                    destino.Descricao = $"Fechamento do caixa {obj.Caixa} transportado para o caixa {caixaDestino.Codigo}";
                    destino.Caixa_MovIde = financeiroCaixaMovDestino.Ide;
                    destino.Dinheiro = totalDinheiro;
                    destino.Cartao = totalCartao;
                    destino.Cartao_Credito = totalCartaoCredito;
                    destino.Cartao_Debito = totalCartaoDebito;
                    destino.Financeiro_Conta__Pais.AddRange(cartaoIdeRecebiveis);//join relaciona ao pai das contas, pois a abertura é sempre feita pela parcela principal ou pela de entrada
                    destino.Cheque = totalCheque;
                    destino.Financeiro_Conta__Pais.AddRange(chequeIdeRecebiveis);//join relaciona ao pai das contas, pois a abertura é sempre feita pela parcela principal ou pela de entrada

                    Financeiro_CaixaBLL.save(destino);

                    // The movement counts as closed from here on, because Fechamento no longer
                    // holds the default date.
                    obj.Fechamento = DateTime.Now;
                    obj.Fechamento_UsuarioObj = Entity.Login.get.copyUser;

                    save(obj);

                    // Receivables are reassigned only when ids were found, with one call per type.
                    if (chequeIdeRecebiveis.Any())
                    {
                        Financeiro_ContaBLL.upCaixaRecebiveis(Login.get.Filial.Codigo, obj.CaixaObj.Codigo, Entity.Login.get.Filial.Codigo, caixaDestino.Codigo, Entity.Financeiro_Conta.TIPO.Recebivel_Cheque.toStringDescription());
                    }

                    if (cartaoIdeRecebiveis.Any())
                    {
                        Financeiro_ContaBLL.upCaixaRecebiveis(Login.get.Filial.Codigo, obj.CaixaObj.Codigo, Entity.Login.get.Filial.Codigo, caixaDestino.Codigo, Entity.Financeiro_Conta.TIPO.Recebivel_Cartao.toStringDescription());
                    }

                    DbHelper.get.Commit();
                }
            }
            catch { DbHelper.get.Rollback(); throw; }
        }

        /// <summary>
        /// Requires the logged-in user to have an open movement in the current filial before sales
        /// can be received.
        /// </summary>
        public static void validCaixaAberto()
        {
            if (Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide).Ide.isEmpty())
                throw new ExceptionFP("É necessário abrir o caixa do usuário para efetuar o recebimento de vendas");
        }

        /// <summary>
        /// Counts the cancelled product lines of the given movements and sums their Valor_Final.
        /// Only effective, not reversed sales movements linked through cash entries are counted.
        /// </summary>
        public static Entity.Financeiro_Caixa_Mov getItensCancelados(List<Guid> caixaMovIde)
        {
            DAL.Financeiro_Caixa_MovDAL db = new DAL.Financeiro_Caixa_MovDAL();
            DAL.DataRecords.Financeiro_CaixaDR Financeiro_CaixaDR = new DAL.DataRecords.Financeiro_CaixaDR();
            DAL.DataRecords.MovimentoDR MovimentoDR = new DAL.DataRecords.MovimentoDR();
            DAL.DataRecords.Movimento_ProdutoDR Movimento_ProdutoDR = new DAL.DataRecords.Movimento_ProdutoDR();

            db.select = $@"COUNT(*), SUM({SqlField.tableAndField(() => Movimento_ProdutoDR.Valor_Final)}) ";

            // Join path: cash entry to sales movement through Movimento__Ide, then to its product
            // lines, so a line counts only when its movement has a cash entry in one of the given
            // movements.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, MovimentoDR.TABLE_ALIAS, () => Financeiro_CaixaDR.Movimento__Ide, () => MovimentoDR.Ide, Financeiro_CaixaDR.TABLE_ALIAS)}
                             {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, Movimento_ProdutoDR.TABLE_ALIAS, () => MovimentoDR.Ide, () => Movimento_ProdutoDR.Movimento__Ide)}";

            // A line counts when its Cancelado_Data differs from the default date and its Tipo is
            // Cancelado. The movement must be Efetivado and not Desefetivado.
            db.where = $@"({SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, caixaMovIde)}) 
                AND ({SqlFilter.equal(() => MovimentoDR.Efetivado, isAlias: false)}) 
                AND ({SqlFilter.equal(() => MovimentoDR.Desefetivado, isAlias: false)})
                AND ({SqlFilter.notEqual(() => Movimento_ProdutoDR.Cancelado_Data, isAlias: false)})
                AND ({SqlFilter.equal(() => Movimento_ProdutoDR.Tipo, isAlias: false)})";

            // The bit parameters are given as the strings "True" and "False", which the
            // SqlParameter converts to 1 and 0 for the Bit columns.
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get(() => Movimento_ProdutoDR.Cancelado_Data), System.Data.SqlDbType.DateTime, Tool.getDefaultDateTime()),
                SqlDbParameter.create(SqlFilter.get(() => Movimento_ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, Movimento_Produto.TIPO.Cancelado.toStringDescription())
            };
            return db.getTotalItensCancelados();
        }
    }
}
