/*
 * Runs two stock queries over the inherited query fragments, each building one statement,
 * executing it with the param values and mapping rows through a paired buildIndex and fill call on
 * tbl.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;

namespace DAL.Reports
{
    public class Produto_DetalhesDAL : DbRepository<Produto_Detalhes, DataRecords.Produto_DetalhesDR>
    {
        #region LISTs
        public List<Produto_Detalhes> listEstoqueFiliais()
        {
            var lista = new List<Produto_Detalhes>();

            try
            {
                // No WHERE here: rows are only grouped and ordered, so groupby and orderby must
                // both be non-empty, as in GROUP BY a ORDER BY a.
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    // An empty result skips indexing and yields an empty list rather than null.
                    if (dr.HasRows)
                    {
                        tbl.buildIndexEstoqueFilial(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillEstoqueFilial(dr));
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
        /// Returns Movimento_ProdutoWrapper items instead of the repository's Produto_Detalhes
        /// entity, and filters with WHERE without grouping.
        /// </summary>
        public List<Movimento_ProdutoWrapper> listEstoqueDetalhes()
        {
            var lista = new List<Movimento_ProdutoWrapper>();

            try
            {
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexEstoqueDetalhes(dr, null);

                        while (dr.Read())
                            lista.Add(tbl.fillEstoqueDetalhes(dr));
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
