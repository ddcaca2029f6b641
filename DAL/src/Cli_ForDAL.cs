/*
 * Runs custom read queries for Cli_For records. Each method joins the shared select, join, where
 * and groupby text into one SQL string and sends it with the param values through
 * DataWorker.db.executeQuery. It then maps the rows with a matching pair of calls: one builds a
 * column index, the other fills an object per row. Those members must therefore be set for the
 * intended query before any of these methods is called.
 */
using System.Collections.Generic;
using DALCore.Databases;
using System.Data.SqlClient;
using Entity;
using DAL.DataRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlOrderBy;

namespace DAL
{
    public class Cli_ForDAL : DbRepository<Cli_For, Cli_ForDR>
    {
        /// <summary>
        /// Grouped report query over the joined tables. Each row is mapped through the
        /// report-specific index and fill pair on tbl.
        /// </summary>
        public List<Cli_For> listForRelatorioCliente() {
            List<Cli_For> list = new List<Cli_For>();
            try
            {
                var query = @"SELECT " + select + @"
                    FROM " + join + @" 
                    WHERE " + where + @" 
                    GROUP BY " + groupby;

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    // The column index is built only when rows exist, once and before the read
                    // loop; with no rows the method returns an empty list.
                    if (rs.HasRows)
                    {
                        tbl.buildForRelatorioCliente(rs);
                        while (rs.Read())
                        {
                            list.Add(tbl.fillForRelatorioCliente(rs));
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }

        /// <summary>
        /// Selects every field from tbl.allFields() across the join, without grouping, and maps
        /// rows with the repository's own buildIndex and fill rather than the tbl helpers.
        /// </summary>
        public List<Cli_For> listWithJoin() {
            List<Cli_For> list = new List<Cli_For>();
            try
            {
                var query = @"SELECT " + tbl.allFields() + @"
                    FROM " + join + @" 
                    WHERE " + where;

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        buildIndex(rs);
                        while (rs.Read())
                        {
                            list.Add(fill(rs));
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }

        /// <summary>
        /// Reads only from the main table alias, with no join, and groups the rows. Each row
        /// becomes an AreaEntrega instead of a Cli_For.
        /// </summary>
        public List<AreaEntrega> listBairrosFromClientes() {
            List<AreaEntrega> list = new List<AreaEntrega>();
            try
            {
                var query = @"SELECT " + select + @"
                    FROM " + tbl.TABLE_ALIAS + @" 
                    WHERE " + where + @" 
                    GROUP BY " + groupby;

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        tbl.buildIndexAreaEntrega(rs);
                        while (rs.Read())
                        {
                            list.Add(tbl.fillAreaEntrega(rs));
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }

        /// <summary>
        /// Ungrouped query over the join, mapped through the tbl helpers that also read the country
        /// and city columns.
        /// </summary>
        public List<Cli_For> listWithPaisCidade(){
            List<Cli_For> list = new List<Cli_For>();
            try
            {
                var query = @"SELECT " + select + @"
                    FROM " + join + @" 
                    WHERE " + where;

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        tbl.buildIndexWithPaisCidade(rs);
                        while (rs.Read())
                        {
                            list.Add(tbl.fillWithPaisCidade(rs));
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }
    }
}
