/*
 * Reads Movimento records and a few report rows from SQL Server, with one query shape per method.
 * Each method builds a SELECT from text fragments and runs it through DataWorker.db.executeQuery
 * with a parameter array. The fragments come from the method's arguments or, for parameterless
 * methods, from the inherited select, join, where, orderby, groupby, skip, take and param members,
 * which must be set before the call. The SqlDataReader goes to a matching pair of tbl calls: an
 * index step run once per result set, then a fill step per row. Single-row getters return a blank
 * Movimento when nothing matches, and list methods return an empty collection; several methods
 * fold joined header and item rows into one Movimento per Ide.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using Entity;
using Entity.Reports;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Linq;
using Util.Extensions;

namespace DAL
{
    /// <summary>
    /// Adds join- and report-specific readers to DbRepository&lt;Movimento, MovimentoDR&gt;.
    /// Parameterless methods read whatever the base members hold at call time. Methods with
    /// arguments use their parameters, because a parameter hides an inherited member of the same
    /// name; orderBy, with a capital B, is a different identifier from the inherited orderby.
    /// </summary>
    public class MovimentoDAL : DbRepository<Movimento, MovimentoDR>
    {
        /// <summary>
        /// Fetches at most one row of the NF join using only the caller's fragments and parameters.
        /// param must not be null, since ToArray is called on it. If the query yields no row, a new
        /// empty Movimento is returned, not null.
        /// </summary>
        public Movimento getJoinNF(string select, string join, string where, List<SqlParameter> param, string orderBy)
        {
            Movimento entity = new Movimento();

            // With TOP(1), the ORDER BY decides which row is returned when several match. The
            // fragments are spliced in as text, so only the values in param travel as SQL
            // parameters.
            string sqlCommand = $@"SELECT TOP(1) {select}
                FROM {join}
                WHERE {where}
                ORDER BY {orderBy}";

            // The reader is disposed when the using block ends, so every index and fill call has
            // to happen inside it, as it does here.
            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    dr.Read();
                    // In the single-row getters the index is built after the first Read, while
                    // most list methods build it before reading; in both cases it comes before any
                    // fill call.
                    tbl.buildIndexJoinNF(dr);
                    entity = tbl.fillJoinNF(dr);
                }
            }
            return entity;
        }

        /// <summary>
        /// Reads one aggregate row from tbl.TABLE_ALIAS alone, with no join, using the inherited
        /// select, where and param. The dictionary is returned from inside the using block, so the
        /// reader is disposed only after it is filled. When there is no row the result is null
        /// rather than an empty dictionary, so callers must check for null.
        /// </summary>
        public Dictionary<String, Decimal> getTotalDescontoMaisPromocao()
        {
            string sqlCommand = $@"SELECT TOP(1) {select}
                FROM {tbl.TABLE_ALIAS}
                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    dr.Read();
                    return tbl.fillTotalDescontoMaisPromocao(dr);
                }
            }
            return null;
        }

        /// <summary>
        /// Same single-row query as getTotalDescontoMaisPromocao, but mapped to a Movimento; with
        /// no row it returns a blank Movimento instead of null.
        /// </summary>
        public Movimento getTotalComissao()
        {
            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT TOP(1) {select}
                FROM {tbl.TABLE_ALIAS}
                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    dr.Read();
                    entity = tbl.fillTotalComissao(dr);
                }
            }
            return entity;
        }

        /// <summary>
        /// Paged OS history list built only from the arguments. skip and take go to
        /// SqlFunction.getPagination, whose text follows ORDER BY, so orderBy fixes which rows fall
        /// on each page.
        /// </summary>
        public List<Movimento> listJoinOS(string select, string join, string where, string orderBy, int skip, int take, List<SqlParameter> param)
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderBy}
                {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    // The index is built once per result set before the first Read; each row then
                    // becomes one Movimento, with no grouping.
                    tbl.buildIndexJoinHistoricoOS(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillJoinHistoricoOS(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Parameterless counterpart of listJoinOS for the search join: the fragments, the paging
        /// values and param all come from the inherited members.
        /// </summary>
        public List<Movimento> listJoinSearch()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderby}
                {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinSearch(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillJoinSearch(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Unpaged search including NFe columns, built from the arguments; every returned row
        /// becomes one Movimento in server order after orderBy.
        /// </summary>
        public List<Movimento> listJoinSearchWithNFe(string select, string join, string where, string orderBy, List<SqlParameter> param)
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderBy}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinForSearchWithNFe(dr);
                    while (dr.Read())
                    {
                        Movimento entity = tbl.fillJoinForSearchWithNFe(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Returns an ObservableCollection rather than a List, so the result raises
        /// collection-change notifications when items are later added or removed. The query is
        /// paged with the inherited skip and take.
        /// </summary>
        public ObservableCollection<Movimento> listJoinContigencia()
        {
            ObservableCollection<Movimento> lstEntity = new ObservableCollection<Movimento>();

            string sqlCommand = $@"SELECT {select}
                            FROM {join}
                            WHERE {where}
                            ORDER BY {orderby}
                            {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexListContigencia(dr);
                    while (dr.Read())
                    {
                        Movimento entity = tbl.fillJoinListContigencia(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Paged MDFe list built from the inherited fragments; each row becomes one Movimento
        /// through the MDFe index and fill pair.
        /// </summary>
        public List<Movimento> listJoinMDFe()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderby}
                {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexListMDFe(dr);
                    while (dr.Read())
                    {
                        Movimento entity = tbl.fillJoinListMDFe(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// NF report list without pagination text, so every matching row is read into memory in
        /// orderby order.
        /// </summary>
        public List<Movimento> listJoinNf()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinRelatNF(dr);
                    while (dr.Read())
                    {
                        Movimento entity = tbl.fillJoinRelatNF(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Like listJoinOS, but with rows made distinct; the rows go through the same HistoricoOS
        /// index and fill pair.
        /// </summary>
        public List<Movimento> listJoinOSDistinct(string select, string join, string where, string group, string orderBy, int skip, int take, List<SqlParameter> param)
        {
            List<Movimento> lstEntity = new List<Movimento>();

            // In SQL Server, DISTINCT applies to the whole select list, so the parentheses around
            // MovimentoDR.Ide do not limit it to that column. Rows are de-duplicated over Ide plus
            // the caller's columns. SQL Server also requires ORDER BY items to appear in the
            // select list when DISTINCT is used.
            string sqlCommand = $@"SELECT DISTINCT(MovimentoDR.Ide), {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderBy}
                {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinHistoricoOS(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillJoinHistoricoOS(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Reads every row of the PedidosEmEspera join with no ORDER BY or paging, so the list
        /// follows whatever order the server returns.
        /// </summary>
        public List<Movimento> listJoinForPedidosEmEspera()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexForPedidosEmEspera(dr);
                    while (dr.Read())
                    {
                        Movimento entity = tbl.fillForPedidosEmEspera(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Folds a header-plus-product join into one Movimento per Ide, each carrying its product
        /// rows in Produtos. Rows with the same Ide must arrive consecutively, which the inherited
        /// orderby has to ensure; a split run produces that Movimento once per run.
        /// </summary>
        public List<Movimento> listJoinProdutos()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                FROM {join}
                WHERE {where}
                ORDER BY {orderby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinProdutos(dr);

                    // new Guid() equals Guid.Empty, so the first row whose Ide is non-null and
                    // non-empty always opens a header.
                    Guid previousIde = new Guid();
                    Movimento entity = new Movimento();

                    // The first row is read explicitly, because HasRows has already shown it
                    // exists, and the do-while then treats it like the rest. Trace for Ides A, A,
                    // B: row 1 opens header A, and the blank starter is not added because its Ide
                    // is empty. Row 2 matches A and only adds a product. Row 3 differs, so A is
                    // added and header B is opened. After the loop B is added, giving A with 2
                    // products and B with 1.
                    dr.Read();
                    do
                    {
                        // A row with a null Ide, or one equal to the previous Ide, opens no
                        // header, but its product still goes to the current entity. On a first row
                        // that entity is the blank starter, which is dropped once a real header
                        // appears.
                        if (dr[tbl.Ide] != DBNull.Value && !dr.toGuid(tbl.Ide).Equals(previousIde))
                        {
                            if (!entity.Ide.Equals(Guid.Empty))
                                lstEntity.Add(entity);

                            entity = new Movimento();
                            entity = tbl.fillJoinProdutosCabecalho(dr);
                            // The grouping key is the Ide of the filled header, so later rows are
                            // compared against what the header fill returned.
                            previousIde = entity.Ide;
                        }
                        // Every row, including the one that opened the header, contributes exactly
                        // one product, built by tbl.Movimento_ProdutoDR.
                        entity.Produtos.Add(tbl.Movimento_ProdutoDR.fillJoinProduto(dr));
                    } while (dr.Read());
                    // The loop never adds the last group, so it is added here. If every row had a
                    // null Ide, this adds the blank starter holding all the products.
                    lstEntity.Add(entity);
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Same fold-by-Ide loop as listJoinProdutos, with the header taken from the RelMovimentos
        /// fill and the products again from Movimento_ProdutoDR. The check on the previous entity
        /// uses the isNotEmpty extension instead of comparing with Guid.Empty.
        /// </summary>
        public List<Movimento> listJoinRelMovimentos()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                            FROM {join}
                            WHERE {where}
                            ORDER BY {orderby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexRelMovimentos(dr);

                    Guid previousIde = Guid.Empty;
                    Movimento entity = new Movimento();

                    dr.Read();
                    do
                    {
                        if (dr[tbl.Ide] != DBNull.Value && !dr.toGuid(tbl.Ide).Equals(previousIde))
                        {
                            if(entity.Ide.isNotEmpty())
                                lstEntity.Add(entity);

                            entity = new Movimento();
                            entity = tbl.fillJoinRelMovimentos(dr);
                            previousIde = entity.Ide;
                        }
                        entity.Produtos.Add(tbl.Movimento_ProdutoDR.fillJoinProduto(dr));
                    } while (dr.Read());
                    lstEntity.Add(entity);
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Grouped and paged: GROUP BY precedes ORDER BY and the pagination text, so SQL Server
        /// only accepts grouped columns or aggregates in orderby. Each group row becomes one
        /// Movimento.
        /// </summary>
        public List<Movimento> listContagens()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select}
                            FROM {join}
                            WHERE {where}
                            GROUP BY {groupby}
                            ORDER BY {orderby}
                            {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexContagens(dr);
                    while (dr.Read())
                    {
                        Movimento entity = new Movimento();
                        entity = tbl.fillContagens(dr);
                        lstEntity.Add(entity);
                    }
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Paged, ordered lookup mapped by the BuscaPdv index and fill pair, one Movimento per row.
        /// </summary>
        public List<Movimento> listBuscaVendaPdv()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select}
                            FROM {join}
                            WHERE {where}
                            ORDER BY {orderby}
                            {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexForBuscaPdv(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillForBuscaPdv(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Uses the base buildIndex and fill rather than a join-specific pair, so rows are mapped
        /// as plain Movimento records. DISTINCT removes duplicate rows the join may produce, and
        /// without ORDER BY the order is not fixed.
        /// </summary>
        public List<Movimento> listNotasCanceladas()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT DISTINCT {select} FROM {join} WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndex(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fill(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Groups by the inherited groupby and orders the grouped rows; each group becomes one
        /// Movimento through the ResumoVendedorByCaixaMov pair.
        /// </summary>
        public List<Movimento> listResumoVendedorByCaixaMov()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select}
                FROM {join} WHERE {where} GROUP BY {groupby} ORDER BY {orderby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexResumoVendedorByCaixaMov(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillResumoVendedorByCaixaMov(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Ungrouped and unordered; each row read becomes one Movimento.
        /// </summary>
        public List<Movimento> listResumoModoConsumoByCaixaMov()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} FROM {join} WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexResumoModoConsumoByCaixaMov(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillResumoModoConsumoByCaixaMov(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Grouped by the inherited groupby but without ORDER BY, so the groups come back in
        /// whatever order the server returns.
        /// </summary>
        public List<Movimento> listResumoMovCanceladosByCaixaMov()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} FROM {join} WHERE {where} GROUP BY {groupby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexResumoMovCanceladosByCaixaMov(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillResumoMovCanceladosByCaixaMov(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Folds header and item rows into one Movimento per Ide with the same grouping as
        /// listJoinProdutos, with items from fillItemResumoItensCanceladosByCaixaMov. The query has
        /// no ORDER BY, so keeping rows of one Ide adjacent depends on the order the server
        /// returns.
        /// </summary>
        public List<Movimento> listResumoItensCanceladosByCaixaMov()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            // The accumulator is declared outside the using block; the blank starter reaches the
            // list only when no row carries a usable Ide.
            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT {select} FROM {join} WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                Guid previousIde = new Guid();
                // Read replaces the HasRows check: it consumes the first row, and when it returns
                // false the list stays empty. The index is therefore built with the reader already
                // on row one.
                if (dr.Read())
                {
                    tbl.buildIndexResumoItensCanceladosByCaixaMov(dr);

                    do
                    {
                        if (dr[tbl.Ide] != DBNull.Value && !dr.toGuid(tbl.Ide).Equals(previousIde))
                        {
                            if (!entity.Ide.Equals(Guid.Empty))
                                lstEntity.Add(entity);

                            entity = new Movimento();
                            entity = tbl.fillCabecalhoResumoItensCanceladosByCaixaMov(dr);
                            previousIde = entity.Ide;
                        }
                        entity.Produtos.Add(tbl.fillItemResumoItensCanceladosByCaixaMov(dr));
                    } while (dr.Read());
                    // Adds the final group, which the loop never reaches.
                    lstEntity.Add(entity);
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Same fold as listResumoItensCanceladosByCaixaMov, with header and item rows taken from
        /// the IsencaoTaxaServico fill pair.
        /// </summary>
        public List<Movimento> listResumoIsencaoTaxaServicoByCaixaMov()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT {select} FROM {join} WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                Guid previousIde = new Guid();
                if (dr.Read())
                {
                    tbl.buildIndexResumoIsencaoTaxaServicoByCaixaMov(dr);

                    do
                    {
                        if (dr[tbl.Ide] != DBNull.Value && !dr.toGuid(tbl.Ide).Equals(previousIde))
                        {
                            if (!entity.Ide.Equals(Guid.Empty))
                                lstEntity.Add(entity);

                            entity = new Movimento();
                            entity = tbl.fillCabecalhoResumoIsencaoTaxaServicoByCaixaMov(dr);
                            previousIde = entity.Ide;
                        }
                        entity.Produtos.Add(tbl.fillItemResumoIsencaoTaxaServicoByCaixaMov(dr));
                    } while (dr.Read());
                    lstEntity.Add(entity);
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Produces Rel_Vendas_PorCFOP report rows instead of Movimento, one per group of the
        /// inherited groupby. With no ORDER BY they come back in server order.
        /// </summary>
        public List<Rel_Vendas_PorCFOP> listRelVendasPorCfop()
        {
            List<Rel_Vendas_PorCFOP> lstEntity = new List<Rel_Vendas_PorCFOP>();

            string sqlCommand = $@"SELECT {select} 
                                FROM {join} 
                                WHERE {where} 
                                GROUP BY {groupby}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexRelatorioVendasPorCfop(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillRelatorioVendasPorCfop(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// One Movimento per row of the DeliveryGourmet join, read without ordering or paging.
        /// </summary>
        public List<Movimento> listJoinForDeliveryGourmet()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                                FROM {join} 
                                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinForDeliveryGourmet(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillJoinForDeliveryGourmet(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Builds a single Movimento from all returned rows. Every row, the first included, adds
        /// one item to Produtos. There is no grouping by Ide, so rows from several Ides all land
        /// under the one header; with no rows a blank Movimento is returned.
        /// </summary>
        public Movimento getJoinAddItemDroid()
        {
            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT {select}
                                FROM {join} 
                                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.Read())
                {
                    tbl.buildIndexJoinAddItemDroid(dr);

                    do
                    {
                        // While entity.Ide reports isEmpty, the header is filled again from the
                        // current row, so on typical data only the first row sets the header.
                        if (entity.Ide.isEmpty())
                            entity = tbl.fillCabecalhoJoinAddItemDroid(dr);
                        entity.Produtos.Add(tbl.fillItemJoinAddItemDroid(dr));
                    } while (dr.Read());
                }
            }
            return entity;
        }

        /// <summary>
        /// Single-row read of the MovMesa join; the index is built after Read, and a blank
        /// Movimento comes back when no row matches.
        /// </summary>
        public Movimento getWithMovMesa()
        {
            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT TOP(1) {select}
                    FROM {join}
                    WHERE {where}";

            using (var dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    dr.Read();
                    tbl.buildIndexWithMovMesa(dr);
                    entity = tbl.fillWithMovMesa(dr);
                }
            }

            return entity;
        }

        /// <summary>
        /// Same single-row pattern for the ContagemEstoque join, with its own index and fill pair.
        /// </summary>
        public Movimento getJoinContagemEstoque()
        {
            Movimento entity = new Movimento();

            string sqlCommand = $@"SELECT TOP(1) {select}
                    FROM {join}
                    WHERE {where}";

            using (var dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    dr.Read();
                    tbl.buildIndexJoinContagemEstoque(dr);
                    entity = tbl.fillJoinContagemEstoque(dr);
                }
            }
            return entity;
        }

        /// <summary>
        /// Paged, ordered list using the inherited skip and take; each row becomes one Movimento
        /// through this method's own index and fill pair.
        /// </summary>
        public List<Movimento> listForScanntech()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                    FROM {join}
                    WHERE {where}
                    ORDER BY {orderby}
                    {SqlFunction.getPagination(skip, take)}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinForScanntech(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillJoinForScanntech(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Unordered, unpaged list mapped by the MovimentosRelacionados pair; an empty list when
        /// nothing matches.
        /// </summary>
        public List<Movimento> listJoinMovimentosRelacionados()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select} 
                    FROM {join}
                    WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexMovimentosRelacionados(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillMovimentosRelacionados(dr));
                }
            }
            return lstEntity;
        }

        /// <summary>
        /// Same flat read for the MovimentosWithComandas pair: one Movimento per row, or an empty
        /// list when nothing matches.
        /// </summary>
        public List<Movimento> listJoinMovimentosWithComandas()
        {
            List<Movimento> lstEntity = new List<Movimento>();

            string sqlCommand = $@"SELECT {select}
                                FROM {join} 
                                WHERE {where}";

            using (SqlDataReader dr = DataWorker.db.executeQuery(sqlCommand, param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexMovimentosWithComandas(dr);
                    while (dr.Read())
                        lstEntity.Add(tbl.fillMovimentosWithComandas(dr));
                }
            }
            return lstEntity;
        }
    }
}
