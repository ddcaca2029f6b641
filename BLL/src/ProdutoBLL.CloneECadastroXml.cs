/*
 * Builds, copies and registers products, and lists inventory for tax reports, as part of
 * ProdutoBLL. Cloning loads an existing product with photos, prices, additionals, composition and
 * grade rows. It gives each of them a new Ide and points them at the new product, saves the
 * product, and then saves the rows that reference it. For an imported movement, fillProdutoFromXml
 * turns one item into a product without saving it. searchProdutoCreateInXml returns one such
 * product, and cadastraTodosOsProdutoTransaction numbers, saves and attaches one for each
 * unregistered item. The inventory query joins products with stock, grade, price and sale unit,
 * then takes stock quantities from the P7 report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Entity;
using DAL.Repositorys;
using Util.Exceptions;
using Util.CustomClasses;
using System.Windows.Forms;
using Entity.Reports;
using System.Net.Http.Headers;
using Entity.Configs;
using System.Net.Http;
using Newtonsoft.Json;
using BLL.Reports;
using System.Data.SqlClient;
using System.Data;
using Util.Extensions;
using Entity.Parameters.Reports.Estoque;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DALCore.DataRecords;
using System.Linq.Expressions;

namespace BLL
{
    public partial class ProdutoBLL
    {
        #region getCustomOrderByNameOnlyField
        /// <summary>
        /// Maps a qualified sort field to the column used for ordering, e.g. "Produto.Codigo"
        /// becomes "Produto.Codigo_Ordenacao" and "Produto.getObs" becomes "Produto.Obs". Fields of
        /// other types and unmatched Produto fields come back unchanged. A null field throws on
        /// StartsWith.
        /// </summary>
        public static string getCustomOrderByNameOnlyField(string field)
        {
            // The instance is used only for its type name and, through Tool.GETNAME, for member
            // names, so the strings follow the entity's members.
            Produto produto = new Produto();
            // The prefix check only screens out other types; each branch below still needs an
            // exact match of type name, dot and member name.
            if (field.StartsWith(produto.getObjectTypeName()))
            {
                if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_Ordenacao);

                else if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_Fabricante1)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_Fabricante1_Ordenacao);

                else if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_Fabricante2)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_Fabricante2_Ordenacao);

                else if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_EAN)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Codigo_EAN_Ordenacao);

                else if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.getCodigo_PadraoFilial)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.getCodigo_PadraoFilialOrdenado);

                else if (field.Equals(produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.getObs)))
                    return produto.getObjectTypeName() + "." + Tool.GETNAME((string i) => produto.Obs);

                else
                    return field;

            }
            else
                return field;
        }
        #endregion

        #region clone

        #region cloneProdutoTransaction
        /// <summary>
        /// Copies the product under new codes in several saves, with the product first, then
        /// additionals, composition and grade rows. Cost of the copy grows with the number of
        /// related rows.
        /// </summary>
        public static void cloneProdutoTransaction(Guid ideProdutoOriginal, string novoCodigo, string novoCodigo_Fabricante1, string novoCodigo_Fabricante2, string novoCodigo_EAN, ProdutoConfig produtoConfig)
        {
            // Everything is loaded while produto.Codigo still holds the original code, because
            // additionals and grade rows are looked up by code before it is replaced below.
            Produto produto = ProdutoBLL.getWithFoto(ideProdutoOriginal);
            fillForEdit(produto);
            produto.Adicionais = AdicionalBLL.listJoinByProdutoCodigo(produto.Codigo);
            produto.ProdutosComposicao = ProdutoComposicaoBLL.getLightByProduto(produto);
            List<ProdutoGrade> grade = ProdutoGradeBLL.list(produto.Codigo);

            // The new Ide is assigned before the loops so each copied child row can take it as
            // Produto__Ide.
            produto.Ide = Guid.NewGuid();
            produto.Codigo = novoCodigo;
            produto.Codigo_Fabricante1 = novoCodigo_Fabricante1;
            produto.Codigo_Fabricante2 = novoCodigo_Fabricante2;
            produto.Codigo_EAN = novoCodigo_EAN;
            // External integration ids and the iFood sync flag are reset, so the copy starts with
            // no Mercos or iFood link from the original.
            produto.IdMercos = 0;
            produto.IdIfood = Guid.Empty;
            produto.SincronizarIfood = Produto.SINCRONIZAR_IFOOD.NAO.toInt();
            produto.Data_Cadastro = DateTime.Now;

            // A new photo group id is created only when there are photos, and the loop below
            // points every copied photo at it.
            if (produto.Fotos.Any())
                produto.Foto__RelacionadoIde = Guid.NewGuid();

            // An existing ProdutoImendes record is replaced by a new object built for the clone;
            // an empty one is left as it is.
            if (produto.ProdutoImendes.Ide.isNotEmpty())
                produto.ProdutoImendes = ProdutoImendes.createNewObjectForClone(produto);

            foreach (Foto foto in produto.Fotos)
            {
                foto.Ide = Guid.NewGuid();
                foto.RelacionadoIde = produto.Foto__RelacionadoIde;
            }

            // Prices, commissions, suppliers and promotions get new Ides and the new product keys
            // here, because they are saved with the product by the saveFull call below.
            foreach (ProdutoPreco item in produto.Precos)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;
                item.IdMercos = 0;
            }

            foreach (Produto_Comissao item in produto.Comissoes)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;
            }

            foreach (Produto_Fornecedores item in produto.Fornecedores)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;
            }

            foreach (ProdutoPromocao item in produto.Promocao)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;
            }

            // A kit's copy is saved as a final product; its composition is still copied further
            // down.
            if (produto.Tipo.Equals(Produto.TIPO.KIT.toStringDescription()))
                produto.Tipo = Produto.TIPO.FINAL.toStringDescription();

            // Variation type links are cleared, so the copy belongs to no variation type.
            produto.TipoVariacao1__Ide = Guid.Empty;
            produto.TipoVariacao2__Ide = Guid.Empty;
            produto.TipoVariacao3__Ide = Guid.Empty;

            // The product must exist before additionals, composition and grade rows that point at
            // its code and Ide are saved. EAN checks follow the passed ProdutoConfig.
            saveTransaction(produto, exceptCodigo: false, validEan: produtoConfig.ValidarEan, bloqueiaEan: produtoConfig.BloquearEan, saveFull: true);

            foreach (Adicional item in produto.Adicionais)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;

                AdicionalBLL.save(item, Tela.ProdutoClonar);
            }

            // Composition is copied only when the loaded one has a non-empty Ide, i.e. the
            // original actually had one.
            if (!produto.ProdutosComposicao.Ide.Equals(Guid.Empty))
            {
                // This is the same object as produto.ProdutosComposicao, so the changes below also
                // show on the product.
                ProdutoComposicao composicaoClone = produto.ProdutosComposicao;
                composicaoClone.Ide = Guid.NewGuid();
                composicaoClone.Produto__Codigo = produto.Codigo;
                composicaoClone.Produto__Ide = produto.Ide;                
                // Each input row is re-pointed to the new composition Ide before
                // saveOnlyComposicao runs with input validation on.
                foreach (ProdutoInsumo insumo in produto.ProdutosComposicao.Insumos)
                {
                    insumo.Ide = Guid.NewGuid();
                    insumo.ProdutoComposicao__Ide = composicaoClone.Ide;                    
                }
                ProdutoComposicaoBLL.saveOnlyComposicao(composicaoClone, skipValInsumos: false);
            }

            foreach (ProdutoGrade item in grade)
            {
                item.Ide = Guid.NewGuid();
                item.Produto__Codigo = produto.Codigo;
                item.Produto__Ide = produto.Ide;
                // The grade code is blanked, so the saved row does not carry the original grade's
                // code.
                item.Codigo = string.Empty;

                ProdutoGradeBLL.saveTransaction(item);
            }
        }
        #endregion

        #endregion

        #region cadastrarTodosOsProdutosTransaction

        #region fillProdutoFromXml
        /// <summary>
        /// Builds an unsaved product from one movement item. It starts from a deep clone, so
        /// changes here leave movProd.ProdutoXML untouched. Classification comes from the
        /// movement's supplier, tax class from the matching CST, and cost and sale prices from the
        /// item's unit value.
        /// </summary>
        private static Produto fillProdutoFromXml(Movimento mov, Movimento_Produto movProd, List<Cst> listCst, bool concatenarInfoComplementar, bool ignoraDescontoCustoProduto, bool adicionarDifalAntecipacaoIcmsCusto)
        {
            Cst cst = new Cst();
            Produto produto = Converter.deepClone(movProd.ProdutoXML);
            // Line breaks in the item name are removed before the optional complement replaces it.
            produto.Nome = produto.Nome.Replace("\r\n", string.Empty);

            if (concatenarInfoComplementar && movProd.Complemento.isNotEmpty())
                produto.Nome = movProd.getProdutoXmlNomeWithComplemento;

            // Any EAN whose text contains GTIN, in any case, is cleared; a null EAN would throw
            // here.
            if (produto.Codigo_EAN.ToUpper().Contains("GTIN"))
                produto.Codigo_EAN = string.Empty;

            // The CST is matched by the item's CST or CSOSN code. With no list or no match, an
            // empty Cst is used, and its ClasseImposto Ide feeds the lookup below.
            if (listCst != null)
                cst = listCst.FirstOrDefault(i => i.Codigo.Equals(movProd.getCstOrCsosn)) ?? new Cst();

            produto.CESTobj = CESTBLL.get(produto.CEST_XML, false);

            produto.Unidade = UnidadeBLL.checkPossibilidadesUNs(produto.Unidade_XML);
            // Class, subclass, group, family, brand, print area, market classification and scale
            // indicator all default to the supplier's settings.
            produto.objClasse = mov.Cli_For.ClasseObj;
            produto.objSubclasse = mov.Cli_For.SubclasseObj;
            produto.objGrupo = mov.Cli_For.GrupoObj;
            produto.objFamilia = mov.Cli_For.FamiliaObj;
            produto.objMarca = mov.Cli_For.MarcaObj;
            produto.Area_Impressao = mov.Cli_For.Area_ImpressaoObj;
            produto.Classificacao_Mercadologica = mov.Cli_For.Classificacao_MercadologicaObj;
            produto.ClasseImposto = ClasseImpostoBLL.getLight(cst.ClasseImposto.Ide);
            produto.Indicador_Escala = mov.Cli_For.Indicador_Escala;

            #region fornecedor
            Produto_Fornecedores produtoFornecedor = new Produto_Fornecedores();
            produtoFornecedor.Cli_For = mov.Cli_For;
            produtoFornecedor.Codigo_Fornecedor = movProd.Produto__Codigo_XML;
            produtoFornecedor.NomeProdutoNoFornecedor = movProd.Produto__Nome_XML;
            produtoFornecedor.Caixa_Com = movProd.Qtde_Caixas_Com;
            produtoFornecedor.ProdutoGrade__Ide = movProd.Produto.SelectedGrade.Ide;
            produtoFornecedor.Produto__Codigo_Grade = movProd.Produto.SelectedGrade.Codigo;
            produtoFornecedor.Produto__Tamanho = movProd.Produto.SelectedGrade.Tamanho__Codigo;
            produtoFornecedor.Produto__Cor = movProd.Produto.SelectedGrade.Cor__Codigo;

            // The supplier link is added only when no existing entry has the same supplier Ide and
            // supplier product code, so a repeated import adds no duplicate.
            if (!produto.Fornecedores.Any(i => i.Cli_For.Ide.Equals(produtoFornecedor.Cli_For__Ide) && i.Codigo_Fornecedor.Equals(produtoFornecedor.Codigo_Fornecedor)))
            {
                produtoFornecedor.Produto = produto;
                produto.Fornecedores.Add(produtoFornecedor);
            }
            #endregion

            #region preco custo
            // Any prices on the XML product are replaced by those listed for produto.Codigo across
            // all price tables.
            produto.Precos = ProdutoPrecoBLL.listAllTabelaPreco(produto.Codigo);
            // The active price of the login's default cost table is reused when present, else a
            // new price for that table is created. Its value comes from the item's final unit
            // value under the two cost flags.
            ProdutoPreco precoCusto = produto.PrecosOnlyAtivo.FirstOrDefault(i => i.TabelaPreco.Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide)) ?? new ProdutoPreco { TabelaPreco = TabelaPrecoBLL.get(Login.get.TabelaPrecoCustoPadrao__Ide) };
            precoCusto.Preco = movProd.getValor_Unit_Final(ignoraDescontoCustoProduto, adicionarDifalAntecipacaoIcmsCusto);
            precoCusto.DataAlteracao = DateTime.Now;
            precoCusto.PrecoAlterado = true;

            // Only a newly created cost price is added; a reused one is already in the list and
            // was updated in place.
            if (!produto.PrecosOnlyAtivo.Any(i => i.TabelaPreco.Ide.Equals(precoCusto.TabelaPreco.Ide)))
                produto.Precos.Add(precoCusto);
            #endregion

            #region preco venda
            // Margin for each active sale table comes from the supplier's default for that table
            // when one exists, else from the table's default margin. The price is rounded from
            // cost with the supplier default, or else taken as the suggested final price.
            foreach (ProdutoPreco pp in produto.PrecosOnlyAtivo.Where(i => !i.TabelaPreco.Custo))
            {
                CliForTabelaPrecoPadrao ctpp = mov.Cli_For.TabelaPrecoPadrao.FirstOrDefault(i => i.TabelaPreco.Ide.Equals(pp.TabelaPreco.Ide)) ?? new CliForTabelaPrecoPadrao();
                pp.Margem = (ctpp.Ide.isNotEmpty() ? ctpp.Margem : pp.TabelaPreco.MargemPadrao);
                pp.CustoReposicao = precoCusto.Preco;
                pp.Preco = (ctpp.Ide.isNotEmpty() ? ProdutoPrecoBLL.calculaArredondamentoProdutoPreco(precoCusto, ctpp, produtoFornecedor.Cli_For) : pp.PrecoSugeridoFinal);
                pp.DataAlteracao = DateTime.Now;
                pp.PrecoAlterado = true;
            }
            #endregion

            return produto;
        }
        #endregion

        #region searchProdutoCreateInXml
        /// <summary>
        /// Returns an unsaved product for the movement line numbered linha. A missing line makes
        /// movProd null and throws, and a line whose product already has a code raises ExceptionFP.
        /// </summary>
        public static Produto searchProdutoCreateInXml(Movimento obj, int linha, List<Cst> listCst = null, bool concatenarInfoComplementar = false, bool ignoraDescontoCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            try
            {
                Movimento_Produto movProd = obj.Produtos.Find(e => e.Linha == linha);

                if (movProd.Produto.Codigo.isNotEmpty())
                    throw new ExceptionFP("Produto selecionado já foi cadastrado");

                return fillProdutoFromXml(mov: obj, movProd: movProd, listCst: listCst, concatenarInfoComplementar: concatenarInfoComplementar, ignoraDescontoCustoProduto: ignoraDescontoCusto, adicionarDifalAntecipacaoIcmsCusto: adicionarDifalAntecipacaoIcmsCusto);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region cadastraTodosOsProdutoTransaction
        /// <summary>
        /// Validates the CST list before anything is saved. Then, for each entry or exit item with
        /// no product code, it builds, numbers and saves a product and links it back to the
        /// movement line.
        /// </summary>
        public static Movimento cadastraTodosOsProdutoTransaction(Movimento mov, List<Cst> listCst, List<CliForTabelaPrecoPadrao> listCliForTabelaPrecoPadrao, bool concatenarInfoComplementar, bool ignoraDescontoCusto, bool adicionarDifalAntecipacaoIcmsCusto)
        {
            try
            {
                int contador = 0;
                validCadastrarTodos(listCst);
                // distinctBy keeps one item per supplier product code, so repeated lines of the
                // same code create a single product.
                List<Movimento_Produto> produtos = mov.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Codigo.isEmpty()).distinctBy(i => i.Produto__Codigo_XML).ToList();

                foreach (Movimento_Produto item in produtos)
                {
                    contador++;
                    Produto p = fillProdutoFromXml(mov: mov, movProd: item, listCst: listCst, concatenarInfoComplementar: concatenarInfoComplementar, ignoraDescontoCustoProduto: ignoraDescontoCusto, adicionarDifalAntecipacaoIcmsCusto: adicionarDifalAntecipacaoIcmsCusto);
                    // The code comes from nextCodigo only after the product is built, so the build
                    // step never sees the final code.
                    p.Codigo = nextCodigo().ToString();
                    // Shows progress on the splash screen, e.g. the third of five items reads
                    // "Cadastrando produto 3 de 5: Código ...".
                    DevExpress.Xpf.Core.DXSplashScreen.SetState(string.Format("Cadastrando produto {0} de {1}: Código {2}...", contador, produtos.Count, p.Codigo));
                    saveTransaction(p, false, false, false, true);

                    // The line is found again by Linha; if it is missing, the product is set on a
                    // throwaway object and the movement is unchanged.
                    Movimento_Produto movProd = mov.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Linha.Equals(item.Linha)) ?? new Movimento_Produto();
                    movProd.Produto = p;
                    // Casting to int? makes FirstOrDefault yield null when no entry of the
                    // movement's supplier exists, so the box quantity falls back to 1 rather than
                    // 0.
                    movProd.getQtde_Caixas_Com = movProd.Produto.Fornecedores.Where(i => i.Cli_For__Ide.Equals(mov.Cli_For.Ide)).Select(i => (int?)i.Caixa_Com).FirstOrDefault() ?? 1;
                }

                return mov;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #endregion

        #region listInventarioForSpedAndSintegra
        /// <summary>
        /// Lists products with stock, grade, prices for one price table and sale unit for a branch,
        /// ordered by code. Each product's current stock is then replaced by its quantity in the P7
        /// report up to dataEstoque.
        /// </summary>
        public static List<Produto> listInventarioForSpedAndSintegra(Guid ideTabelaPreco, Filial filial, DateTime dataEstoque)
        {
            DAL.ProdutoDAL db = new DAL.ProdutoDAL();
            // The stock record must be set before the select and joins are built, because both
            // read its fields and alias.
            db.tbl.Estoque_AtualDR = new Estoque_AtualDR();
            db.select = " " + db.tbl.allFields() + ", " + db.tbl.Estoque_AtualDR.allFields() + ", " + db.tbl.ProdutoPrecoDR.allFields() + ", " + db.tbl.Unidade_VendaDR.allFields() + ", " + db.tbl.ProdutoGradeDR.allFields();
            // Stock, price and sale unit are left joins, while grade is an inner join on the stock
            // row's grade code, so rows without a matching grade are left out.
            db.join = SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Estoque_AtualDR.Produto, db.tbl.TABLE_ALIAS) + @"
                             " + SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade, () => db.tbl.ProdutoGradeDR.Codigo) + @"
                             " + SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo) + @"
                             " + SqlJoin.join<Int32>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.Unidade_Venda__Ide, () => db.tbl.Unidade_VendaDR.Ide);
            db.where = "(" + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Status) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, ideTabelaPreco),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), SqlDbType.Int, Registro.Status.TODOS.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status), SqlDbType.Int, Registro.Status.TODOS.toInt()),
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Codigo);
            List<Produto> list = db.listForSped();

            // precisa fazer isso desta forma pq no manutenção do mesmo produto com mesma grade, havia movimentações com valores errados
            TabelaPreco tabelaPreco = TabelaPrecoBLL.get(ideTabelaPreco);
            // The report includes zero-stock products and grade rows, ending at dataEstoque and
            // ordered by descending code.
            RelModeloP7Parameter param = new RelModeloP7Parameter(filial: filial, dtFinal: dataEstoque, tabelaPreco: tabelaPreco, classesImpostos: new List<ClasseImposto>(), exibirEstoqueZero: true, consultarProdutosGrades: true, ordem: RelModeloP7Parameter.ORDEM.CODIGO_DESC.toInt());
            List<RelModeloP7> listRelP7 = RelModeloP7BLL.list(param);
            // Each product takes the Qtde of the first report row with the same code. With no
            // match, the default quantity of a new RelModeloP7 is used. The search is linear per
            // product, so the cost is products times report rows.
            foreach (var obj in list) obj.Estoque_Atual = (listRelP7.Where(i => i.Produto.getCodigo.Equals(obj.getCodigo)).FirstOrDefault() ?? new RelModeloP7()).Qtde;
            // precisa fazer isso desta forma pq no manutenção do mesmo produto com mesma grade, havia movimentações com valores errados

            return list;
        }
        #endregion
    }    
}
