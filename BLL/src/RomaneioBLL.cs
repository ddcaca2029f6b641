/*
 * Applies the business rules for Romaneio records: validation, saving with automatic numbering,
 * transactional save and delete, linking and unlinking Movimento records, completion, and queries.
 * Every query follows the same pattern: it builds a fresh RomaneioDAL, writes a where string with
 * SqlFilter helpers, adds parameters whose names come from SqlFilter.get on the same columns, and
 * then calls one DAL method. Public write operations run inside a DbHelper.get transaction, and on
 * any exception they roll back and rethrow. Login.get flags (ModoBridge, IsSyncBridge, BridgeOn)
 * change how numbering, DataAlteracao stamping and deletion behave. Reads skip rows whose Status
 * is ExcluidoPeloBridge, except listAllBridge.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Entity;
using static Util.Enumerators.Registro;
using Util.Exceptions;
using Util.Extensions;
using DAL;
using DAL.DataRecords;
using System.Data;
using DALCore.Databases;
using Util.Enumerators;

namespace BLL
{
    public class RomaneioBLL
    {
        /// <summary>
        /// Throws ExceptionFP at the first rule that fails, so the order of the checks decides
        /// which message the user sees.
        /// </summary>
        public static void isValid(Romaneio obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Romaneio não possui identificador.");
            if (obj.Situacao.Equals(Romaneio.SITUACAO.Todos.toInt())) throw new ExceptionFP("Situação não definida.");
            if (obj.Filial__Codigo.Equals(0)) throw new ExceptionFP("Não conseguimos identificar a filial.");
            // A Numero of zero is accepted only while ModoBridge or IsSyncBridge is on. Outside
            // those modes, save has already tried to fill it from nextNumero.
            if (!Login.get.ModoBridge && !Login.get.IsSyncBridge && obj.Numero.Equals(0)) throw new ExceptionFP("Número romaneio é obrigatório.");
            if (obj.Veiculo.Ide.isEmpty()) throw new ExceptionFP("Veículo no romaneio é obrigatório.");            
        }

        public static void isValidDelete(Guid pk)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (MovimentoBLL.valExistsRomaneio(pk)) throw new ExceptionFP("Existe movimento relacionado a esse romaneio.");
        }

        /// <summary>
        /// Looks up the row by Ide alone. save uses the result to choose between insert and update.
        /// </summary>
        public static bool valNotExists(Romaneio obj)
        {
            RomaneioDAL db = new RomaneioDAL();

            // The placeholder produced by SqlFilter.equal has to match the name that SqlFilter.get
            // gives the parameter for the same column, or the query has no value to bind.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide));
            
            return db.notExists();
        }

        /// <summary>
        /// Steps run in a fixed order: assign the Guid, stamp DataAlteracao, assign Numero,
        /// validate, then upsert. For example, with ModoBridge on, IsSyncBridge off and Numero 0,
        /// the number stays 0 and isValid still passes. This method opens no transaction of its
        /// own, so callers wrap it.
        /// </summary>
        public static void save(Romaneio obj)
        {            
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
            // During a bridge sync the incoming DataAlteracao is left as it is; in every other
            // case it becomes the current local time.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            if ((Login.get.IsSyncBridge && Login.get.ModoBridge && obj.Numero.Equals(0)) || (!Login.get.ModoBridge && obj.Numero.Equals(0))) obj.Numero = nextNumero();            
            isValid(obj);

            RomaneioDAL db = new RomaneioDAL();
            // The existence check and the write are two separate database calls.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// The transaction begins before the permission check, so a denied permission also goes
        /// through Rollback.
        /// </summary>
        public static void saveTransaction(Romaneio obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.Romaneio, Tipo.Gravar);

                save(obj);
                // The log is written only after save returns and before Commit. An exception from
                // either call reaches the catch and undoes the whole unit.
                LogBLL.save(Tipo.Gravar, Tela.Romaneio.logGravou(obj.Ide.ToString()), Tela.Romaneio, obj.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        
        /// <summary>
        /// Unlike saveTransaction, the validation and permission checks run before
        /// BeginTransaction.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.Romaneio, Tipo.Apagar);

                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.Romaneio.logApagou(pk.ToString()), Tela.Romaneio, pk);

                // When BridgeOn is false the row is physically deleted. When it is true, the
                // record is reloaded and marked ExcluidoPeloBridge instead.
                if (!Login.get.BridgeOn)
                {
                    RomaneioDAL db = new RomaneioDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>();
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk));
                    db.del();
                }
                else
                {
                    Romaneio romaneio = RomaneioBLL.get(pk);
                    romaneio.Status = (Registro.Status.ExcluidoPeloBridge).toInt();                    
                    // save stamps DataAlteracao with the current time unless IsSyncBridge is on,
                    // which puts the marked record inside listAllBridge's date window.
                    RomaneioBLL.save(romaneio);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deletes every row through the DAL, with no permission check, no log and no transaction
        /// here.
        /// </summary>
        public static void delAll()
        {
            RomaneioDAL db = new RomaneioDAL();
            db.delAll();
        }

        /// <summary>
        /// Reads the last Numero among rows whose Numero is greater than 0 and adds one, so a last
        /// value of 41 yields 42. The filter ignores Filial and Status, so numbering is shared by
        /// all branches and also counts bridge-deleted rows.
        /// </summary>
        public static int nextNumero()
        {
            RomaneioDAL db = new RomaneioDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Numero) ?? "";           
            db.where = "(" + SqlFilter.greater(() => db.tbl.Numero) + ")";
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Numero), SqlDbType.Int, 0));            

            return db.getLast() + 1;           
        }

        /// <summary>
        /// Counts the current login branch's romaneios that are not Finalizado or Cancelado and not
        /// marked ExcluidoPeloBridge.
        /// </summary>
        public static int countRomaneioEmAberto()
        {
            RomaneioDAL db = new RomaneioDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ") AND ("+SqlFilter.notInForInt(()=> db.tbl.Situacao, new List<int>() { Romaneio.SITUACAO.Finalizado.toInt(), Romaneio.SITUACAO.Cancelado.toInt() }) +") AND (" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ExcluidoPeloBridge.toInt()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo));
            return db.count();
        }
                
        #region ASSOCIAR ROMANEIO

        /// <summary>
        /// Requires a selected Ide, then calls isBlocked on the object exactly as passed in,
        /// without reloading it from the database.
        /// </summary>
        private static void isValidAssociar(Romaneio romaneio)
        {
            if (romaneio.Ide.isEmpty()) throw new ExceptionFP("Selecione um romaneio.");            
            romaneio.isBlocked();
        }  

        public static void associarMovimento(Romaneio romaneio, Movimento movimento)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.RomaneioAssociarMovimento, Tipo.Permitir);                

                isValidAssociar(romaneio);

                // Only the movimento is persisted here. The romaneio row itself is not saved.
                movimento.Romaneio = romaneio;
                MovimentoBLL.saveRomaneio(movimento);

                // The permission and log text use RomaneioAssociarMovimento, but the log entry is
                // filed under Tela.Romaneio and the romaneio's Ide.
                LogBLL.save(Tipo.Permitir, Tela.RomaneioAssociarMovimento.logPermitiu(romaneio.getLogAssociou(movimento)), Tela.Romaneio, romaneio.Ide);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        #endregion

        #region CONCLUIR MOVIMENTO

        /// <summary>
        /// Checks the bridge-mode block first, then checks the block state of the romaneio as
        /// stored in the database.
        /// </summary>
        private static void isValidConcluir(Romaneio romaneio)
        {
            CommonBLL.verifBlockedByModoBridge();
            isBlocked(romaneio);
        }

        private static void isBlocked(Romaneio romaneio)
        {
            // Reloads by Ide so the block check sees the stored state rather than the caller's
            // copy. An empty Ide returns a new empty Romaneio from get.
            Romaneio rom = RomaneioBLL.get(romaneio.Ide);
            rom.isBlocked();
        }

        /// <summary>
        /// Validation and the permission check run outside the transaction. The full save that
        /// follows may also assign a Numero and refresh DataAlteracao.
        /// </summary>
        public static void concluirMovimento(Romaneio romaneio)
        {
            try
            {
                isValidConcluir(romaneio);
                CommonBLL.valPermissao(Tela.Romaneio, Tipo.Gravar);

                DbHelper.get.BeginTransaction();
                // Once Finalizado, the romaneio is no longer counted by countRomaneioEmAberto.
                romaneio.Situacao = Romaneio.SITUACAO.Finalizado.toInt();                
                RomaneioBLL.save(romaneio);                
                LogBLL.save(Tipo.Gravar, Tela.Romaneio.logPermitiu(romaneio.getLogConcluiu), Tela.Romaneio, romaneio.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region REMOVER ASSOCIAÇÃO

        /// <summary>
        /// Checks the movimento first, then its link, then the block state of the linked romaneio
        /// as held in memory.
        /// </summary>
        private static void isValidRemoverAssociar(Movimento movimento)
        {
            if (movimento.Ide.isEmpty()) throw new ExceptionFP("Movimento não foi encontrado.");
            if (movimento.Romaneio.Ide.isEmpty()) throw new ExceptionFP("Movimento não está relacionado a um Romaneio.");            
            movimento.Romaneio.isBlocked();
        }
        public static void removerAssociarMovimento(Movimento movimento)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.RomaneioRemoverAssociarMovimento, Tipo.Permitir);

                isValidRemoverAssociar(movimento);
                // The log is written before unlinking because both its message and its target Ide
                // read movimento.Romaneio, which is replaced on the next line.
                LogBLL.save(Tipo.Permitir, Tela.RomaneioRemoverAssociarMovimento.logPermitiu(Romaneio.getLogRemoveuAssociacao(movimento)), Tela.Romaneio, movimento.Romaneio.Ide);

                // An empty Romaneio, whose Ide is empty, represents "no romaneio" when the
                // movimento is saved.
                movimento.Romaneio = new Romaneio();
                MovimentoBLL.saveRomaneio(movimento);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region get-list

        /// <summary>
        /// An empty pk returns a new Romaneio without running the query. Otherwise the query joins
        /// the vehicle and leaves out bridge-deleted rows.
        /// </summary>
        public static Romaneio get(Guid pk)
        {
            RomaneioDAL db = new RomaneioDAL();
            db.select = db.tbl.selectJoinVeiculo();
            db.join = db.tbl.joinVeiculo();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND ("+SqlFilter.notEqual(()=> db.tbl.Status)+")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ExcluidoPeloBridge.toInt()));

            return pk.isNotEmpty() ? db.getJoin() : new Romaneio();
        }

        /// <summary>
        /// Runs two queries: the header with calculated movement fields, then the related product
        /// lines.
        /// </summary>
        public static Romaneio getFull(Guid pk)
        {
            return pk.isNotEmpty() ? fillFullWithMovimentoRelacionado(getCalculateFieldsMovimento(pk)) : new Romaneio();
        }
        public static Romaneio fillFullWithMovimentoRelacionado(Romaneio romanio)
        {
            // The related lines are loaded only when the header came back with an Ide, so an empty
            // result skips the second query.
            if (romanio.Ide.isNotEmpty()) romanio.MovimentoRelacionado = listMovimentoProdutoRelacionadoRomaneio(romanio);
            return romanio;
        }

        /// <summary>
        /// Lists product lines of movimentos linked to this romaneio, limited to the transfer-note
        /// output and input types, joined with product, class, unit and client data. Bridge-deleted
        /// movimentos are excluded.
        /// </summary>
        public static List<Movimento_ProdutoWrapper> listMovimentoProdutoRelacionadoRomaneio(Romaneio romaneio)
        {
            RomaneioDAL db = new RomaneioDAL();
            // Movimento_ProdutoDR is created before the select and join builders below read from
            // it.
            db.tbl.MovimentoDR.Movimento_ProdutoDR = new Movimento_ProdutoDR();

            db.select = db.tbl.MovimentoDR.Movimento_ProdutoDR.selectJoinProdutoClasseUnidade() + ", " +
                        db.tbl.MovimentoDR.selectJoinCliente();

            db.join = db.tbl.MovimentoDR.Movimento_ProdutoDR.joinProdutoClasseUnidade() + @"
                " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide) + @"
                " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide);

            db.where = "(" + SqlFilter.equal(() => db.tbl.MovimentoDR.Romaneio__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @") AND 
                          (" + SqlFilter.inForString(() => db.tbl.MovimentoDR.Movimento_ProdutoDR.Tipo, new List<string>() { Movimento_Produto.TIPO.NotaFiscalDeTransferenciaSaida.toStringDescription(), Movimento_Produto.TIPO.NotaFiscalDeTransferenciaEntrada.toStringDescription() }) + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Romaneio__Ide), SqlDbType.UniqueIdentifier, romaneio.Ide));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.ExcluidoPeloBridge.toInt()));

            return db.listMovimentoProdutoRelacoinado();
        }

        /// <summary>
        /// Uses the same filter as get but selects the calculated movement fields. An empty pk
        /// again returns a new Romaneio.
        /// </summary>
        public static Romaneio getCalculateFieldsMovimento(Guid pk)
        {
            RomaneioDAL db = new RomaneioDAL();
            db.select = db.tbl.selectrJoinVeiculoCalculateFieldMovimento();
            db.join = db.tbl.joinVeiculoCalculateFieldMovimento();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ExcluidoPeloBridge.toInt()));

            return pk.isNotEmpty() ? db.getJoinSelectCalculateFieldsMovimento() : new Romaneio();
        }

        public static void isValidForSearch(DateTime datain, DateTime datafn)
        {
            // Both dates must be set. Equal dates are allowed, because only an end date earlier
            // than the start date fails.
            if (datain.isDefaultDate() || datafn.isDefaultDate()) throw new Util.Exceptions.ExceptionFP("Data inicial e final é obrigatória.");
            if (datafn < datain) throw new Util.Exceptions.ExceptionFP("Data final não pode ser anterior a data inicial.");
        }

        /// <summary>
        /// Filters on the Data column by date only, excludes bridge-deleted rows and pages with
        /// skip and take.
        /// </summary>
        public static List<Romaneio> list(DateTime dataIn, DateTime dataFn, int situacao, string order_by, int skip, int take)
        {
            RomaneioDAL db = new RomaneioDAL();         
            db.select = db.tbl.selectrJoinVeiculoCalculateFieldMovimento();
            db.join = db.tbl.joinVeiculoCalculateFieldMovimento();

            db.where = "(" + SqlFilter.betweenOnlyDate(() => db.tbl.Data, "IN", "FN") + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";           
            // A non-empty order_by from the caller is used exactly as given. Otherwise results are
            // sorted by Numero ascending.
            db.orderby = !string.IsNullOrEmpty(order_by) ? order_by : (SqlOrderBy.ascending(() => db.tbl.Numero) ?? "");

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.ExcluidoPeloBridge.toInt()));
            // .Date removes the time part, so both bounds are sent at midnight.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, dataIn.Date));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, dataFn.Date));            

            if (!situacao.Equals(Romaneio.SITUACAO.Todos.toInt()))
            {
                List<int> lSituacao;
                if (situacao.Equals(Romaneio.SITUACAO.EmberaberoOuNaoFinalizado.toInt()))
                    lSituacao = new List<int>() { Romaneio.SITUACAO.Aberto.toInt(), Romaneio.SITUACAO.LiberadoFaturamento.toInt(), Romaneio.SITUACAO.Faturado.toInt() };
                else
                    lSituacao = new List<int>() { situacao };

                db.where += " AND (" + SqlFilter.inForInt(() => db.tbl.Situacao, lSituacao) + ")";
            }            

            db.skip = skip;
            db.take = take;

            return db.listJoinOrderByPaginationSelectCalculateFieldsMovimento();
        }

        public static List<Romaneio> listAllBridge()
        {
            RomaneioDAL db = new RomaneioDAL();
            // There is no Status filter, so rows marked ExcluidoPeloBridge are returned too. The
            // full date-time range comes from BridgeBLL.DateRangeToSync.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate));

            return db.list();
        }
        #endregion
    }
}
