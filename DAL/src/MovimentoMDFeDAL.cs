/*
 * Loads MovimentoMDFe rows from a join query whose select, join and where text and parameters come
 * from the caller. Each row is mapped by tbl's join-movement index and fill methods. The result is
 * a new list, empty when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Interfaces;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class MovimentoMDFeDAL: DbRepository<MovimentoMDFe, MovimentoMDFeDR>
    {
        /// <summary>
        /// The arguments hide any repository members with the same names, so only the values passed
        /// in are used. param must not be null; pass an empty list when there are no parameters.
        /// </summary>
        public List<MovimentoMDFe> listJoinMovimentos(String select,
                                                      String join,
                                                      String where,
                                                      List<SqlParameter> param)
        {
            List<MovimentoMDFe> lista = new List<MovimentoMDFe>();

            try
            {
                String qry = "SELECT " + select + " \r\n" +
                             "FROM " + join + "\r\n" +
                             "WHERE " + where;

                SqlDataReader dr = DataWorker.db.executeQuery(qry, param.ToArray());
                using (dr)
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinMovimento(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillJoinMovimento(dr));
                    }
                }
            }
            catch { throw; }

            return lista;
        }
    }
}
