using Util.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace BLL {
    namespace AjusteSped {
        /// <summary>
        /// Strategy that lists and rewrites the ICMS CST codes used on product movements within a
        /// period.
        /// </summary>
        public class AjusteSpedIcmsCstBLL : AjusteSpedBLL {
            public override ObservableCollection<FromToCollection> getFields(DateRange periodo) {
                return listBetweenDateAsObservbleCollection(periodo);
            }

            public override void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo) {
                // An empty list skips the update entirely, so no DAL object is built and nothing
                // reaches the database.
                if(fromTo.Any()) update(fromTo, periodo);
            }

            public static ObservableCollection<FromToCollection> listBetweenDateAsObservbleCollection(DateRange periodo) {
                return new ObservableCollection<FromToCollection>(listBetweenDate(periodo));
            }

            /// <summary>
            /// Groups on the CST so each distinct code in the period comes back once, placed in
            /// From with To left for the user to fill.
            /// </summary>
            public static List<FromToCollection> listBetweenDate(DateRange periodo) {
                var db = createDalForListMovimentoEntradaBetweenDate(periodo);
                db.select = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST) + " AS " + DALCore.Databases.SqlRecords.SqlField.asTableAndField(() => db.tbl.From);
                db.groupby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST) ?? "";
                return db.listJoinGroupBy();
            }

            public static void update(ObservableCollection<FromToCollection> configs, DateRange periodo) {
                // Each pair runs as its own update, in list order; if one pair's To equals a later
                // pair's From, rows changed by the first are changed again by the second.
                foreach(var config in configs) updateOnDataBase(config.From, config.To, periodo);
            }

            /// <summary>
            /// Sets every CST equal to from to the value to, only for goods-receipt rows inside the
            /// period's join and date filter, as the listing shows them.
            /// </summary>
            public static void updateOnDataBase(string from, string to, DateRange periodo) {
                var db = new DAL.AjusteSpedDAL();
                db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST) ?? "";
                createJoin(db);
                // The "old" suffix keeps the filter parameter apart from the SET parameter, since
                // both name the same column.
                db.where = $"({DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, "old")} AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
                db.param = new List<System.Data.SqlClient.SqlParameter> {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST), System.Data.SqlDbType.VarChar, to),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ICMS_CST, "old"), System.Data.SqlDbType.VarChar, from),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Util.Extensions.EnumExtension.toStringDescription(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA))
                };
                // The period filter is added after the join and the CST filter are set; leaving it
                // out would rewrite the code across all dates.
                getPeriodo(db, periodo);
                db.updateSpedFieldFromJoin();
            }
        }
    }
}
