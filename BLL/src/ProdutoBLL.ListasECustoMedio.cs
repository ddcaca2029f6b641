/*
 * Lists, counts and loads products and computes a weighted average cost for a product. Most SQL
 * queries start from a new ProdutoDAL, build up its select, join, where, param, groupby and
 * orderby strings and parameters, then call one list or count method on it. Other methods run LINQ
 * predicates against the class's `db` repository. calcCustoMedio walks the latest purchases until
 * they cover the current stock and weights each purchase's final unit value by the quantity taken
 * from it. When there is no stock or no purchase history, it returns the product's price in the
 * login's default cost table.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Timers;
using Util;
using System.Linq.Expressions;
using BLL.Configs;
using static Util.Collections.DateRange;
using Util.Extensions;
using Util.Collections;
using Util.Enumerators;
using System.Data;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// Returns one page of products joined to their adicional rows. Deleted rows are excluded
        /// on both sides and the rows are filtered by adicional type, kit use and name or code.
        /// Rows are grouped and the page size comes from the logged user's Linhas setting.
        /// </summary>
        public static List<Produto> listJoinAdicional(string nome, bool showOnlyKit = false, bool showOnlyAdicionais = false, string order_by = "", int skip = 0)
        {
            var db = new ProdutoDAL();
            db.tbl.AdicionalDR = new DALCore.DataRecords.AdicionalCoreDR();
            db.select = db.tbl.selectJoinAdicional();
            db.join = db.tbl.joinAdicional();
            // Neither the product nor its adicional may be deleted; the Apagado value for both
            // placeholders is added in the parameter list below.
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)} AND {SqlFilter.notEqual(() => db.tbl.AdicionalDR.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),SqlDbType.Int,(int)Registro.Status.Apagado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdicionalDR.Status),SqlDbType.Int,(int)Registro.Status.Apagado)
            };

            //Filtro adicional
            db.where += $@" AND {SqlFilter.equal(() => db.tbl.AdicionalDR.TipoAdc)} ";
            // One of the two type values is always bound: AdicionalComplemento when
            // showOnlyAdicionais is set, otherwise ModeloAdicional.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdicionalDR.TipoAdc), SqlDbType.Int, showOnlyAdicionais
                                                                                                                ? (int)Entity.Adicional.MODELO_ADICIONAL.AdicionalComplemento
                                                                                                                : (int)Entity.Adicional.MODELO_ADICIONAL.ModeloAdicional));

            if (showOnlyKit)
            {
                db.where += $@" AND {SqlFilter.equal(() => db.tbl.UtilizaKit)} ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UtilizaKit), SqlDbType.Bit, true));
            }

            if (nome.isNotEmpty())
            {
                // A leading "*" switches to multi-term search, e.g. "*coca*lata" is upper-cased,
                // loses its first character and splits into ["COCA","LATA"]. These terms go to
                // likeAll with the concatenation of Nome and Codigo as the searched field.
                if (nome.StartsWith("*"))
                {
                    var listAll = nome.ToUpper().Substring(1).Split('*').ToList();
                    var fieldConcat = $@"CONCAT({SqlField.tableAndField(() => db.tbl.Nome)},{SqlField.tableAndField(() => db.tbl.Codigo)})";
                    db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, listAll, true, customField: fieldConcat)}))";
                }
                else
                {
                    // Without "*", the name or the code must match the like pattern.
                    db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)}) OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
                }

                // The text plus '%' becomes a prefix pattern, e.g. "ABC" gives "ABC%". It is bound
                // for both Nome and Codigo in either branch.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, nome + '%'));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, nome + '%'));
            }

            db.groupby = db.tbl.groupByJoinAdicional();
            db.skip = skip;
            db.take = Login.get.User.Linhas;
            // An empty order_by falls back to ascending Nome, and `?? ""` keeps orderby non-null
            // if that helper returns null.
            db.orderby = order_by.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Nome) ?? "" : order_by;
            return db.listJoinAdicional();
        }

        public static int countProdutos(DateRange dateRange)
        {
            // Both ends of the range are inclusive, and deleted products are counted too because
            // there is no status filter.
            return db.Get(i => i.Ultima_Alteracao >= dateRange.StartDate && i.Ultima_Alteracao <= dateRange.EndDate).Count();
        }

        public static int countAllNaoApagados()
        {
            var db = new ProdutoDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.Apagado) };
            return db.count();
        }

        /// <summary>
        /// Runs the same non-deleted count query as countAllNaoApagados.
        /// </summary>
        public static int countProdutoCadastrado()
        {
            var db = new ProdutoDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.Apagado) };
            return db.count();
        }

        public static List<Produto> listByBridge()
        {
            // Takes products changed inside the bridge sync range, deleted ones included. Ordering
            // by change time and then Codigo_Ordenacao keeps the SKIP/TAKE pages in a fixed
            // sequence. fillList runs only on the returned page.
            return fillList(db
                .Get(i => i.Ultima_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Ultima_Alteracao <= BridgeBLL.DateRangeToSync.EndDate)
                .OrderBy(i => i.Ultima_Alteracao).ThenBy(i => i.Codigo_Ordenacao)
                .Skip(BridgeBLL.SKIP)
                .Take(BridgeBLL.TAKE)
                .ToList());
        }

        public static List<Produto> listAll()
        {
            int statusApagado = (int)Registro.Status.Apagado;
            return db.Get(i => !i.Status.Equals(statusApagado)).ToList() ?? new List<Produto>();
        }

        public static List<Produto> listToEstoque(int skip)
        {
            int statusApagado = (int)Registro.Status.Apagado;
            // The page size is fixed at 1000, and the 1900-01-01 lower bound admits any change
            // date from that day on.
            int take = 1000;
            var date = new DateTime(1900, 1, 1);
            return db
                .Get(i => i.Ultima_Alteracao >= date && !i.Status.Equals(statusApagado))
                .OrderBy(i => i.Ultima_Alteracao).ThenBy(i => i.Codigo_Ordenacao)
                .Skip(skip)
                .Take(take)
                .ToList();
        }

        private static Produto fillGetWithFoto(Produto produto)
        {
            // Photos are always reloaded, but nutrition info is fetched only when the product
            // already carries a non-empty nutrition Ide.
            produto.Fotos = FotoBLL.list(produto.Foto__RelacionadoIde);
            if (produto.InformacaoNutricional.Ide.isNotEmpty())
                produto.InformacaoNutricional = InformacaoNutricionalBLL.get(produto.InformacaoNutricional__Ide);
            return produto;
        }

        public static Produto getWithFoto(string codigoProduto) => fillGetWithFoto(get(codigoProduto));

        public static Produto getWithFoto(Guid ide) => fillGetWithFoto(get(ide));

        private static Produto fillForFullProdutoAndMarcarPrecosComoNaoAlterados(Produto produto)
        {
            // When the permission check returns false, prices whose TabelaPreco is a cost table
            // are removed from the product.
            if (!CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.Permitir))
                produto.Precos.RemoveAll(i => i.TabelaPreco.Custo.Equals(true));
            // Every remaining price is flagged as not changed before fillForEdit runs.
            produto.Precos.ForEach(i => i.PrecoAlterado = false);
            fillForEdit(produto);
            return produto;
        }

        public static Produto getFullProdutoAndMarcarPrecosComoNaoAlterados(string codigoProduto) => fillForFullProdutoAndMarcarPrecosComoNaoAlterados(getWithFoto(codigoProduto));

        public static Produto getFullProdutoAndMarcarPrecosComoNaoAlterados(Guid ideProduto) => fillForFullProdutoAndMarcarPrecosComoNaoAlterados(getWithFoto(ideProduto));

        [Obsolete("Método obsoleto, migrado para o getValorAproxTributo sem unitOfWork.")]
        public static decimal old_getValor_Aprox_Trib(string ncm, decimal preco, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            decimal carga_trib = Carga_TributariaBLL.old_getCarga_Trib(ncm, unitOfWork);
            // The tax load is a percentage, e.g. preco 200 with carga_trib 13.45 gives 200 ×
            // 0.1345 = 26.90 before getRound.
            return (preco * (carga_trib / 100)).getRound();
        }

        public static Produto createProdutoWithAllTabelas()
        {
            Produto produtoNovo = new Produto();
            // Starts from the price tables the user may access. Each active price then gets a new
            // Ide when empty, the table's MargemPadrao as its margin and today's date without
            // time.
            produtoNovo.Precos = ProdutoPrecoBLL.listTabelaPrecoByPermissao(produtoNovo.Codigo);
            foreach (var item in produtoNovo.PrecosOnlyAtivo)
            {
                if (item.Ide.isEmpty()) item.Ide = Guid.NewGuid();
                item.Margem = item.TabelaPreco.MargemPadrao;
                item.DataAlteracao = DateTime.Now.Date;
            }

            return produtoNovo;
        }


        public static List<Produto> listProdBalanca(TabelaPreco tabela)
        {
            var db = new ProdutoDAL();
            // Only products marked for scale export, not inactive and not deleted are returned,
            // ordered by name.
            db.where = $@"({SqlFilter.equal(() => db.tbl.Exportar_Balanca)}) AND 
                          ({SqlFilter.equal(() => db.tbl.Inativo)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Exportar_Balanca), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.Apagado)
            };

            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);

            var listProduto = db.listOrderBy();
            // An empty result raises an exception instead of returning an empty list.
            if (!listProduto.Any()) throw new Exception("Nenhum item encontrado.");

            // Prices for all found products in the given table come from one call. They are
            // matched by product code, and a product with no price there gets the Preco of a new
            // ProdutoPreco.
            var listPreco = ProdutoPrecoBLL.listPrecosForProduto(listProduto.Select(i => i.Ide).ToList(), tabela.Ide);
            foreach (var prod in listProduto)
                prod.SelectedPreco = (listPreco.FirstOrDefault(i => i.Produto__Codigo.Equals(prod.Codigo)) ?? new ProdutoPreco()).Preco;
            return listProduto;
        }

        // LISTAR TODOS OS PRODUTOS COM O PREÇO DA TABELA DE CUSTO PADRÃO DA LOGIN
        public static List<Produto> listAllJoinCustoPadrao(int take, int skip)
        {
            // VAL TABELA CUSTO PADRÃO
            Tabela_Preco_ConfigBLL.valConfigTabelaPadrao();

            var db = new ProdutoDAL();
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ProdutoPrecoDR.allFields()}";

            // An inner join whose condition also filters on the default cost table. Products
            // without a price row in that table are left out, and the table Ide is bound from the
            // login below.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.ProdutoPrecoDR.Produto__Ide, db.tbl.TABLE_ALIAS)} AND {SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide)}";

            db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)}
                      AND {SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status)}";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.Apagado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status), SqlDbType.Int, (int)Registro.Status.Apagado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, Login.get.TabelaPrecoCustoPadrao__Ide)
            };

            // A fixed order by Codigo_Ordenacao keeps the take/skip pages in a fixed sequence.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Codigo_Ordenacao);
            db.skip = skip;
            db.take = take;

            return db.listJoinCustoPadrao();
        }

        public static decimal calcCustoMedio(Produto produto, decimal qtdeNova = 0, decimal valorCustoFinalUnitario = 0, bool ignorarDescontoCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            // Stock quantity for the login's branch; it also caps how many purchased units are
            // averaged.
            var qtdTotal = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, produto);

            if (qtdTotal.isLessThanEqualToZero()) 
                return produto.getPrecoTabela(Login.get.TabelaPrecoCustoPadrao__Ide);

            // CARREGAR AS ÚLTIMAS ENTRADAS
            var take = qtdTotal >= 1000 ? 1000 : Math.Ceiling(qtdTotal).toInt();
            var skip = 0;
            var tries = Convert.ToInt32(Math.Ceiling(qtdTotal / take));
            var listMoviProd = new List<Movimento_Produto>();

            for (int i = 0; i < tries; i++)
            {
                listMoviProd.AddRange(Movimento_ProdutoBLL.listUltimasCompras(produto.Ide, skip, take));

                // The test is on the accumulated list, so the loop stops early only when the first
                // page is empty.
                if (!listMoviProd.Any())
                    break;

                skip += take;
            }
           

            if (listMoviProd.isEmpty())
                return produto.getPrecoTabela(Login.get.TabelaPrecoCustoPadrao__Ide);

            var qtdSomada = 0.toDecimal();
            var valorTotal = 0.toDecimal();
            decimal validadorLoop = qtdTotal;
            for (int i = 0; i < listMoviProd.Count; i++)
            {
                // Each purchase contributes at most the stock still uncovered. E.g. with stock 15
                // and purchases of 10 @ 4.00 and 8 @ 5.00, the first adds 40 and the second takes
                // 5 units for 25, giving valorTotal 65 and qtdSomada 15.
                decimal qtd = validadorLoop >= listMoviProd[i].Qtde ? listMoviProd[i].Qtde : validadorLoop;
                qtdSomada += qtd;
                // Both flags are set on each visited purchase before its Valor_Final_Unitario is
                // read below.
                listMoviProd[i].Ignorar_Desconto_Custo = ignorarDescontoCusto;
                listMoviProd[i].AdicionarDifalAntecipacaoIcmsCusto = adicionarDifalAntecipacaoIcmsCusto;
                valorTotal += qtd * listMoviProd[i].Valor_Final_Unitario;
                validadorLoop -= qtd;
                if (validadorLoop.isLessThanEqualToZero()) break;
            }

            // Blends in the new entry, e.g. (65 + 6.00 × 5) / (15 + 5) = 4.75; with the default
            // qtdeNova 0 it is 65 / 15 before getRound.
            return ((valorTotal + (valorCustoFinalUnitario * qtdeNova)) / (qtdSomada + qtdeNova)).getRound();
        }
    }
}
