/*
 * Lists the distinct CFOP codes on movement product lines for a period and rewrites them in bulk
 * from From/To pairs. getFields returns the grouped query as an ObservableCollection.
 * updateFields, when pairs exist, builds one parameterised UPDATE whose CASE and WHERE both index
 * the pairs, then hands the DAL to the base join and period helpers.
 */
using Util.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace BLL {
    namespace AjusteSped {
        public class AjusteSpedCfopBLL : AjusteSpedBLL {
            public override ObservableCollection<FromToCollection> getFields(DateRange periodo) {
                return listBetweenDateAsObservbleCollection(periodo);
            }

            public override void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo) {
                // An empty collection sends nothing, because with no pairs the CASE would hold no
                // WHEN branch and the WHERE an empty OR group.
                if(fromTo.Any()) update(fromTo, periodo);
            }

            public static ObservableCollection<FromToCollection> listBetweenDateAsObservbleCollection(DateRange periodo) {
                return new ObservableCollection<FromToCollection>(listBetweenDate(periodo));
            }

            public static List<FromToCollection> listBetweenDate(DateRange periodo) {
                var db = createDalForListMovimentoEntradaBetweenDate(periodo);
                // CFOP is aliased as From so each grouped row fills a FromToCollection's From, and
                // grouping on the same column gives one row per distinct code.
                db.select = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.CFOP) + " AS " + DALCore.Databases.SqlRecords.SqlField.asTableAndField(() => db.tbl.From);
                db.groupby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.CFOP) ?? "";
                return db.listJoinGroupBy();
            }

            public static void update(ObservableCollection<FromToCollection> configs, DateRange periodo) {
                // All pairs run in one update, so each line is matched by the code it had before it;
                // a later pair never rewrites a line that an earlier one changed, and swaps hold.
                updateOnDataBase(configs, periodo);
            }

            public static void updateOnDataBase(IEnumerable<FromToCollection> configs, DateRange periodo) {
                var db = new DAL.AjusteSpedDAL();
                // For two pairs this reads CFOP = CASE CFOP WHEN old0 THEN 0 WHEN old1 THEN 1 END,
                // with each branch naming a parameter, so values never enter the SQL text.
                db.field = $"{DALCore.Databases.SqlRecords.SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.CFOP)} = CASE {DALCore.Databases.SqlRecords.SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.CFOP)} {string.Join(" ", configs.Select((conf, i) => $"WHEN {DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP, "old" + i)} THEN {DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP, i.ToString())}"))} END";
                createJoin(db);
                // Only rows whose current CFOP matches some From are touched; otherwise the CASE,
                // having no ELSE, would set every other row to NULL.
                db.where = $"(({string.Join(" OR ", configs.Select((conf, i) => DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.CFOP, "old" + i)))}) AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
                // Each pair adds its To under suffix i and its From under old+i, in the same index
                // order as the CASE and WHERE, so the names line up.
                db.param = configs.SelectMany((conf, i) => new List<System.Data.SqlClient.SqlParameter> {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP, i.ToString()), System.Data.SqlDbType.VarChar, conf.To),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP, "old" + i), System.Data.SqlDbType.VarChar, conf.From)
                }).ToList();
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Util.Extensions.EnumExtension.toStringDescription(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA)));
                getPeriodo(db, periodo);
                db.updateSpedFieldFromJoin();
            }
        }
    }
}
