/*
 * Keeps one revenue record per month for the logged-in user's branch. It validates, saves, reads
 * and lists these records, and measures sales from effected movements with authorized electronic
 * documents. Every query follows the same pattern: it builds a fresh DAL object, sets a WHERE
 * string and a parameter list whose names both come from SqlFilter.get on the same columns, and
 * then executes. Except for the Ide lookup in valNotExists and the sync listing, every record
 * query skips cancelled rows. saveTransaction wraps save in a database transaction and afterwards
 * refreshes Login.get.FaturamentoPendente through verifyFaturamentoPendente.
 */
using System;
using System.Collections.Generic;

using Util;
using Util.Extensions;
using Util.Enumerators;
using DALCore.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

using DAL.DataRecords;
using Entity;
using Exceptions = Util.Exceptions;

namespace BLL
{
    public class TabelaSimplesNacionalFaturamentoBLL
    {

        #region Validação

        /// <summary>
        /// Rejects a record whose Data is the default date, or whose month is already taken by
        /// another record. Either case throws ExceptionFP, which stops save before anything is
        /// written.
        /// </summary>
        public static void isValid(Entity.TabelaSimplesNacionalFaturamento obj)
        {
            if (obj.Data.isDefaultDate())
                throw new Exceptions.ExceptionFP("Data inválida.");
            if (valExistsData(obj))
                throw new Exceptions.ExceptionFP("Data duplicada.");
        }

        #endregion

        /// <summary>
        /// Returns true when a non-cancelled record with a different Ide exists for the login's
        /// branch in the same month. The parameter uses obj.Data.startOfMonth(), so a date on the
        /// 17th is compared as the 1st of its month; this matches the value that save stores.
        /// </summary>
        public static bool valExistsData(Entity.TabelaSimplesNacionalFaturamento obj)
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Ide) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Data) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data), System.Data.SqlDbType.DateTime, obj.Data.startOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt())
                };
            return db.exists();
        }

        /// <summary>
        /// Looks up the Ide alone, ignoring Status and branch. A cancelled row with the same Ide
        /// therefore counts as existing, and save updates it instead of inserting a new row.
        /// </summary>
        public static bool valNotExists(Entity.TabelaSimplesNacionalFaturamento obj)
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
                };
            return db.notExists();
        }

        /// <summary>
        /// The order of steps matters: validation runs first, while Data still holds the caller's
        /// value, and only then are the Ide, total and month start filled in for the write.
        /// </summary>
        public static void save(Entity.TabelaSimplesNacionalFaturamento obj)
        {
            isValid(obj);
            // A new record gets its key here, so the following valNotExists finds no match and the
            // record is inserted.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // FaturamentoTotal is stored from the entity's computed value, so later sums in
            // getFaturamentoAnualNfse read the stored column and do not recompute it.
            obj.FaturamentoTotal = obj.calcFaturamentoTotal;
            // Normalizing to the first of the month keeps stored dates aligned with the
            // month-start comparisons in valExistsData and the range queries below.
            obj.Data = obj.Data.startOfMonth();
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }


        /// <summary>
        /// Runs save inside a transaction. For ordinary users it first checks the write permission,
        /// writes a log entry and stamps DataAlteracao. Sync-bridge logins skip all three, so their
        /// incoming DataAlteracao is kept as received.
        /// </summary>
        public static void saveTransaction(Entity.TabelaSimplesNacionalFaturamento obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                if (!Entity.Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.TabelaSimplesNacionalFaturamento, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.TabelaSimplesNacionalFaturamento.logGravou(obj.Ide.ToString()), Tela.TabelaSimplesNacionalFaturamento);
                    // listAllBridge selects rows by DataAlteracao, so this stamp decides which
                    // changes fall inside a sync window.
                    obj.DataAlteracao = DateTime.Now;
                }
                save(obj);
                DbHelper.get.Commit();
                // Runs after the commit. The pending flag is recomputed only when an automatic ISS
                // operation exists; otherwise it is forced to false.
                Login.get.FaturamentoPendente = ClasseImpostoOperacaoBLL.existsOperacaoIssAutomatico() ? verifyFaturamentoPendente() : false;
            }
            catch
            {
                // Any failure, including validation or permission exceptions, rolls back the log
                // entry and the write together before rethrowing.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Fetches a record by key and filters out cancelled ones.
        /// </summary>
        public static Entity.TabelaSimplesNacionalFaturamento get(Guid pk)
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt())
                };
            return db.get();
        }

        #region Listar

        /// <summary>
        /// Covers the twelve full months before the current one. If now is in month M, the range
        /// runs from the start of M-12 to the end of M-1, so the current month is excluded. Results
        /// are newest first.
        /// </summary>
        public static List<Entity.TabelaSimplesNacionalFaturamento> listUltimoAnoByFilial()
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.Data) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-12).startOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-1).endOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo)
                };
            db.orderby = SqlOrderBy.descending(() => db.tbl.Data);
            return db.listOrderBy();
        }

        /// <summary>
        /// Lists every non-cancelled record of the branch with no date limit, newest first.
        /// </summary>
        public static List<Entity.TabelaSimplesNacionalFaturamento> listFaturamentosByFilial()
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo)
                };
            db.orderby = SqlOrderBy.descending(() => db.tbl.Data);
            return db.listOrderBy();
        }

        #endregion

        #region Sincronizar

        /// <summary>
        /// Selects rows whose DataAlteracao falls inside the bridge sync range, with no branch or
        /// Status filter, so cancelled rows are included.
        /// </summary>
        public static List<Entity.TabelaSimplesNacionalFaturamento> listAllBridge()
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = "(" + SqlFilter.betweenOnlyDate(() => db.tbl.DataAlteracao) + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
                };
            return db.list();
        }

        #endregion

        #region Faturamento

        /// <summary>
        /// Sums Total_Final of the branch's movements that are effected and not reversed. Each must
        /// have an effective date inside the month containing periodo and an electronic document
        /// whose status code is in listStatusAutorizada. The inner join drops movements without a
        /// document.
        /// </summary>
        public static decimal getFaturamentoPeriodo(System.DateTime periodo, bool faturamentoServico = false)
        {
            DAL.MovimentoDAL db = new DAL.MovimentoDAL();
            // The ?? "" fallback leaves the field empty when getSum yields null.
            db.field = SqlFunction.getSum(() => db.tbl.Total_Final, () => db.tbl.Total_Final) ?? "";
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.NFeDR.Movimento__Ide, db.tbl.TABLE_ALIAS) ?? "";
            db.where = SqlFilter.equal(() => db.tbl.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Desefetivado) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.Efetivado_Data) + @" AND
                          " + SqlFilter.inForInt(() => db.tbl.NFeDR.Codigo_Status, Entity.Movimento_NFe.listStatusAutorizada);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, true),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Desefetivado), System.Data.SqlDbType.Bit, false),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "IN"), System.Data.SqlDbType.DateTime, periodo.startOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "FN"), System.Data.SqlDbType.DateTime, periodo.endOfMonth())
                };

            // Service revenue counts only the NFSe model. Otherwise the sum counts NFe, NFCe and
            // CFe, so the two modes never overlap.
            if (faturamentoServico)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.NFeDR.Modelo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Modelo), System.Data.SqlDbType.Int, Entity.Movimento_NFe.MODELO.NFSe.toInt()));
            }
            else
            {
                System.Collections.Generic.List<int> modelos = new List<int>() { Entity.Movimento_NFe.MODELO.NFe.toInt(), Entity.Movimento_NFe.MODELO.NFCe.toInt(),Entity.Movimento_NFe.MODELO.CFe.toInt() };
                db.where += " AND " + SqlFilter.inForInt(() => db.tbl.NFeDR.Modelo, modelos);
            }

            return db.execScalarJoin();
        }

        /// <summary>
        /// Adds up the stored FaturamentoTotal of non-cancelled records for the branch over the
        /// same twelve-month window as listUltimoAnoByFilial.
        /// </summary>
        public static decimal getFaturamentoAnualNfse()
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.field = SqlFunction.getSum(() => db.tbl.FaturamentoTotal, () => db.tbl.FaturamentoTotal) ?? "";
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-12).startOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-1).endOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo)
                };
            return db.execScalarDecimal();
        }

        /// <summary>
        /// Counts non-cancelled records for the branch in the twelve full months before the current
        /// one.
        /// </summary>
        public static bool verifyFaturamentoPendente()
        {
            DAL.TabelaSimplesNacionalFaturamentoDAL db = new DAL.TabelaSimplesNacionalFaturamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-12).startOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, DateTime.Now.AddMonths(-1).endOfMonth()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo)
                };
            // save rejects a second non-cancelled record for the same month, so a count below 12
            // means at least one month of the window has no record.
            return db.count() < 12;
        }

        #endregion Faturamento

    }
}
