/*
 * Lists daily sales by payment from a grouped query assembled from the inherited select, join,
 * groupby, having and orderby texts. Each row is mapped with the record's generic buildIndex and
 * fill pair.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class RelVendasPorRecebimentoDiarioDAL : DbRepository<RelVendasPorRecebimentoDiario, RelVendasPorRecebimentoDiarioDR>
    {
        public List<RelVendasPorRecebimentoDiario> listRelVendasPorRecebimentoDiario()
        {
            List<RelVendasPorRecebimentoDiario> l = new List<RelVendasPorRecebimentoDiario>();
            try
            {
                // There is no WHERE clause: rows are filtered only after grouping, through HAVING,
                // so conditions there must use grouped columns or aggregates.
                string sql = @"SELECT " + select +
                                "\r\nFROM " + join +
                                "\r\nGROUP BY " + groupby +
                                "\r\nHAVING " + having +
                                "\r\nORDER BY " + orderby;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndex(dr);
                        while (dr.Read())
                        {
                            // The new instance is replaced by the one fill returns.
                            RelVendasPorRecebimentoDiario record = new RelVendasPorRecebimentoDiario();
                            record = tbl.fill(dr);
                            l.Add(record);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
    }
}
