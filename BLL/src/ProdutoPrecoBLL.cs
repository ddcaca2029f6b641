/*
 * Reads and writes the prices a product has in each price table through ProdutoPrecoDAL query
 * objects. Each query object is built fresh with a select, a join, a where text and a matching
 * list of SQL parameters, and then one terminal call runs it. Reads that share the live-row filter
 * start from newJoin and append conditions with AND, so every appended placeholder needs its
 * parameter added to the same list. Writes go through save, which settles the row's Ide, stamps
 * the change date and author outside sync, validates, and then inserts or updates. Cost methods
 * tie purchase entries to the default cost and average-cost tables named by the logged-in session,
 * and the rounding methods turn computed prices into the configured endings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using ConstantManager.Exceptions;
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Editors;
using Entity;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the price of a product in a price table: reading and saving the rows,
    /// the default cost and average cost, and the rounding of readjusted prices.
    /// </summary>
    public class ProdutoPrecoBLL
    {
        /// <summary>
        /// Shared repository, used only by the old_ methods, which work through a caller's
        /// UnitOfWork context instead of DAL query objects.
        /// </summary>
        private static ProdutoPrecoRepository linq = new ProdutoPrecoRepository();

        /// <summary>
        /// save and old_save fill the Ide before calling this, so the first check fails only for
        /// direct callers. A product needs either its code or its Ide. A price of exactly zero
        /// passes; only negatives are rejected.
        /// </summary>
        public static void isValid(ProdutoPreco o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Produto__Codigo.isEmpty() && o.Produto__Ide.isEmpty()) throw new ExceptionFP(ProdutoPrecoExceptionConstant.NAO_LOCALIZOU_PRODUTO);
            if (o.TabelaPreco__Ide.isEmpty()) throw new ExceptionFP(ProdutoPrecoExceptionConstant.NAO_LOCALIZOU_TABELA_PRECO);
            if (o.Preco < 0) throw new ExceptionFP(ProdutoPrecoExceptionConstant.PRECO_INVALIDO);
        }

        #region filters
        /// <summary>
        /// Inner join from the price row to its price table on TabelaPreco__Ide, so rows whose
        /// table is missing never come back from the join queries.
        /// </summary>
        private static string joinTabela(ProdutoPrecoDAL db)
        {
            return SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TabelaPrecoDR.TABLE_ALIAS,
                () => db.tbl.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, db.tbl.TABLE_ALIAS);
        }

        /// <summary>
        /// Column list for the join queries: every field of the price row followed by every field
        /// of its table.
        /// </summary>
        private static string selectTabela(ProdutoPrecoDAL db)
        {
            return db.tbl.allFields() + ", " + db.tbl.TabelaPrecoDR.allFields();
        }

        /// <summary>
        /// Live rows only (not deleted), with their price table.
        /// </summary>
        private static ProdutoPrecoDAL newJoin()
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            db.select = selectTabela(db);
            db.join = joinTabela(db);
            // The where text ends without a trailing AND, so callers append " AND " plus their own
            // conditions and add matching parameters to db.param, which already holds the Status
            // one.
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            // The Status placeholder is bound to the deleted status, so notEqual keeps every row
            // not marked Apagado.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db;
        }
        #endregion

        #region validations
        /// <summary>
        /// True when no row at all has this Ide, whatever its status. save uses it to choose
        /// between insert and update, so a deleted row with the same Ide is updated rather than
        /// inserted again.
        /// </summary>
        public static bool valNotExists(ProdutoPreco obj)
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }

        /// <summary>
        /// True when a live price of some product points at the table.
        /// </summary>
        public static bool valExistsByTabela(Guid tabelaIde)
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // There is no join here, unlike newJoin, so a live price still counts even if its
            // table row is gone.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.TabelaPreco__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }
        #endregion

        #region save
        /// <summary>
        /// Inserts or updates the price; with the product given, the row is tied to it first. A row
        /// for the same product and table that already exists under another Ide keeps that Ide.
        /// </summary>
        public static void save(ProdutoPreco obj, Produto produto = null)
        {
            // When a product is given, its code and Ide overwrite whatever the price carried, so a
            // price copied from another product is re-tied here.
            if (produto != null)
            {
                obj.Produto__Codigo = produto.Codigo;
                obj.Produto__Ide = produto.Ide;
            }
            // An explicit TabelaPreco__Ide wins over the attached table object; the object is read
            // only when the key is empty.
            if (obj.TabelaPreco__Ide.isEmpty() && obj.TabelaPreco != null) obj.TabelaPreco__Ide = obj.TabelaPreco.Ide;
            // Without an Ide, the live row for the same product code and table is looked up.
            // Saving a freshly built price for a pair that already has one then updates that row
            // instead of adding a second. A deleted row for the pair is not found, so a new Guid
            // is made.
            if (obj.Ide.isEmpty())
            {
                ProdutoPreco existente = get(obj.Produto__Codigo, obj.TabelaPreco__Ide);
                obj.Ide = existente.Ide.isNotEmpty() ? existente.Ide : Guid.NewGuid();
            }
            // Rows arriving through the sync bridge keep the date and author they came with; only
            // local saves stamp them.
            if (!Login.get.IsSyncBridge)
            {
                // The change date moves only when the price changed or the row never had a valid
                // date. Saving untouched prices therefore does not pull them into the bridge's
                // DataAlteracao range queries.
                if (obj.PrecoAlterado || obj.DataAlteracao <= Util.Tool.getDefaultDateTime()) obj.DataAlteracao = DateTime.Now;
                if (Login.get.User != null) obj.AlteradoPor__Ide = Login.get.User.Ide;
            }
            // Validation runs after the Ide and table key are filled, so a price lacking only
            // those can still pass.
            isValid(obj);

            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Requires a non-null product, unlike save. An empty Ide always gets a new Guid without
        /// looking up an existing row, and every local save stamps the date, whether or not the
        /// price changed.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_save(ProdutoPreco obj, Produto produto, UnitOfWork unitOfWork)
        {
            obj.Produto__Codigo = produto.Codigo;
            obj.Produto__Ide = produto.Ide;
            if (obj.TabelaPreco__Ide.isEmpty() && obj.TabelaPreco != null) obj.TabelaPreco__Ide = obj.TabelaPreco.Ide;
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            // Find by Ide in the caller's context decides between Add and Update; the repository
            // is committed right after.
            if (linq.Find(unitOfWork.Context, obj.Ide) == null) linq.Add(obj, unitOfWork.Context);
            else linq.Update(obj, unitOfWork.Context);
            linq.Commit();
        }

        /// <summary>
        /// Moves every price row from one product Ide to another, deleted rows included, since the
        /// where filters on the old Ide alone.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // The set clause uses a second placeholder for the same column, tagged NOVO, so the
            // new value and the old value in the where clause bind to different parameters.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, null, "NOVO");
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Produto__Ide));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, null, "NOVO"), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        public static void delByProdutoIde(Guid produtoIde)
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // Matches on the product Ide with no status filter, so every row of the product is
            // passed to del, whatever its status.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Produto__Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, produtoIde) };
            db.del();
        }
        #endregion

        #region get
        /// <summary>
        /// The live price of the product in the table, with its table; an empty ProdutoPreco when
        /// there is none.
        /// </summary>
        public static ProdutoPreco get(string produtoCodigo, Guid tabelaIde)
        {
            ProdutoPrecoDAL db = newJoin();
            // Narrows the live-row join to one code and one table; the two parameters are appended
            // to the list newJoin already filled.
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Produto__Codigo)) + " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.TabelaPreco__Ide));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, produtoCodigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaIde));
            return db.getJoin();
        }

        /// <summary>
        /// The table must not be null, since its Ide is read directly.
        /// </summary>
        public static ProdutoPreco get(string produtoCodigo, TabelaPreco tabela) => get(produtoCodigo, tabela.Ide);

        [Obsolete("Método substituído pelo get(). Necessita refatorar as referências.", false)]
        public static ProdutoPreco old_get(string produtoCodigo, Guid tabelaIde, UnitOfWork unitOfWork)
        {
            // Same rule as get, filtered in memory over the repository's set for the context: the
            // first live row for the code and table, or a new empty price. The table object is not
            // loaded.
            int apagado = Registro.Status.Apagado.toInt();
            return linq.GetAll(unitOfWork.Context).FirstOrDefault(i => i.Produto__Codigo.Equals(produtoCodigo) && i.TabelaPreco__Ide.Equals(tabelaIde) && i.Status != apagado)
                   ?? new ProdutoPreco();
        }

        /// <summary>
        /// The price of the product in the table with the product's promotion by time, for the
        /// custom promotion of the price search.
        /// </summary>
        public static ProdutoPreco getPrecoPromocaoPorTempoJoinTabelaByProdutoIde(Guid produtoIde, Guid tabelaIde)
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // Joins the price to its table and to the product's promotions. Only a live time
            // promotion for the same table whose date range covers today is kept.
            db.select = selectTabela(db) + ", " + db.tbl.ProdutoPromocaoDR.allFields();
            db.join = joinTabela(db) + " " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoPromocaoDR.TABLE_ALIAS,
                () => db.tbl.Produto__Ide, () => db.tbl.ProdutoPromocaoDR.Produto__Ide);
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Produto__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.TabelaPreco__Ide))
                     + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status))
                     + " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.ProdutoPromocaoDR.Tipo))
                     + " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.ProdutoPromocaoDR.Tabela__Ide))
                     + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.ProdutoPromocaoDR.Status))
                     + " AND " + SqlFilter.parenteses(SqlFilter.lessEqualOnlyDate(() => db.tbl.ProdutoPromocaoDR.DataIn))
                     + " AND " + SqlFilter.parenteses(SqlFilter.greaterEqualOnlyDate(() => db.tbl.ProdutoPromocaoDR.DataFn));
            // The promotion's Tabela__Ide and the price's TabelaPreco__Ide both bind to the same
            // tabelaIde, so a promotion set for another table is never joined.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, produtoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.Tipo), SqlDbType.Int, ProdutoPromocao.TIPO.PROMOCAO_TEMPO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.Tabela__Ide), SqlDbType.UniqueIdentifier, tabelaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataIn), SqlDbType.DateTime, DateTime.Today),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataFn), SqlDbType.DateTime, DateTime.Today)
            };
            ProdutoPreco pp = db.getJoinProdutoPromocao();
            // After this line ProdutoPromocao is never null, so callers can read its fields
            // without a check; an empty promotion means none applies today.
            if (pp.ProdutoPromocao == null) pp.ProdutoPromocao = new ProdutoPromocao();
            return pp;
        }

        public static ProdutoPreco getPrecoPromocaoPorTempoJoinTabelaByProdutoIde(Guid produtoIde, TabelaPreco tabela) => getPrecoPromocaoPorTempoJoinTabelaByProdutoIde(produtoIde, tabela.Ide);
        #endregion

        #region list
        /// <summary>
        /// A single code becomes a one-item list, so the query always runs; fillTabelas avoids
        /// calling this with an empty code.
        /// </summary>
        public static List<ProdutoPreco> list(string produtoCodigo) => list(new List<string> { produtoCodigo });

        /// <summary>
        /// The live prices of the products with the given codes, each with its table.
        /// </summary>
        public static List<ProdutoPreco> list(List<string> produtoCodigos)
        {
            // An empty list returns early, so no IN clause is built with nothing in it; the list
            // itself must not be null.
            if (!produtoCodigos.Any()) return new List<ProdutoPreco>();
            ProdutoPrecoDAL db = newJoin();
            // Duplicate codes are dropped, and the codes go into the where text through
            // inForString with no parameter added for them.
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.inForString(() => db.tbl.Produto__Codigo, produtoCodigos.Distinct()));
            return db.listJoin();
        }

        /// <summary>
        /// The live prices of the products (by Ide) in one table.
        /// </summary>
        public static List<ProdutoPreco> listPrecosForProduto(List<Guid> produtoIdes, Guid tabelaIde)
        {
            // Same early return as list for an empty Ide list.
            if (!produtoIdes.Any()) return new List<ProdutoPreco>();
            ProdutoPrecoDAL db = newJoin();
            // The Ides go through inForGuid without parameters, while the table is bound as a
            // parameter appended after the Status one.
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Produto__Ide, produtoIdes.Distinct()))
                      + " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.TabelaPreco__Ide));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, tabelaIde));
            return db.listJoin();
        }

        /// <summary>
        /// All live prices of the products (by Ide), for the order screen.
        /// </summary>
        public static List<ProdutoPreco> listByIdeProdutoForPedido(List<Guid> produtoIdes)
        {
            // No table filter, so each product can come back with one row per table it has a live
            // price in.
            if (!produtoIdes.Any()) return new List<ProdutoPreco>();
            ProdutoPrecoDAL db = newJoin();
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Produto__Ide, produtoIdes.Distinct()));
            return db.listJoin();
        }

        /// <summary>
        /// One price for every active table: the product's own price where it has one, else a new
        /// empty price tied to the table.
        /// </summary>
        public static List<ProdutoPreco> listAllTabelaPreco(string produtoCodigo)
        {
            // Passing true here is the flag that listTabelaPrecoByPermissao sets from the user's
            // permission.
            return fillTabelas(TabelaPrecoBLL.listAll(true), produtoCodigo);
        }

        /// <summary>
        /// As listAllTabelaPreco, leaving out the cost tables when the user may not see costs.
        /// </summary>
        public static List<ProdutoPreco> listTabelaPrecoByPermissao(string produtoCodigo)
        {
            // The permission result is passed as the same flag listAllTabelaPreco fixes to true.
            bool mostrarCusto = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.Produto, null);
            return fillTabelas(TabelaPrecoBLL.listAll(mostrarCusto), produtoCodigo);
        }

        private static List<ProdutoPreco> fillTabelas(List<TabelaPreco> tabelas, string produtoCodigo)
        {
            // An empty code skips the query, so a product not yet saved gets only blank prices,
            // one per table.
            List<ProdutoPreco> precos = produtoCodigo.isEmpty() ? new List<ProdutoPreco>() : list(produtoCodigo);
            List<ProdutoPreco> lista = new List<ProdutoPreco>();
            foreach (TabelaPreco tabela in tabelas)
            {
                // The first live price for the table is taken. A table without one gets a fresh
                // price with the table's default margin and no Ide, which save later settles.
                ProdutoPreco pp = precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(tabela.Ide));
                if (pp == null)
                    pp = new ProdutoPreco { Produto__Codigo = produtoCodigo ?? string.Empty, Margem = tabela.MargemPadrao };
                // The table object from the list replaces whatever a found row carried. The result
                // follows the order of the tables, and prices whose table is not in the list are
                // left out.
                pp.TabelaPreco = tabela;
                lista.Add(pp);
            }
            return lista;
        }

        /// <summary>
        /// Reads the prices of all the products in one query and hands each product its own.
        /// </summary>
        public static void carregarPrecosProdutos(List<Produto> produtos)
        {
            if (!produtos.Any()) return;
            // One query serves all products; each product then filters the shared list by its own
            // code.
            List<ProdutoPreco> precos = list(produtos.Select(i => i.Codigo).ToList());
            foreach (Produto produto in produtos)
            {
                produto.Precos = precos.Where(i => i.Produto__Codigo.Equals(produto.Codigo)).ToList();
                // Custo1 is recomputed from the active prices, so it becomes 0 when the product
                // has no live default-cost price.
                produto.Custo1 = getCustoPadrao(produto.PrecosOnlyAtivo);
            }
        }
        #endregion

        #region custo
        /// <summary>
        /// The price in the default cost table, 0 when the list has none.
        /// </summary>
        public static decimal getCustoPadrao(List<ProdutoPreco> precos)
        {
            // A null list is treated as empty, and the first match in list order wins. Example:
            // prices [cost table 12,50 deleted, cost table 11,00 live] give 11,00.
            return (precos ?? new List<ProdutoPreco>()).FirstOrDefault(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide) && i.isNotApagado())?.Preco ?? 0m;
        }

        /// <summary>
        /// The price in the default average-cost table, 0 when the list has none.
        /// </summary>
        public static decimal getCustoMedioPadrao(List<ProdutoPreco> precos)
        {
            // Same lookup as getCustoPadrao, but against the session's default average-cost table.
            return (precos ?? new List<ProdutoPreco>()).FirstOrDefault(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide) && i.isNotApagado())?.Preco ?? 0m;
        }

        /// <summary>
        /// Hands the default cost to every sale price as its replacement cost, so their margins and
        /// suggested prices follow the cost.
        /// </summary>
        public static void fillCustoPadrao(List<ProdutoPreco> precos)
        {
            decimal custo = getCustoPadrao(precos);
            // Cost-table rows keep their CustoReposicao. Rows whose TabelaPreco is not loaded are
            // treated as sale prices and receive the cost.
            foreach (ProdutoPreco pp in precos.Where(i => i.TabelaPreco == null || !i.TabelaPreco.Custo))
                pp.CustoReposicao = custo;
        }

        /// <summary>
        /// A product whose price list has no row for the default cost table gets one with its
        /// Custo1.
        /// </summary>
        public static void addCustoPadraoByCusto1Produto(Produto produto)
        {
            // With no default cost table configured, there is nothing to add.
            if (Login.get.TabelaPrecoCustoPadrao__Ide.isEmpty()) return;
            if (produto.Precos == null) produto.Precos = new List<ProdutoPreco>();
            // Only active prices count, so a deleted cost row does not stop a new one from being
            // added.
            if (produto.PrecosOnlyAtivo.Any(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide))) return;

            // The new row has no Ide and is flagged PrecoAlterado, so a later save finds or
            // creates its Ide and stamps the change date. Nothing is written to the database here.
            produto.Precos.Add(new ProdutoPreco
            {
                TabelaPreco = TabelaPrecoBLL.get(Login.get.TabelaPrecoCustoPadrao__Ide),
                Produto__Codigo = produto.Codigo,
                Produto__Ide = produto.Ide,
                Preco = produto.Custo1,
                PrecoAlterado = true
            });
        }

        /// <summary>
        /// Writes the cost into the product's price in the default cost table.
        /// </summary>
        public static void atualizaCustoPadrao(Produto produto, decimal custo)
        {
            // A missing default cost table is an error here, whereas the purchase update silently
            // skips it.
            if (Login.get.TabelaPrecoCustoPadrao__Ide.isEmpty()) throw new ExceptionFP(ProdutoPrecoExceptionConstant.NAO_LOCALIZOU_TABELA_PRECO);
            atualizaPreco(Login.get.TabelaPrecoCustoPadrao__Ide, produto, custo);
        }

        /// <summary>
        /// Writes the price into the product's row for the table, creating the row when missing.
        /// </summary>
        public static void atualizaPreco(Guid tabelaIde, Produto produto, decimal novoPreco)
        {
            // get returns an empty price when the product has no live row for the table. Only then
            // is the table key set, since a found row already carries it.
            ProdutoPreco pp = get(produto.Codigo, tabelaIde);
            if (pp.Ide.isEmpty()) pp.TabelaPreco__Ide = tabelaIde;
            pp.Preco = novoPreco;
            pp.PrecoAlterado = true;
            // save ties the row to the product; a row without an Ide gets one there.
            save(pp, produto);

            // The in-memory list is kept in step with the database. Only the first row for the
            // table is changed, and no row is added when it is missing.
            if (produto.Precos != null)
            {
                ProdutoPreco local = produto.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(tabelaIde));
                if (local != null) local.Preco = novoPreco;
            }
            // Custo1 mirrors the default cost price, as in carregarPrecosProdutos.
            if (tabelaIde.Equals(Login.get.TabelaPrecoCustoPadrao__Ide)) produto.Custo1 = novoPreco;
        }

        /// <summary>
        /// A purchase entry: the default cost takes the item's final unit cost, and the default
        /// average cost is weighted by the stock held before the entry.
        /// </summary>
        public static void atualizaCustoAndCustoMedioCompra(Movimento_Produto mp, bool skipDescontoCusto, bool adicionarDifalAntecipacaoIcmsCusto)
        {
            // Both flags are passed straight to getValor_Unit_Final, the same way
            // reajustarCustoMedio passes them, so both paths compute the same unit cost.
            decimal custo = mp.getValor_Unit_Final(skipDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);

            if (Login.get.TabelaPrecoCustoPadrao__Ide.isNotEmpty())
                atualizaPreco(Login.get.TabelaPrecoCustoPadrao__Ide, mp.Produto, custo);

            if (Login.get.TabelaPrecoCustoMedioPadrao__Ide.isNotEmpty())
            {
                // The code treats the current stock as already including this entry, so
                // subtracting mp.Qtde gives the stock before it. Example: stock 30, entry 10 at
                // 6,00, previous average 5,00 gives (20×5 + 10×6)/30 = 5,3333.
                decimal estoqueDepois = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, mp.Produto);
                ProdutoPreco medio = get(mp.Produto.Codigo, Login.get.TabelaPrecoCustoMedioPadrao__Ide);
                // Set even when the row was found, so a missing row gets the table key before save
                // creates it.
                medio.TabelaPreco__Ide = Login.get.TabelaPrecoCustoMedioPadrao__Ide;
                medio.Preco = calcCustoMedio(estoqueDepois - mp.Qtde, medio.Preco, mp.Qtde, custo);
                medio.PrecoAlterado = true;
                save(medio, mp.Produto);
            }
        }

        /// <summary>
        /// Same calculation through the UnitOfWork. The cost flags are fixed to false and
        /// PrecoAlterado is never set; old_save stamps the date on every local save anyway.
        /// </summary>
        [Obsolete("Método substituído pelo atualizaCustoAndCustoMedioCompra(). Necessita refatorar as referências.", false)]
        public static void old_atualizaCustoAndCustoMedioCompra(Movimento_Produto mp, UnitOfWork unitOfWork)
        {
            decimal custo = mp.getValor_Unit_Final(false, false);
            if (Login.get.TabelaPrecoCustoPadrao__Ide.isNotEmpty())
            {
                ProdutoPreco pp = old_get(mp.Produto.Codigo, Login.get.TabelaPrecoCustoPadrao__Ide, unitOfWork);
                pp.TabelaPreco__Ide = Login.get.TabelaPrecoCustoPadrao__Ide;
                pp.Preco = custo;
                old_save(pp, mp.Produto, unitOfWork);
            }
            if (Login.get.TabelaPrecoCustoMedioPadrao__Ide.isNotEmpty())
            {
                decimal estoqueDepois = Estoque_AtualBLL.get(Login.get.Filial.Codigo, mp.Produto, unitOfWork).Qtde;
                ProdutoPreco medio = old_get(mp.Produto.Codigo, Login.get.TabelaPrecoCustoMedioPadrao__Ide, unitOfWork);
                medio.TabelaPreco__Ide = Login.get.TabelaPrecoCustoMedioPadrao__Ide;
                medio.Preco = calcCustoMedio(estoqueDepois - mp.Qtde, medio.Preco, mp.Qtde, custo);
                old_save(medio, mp.Produto, unitOfWork);
            }
        }

        /// <summary>
        /// Weighted average of the stock held at its average cost and the units entered at their
        /// cost; with no positive stock before, the entry's cost.
        /// </summary>
        public static decimal calcCustoMedio(decimal estoqueAnterior, decimal custoMedioAnterior, decimal qtdeEntrada, decimal custoEntrada)
        {
            // The entry cost is returned when there was no positive stock, no positive prior
            // average, or no positive total, which also keeps the division off zero. Negative
            // stock therefore restarts the average at the entry cost. Example: stock 5 at 2,00
            // plus 15 at 4,00 gives (10 + 60)/20 = 3,5000.
            if (estoqueAnterior <= 0 || custoMedioAnterior <= 0 || estoqueAnterior + qtdeEntrada <= 0) return custoEntrada.getRound(4);
            return ((estoqueAnterior * custoMedioAnterior + qtdeEntrada * custoEntrada) / (estoqueAnterior + qtdeEntrada)).getRound(4);
        }

        /// <summary>
        /// Recomputes the average cost of every product from its purchase entries, oldest first.
        /// </summary>
        public static void reajustarCustoMedio(CancellationToken token, IProgress<int> progress, ref string status, bool skipDescontoCusto, bool adicionarDifalAntecipacaoIcmsCusto)
        {
            // Checked first, because every product below is saved into the session's default
            // average-cost table.
            Configs.Tabela_Preco_ConfigBLL.valConfigTabelaCustoMedioPadrao();
            status = "Processando...";
            progress.Report(1);

            List<Produto> produtos = ProdutoBLL.listAllJoinCustoPadrao(0, 0);
            int total = produtos.Count, n = 0;
            foreach (Produto produto in produtos)
            {
                // Cancellation is checked once per product, so products already saved stay saved
                // and the rest keep their old average.
                token.ThrowIfCancellationRequested();
                n++;
                status = string.Format("Reajustando produto {0} de {1}.", n, total);
                // Integer percentage: with 3 products it reports 33, 66 and 100.
                progress.Report(total == 0 ? 100 : n * 100 / total);

                decimal estoque = 0m, medio = 0m;
                // Entries are replayed in the order the list returns them, and the running stock
                // only grows by entry quantities. Example: 10 at 4,00 gives 4,0000; then 10 at
                // 6,00 gives (40 + 60)/20 = 5,0000.
                foreach (Movimento_Produto mp in Movimento_ProdutoBLL.listComprasEfetivadasByProduto(produto.Codigo))
                {
                    decimal custo = mp.getValor_Unit_Final(skipDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);
                    medio = calcCustoMedio(estoque, medio, mp.Qtde, custo);
                    estoque += mp.Qtde;
                }
                // A product with no entries, or with a zero result, keeps its current average-cost
                // row untouched.
                if (medio.isZero()) continue;

                ProdutoPreco pp = get(produto.Codigo, Login.get.TabelaPrecoCustoMedioPadrao__Ide);
                pp.TabelaPreco__Ide = Login.get.TabelaPrecoCustoMedioPadrao__Ide;
                pp.Preco = medio;
                pp.PrecoAlterado = true;
                save(pp, produto);
            }
            status = "Processo concluído.";
            progress.Report(100);
        }
        #endregion

        #region arredondamento
        public static void fillComboBoxFormaArredondamento(ComboBoxEdit cbe)
        {
            // Cleared first so refilling the same combo does not duplicate items. Each value is
            // the enum's number as text.
            cbe.Items.Clear();
            cbe.Items.Add(new ItemCombobox { Text = "Sem arredondamento", Value = TipoArredondamento.Padrao.toInt().ToString() });
            cbe.Items.Add(new ItemCombobox { Text = "Para cima", Value = TipoArredondamento.ParaCima.toInt().ToString() });
            cbe.Items.Add(new ItemCombobox { Text = "Para baixo", Value = TipoArredondamento.ParaBaixoOuTruncar.toInt().ToString() });
        }

        /// <summary>
        /// Rounds the price to the chosen ending: up or down to the next multiple of 0,05, 0,10,
        /// 0,50 or 1,00, or to the next value ending in ,90 or ,99. Padrao only rounds to cents.
        /// </summary>
        public static decimal arredondar(decimal preco, TipoArredondamento tipo, ProdutoPreco.VALOR_ARREDONDAMENTO valor)
        {
            // Padrao, Abnt and non-positive prices only go through getRound to 2 places with that
            // type; the chosen ending is ignored for them.
            if (tipo.Equals(TipoArredondamento.Padrao) || tipo.Equals(TipoArredondamento.Abnt) || preco <= 0) return preco.getRound(2, tipo);
            bool cima = tipo.Equals(TipoArredondamento.ParaCima);

            if (valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos90) || valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos99))
            {
                decimal final = valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos90) ? 0.90m : 0.99m;
                // The candidate is the ending on the same whole number. Up: 12,95 with ,90 gives
                // 12,90 < 12,95, so 13,90. Down: 12,50 with ,99 gives 12,99 > 12,50, so 11,99.
                // Down from 0,50 with ,90 gives -0,10, clamped to 0.
                decimal candidato = Math.Floor(preco) + final;
                if (cima) return candidato >= preco ? candidato : candidato + 1m;
                return candidato <= preco ? candidato : Math.Max(candidato - 1m, 0m);
            }

            // Any other value uses a step of 1,00. Example: 12,37 with a step of 0,05 rounds up to
            // ceil(247,4) × 0,05 = 12,40, or down to 12,35.
            decimal passo = valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos05) ? 0.05m
                          : valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos10) ? 0.10m
                          : valor.Equals(ProdutoPreco.VALOR_ARREDONDAMENTO.Centavos50) ? 0.50m : 1.00m;
            return (cima ? Math.Ceiling(preco / passo) : Math.Floor(preco / passo)) * passo;
        }

        /// <summary>
        /// The sale price from the entry cost with the supplier's margin for the table, rounded the
        /// way the supplier is set to round.
        /// </summary>
        public static decimal calculaArredondamentoProdutoPreco(ProdutoPreco precoCusto, CliForTabelaPrecoPadrao cliForTabela, Cli_For fornecedor)
        {
            // The margin is a percentage added on top of cost: cost 10,00 with margin 35 gives
            // 13,50 before rounding. The supplier's numeric settings are cast straight to the two
            // enums.
            decimal preco = precoCusto.Preco + precoCusto.Preco * cliForTabela.Margem / 100m;
            return arredondar(preco, (TipoArredondamento)fornecedor.TipoArredondamento, (ProdutoPreco.VALOR_ARREDONDAMENTO)fornecedor.ValorArredondamento);
        }

        /// <summary>
        /// The readjusted price of the base price: raised or lowered by the value or percentage (or
        /// kept), then rounded.
        /// </summary>
        public static decimal calculaReajusteArredondamentoProdutoPreco(Produto produto, ProdutoPreco precoBase, decimal valorReajuste,
            ProdutoPreco.TIPOVARIACAOPRECO variacao, ProdutoPreco.TIPOVALOR tipoValor, TipoArredondamento tipoArredondamento, ProdutoPreco.VALOR_ARREDONDAMENTO valorArredondamento)
        {
            decimal preco = precoBase.Preco;
            // A percentage is taken of the base price, and any variation other than AUMENTAR or
            // DIMINUIR leaves the price as it is. Example: 20,00 raised by 15% gives 23,00; 20,00
            // lowered by a value of 30,00 gives -10,00, which is clamped to 0 before rounding.
            decimal diferenca = tipoValor.Equals(ProdutoPreco.TIPOVALOR.PERCENTUAL) ? preco * valorReajuste / 100m : valorReajuste;
            if (variacao.Equals(ProdutoPreco.TIPOVARIACAOPRECO.AUMENTAR)) preco += diferenca;
            else if (variacao.Equals(ProdutoPreco.TIPOVARIACAOPRECO.DIMINUIR)) preco -= diferenca;
            if (preco < 0) preco = 0;
            return arredondar(preco, tipoArredondamento, valorArredondamento);
        }
        #endregion

        #region lote
        /// <summary>
        /// Sets the price in the chosen table for every product of the list, in one transaction.
        /// </summary>
        public static void updateCamposEmLote(Produto.CAMPOS_FOR_ALTERACAO_LOTE campo, List<Produto> produtos, ProdutoPreco novo)
        {
            // Fields other than PRECO return silently, without any change.
            if (!campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.PRECO)) return;
            if (novo.TabelaPreco == null || novo.TabelaPreco.Ide.isEmpty()) throw new ExceptionFP(ProdutoPrecoExceptionConstant.NAO_LOCALIZOU_TABELA_PRECO);
            if (novo.Preco < 0) throw new ExceptionFP(ProdutoPrecoExceptionConstant.PRECO_INVALIDO);
            // Input and permission checks run before the transaction begins.
            CommonBLL.valPermissao(Tela.Produto, Tipo.Gravar);

            try
            {
                // Begin, the per-product updates and Commit all go through DbHelper.get. On any
                // exception Rollback runs and throw rethrows the same exception. In-memory prices
                // and Custo1 already changed by atualizaPreco for earlier products are not undone.
                DbHelper.get.BeginTransaction();
                foreach (Produto produto in produtos)
                    atualizaPreco(novo.TabelaPreco.Ide, produto, novo.Preco);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region bridge
        public static int countProdutoPrecos()
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // Counts every row, deleted ones included, whose change date lies in the bridge's sync
            // range. The IN and FN tags give the two bounds separate parameter names.
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<ProdutoPreco> listByBridge()
        {
            ProdutoPrecoDAL db = new ProdutoPrecoDAL();
            // Same filter as countProdutoPrecos, returned one page at a time.
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // A fixed order by Id lets SKIP and TAKE page through the same filter consistently.
            db.orderby = SqlField.onlyField(() => db.tbl.Id);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
