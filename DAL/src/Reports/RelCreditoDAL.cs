/*
 * Runs the extract query: select, join and where are joined into one SQL text and executed with
 * the param values. Each row is then filled by tbl after a single index build.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;

namespace DAL.Reports
{
    public class RelCreditoDAL : DbRepository<Entity.Reports.RelCreditos, DataRecords.Reports.RelCreditoDR>
    {
        public List<Entity.Reports.RelCreditos> listExtrato()
        {
            var lista = new List<Entity.Reports.RelCreditos>();
            try
            {
                // WHERE is always emitted, so where needs a condition; no rows gives an empty
                // list, not null.
                var sql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexExtrato(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillExtrato(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
    }
}
