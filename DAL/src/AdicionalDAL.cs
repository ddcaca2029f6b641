/*
 * Reads Adicional rows through three query methods that share one flow. Each builds a SELECT from
 * the select, join and where text set on the inherited repository and runs it with its param list.
 * Each row is then mapped by a matching pair of tbl methods. Callers must set those members before
 * calling, since they are read at call time. Each method returns a new list, empty when nothing
 * matches, and database errors reach the caller unchanged.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.Interfaces;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class AdicionalDAL: DbRepository<Adicional, AdicionalDR>
    {
        public List<Adicional> getAdicionaisPDV()
        {
            List<Adicional> lista = new List<Adicional>();

            try
            {
                // The space and line break keep the clauses apart, so a select ending in a column
                // name never runs into FROM. The WHERE keyword is always written, so where must
                // hold a condition.
                string qry = "SELECT " + select + " " +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(qry, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        // The index is built once from the reader before the first Read, and every
                        // fill call reuses it. On an empty result it is skipped and tbl is left
                        // untouched.
                        tbl.buildIndexAdicionaisPDV(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillJoinAdicionaisPDV(dr));
                    }
                }
            }
            catch { throw; }

            return lista;
        }

        /// <summary>
        /// Same flow as getAdicionaisPDV, but rows are mapped by the product-join pair of tbl
        /// methods.
        /// </summary>
        public List<Adicional> listJoinProduto()
        {
            List<Adicional> list = new List<Adicional>();

            try
            {
                string sql = "SELECT " + select + " " +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProduto(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinJoinProduto(dr));
                    }
                }
            }
            catch { throw; }

            return list;
        }

        /// <summary>
        /// Same flow again, with rows mapped by the Ifood pair of index and fill methods on tbl.
        /// </summary>
        public List<Adicional> listAdicionaisForIfood()
        {
            List<Adicional> list = new List<Adicional>();

            try
            {
                string sql = "SELECT " + select + " " +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinIfood(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinIfood(dr));
                    }
                }
            }
            catch { throw; }

            return list;
        }
    }
}
