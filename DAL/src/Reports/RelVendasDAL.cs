/*
 * Runs two sales queries built from the inherited fragments. Each executes one statement with the
 * param values and maps rows through its own tbl index and fill pair. Each returns an empty list
 * when nothing matches.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;

namespace DAL.Reports
{
    public class RelVendasDAL : DbRepository<Entity.Reports.RelVendas, DataRecords.RelVendasDR>
    {
        public List<Entity.Reports.RelVendas> listVendasProdutos()
        {
            var lista = new List<Entity.Reports.RelVendas>();
            try
            {
                // Filters then groups with no ORDER BY, so row order is whatever the database
                // returns.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The index is built once from the reader before the first Read and reused
                        // for every row.
                        tbl.buildIndexVendasProduto(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillVendasProduto(dr));
                    }
                }
            }
            catch
            {
                throw;
            }

            return lista;
        }
        public List<Entity.Reports.RelVendas> listForWidget()
        {
            var lista = new List<Entity.Reports.RelVendas>();
            try
            {
                // Adds ORDER BY to the listVendasProdutos shape, as in WHERE x GROUP BY p ORDER BY
                // p, and maps rows with the Widget index and fill pair.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @" 
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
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
    }
}
