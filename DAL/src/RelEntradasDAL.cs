/*
 * Runs three report queries over entries, each assembled from the inherited select, join and where
 * texts and run with the inherited parameters. The methods differ only in which index and fill
 * pair on the record maps the columns, and the summary query adds the inherited groupby clause.
 * Each builds its column index once, before the first row, and returns an empty list when there
 * are no rows.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class RelEntradasDAL : DbRepository<RelEntradas, RelEntradasDR>
    {
        public List<RelEntradas> listContagens()
        {
            List<RelEntradas> l = new List<RelEntradas>();
            try
            {
                string sql = @"SELECT " + select +
                                "\r\nFROM " + join +
                                "\r\nWHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The index is built once per result and reused by every fill call in the
                        // loop below.
                        tbl.buildIndexJoinContagem(dr);
                        while (dr.Read())
                            l.Add(tbl.fillJoinContagem(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
        public List<RelEntradas> listJoinRelatorio()
        {
            List<RelEntradas> l = new List<RelEntradas>();
            try
            {
                string sql = @"SELECT " + select +
                                "\r\nFROM " + join +
                                "\r\nWHERE " + where;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // Same shape as listContagens, with the report index and fill pair.
                        tbl.buildIndexJoinRelatorio(dr);
                        while (dr.Read())
                            l.Add(tbl.fillJoinRelatorio(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return l;
        }
        public List<RelEntradas> listEntreadaResumido()
        {
            List<RelEntradas> l = new List<RelEntradas>();
            try
            {
                // In a grouped query, every selected column outside an aggregate must appear in
                // groupby, or SQL Server rejects the statement.
                string sql = @"SELECT " + select +
                                "\r\nFROM " + join +
                                "\r\nWHERE " + where +
                                "\r\nGROUP BY " + groupby;
                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexEntradaResumido(dr);
                        while (dr.Read())
                            l.Add(tbl.fillEntradaResumido(dr));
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
