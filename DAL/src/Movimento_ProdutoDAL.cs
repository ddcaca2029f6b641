/*
 * Adds query methods to the Movimento_Produto repository. Each one concatenates SQL from clause
 * text, which comes either from inherited members (select, join, where, groupby, having, orderby,
 * skip, take) or from method arguments, and runs it through DataWorker.db. Rows are then mapped
 * with a matching pair on tbl: a buildIndex variant is called once when the reader has rows, then
 * a fill variant runs for each row. Callers set the clause members and param first; param must not
 * be null, because every method but one calls ToArray on it. Each list method returns an empty
 * list when no rows match, and errors are rethrown unchanged.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using DAL;

namespace DAL
{
    public class Movimento_ProdutoDAL : DbRepository<Movimento_Produto, Movimento_ProdutoDR>
    {
        /// <summary>
        /// The statement is SELECT, FROM and WHERE with no ORDER BY, so rows come in whatever order
        /// the database returns. Each row is mapped through tbl's produto-join index and fill pair.
        /// </summary>
        public List<Movimento_Produto> listJoinProduto()
        {
            var list = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProduto(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinProduto(dr));
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clause text and the parameter list arrive as arguments. These parameters shadow the
        /// inherited select, join, where and param members, so anything those members hold is
        /// ignored here. Each row becomes a Movimento_ProdutoWrapper via tbl's historico-cliente
        /// index and fillWrapper.
        /// </summary>
        public List<Movimento_ProdutoWrapper> listMovProdJoinForHistoricoCliente(string select, string join, string where, List<SqlParameter> param, string orderBy)
        {
            var list = new List<Movimento_ProdutoWrapper>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                ORDER BY " + orderBy;

                using (var dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinForHistoricoCliente(dr);
                        while (dr.Read())
                        {
                            var item = new Movimento_ProdutoWrapper();
                            // fillWrapper's result replaces the wrapper created on the line above,
                            // so only the returned object reaches the list.
                            item = tbl.fillWrapper(dr);

                            list.Add(item);
                        }
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This works like listMovProdJoinForHistoricoCliente but has no ORDER BY and no parameter
        /// list. executeQuery receives only the SQL, so the where text cannot use parameter names.
        /// Rows are mapped by the relacionados index and wrapper fill.
        /// </summary>
        public List<Movimento_ProdutoWrapper> listRelacionadosForHistoricoCliente(string select, string join, string where)
        {
            var list = new List<Movimento_ProdutoWrapper>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = DataWorker.db.executeQuery(sql))
                {
                   if (dr.HasRows)
                    {
                        tbl.buildIndexJoinRelacionadosForHistoricoCliente(dr);
                        while (dr.Read())
                        {
                            var item = new Movimento_ProdutoWrapper();
                            item = tbl.fillRelacionadosWrapper(dr);

                            list.Add(item);
                        }
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SqlFunction.getPagination(skip, take) is appended after the ORDER BY, so the page
        /// returned depends on orderby. Rows are mapped with the same produto-and-grade pair that
        /// listJoinProdutoAndGrade uses.
        /// </summary>
        public List<Movimento_Produto> listByMovimentoForContagem()
        {
            var lista = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                ORDER BY " + this.orderby + @"
                                " + SqlFunction.getPagination(skip, take);

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProdutoAndGrade(dr);
                        while (dr.Read())
                        {
                            Movimento_Produto item = new Movimento_Produto();
                            item = tbl.fillJoinProdutoAndGrade(dr);

                            lista.Add(item);
                        }
                    }
                }
                return lista;

            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// The query groups by the inherited groupby text and has no ORDER BY. Each grouped row
        /// maps to a MovimentoPedidoCompraVendaWrapper through tbl's pedido index, so select may
        /// only list grouped or aggregated columns.
        /// </summary>
        public List<MovimentoPedidoCompraVendaWrapper> listByCodigoProdutoJoinMovimento()
        {
            var list = new List<MovimentoPedidoCompraVendaWrapper>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @" 
                                GROUP BY " + groupby;

                using (var dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexForPedido(dr);
                        while (dr.Read())
                            list.Add(tbl.fillForPedido(dr));
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The this-qualified members are the same inherited ones the other methods use. Rows map
        /// to Movimento_ProdutoWrapper through the movimento-to-historico index and fill pair.
        /// </summary>
        public List<Movimento_ProdutoWrapper> listByProduto()
        {
            var lista = new List<Movimento_ProdutoWrapper>();

            try
            {
                var StrSql = @"SELECT " + this.select + @"
                                FROM " + this.join + @"
                                WHERE " + this.where + @"
                                ORDER BY " + this.orderby;

                using (SqlDataReader dr = DataWorker.db.executeQuery(StrSql, this.param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinMovimentoToHistorico(dr);
                        while (dr.Read())
                        {
                            lista.Add(tbl.fillMovimentoProdutoWrapperJoinMovimentoToHistorico(dr));
                        }
                    }
                }
                return lista;

            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// Returns one aggregate: the value from DataWorker.db.executeScalar is turned into text
        /// and read back with decimal.Parse. Both steps use the current culture, so 12.5 becomes
        /// "12,5" under a comma-decimal culture and parses back to 12.5. If the value is null,
        /// ToString throws NullReferenceException. A DBNull turns into an empty string, which
        /// decimal.Parse rejects with FormatException.
        /// </summary>
        public decimal calcSaldoFinalEstoque()
        {
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                return decimal.Parse(DataWorker.db.executeScalar(sql, param.ToArray()).ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// WHERE, GROUP BY and ORDER BY are combined in one statement. Both groupby and orderby
        /// must be set, because an empty one leaves a bare keyword and the statement fails to
        /// parse.
        /// </summary>
        public List<Movimento_Produto> listResumoProdutosVendidosByCaixaMov()
        {
            var list = new List<Movimento_Produto>();
            try
            {
                var sql = @"SELECT " + select + @"
                    FROM " + join + @" WHERE " + where + @" GROUP BY " + groupby + @" ORDER BY " + orderby;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexResumoProdutosVendidosByCaixaMov(dr);
                        while (dr.Read())
                            list.Add(tbl.fillResumoProdutosVendidosByCaixaMov(dr));
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same SELECT, FROM and WHERE shape as listJoinProduto, but rows are mapped through tbl's
        /// with-adicionais index and fill pair.
        /// </summary>
        public List<Movimento_Produto> listWithAdicionais()
        {
            var lista = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @" 
                                WHERE " + where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexListWithAdicionais(dr);
                        while (dr.Read())
                        {
                            Movimento_Produto item = new Movimento_Produto();
                            item = tbl.fillListWithAdicionais(dr);

                            lista.Add(item);
                        }
                    }
                }
                return lista;
            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// There is no WHERE clause: rows are filtered after grouping through the having text,
        /// which can still use the parameters in param.
        /// </summary>
        public List<Movimento_Produto> listGraficoDiarioVendaByProduto()
        {
            var lista = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                GROUP BY " + groupby + @"
                                HAVING " + having + @"
                                ORDER BY " + orderby;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexGraficoDiarioVendaByProduto(dr);
                        while (dr.Read())
                        {
                            lista.Add(tbl.fillGraficoDiarioVendaByProduto(dr));
                        }
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses WHERE before GROUP BY and has no HAVING. Rows are mapped with the same diario-venda
        /// index and fill pair as listGraficoDiarioVendaByProduto, so select must supply the
        /// columns that pair reads.
        /// </summary>
        public List<Movimento_Produto> listGraficoVendaByHora()
        {
            var lista = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby + @"
                                ORDER BY " + orderby;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexGraficoDiarioVendaByProduto(dr);
                        while (dr.Read())
                        {
                            lista.Add(tbl.fillGraficoDiarioVendaByProduto(dr));
                        }
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Pages with getPagination after ORDER BY, as listByMovimentoForContagem does. Rows are
        /// mapped through the base repository's own buildIndex and fill rather than a join-specific
        /// pair on tbl, so each row becomes a plain Movimento_Produto.
        /// </summary>
        public List<Movimento_Produto> listUltimasCompras()
        {
            var lista = new List<Movimento_Produto>();

            try
            {
                //monta o sql
                var StrSql = @"SELECT " + this.select + @" 
                    FROM " + this.join + @"
                    WHERE " + this.where + @"
                    ORDER BY " + this.orderby + @"
                    " + SqlFunction.getPagination(this.skip, this.take);

                using (SqlDataReader dr = DataWorker.db.executeQuery(StrSql, this.param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        base.buildIndex(dr);
                        while (dr.Read())
                            lista.Add(base.fill(dr));
                    }
                }
                return lista;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same query shape as listJoinProduto, mapped with the produto-and-grade pair. Unlike
        /// listByMovimentoForContagem, it adds no ORDER BY or pagination.
        /// </summary>
        public List<Movimento_Produto> listJoinProdutoAndGrade()
        {
            var list = new List<Movimento_Produto>();
            try
            {
                //monta o sql com join
                var sql = @"SELECT " + select + @"
                                FROM " + join + @"
                                WHERE " + where;

                using (var dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinProdutoAndGrade(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinProdutoAndGrade(dr));
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }
    }
}
