/*
 * Extends the Produto repository with query methods. Each method builds SQL text by concatenating
 * the inherited select, join, where, groupby and orderby fragments and, in some methods, skip and
 * take. It then runs that text through db with the inherited param list and maps the rows with one
 * dedicated pair of tbl methods. Callers must set those fragments and parameters before calling,
 * and the selected columns must be the ones the chosen index/fill pair reads. When nothing
 * matches, list methods return an empty list and single-row methods return the freshly constructed
 * Produto.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.Interfaces;
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    public class ProdutoDAL : DbRepository<Produto, ProdutoDR>
    {
        /// <summary>
        /// Grouped, ordered and paged listing, so every selected column must be valid under
        /// groupby. SqlFunction.getPagination turns skip and take into the paging text appended
        /// after the ORDER BY.
        /// </summary>
        public List<Produto> listJoinAdicional()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @"
                    GROUP BY " + groupby + @"
                    ORDER BY " + orderby + @"
                    " + SqlFunction.getPagination(skip, take);

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The column index is built from the reader's schema once, before the
                        // first Read, and every row's fill reuses those ordinals.
                        tbl.buildIndexJoinAdicional(dr);
                        while (dr.Read())
                            list.Add(tbl.fillForJoinAdicional(dr));
                    }
                }
            }
            catch
            {
                // Rethrows the exception unchanged, so the caller sees the original exception and
                // stack trace.
                throw;
            }
            return list;
        }

        /// <summary>
        /// Fetches at most one product with TOP(1). There is no ORDER BY, so when several rows
        /// match, which one comes back is up to the database.
        /// </summary>
        public Produto getForMovimento()
        {
            var obj = new Produto();
            try
            {
                string cmdSql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        // The row must be read before buildIndex and fill touch it; HasRows being
                        // true guarantees this Read lands on a row.
                        dr.Read();
                        tbl.buildIndex(dr);
                        obj = tbl.fill(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            return obj;
        }

        /// <summary>
        /// Its own select, where and param arguments shadow the inherited fields of the same names.
        /// FROM is tbl.TABLE_ALIAS alone with no join, so where can only reference what that name
        /// exposes.
        /// </summary>
        public long getMax(string select, string where, List<SqlParameter> param)
        {
            try
            {
                string cmdSql = @"SELECT TOP(1) " + select + @" 
                    FROM " + tbl.TABLE_ALIAS + @"
                    WHERE " + where;

                string result = db.executeScalar(cmdSql, param.ToArray()).ToString();
                // A database NULL turns into an empty string and falls back to 0. For example, a
                // scalar of 57 gives "57", which parses to 57. Any non-integer text makes
                // long.Parse throw.
                long obj = long.Parse(string.IsNullOrEmpty(result) ? "0" : result);
                return obj;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Filtered by where only, with no ordering or paging, and mapped with the Fornecedores
        /// index/fill pair.
        /// </summary>
        public List<Produto> listJoinFornecedores()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinFornecedores(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinFornecedores(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Like listJoinAdicional without GROUP BY: filtered, ordered by orderby and paged by skip
        /// and take, using the ToSearch index/fill pair.
        /// </summary>
        public List<Produto> listJoinToSearch()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @" 
                    ORDER BY " + orderby + @"
                    " + SqlFunction.getPagination(skip, take);

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinToSearch(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinToSearch(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Returns every matching row in orderby order with no paging, so the whole result is
        /// materialised in the list.
        /// </summary>
        public List<Produto> listForSped()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @" 
                    ORDER BY " + orderby;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexForSped(dr);
                        while (dr.Read())
                            list.Add(tbl.fillForSped(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Rows are mapped through the ReajustePreco index/fill pair, so select must supply the
        /// columns those two methods read.
        /// </summary>
        public List<Produto> listJoinByClassificacao()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;
                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinReajustePreco(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinReajustePreco(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Single-row variant using the Unidade index/fill pair. The TOP(1) rule and the
        /// blank-result rule are the same as in getForMovimento.
        /// </summary>
        public Produto getJoinUnidade()
        {
            var obj = new Produto();
            try
            {
                string cmdSql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;
                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        tbl.buildIndexJoinUnidade(dr);
                        obj = tbl.fillJoinUnidade(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            return obj;
        }

        /// <summary>
        /// Single-row variant using the BuscaPreco index/fill pair. When no row matches, it returns
        /// the new Produto with its default values.
        /// </summary>
        public Produto getByBuscaPreco()
        {
            var obj = new Produto();
            try
            {
                string cmdSql = @"SELECT TOP(1) " + select + @"
                                FROM " + join + @"
                                WHERE " + where;
                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        tbl.buildIndexJoinByBuscaPreco(dr);
                        obj = tbl.fillJoinByBuscaPreco(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            return obj;
        }

        /// <summary>
        /// Maps rows through the Classificacao index/fill pair, so select must produce the columns
        /// that pair expects.
        /// </summary>
        public List<Produto> listJoinForIfood()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinClassificacao(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinClassificacao(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Has no try/catch of its own; exceptions still propagate, and the using block still
        /// disposes the reader.
        /// </summary>
        public List<Produto> listForImendes()
        {
            var list = new List<Produto>();
            string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

            using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinProdutoImendes(dr);
                    while (dr.Read())
                        list.Add(tbl.fillJoinProdutoImendes(dr));
                }
            }
            return list;
        }

        /// <summary>
        /// Grouped by groupby but neither ordered nor paged, so every group is returned and row
        /// order is not fixed.
        /// </summary>
        public List<Produto> listForMercos()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where + @"
                                GROUP BY " + groupby;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexProdutoForMercos(dr);
                        while (dr.Read())
                            list.Add(tbl.fillProdutoForMercos(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// The SQL has no WHERE clause, so any inherited where is ignored. Rows are limited only by
        /// the join and by paging with skip and take, while param is still passed for placeholders
        /// used in join.
        /// </summary>
        public List<Produto> listJoinCustoPadrao()
        {
            var list = new List<Produto>();

            try
            {
                string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                ORDER BY " + orderby + @"
                                " + SqlFunction.getPagination(skip, take);

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinCustoPadrao(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinCustoPadrao(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Filtered and ordered but not paged, mapped with the InformacaoNutricional index/fill
        /// pair.
        /// </summary>
        public List<Produto> listJoinInformacaoNutricional()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @"
                                FROM " + join + @" 
                                WHERE " + where + @"
                                ORDER BY " + orderby + @"";

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexForJoinInformacaoNutricional(dr);
                        while (dr.Read())
                            list.Add(tbl.fillForJoinInformacaoNutricional(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }

        /// <summary>
        /// Filtered by where only, unordered and unpaged, mapped with the NuvemShop index/fill
        /// pair.
        /// </summary>
        public List<Produto> listJoinForNuvemShop()
        {
            var list = new List<Produto>();
            try
            {
                string cmdSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

                using (SqlDataReader dr = db.executeQuery(cmdSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinNuvemShop(dr);
                        while (dr.Read())
                            list.Add(tbl.fillJoinNuvemShop(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return list;
        }
    }
}
