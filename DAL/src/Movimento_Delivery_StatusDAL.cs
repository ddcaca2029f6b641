/*
 * Runs one joined, ordered query built from the inherited select, join, where and orderby text
 * together with the param list, and maps each row into a list through tbl's movimento-join column
 * index. Callers must set those members before calling, and param must not be null. An empty
 * result gives an empty list.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class Movimento_Delivery_StatusDAL : DbRepository<Movimento_Delivery_Status, Movimento_Delivery_StatusDR>
    {
        public List<Movimento_Delivery_Status> listJoinReferenceIfood()
        {
            var lista = new List<Movimento_Delivery_Status>();
            try
            {
                //monta o sql
                var sql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where + @"
                                ORDER BY " + orderby;

                using (var dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The column index is built once from the reader, and only when rows
                        // exist, before any fill call reads columns through it.
                        tbl.buildIndexJoinMovimento(dr);
                        while (dr.Read())
                            lista.Add(tbl.fillJoinMovimento(dr));
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }
    }
}
