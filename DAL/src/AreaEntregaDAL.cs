/*
 * Lists AreaEntrega rows as grouped, ordered and paged results. The rows come from the table alias
 * held by tbl. The select, where, groupby, orderby, skip and take values must be set on the
 * inherited repository beforehand.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class AreaEntregaDAL: DbRepository<AreaEntrega, AreaEntregaDR>
    {
        public List<AreaEntrega> listAllAreasValor()
        {
            List<AreaEntrega> list = new List<AreaEntrega>();

            try
            {
                // Every select column must appear in groupby or sit inside an aggregate, as GROUP
                // BY requires. The paging text built from skip and take is appended after ORDER
                // BY.
                string sql =
                    "SELECT " + select + "\r\n" +
                    "FROM " + tbl.TABLE_ALIAS + "\r\n" +
                    "WHERE " + where + " \r\n" +
                    "GROUP BY " + groupby + "\r\n" +
                    "ORDER BY " + orderby + "\r\n" +
                    SqlFunction.getPagination(skip, take);

                SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        // Built once before rows are read; an empty result returns an empty list.
                        tbl.buildIndexAreasValor(dr);
                        while (dr.Read())
                            list.Add(tbl.fillAreasValor(dr));
                    }
                }
            }
            catch { throw; }

            return list;
        }
    }
}
