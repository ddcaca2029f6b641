/*
 * Runs two inventory queries from the inherited fragments, each executing one statement with the
 * param values and turning rows into RelRegistroInventario objects through tbl.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelRegistroInventarioDAL : DbRepository<RelRegistroInventario, DataRecords.RelRegistroInventarioDR>
    {
        #region LISTs
        /// <summary>
        /// Uses the default buildIndex and fill pair and groups the filtered rows, so the statement
        /// reads SELECT, FROM, WHERE, GROUP BY with all four fragments required.
        /// </summary>
        public List<RelRegistroInventario> listInventario()
        {
            var lista = new List<RelRegistroInventario>();

            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    // Without rows no index is built and the new list is returned empty.
                    if (dr.HasRows)
                    {
                        tbl.buildIndex(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fill(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
        /// <summary>
        /// No GROUP BY here; rows go through the InventarioByFilial index and fill pair instead of
        /// the default one.
        /// </summary>
        public List<RelRegistroInventario> listInventarioByFilial()
        {
            var lista = new List<RelRegistroInventario>();

            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexInventarioByFilial(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillInventarioByFilial(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
        #endregion
    }
}
