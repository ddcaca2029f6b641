using Util.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace BLL {
    namespace AjusteSped {
        /// <summary>
        /// Strategy that lists and rewrites the CFOP codes used on product movements within a
        /// period.
        /// </summary>
        public class AjusteSpedCfopBLL : AjusteSpedBLL {
            public override ObservableCollection<FromToCollection> getFields(DateRange periodo) {
                return listBetweenDateAsObservbleCollection(periodo);
            }

            public override void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo) {
                // An empty list skips the update, so no query is sent.
                if(fromTo.Any()) update(fromTo, periodo);
            }

            public static ObservableCollection<FromToCollection> listBetweenDateAsObservbleCollection(DateRange periodo) {
                return new ObservableCollection<FromToCollection>(listBetweenDate(periodo));
            }

            /// <summary>
            /// Grouping by CFOP returns each code used in the period once, in From.
            /// </summary>
            public static List<FromToCollection> listBetweenDate(DateRange periodo) {
                var db = createDalForListMovimentoEntradaBetweenDate(periodo);
                db.select = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.CFOP) + " AS " + DALCore.Databases.SqlRecords.SqlField.asTableAndField(() => db.tbl.From);
                db.groupby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.CFOP) ?? "";
                return db.listJoinGroupBy();
            }

            public static void update(ObservableCollection<FromToCollection> configs, DateRange periodo) {
                // Pairs are applied one by one; chained pairs such as A to B then B to C leave
                // rows that were A as C.
                foreach(var config in configs) updateOnDataBase(config.From, config.To, periodo);
            }

            public static void updateOnDataBase(string from, string to, DateRange periodo) {
                var db = new DAL.AjusteSpedDAL();
                db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.CFOP) ?? "";
                createJoin(db);
                // The "old" parameter holds the code being replaced, kept apart from the new value
                // bound to the same column name.
                db.where = $"({DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.CFOP, "old")} AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
                db.param = new List<System.Data.SqlClient.SqlParameter> {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP), System.Data.SqlDbType.VarChar, to),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.CFOP, "old"), System.Data.SqlDbType.VarChar, from),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Util.Extensions.EnumExtension.toStringDescription(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA))
                };
                // Without the period filter the update would reach every date, not just the chosen
                // range.
                getPeriodo(db, periodo);
                db.updateSpedFieldFromJoin();
            }
        }
    }
}
