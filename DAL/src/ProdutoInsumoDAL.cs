/*
 * Adds one query to the generic repository that joins ProdutoInsumo rows with their products. The
 * SQL is assembled from the inherited select, join and where texts and run with the inherited
 * parameters. Each row is then mapped by the record's join-specific index and fill pair.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Collections.Generic;
using System.Linq;
using Entity.Reports;
using System.Data.SqlClient;
using DALCore.Interfaces;

namespace DAL
{
    public class ProdutoInsumoDAL : DbRepository<ProdutoInsumo, ProdutoInsumoDR>
    {
        public List<ProdutoInsumo> listJoinProdutos()
        {
            List<ProdutoInsumo> l = new List<ProdutoInsumo>();
            try
            {
                string sql = "SELECT " + select + " \r\n  FROM " + join + "\r\n" + "WHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    // An empty result skips building the index and returns an empty list.
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProdutos(dr);
                        while (dr.Read())
                            l.Add(tbl.fillJoinProdutos(dr));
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
