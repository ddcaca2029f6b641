/*
 * Fetches the first Movimento_Mesa row of a join query built from the inherited select, join and
 * where. Returns an empty Movimento_Mesa when nothing matches.
 */
using System.Data.SqlClient;
using DALCore.Interfaces;
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class Movimento_MesaDAL: DbRepository<Movimento_Mesa, Movimento_MesaDR>
    {
        public Movimento_Mesa getFirstJoinWithMesa()
        {
            Movimento_Mesa o = new Movimento_Mesa();

            try
            {
                string sql =
                    "SELECT TOP(1) " + select + "\r\n" +
                     "FROM " + join + "\r\n" +
                     "WHERE " + where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                    if (dr.HasRows)
                    {
                        // Read must come first, because values cannot be read before the reader is
                        // on a row. TOP(1) limits the result to that single row.
                        dr.Read();
                        tbl.buildIndexJoinWithMesa(dr);
                        o = tbl.fillJoinWithMesa(dr);
                    }
            }
            catch { throw; }

            return o;
        }
    }
}
