/*
 * Manages the brackets of the Simples Nacional tax table: it validates, saves, reads and lists
 * them through TabelaSimplesNacionalDAL, and computes an effective rate from one bracket. Each
 * method builds a new DAL object, sets its where text and a matching parameter list, then calls
 * one query method. Filter placeholders and parameter names both come from SqlFilter on the same
 * column expression, with a suffix added when a column appears more than once. Saving runs
 * saveTransaction, then save, then isValid and isValidFaixa, and the DbHelper transaction wraps
 * all of it. Records with the deleted status are excluded from every query except listAllBridge
 * and the existence check in valNotExists.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using StatusReg = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class TabelaSimplesNacionalBLL
    {
        /// <summary>
        /// Throws ExceptionFP for the first missing required value, checking annex, upper limit and
        /// nominal rate in that order, and only then runs the overlap check. LimiteInferior is not
        /// checked, so a bracket may start at zero.
        /// </summary>
        public static void isValid(TabelaSimplesNacional obj)
        {
            if (obj.Anexo.isZero()) throw new ExceptionFP("Anexo é obrigatório.");
            if (obj.LimiteSuperior.isZero()) throw new ExceptionFP("Limite superior deve ser maior que zero.");
            if (obj.AliquotaNormal.isZero()) throw new ExceptionFP("Aliquota deve ser maior que zero.");
            isValidFaixa(obj);
        }

        public static void isValidFaixa(TabelaSimplesNacional obj)
        {
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            // Reports a conflict when another non-deleted bracket in the same annex contains the
            // new lower bound or the new upper bound, or lies entirely inside the new range. Bounds are inclusive, so brackets that share
            // an endpoint also conflict. Excluding the record's own Ide lets an update pass
            // against itself.
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.Ide)} AND 
                          {SqlFilter.notEqual(() => db.tbl.Status)} AND
                          {SqlFilter.equal(() => db.tbl.Anexo)} AND 
                          (({SqlFilter.lessEqual(() => db.tbl.LimiteInferior, null, "liInferior")} AND {SqlFilter.greaterEqual(() => db.tbl.LimiteSuperior, null, "liSuperior")}) OR 
                          ({SqlFilter.lessEqual(() => db.tbl.LimiteInferior, null, "lsInferior")} AND {SqlFilter.greaterEqual(() => db.tbl.LimiteSuperior, null, "lsSuperior")}) OR
                          ({SqlFilter.greaterEqual(() => db.tbl.LimiteInferior, null, "enInferior")} AND {SqlFilter.lessEqual(() => db.tbl.LimiteSuperior, null, "enSuperior")}))";
            // Each limit column is bound three times, so the suffixes keep the parameter names
            // apart. Both li parameters take the new lower bound, both ls parameters take the new
            // upper bound, and the en pair takes the new range itself. Example: a stored
            // 200000–300000 against a new 100000–500000 fails the li and ls tests but passes en
            // (200000 ≥ 100000 and 300000 ≤ 500000), so it conflicts.
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, StatusReg.Excluido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Anexo), System.Data.SqlDbType.Int, obj.Anexo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteInferior, null, "liInferior"), System.Data.SqlDbType.Decimal, obj.LimiteInferior),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteSuperior, null, "liSuperior"), System.Data.SqlDbType.Decimal, obj.LimiteInferior),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteInferior, null, "lsInferior"), System.Data.SqlDbType.Decimal, obj.LimiteSuperior),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteSuperior, null, "lsSuperior"), System.Data.SqlDbType.Decimal, obj.LimiteSuperior),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteInferior, null, "enInferior"), System.Data.SqlDbType.Decimal, obj.LimiteInferior),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteSuperior, null, "enSuperior"), System.Data.SqlDbType.Decimal, obj.LimiteSuperior),
            };
            if (db.exists())
                throw new Exception("Faixa de limites conflitaram.");
        }

        /// <summary>
        /// Returns true when no row has this Ide, whatever its status. A row marked deleted with
        /// the same Ide is therefore updated rather than inserted again.
        /// </summary>
        public static Boolean valNotExists(TabelaSimplesNacional obj)
        {
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        public static void save(TabelaSimplesNacional obj)
        {
            // Validation runs first, so nothing is written when any rule fails.
            isValid(obj);
            // A new record gets its Ide here. valNotExists then finds no row for it, which sends
            // the record to insert.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Wraps save in the shared DbHelper transaction. Any exception, including a validation or
        /// permission failure, rolls the transaction back and is rethrown.
        /// </summary>
        public static void saveTransaction(TabelaSimplesNacional obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // Bridge syncs skip the permission check, the log entry and the timestamp, so an
                // incoming record keeps the DataAlteracao it arrived with. Local saves stamp
                // DataAlteracao, and listAllBridge filters on that column.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.TabelaSimplesNacional, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.TabelaSimplesNacional.logGravou($"Ide: {obj.Ide}"), Tela.TabelaSimplesNacional);
                    obj.DataAlteracao = DateTime.Now;
                }
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                // throw; rethrows the original exception with its stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Looks up the bracket with this Ide and ignores it if it is marked deleted.
        /// </summary>
        public static TabelaSimplesNacional get(Guid pk)
        {
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.Ide)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, StatusReg.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Returns all brackets that are not marked deleted.
        /// </summary>
        public static List<TabelaSimplesNacional> list()
        {
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            db.where = $"{SqlFilter.notEqual(() => db.tbl.Status)}" ?? "";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, StatusReg.Excluido.toInt())
            };
            return db.list();
        }

        /// <summary>
        /// Selects brackets whose DataAlteracao falls within BridgeBLL.DateRangeToSync. Unlike
        /// list, there is no status filter, so rows marked deleted are returned too.
        /// </summary>
        public static List<TabelaSimplesNacional> listAllBridge()
        {
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            db.where = $"{SqlFilter.betweenOnlyDate(() => db.tbl.DataAlteracao, null, "IN", "FN")}" ?? "";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// Finds the non-deleted bracket of the given annex whose inclusive limits contain the
        /// annual NFSe revenue. It then turns that bracket's nominal rate and deduction into the
        /// effective percentage.
        /// </summary>
        internal static decimal getAliquotaIssPercAutomatico(int anexoSimplesNacional)
        {
            // Revenue is read once and used both to find the bracket and in the rate formula, so
            // the two always agree.
            decimal faturamento = TabelaSimplesNacionalFaturamentoBLL.getFaturamentoAnualNfse();
            TabelaSimplesNacionalDAL db = new TabelaSimplesNacionalDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.Anexo)} AND
                          {SqlFilter.lessEqual(() => db.tbl.LimiteInferior)} AND 
                          {SqlFilter.greaterEqual(() => db.tbl.LimiteSuperior)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Anexo), System.Data.SqlDbType.Int, anexoSimplesNacional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteInferior), System.Data.SqlDbType.Decimal, faturamento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.LimiteSuperior), System.Data.SqlDbType.Decimal, faturamento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, StatusReg.Excluido.toInt())
            };
            // The bracket's AliquotaNormal and ValorReduzir are the only fields the formula below
            // reads.
            TabelaSimplesNacional gravarSimples = db.get();
            // Effective rate = (revenue × nominal rate / 100 − deduction) / revenue × 100. For
            // example, revenue 300000, rate 10 and deduction 9000 give (30000 − 9000) / 300000 ×
            // 100 = 7. With no revenue yet (a business just started) the first bracket applies,
            // whose deduction is zero, so its nominal rate is the effective one.
            return faturamento.isZero() ? gravarSimples.AliquotaNormal : (faturamento * gravarSimples.AliquotaNormal / 100 - gravarSimples.ValorReduzir) / faturamento * 100;
        }
    }
}
