/*
 * Runs two commission queries of the same shape, WHERE then GROUP BY then ORDER BY, built from the
 * inherited fragments and executed with the param values. Both return RelComissoes lists but map
 * rows through different tbl index and fill pairs.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelComissoesDAL : DbRepository<Entity.Reports.RelComissoes, DataRecords.Reports.RelComissoesDR>
    {
        #region LISTs
        public List<Entity.Reports.RelComissoes> listForWidget()
        {
            var lista = new List<Entity.Reports.RelComissoes>();
            try
            {
                // All four clauses are always written: where x, groupby p and orderby p read as
                // SELECT ... FROM ... WHERE x GROUP BY p ORDER BY p; the reader is disposed even
                // when an error is rethrown.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @" 
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // Indexing happens once per result, before the first Read; with no rows
                        // the list comes back empty.
                        tbl.buildIndexWidget(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillWidget(dr));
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
        /// Identical SQL assembly to listForWidget; only the ComissoesPorProduto index and fill
        /// methods differ.
        /// </summary>
        public List<Entity.Reports.RelComissoes> listComissoesPorProduto()
        {
            var lista = new List<Entity.Reports.RelComissoes>();
            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @" 
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexComissoesPorProduto(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillComissoesPorProduto(dr));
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
