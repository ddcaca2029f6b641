/*
 * Business rules for the installments (parcelas) of a payment form: validation, upsert, listing
 * and building the installment set. save fills the Ide, validates the row, stamps DataAlteracao
 * unless the call comes from the bridge sync, and then chooses insert or update through a lookup
 * on Ide in valNotExists. saveByFormaPagamento links every installment to its parent and saves
 * them one by one. createParcelas prepares that list in memory first: it marks all existing rows
 * EXCLUIDO, then revives or adds the installment numbers that should exist. The list methods skip
 * EXCLUIDO rows, while listAllBridge returns every row changed in the sync window, deleted ones
 * included.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlOrderBy;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static Util.Extensions.EnumExtension;

using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.DecimalExtensions;
using static Util.Extensions.IntExtension;
using static BLL.BridgeBLL;

using static BLL.CommonBLL;

namespace BLL
{
    public class FormaPagamentoParcelaBLL
    {
        #region "Save / Del / Get / List"
        #region "Validation"
        /// <summary>
        /// Throws ExceptionFP with a user message on the first broken rule. A juros/desconto value
        /// needs a JurosTipo: JurosPerc 2 with JurosTipo 0 is rejected, while both values at zero
        /// pass with any type.
        /// </summary>
        public static void isValid(FormaPagamentoParcela obj) 
        {

            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.FormaPagamento__Ide.isEmpty()) throw new ExceptionFP("Parcela sem forma de pagamento relacionada.");
            if (obj.Parcela.isLessThanEqualToZero()) throw new ExceptionFP("Número de parcela inválido.");
            if ((obj.JurosValor.isGreaterThanZero() || obj.JurosPerc.isGreaterThanZero()) && obj.JurosTipo.isZero()) throw new ExceptionFP("Tipo de desc/juros obrigatório na parcela.");
        }
        public static void save(FormaPagamentoParcela obj)
        {
            var db = new FormaPagamentoParcelaDAL();

            // The Ide is filled here, before isValid runs its Ide rule.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);

            // During a bridge sync the incoming DataAlteracao is kept. Every other save stamps the
            // current time, and that column is what listAllBridge filters on.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

            // The existence query and the write are separate statements. The existence query only
            // decides between insert and update.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);

        }

        /// <summary>
        /// Saves the installments in list order and opens no transaction of its own. An exception
        /// from one installment stops the loop after the earlier ones were already written.
        /// </summary>
        public static void saveByFormaPagamento(FormaPagamento obj)
        {
            foreach (var parcela in obj.Parcela)
            {
                // The parent Ide is copied before each save, so the FormaPagamento__Ide rule in
                // isValid depends only on obj.Ide being set.
                parcela.FormaPagamento__Ide = obj.Ide;
                save(parcela);
            }
        }
        /// <summary>
        /// Looks up by Ide only, with no Status filter. A row already marked EXCLUIDO still counts
        /// as existing, so it is updated, not inserted again.
        /// </summary>
        public static bool valNotExists(FormaPagamentoParcela obj)
        {
            var db = new FormaPagamentoParcelaDAL();
            db.where = "(" + equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide ),
            };
            return db.notExists();
        }
        #endregion

        public static List<FormaPagamentoParcela> listByFormaPagamento(Guid ideFormaPagamento)
        {
            var db = new FormaPagamentoParcelaDAL();

            // Deleted installments are left out, and ordering by Parcela puts installment 1 first.
            db.where = "(" + equal(() => db.tbl.FormaPagamento__Ide) + ") AND (" + notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.FormaPagamento__Ide), SqlDbType.UniqueIdentifier, ideFormaPagamento ),
                create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt() ),
            };

            db.orderby = ascending(() => db.tbl.Parcela);

            return db.listOrderBy();
        }
        public static List<FormaPagamentoParcela> listByFormaPagamento(List<Guid> ideFormaPagamento)
        {
            // An empty Ide list returns a new empty list without running a query.
            if (!ideFormaPagamento.Any()) return new List<FormaPagamentoParcela>();

            var db = new FormaPagamentoParcelaDAL();

            // Only Status is added as a parameter; the Ide values are carried in the filter text
            // built by inForGuid.
            db.where = "(" + inForGuid(() => db.tbl.FormaPagamento__Ide, ideFormaPagamento) + ") AND (" + notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt() ),
            };

            // Rows come grouped by parent Ide. The order of installments inside a group is not set
            // here.
            db.orderby = ascending(() => db.tbl.FormaPagamento__Ide) ?? "";

            return db.listOrderBy();
        }
        public static List<FormaPagamentoParcela> listAllBridge()
        {
            var db = new FormaPagamentoParcelaDAL();

            // No Status filter, order or paging: every row whose DataAlteracao falls in
            // DateRangeToSync is returned.
            db.where = "(" + between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, DateRangeToSync.StartDate),
                create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, DateRangeToSync.EndDate),
            };

            return db.list();
        }
        /// <summary>
        /// Changes formaPagamento.Parcela in place and returns that same list instance; nothing is
        /// saved here.
        /// </summary>
        public static List<FormaPagamentoParcela> createParcelas(FormaPagamento formaPagamento, int comportamento, int dividirEm, int qtdeMaxima)
        {
            // Every existing installment first becomes EXCLUIDO, and only the numbers rebuilt
            // below go back to NOVO. Installments outside the new range therefore stay in the
            // list, marked for deletion when it is saved.
            foreach (var parcela in formaPagamento.Parcela) parcela.Status = Registro.Status.EXCLUIDO.toInt();

            if (formaPagamento.isAllowParcelas())
            {
                var de = 1;
                // With REPETIR_DIAS_FATURAMENTO a single installment numbered dividirEm is built.
                // For example, dividirEm 3 sets de and qtdeMaxima to 3, and the loop runs once
                // with i = 3. Otherwise the numbers run from 1 to qtdeMaxima, so qtdeMaxima 4
                // gives 1, 2, 3 and 4.
                if (comportamento.Equals(FormaPagamento.COMPORTAMENTO.REPETIR_DIAS_FATURAMENTO.toInt()))
                {
                    qtdeMaxima = de = dividirEm;
                }

                // Zero falls back to 1, so the loop builds at least one installment. A negative
                // qtdeMaxima with de = 1 makes the loop build nothing.
                if (qtdeMaxima.isZero()) qtdeMaxima = 1;
                if (de.isZero()) de = 1;
                for (int i = de; i <= qtdeMaxima; i++)
                {
                    // An existing installment with this number is reused with its Ide and other
                    // values, so a later save updates the same row. Only a missing number gets a
                    // new object, which is added to the list below.
                    var parcela = formaPagamento.Parcela.FirstOrDefault(i2 => i2.Parcela.Equals(i)) ?? new FormaPagamentoParcela();
                    parcela.Ide = parcela.Ide.genGuidIfEmpty();
                    parcela.FormaPagamento__Ide = formaPagamento.Ide;
                    parcela.Parcela = i;
                    parcela.Status = Registro.Status.NOVO.toInt();
                    if (!formaPagamento.Parcela.Any(i2 => i2.Parcela.Equals(i))) formaPagamento.Parcela.Add(parcela);
                }
            }
            else
            {
                // When installments are not allowed, only installment 1 is made active again; the
                // reuse rule is the same as in the loop.
                var parcela = formaPagamento.Parcela.FirstOrDefault(i2 => i2.Parcela.Equals(1)) ?? new FormaPagamentoParcela();
                parcela.Ide = parcela.Ide.genGuidIfEmpty();
                parcela.FormaPagamento__Ide = formaPagamento.Ide;
                parcela.Parcela = 1;
                parcela.Status = Registro.Status.NOVO.toInt();
                if (!formaPagamento.Parcela.Any(i2 => i2.Parcela.Equals(1))) formaPagamento.Parcela.Add(parcela);
            }

            return formaPagamento.Parcela;
        }
        #endregion
    }
}
