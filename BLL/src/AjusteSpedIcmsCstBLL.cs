/*
 * Reads the distinct ICMS CST values of movement product lines within a period and replaces them
 * in one statement from user-edited From/To pairs. The listing side groups on the CST column and
 * aliases it as From. The update side builds a CASE keyed by indexed parameters, restricts it to
 * the old values and the ENTRADA movement type, and runs it through the base join and period
 * helpers.
 */
using Util.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace BLL {
    namespace AjusteSped {
        public class AjusteSpedIcmsCstBLL : AjusteSpedBLL {
            public override ObservableCollection<FromToCollection> getFields(DateRange periodo) {
                return listBetweenDateAsObservbleCollection(periodo);
            }

            public override void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo) {
                // With no pairs nothing runs, since the generated CASE and OR group would be
                // empty.
                if(fromTo.Any()) update(fromTo, periodo);
            }

            public static ObservableCollection<FromToCollection> listBetweenDateAsObservbleCollection(DateRange periodo) {
                return new ObservableCollection<FromToCollection>(listBetweenDate(periodo));
            }

            public static List<FromToCollection> listBetweenDate(DateRange periodo) {
                var db = createDalForListMovimentoEntradaBetweenDate(periodo);
                // The alias maps the CST into From, and the matching GROUP BY collapses repeated
                // codes so the user edits each value once; a null group-by falls back to empty.
                db.select = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST) + " AS " + DALCore.Databases.SqlRecords.SqlField.asTableAndField(() => db.tbl.From);
                db.groupby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST) ?? "";
                return db.listJoinGroupBy();
            }

            public static void update(ObservableCollection<FromToCollection> configs, DateRange periodo) {
                // All pairs run in one update, so each line is matched by the code it had before it;
                // a later pair never rewrites a line that an earlier one changed, and swaps hold.
                updateOnDataBase(configs, periodo);
            }

            /// <summary>
            /// Sets every CST equal to a pair's From to that pair's To, only for goods-receipt rows
            /// inside the period's join and date filter, as the listing shows them.
            /// </summary>
            public static void updateOnDataBase(IEnumerable<FromToCollection> configs, DateRange periodo) {
                var db = new DAL.AjusteSpedDAL();
                // Every WHEN compares the current CST to parameter old+i and yields parameter i; a
                // CST appearing in no pair is kept out by the WHERE, not by the CASE.
                db.field = $"{DALCore.Databases.SqlRecords.SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST)} = CASE {DALCore.Databases.SqlRecords.SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST)} {string.Join(" ", configs.Select((conf, i) => $"WHEN {DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, "old" + i)} THEN {DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, i.ToString())}"))} END";
                createJoin(db);
                // The OR list guards against the CASE returning NULL, and the Tipo test keeps the
                // change on ENTRADA movements.
                db.where = $"(({string.Join(" OR ", configs.Select((conf, i) => DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, "old" + i)))}) AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
                // Suffixes must match those used in the CASE and WHERE: index i carries To, and
                // old+i carries From.
                db.param = configs.SelectMany((conf, i) => new List<System.Data.SqlClient.SqlParameter> {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, i.ToString()), System.Data.SqlDbType.VarChar, conf.To),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, "old" + i), System.Data.SqlDbType.VarChar, conf.From)
                }).ToList();
                // The type value is the enum's description string, bound as VarChar like the CST
                // parameters.
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Util.Extensions.EnumExtension.toStringDescription(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA)));
                // The period filter is applied after field, join, where and parameters are set,
                // and only then is the update executed.
                getPeriodo(db, periodo);
                db.updateSpedFieldFromJoin();
            }
        }
    }
}
