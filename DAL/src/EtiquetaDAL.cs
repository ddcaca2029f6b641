/*
 * Loads label records through two joined queries that share one pattern. SQL is assembled from the
 * inherited select, join and where values (plus orderby, skip and take for the paged one) and run
 * with the inherited param list. Each row is mapped by a matching pair of index-building and fill
 * methods on tbl. The caller sets these query parts before calling, and with no rows an empty list
 * is returned.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class EtiquetaDAL : DbRepository<Etiqueta, EtiquetaDR>
    {
        /// <summary>
        /// execScalarJoin's value (field over join and where) as a whole number.
        /// </summary>
        public int execScalarIntJoin() => (int)execScalarJoin();

        public List<Etiqueta> listJoinOrderByPagination()
        {
            List<Etiqueta> listRetorno = new List<Etiqueta>();
            try
            {
                // Paging text from getPagination(skip, take) is appended after ORDER BY, so each
                // call returns one page in orderby order.
                string sql = "SELECT " + select + @" 
                    FROM " + join + "\r\n" +
                                @"WHERE " + where + " \r\n" +
                                @"ORDER BY " + orderby + "\r\n" +
                                SqlFunction.getPagination(skip, take);
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProdutoGrade(dr);
                        while (dr.Read())
                            listRetorno.Add(tbl.fillJoinProdutoGrade(dr));
                    }
                }

            }
            catch
            {
                throw;
            }

            return listRetorno;
        }

        public List<Etiqueta> listJoinGerenciarEtiquetas()
        {
            List<Etiqueta> listRetorno = new List<Etiqueta>();
            try
            {
                // There is no ORDER BY or paging here, so all matching rows come back in whatever
                // order the database returns; the trailing empty string adds nothing.
                string sql = "SELECT " + select + @" 
                                FROM " + join + "\r\n" +
                                @"WHERE " + where + "\r\n" +
                               @"";
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinGerenciarEtiqueta(dr);
                        while (dr.Read())
                            listRetorno.Add(tbl.fillJoinGerenciarEtiqueta(dr));
                    }
                }

            }
            catch
            {
                throw;
            }

            return listRetorno;
        }

    }
}
