/*
 * Prices and validates the sub-lines attached to an order line, either kit items or combination
 * items. incluirCombinadoOuKit is the entry point. It validates through validIncluiKit or
 * validIncluiCombinado, adds both lines to the movement, attaches the new line to the main line's
 * ItensKit or Combinacoes, reprices through recalculaValorKit or recalculaValorCombinado, and
 * saves. Kit validation matches the new item to a kit entry, either directly by product or through
 * checkExistAnyClassMercMesmoTipo. It then counts the items already launched under that
 * classification with getTotalItensLancados and compares the count with the entry's maximum.
 * criaMovProdCombinadoOuKit builds the new line beforehand, and fillClassificacoesItens fills in
 * missing classification objects on lines in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Entity.Configs;
using Util;
using Util.Extensions;
using Util.Exceptions;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// Rebuilds the kit line's unit price from scratch: the price of each kit classification,
        /// plus the add-ons of the kit, of its items and of their combinations. Items whose product
        /// is not listed as a direct kit item are repriced at their classification's value with
        /// quantity 1. Example: classifications priced 10 and 5, plus one item add-on of 2, give
        /// Valor_Unit 17. With calcTotais false, the line totals are left to the caller.
        /// </summary>
        public static void recalculaValorKit(Movimento movimento, Movimento_Produto movimentoProduto, bool calcTotais = true)
        {
            // Direct kit entries for the kit product. The next lines derive the classification
            // entries from them and keep only those classifications for the matching below.
            List<Adicional> possiveisItensDoKit = AdicionalBLL.getByProdutoForKit(movimentoProduto.Produto.Codigo);
            List<Adicional> possiveisClassDoKit = AdicionalBLL.getClassificacoesDoKit(possiveisItensDoKit);
            List<Adicional> classEItensLancados = new List<Adicional>();
            List<Classificacao_Mercadologica> classificacoes = possiveisClassDoKit.Select(i => i.ClassificacaoMercadologica).ToList();

            //Primeiro lanço os adicionais do kit possiveis 
            movimentoProduto.Valor_Unit = 0;
            // Valor_Unit was zeroed just above because every step adds with +=. Each
            // classification entry is charged once here and recorded in classEItensLancados.
            foreach (var itemKit in possiveisClassDoKit)
            {
                movimentoProduto.Valor_Unit += itemKit.Valor;
                classEItensLancados.Add(itemKit);
            }

            //segundo itero os itens do kit lancados no movimento
            foreach (var itemKit in movimentoProduto.ItensKitNaoCancelados)
            {
                //iremos recalcular o valor do kit, entao checa se o item em questao nao e item do kit
                if (!possiveisItensDoKit.Any(i => i.ProdutoAdicional.Codigo.Equals(itemKit.Produto.Codigo)))
                {
                    // Reloads the item's classification and stores it on the product, so the level
                    // comparisons below run on a freshly loaded object.
                    itemKit.Produto.Classificacao_Mercadologica = Classificacao_MercadologicaBLL.get(itemKit.Produto.Classificacao_Mercadologica.Ide);
                    // Picks the kit classification entry that matches the item's classification.
                    // When no entry carries the matched Ide, a new Adicional is used in its place.
                    var classKit = possiveisClassDoKit.Where(i => i.ClassificacaoMercadologica__Ide.Equals(checkExistAnyClassMercMesmoTipo(classificacoes, itemKit.Produto.Classificacao_Mercadologica).Ide)).FirstOrDefault() ?? new Adicional();

                    //Se nao tiver classe lancada no kit poem o preco
                    if (!classEItensLancados.Any(i => i.ClassificacaoMercadologica__Ide.Equals(classKit.ClassificacaoMercadologica__Ide)))
                    {
                        // The first loop already recorded every entry taken from
                        // possiveisClassDoKit, so only a classification not yet recorded is
                        // charged here, such as that of the fallback Adicional, and only once.
                        movimentoProduto.Valor_Unit += classKit.Valor;
                        classEItensLancados.Add(classKit);
                    }
                    // The item is priced at its classification's value with quantity forced to 1,
                    // so Valor_Total equals that value before add-ons.
                    itemKit.Valor_Unit = classKit.Valor;
                    itemKit.Qtde = 1;
                    itemKit.Valor_Total = classKit.Valor;
                    // This item's own add-ons, and those of its combinations, are added onto this
                    // item's unit price.
                    itemKit.AdicionaisTipoComNaoCancelados.ToList().ForEach(i => { itemKit.Valor_Unit += i.Valor_Final; });
                    itemKit.CombinacoesNaoCanceladas.SelectMany(k => k.AdicionaisTipoComNaoCancelados).ToList().ForEach(i => { itemKit.Valor_Unit += i.Valor_Final; });
                    // The item's totals are recomputed only after its unit price includes its
                    // add-ons.
                    new BLL.Movimento_ProdutoBLL().calcularTotais(movimento, itemKit, true, false, false);
                }
            }
            // Add-ons are summed into the kit price for every non-canceled item, including items
            // the loop above skipped. The add-ons of the items' combinations follow, and then the
            // kit line's own add-ons.
            movimentoProduto.ItensKitNaoCancelados.SelectMany(j => j.AdicionaisTipoComNaoCancelados).ToList().ForEach(i => { movimentoProduto.Valor_Unit += i.Valor_Final; });
            movimentoProduto.ItensKitNaoCancelados.SelectMany(j => j.CombinacoesNaoCanceladas).SelectMany(k => k.AdicionaisTipoComNaoCancelados).ToList().ForEach(i => { movimentoProduto.Valor_Unit += i.Valor_Final; });
            movimentoProduto.AdicionaisTipoComNaoCancelados.ForEach(i => { movimentoProduto.Valor_Unit += i.Valor_Final; });

            // Totals come last so they reflect the price built above.
            if (calcTotais)
                new BLL.Movimento_ProdutoBLL().calcularTotais(movimento, movimentoProduto);
        }

        /// <summary>
        /// Returns the exact category from the list when its Ide is present. Otherwise it returns
        /// the first entry whose levels, from class down to the entry's own level, all match the
        /// given category. Order in the list decides ties, not depth of the match. With
        /// no match it returns an empty object, and callers check its Ide.
        /// </summary>
        private static Classificacao_Mercadologica checkExistAnyClassMercMesmoTipo(List<Classificacao_Mercadologica> listClassMerc, Classificacao_Mercadologica classMercItemKit)
        {
            // Since && binds tighter than ||, the trailing Ide test is an alternative to the level
            // tests. Inside this branch no entry has that Ide, so only the level tests can match.
            if (!listClassMerc.Any(i => i.Ide.Equals(classMercItemKit.Ide)))
                return listClassMerc.Where(i => i.ClasseId.Equals(classMercItemKit.ClasseId)
                                             && (i.getTipo < Classificacao_Mercadologica.TIPO.SUBCLASSE || i.SubclasseId.Equals(classMercItemKit.SubclasseId))
                                             && (i.getTipo < Classificacao_Mercadologica.TIPO.GRUPO || i.GrupoId.Equals(classMercItemKit.GrupoId))
                                             && (i.getTipo < Classificacao_Mercadologica.TIPO.FAMILIA || i.FamiliaId.Equals(classMercItemKit.FamiliaId))
                                             || (i.Ide.Equals(classMercItemKit.Ide))
                                             ).FirstOrDefault() ?? new Classificacao_Mercadologica();

            return listClassMerc.Where(i => i.Ide.Equals(classMercItemKit.Ide)).FirstOrDefault() ?? new Classificacao_Mercadologica();
        }

        /// <summary>
        /// Returns 0 when no classification list is given. validIncluiKit always passes a list, so
        /// there the count comes from getTotalItensLancados.
        /// </summary>
        private static int getTotalItensKitExistentes(Movimento_Produto movProd, Entity.Adicional itemKit, Entity.Classificacao_Mercadologica classDoItemLancado, List<Classificacao_Mercadologica> listClassMerc = null)
        {
            if (listClassMerc != null)
                return getTotalItensLancados(movProd, classDoItemLancado, listClassMerc);
            else
                return 0;
        }

        /// <summary>
        /// Throws ExceptionFP when the main line fails validItemCancelado, when the product to add
        /// is itself a kit, or when the kit entry covering it already has QtdeMax items launched.
        /// The entry is looked up first by the kit and product pair, and failing that through
        /// classification matching. Example: with QtdeMax 2, one launched item passes and two
        /// throw. The count is taken before the new item is attached, so the strict &lt; leaves
        /// room for exactly one more.
        /// </summary>
        public static void validIncluiKit(Movimento_Produto movProd, Movimento_Produto movProdCombinado)
        {
            List<Classificacao_Mercadologica> listClassMerc = null;

            //carrega a class merc do combinado lancado
            var prodCombinadoClassMerc = Classificacao_MercadologicaBLL.get(movProdCombinado.Produto.Classificacao_Mercadologica.Ide);
            //Verifica se o item em questao nao esta cancelado
            validItemCancelado(movProd);

            if (movProdCombinado.Produto.UtilizaKit)
                throw new ExceptionFP("Não é permitido lançamento de kit nessa tela");

            var possiveisClassDoKit = AdicionalBLL.getClassificacoesDoKit(AdicionalBLL.getByProdutoForKit(movProd.Produto.Codigo));
            listClassMerc = possiveisClassDoKit.Select(i => i.ClassificacaoMercadologica).ToList();
            var itemKit = AdicionalBLL.getItemKit(movProd.Produto.Codigo, movProdCombinado.Produto.Codigo);

            // An empty Ide means no entry exists for this exact product. The code then falls back
            // to the kit classification of the same kind as the product's classification, and
            // keeps the empty entry when none exists.
            if (itemKit.Ide.isEmpty())
            {
                var itemKitClaDoMesmoTipo = checkExistAnyClassMercMesmoTipo(listClassMerc, prodCombinadoClassMerc);
                if (itemKitClaDoMesmoTipo.Ide.isNotEmpty())
                    itemKit = AdicionalBLL.getItemKitByClassMerc(movProd.Produto.Codigo, itemKitClaDoMesmoTipo.Ide);
            }

            int totalItensExistentes = getTotalItensKitExistentes(movProd, itemKit, itemKit.ClassificacaoMercadologica, listClassMerc);
            int qtdeMaxDoItem = itemKit.QtdeMax;

            // Written as !(a < b), so the limit is reached as soon as the existing count equals or
            // exceeds QtdeMax.
            if (!(totalItensExistentes < qtdeMaxDoItem))
                throw new ExceptionFP("O limite de itens dessa classificação foi alcançado");
        }

        /// <summary>
        /// Counts the main line's non-canceled kit items that fall under the given classification.
        /// It first excludes items whose classification is another of the kit's classifications,
        /// which leaves those items to their own entries. Then every level from class down to the
        /// classification's own depth must match. For a GRUPO-level classification, class, subclass
        /// and group must match while family is free. The conditions are joined with And into one
        /// expression over an in-memory queryable.
        /// </summary>
        private static int getTotalItensLancados(Movimento_Produto movProd, Entity.Classificacao_Mercadologica classMercItemKit, List<Classificacao_Mercadologica> listClassMerc)
        {
            // Reloaded so getTipo and the level ids come from the stored classification rather
            // than from the object passed in.
            classMercItemKit = Classificacao_MercadologicaBLL.get(classMercItemKit.Ide);
            var tipo = classMercItemKit.getTipo;
            Expression<Func<Movimento_Produto, bool>> filter = null;

            var listIde = listClassMerc.Where(i => !i.Ide.Equals(classMercItemKit.Ide))
                                        .Select(i => i.Ide).ToList();

            var listMovimentoProduto = movProd.ItensKitNaoCancelados.AsQueryable();

            filter = x => !listIde.Contains(x.Produto.Classificacao_Mercadologica.Ide);

            if (tipo >= Classificacao_Mercadologica.TIPO.CLASSE)
                filter = filter.And(x => x.Produto.Classificacao_Mercadologica.Classe.Codigo.Equals(classMercItemKit.ClasseId));

            if (tipo >= Classificacao_Mercadologica.TIPO.SUBCLASSE)
                filter = filter.And(x => x.Produto.Classificacao_Mercadologica.SubclasseId.Equals(classMercItemKit.SubclasseId));

            if (tipo >= Classificacao_Mercadologica.TIPO.GRUPO)
                filter = filter.And(x => x.Produto.Classificacao_Mercadologica.GrupoId.Equals(classMercItemKit.GrupoId));

            if (tipo >= Classificacao_Mercadologica.TIPO.FAMILIA)
                filter = filter.And(x => x.Produto.Classificacao_Mercadologica.FamiliaId.Equals(classMercItemKit.FamiliaId));

            var list = listMovimentoProduto.Where(filter).ToList();

            return list.Count();
        }

        private static void isValidCriarItemParaMovimentoProdutoCombinadoOuKit(Entity.Produto produtoASerAdicionado)
        {
            //Regra que valida quando lança um item que e fabricado e nao tem baixas de estoque, 
            //Pois nao e possivel lancar (entradas nos insumos), para baixar no estoque depois o mesmo
            if (ProdutoComposicaoBLL.isFabricadoNotComBaixaEstoqueViaOrdemProducao(produtoASerAdicionado))
                throw new ExceptionFP("Não permite item fabricado sem ser por ordem de produção.");
        }

        /// <summary>
        /// Builds a new sub-line for a combination or kit item: new Ide, quantity 1, price from the
        /// given table, linked to the main line through Relacionado__Ide, with commission off. The
        /// line is returned without being added to the movement; incluirCombinadoOuKit is the shown
        /// method that does that. The manufacturing check runs before the line is built and throws
        /// ExceptionFP when it fails.
        /// </summary>
        public static Movimento_Produto criaMovProdCombinadoOuKit(Entity.Produto produto, Entity.Movimento_Produto movimentoProdutoPrincipal,
                                                                  Entity.Movimento movimento, Funcionario vendedor, TabelaPreco tabelaPreco, string observacao = "")
        {
            Movimento_ProdutoBLL.carregaObjsProdutos(produto);

            isValidCriarItemParaMovimentoProdutoCombinadoOuKit(produto);

            // A vendedor whose Codigo is 0 is replaced by the logged-in Garcom.
            var movimentoProdutoCombo = new Entity.Movimento_Produto()
            {
                Filial = Login.get.copyFilial,
                Ide = Guid.NewGuid(),
                Vendedor = vendedor.Codigo.Equals(0) ? Login.get.Garcom : vendedor,
                SomaComissao = false,
                Linha = 0,
                Valor_Unit = produto.getPrecoTabela(tabelaPreco),
                Produto = produto,
                Qtde = 1,
                Relacionado__Ide = movimentoProdutoPrincipal.Ide,
                Movimento__Ide = movimento.Ide,
                Calcula_Comissao = false,
                Complemento = observacao
            };

            // Tipo follows the main line's product: COMBINADO when that product is a combinado,
            // KIT otherwise.
            if (movimentoProdutoPrincipal.Produto.Combinado) movimentoProdutoCombo.Tipo = Movimento_Produto.TIPO.COMBINADO.toStringDescription();
            else movimentoProdutoCombo.Tipo = Movimento_Produto.TIPO.KIT.toStringDescription();
            // Qtde is 1 here, so Valor_Total starts equal to the table price.
            movimentoProdutoCombo.Valor_Total = movimentoProdutoCombo.Qtde * movimentoProdutoCombo.Valor_Unit;

            //Gambiarra para tributos Aproximados
            atualizaValorAproximadoTributo(movimentoProdutoCombo);

            return movimentoProdutoCombo;
        }

        /// <summary>
        /// Handles each line whose product has a classe, subclasse, grupo or familia with a
        /// positive code but no name, or a marca with an Ide but no name. It loads the full objects
        /// with one listByCodigo call per level and swaps them in. A code that is not found leaves
        /// a new empty object in its place. An empty list does nothing.
        /// </summary>
        internal static void fillClassificacoesItens(List<Entity.Movimento_Produto> movimentoProdutoInsumosKitOrCombinado)
        {
            if (movimentoProdutoInsumosKitOrCombinado.Any())
            {
                var listClasse = ClasseBLL.listByCodigo(movimentoProdutoInsumosKitOrCombinado.Where(i => i.Produto.objClasse.Codigo.isGreaterThanZero()
                                                                                                && i.Produto.objClasse.Nome.isEmpty())
                                                                                          .Select(i => i.Produto.objClasse.Codigo)
                                                                                          .ToList());

                var listSubclasse = SubclasseBLL.listByCodigo(movimentoProdutoInsumosKitOrCombinado.Where(i => i.Produto.objSubclasse.Codigo.isGreaterThanZero()
                                                                                                && i.Produto.objSubclasse.Nome.isEmpty())
                                                                                          .Select(i => i.Produto.objSubclasse.Codigo)
                                                                                          .ToList());

                var listGrupo = GrupoBLL.listByCodigo(movimentoProdutoInsumosKitOrCombinado.Where(i => i.Produto.objGrupo.Codigo.isGreaterThanZero()
                                                                                                && i.Produto.objGrupo.Nome.isEmpty())
                                                                                          .Select(i => i.Produto.objGrupo.Codigo)
                                                                                          .ToList());

                var listFamilia = FamiliaBLL.listByCodigo(movimentoProdutoInsumosKitOrCombinado.Where(i => i.Produto.objFamilia.Codigo.isGreaterThanZero()
                                                                                                && i.Produto.objFamilia.Nome.isEmpty())
                                                                                          .Select(i => i.Produto.objFamilia.Codigo)
                                                                                          .ToList());

                var listMarca = MarcaBLL.listByCodigo(movimentoProdutoInsumosKitOrCombinado.Where(i => i.Produto.objMarca.Ide.isNotEmpty()
                                                                                                && i.Produto.objMarca.Nome.isEmpty())
                                                                                          .Select(i => i.Produto.objMarca.Ide)
                                                                                          .ToList());

                // The same tests as the queries decide which objects are replaced, so lines that
                // already had names keep their objects.
                foreach (var movimentoProdutoInsumo in movimentoProdutoInsumosKitOrCombinado)
                {
                    if (movimentoProdutoInsumo.Produto.objClasse.Codigo.isGreaterThanZero() && movimentoProdutoInsumo.Produto.objClasse.Nome.isEmpty())
                        movimentoProdutoInsumo.Produto.objClasse = listClasse.FirstOrDefault(i => i.Codigo.Equals(movimentoProdutoInsumo.Produto.objClasse.Codigo)) ?? new Classe();

                    if (movimentoProdutoInsumo.Produto.objSubclasse.Codigo.isGreaterThanZero() && movimentoProdutoInsumo.Produto.objSubclasse.Nome.isEmpty())
                        movimentoProdutoInsumo.Produto.objSubclasse = listSubclasse.FirstOrDefault(i => i.Codigo.Equals(movimentoProdutoInsumo.Produto.objSubclasse.Codigo)) ?? new Subclasse();

                    if (movimentoProdutoInsumo.Produto.objGrupo.Codigo.isGreaterThanZero() && movimentoProdutoInsumo.Produto.objGrupo.Nome.isEmpty())
                        movimentoProdutoInsumo.Produto.objGrupo = listGrupo.FirstOrDefault(i => i.Codigo.Equals(movimentoProdutoInsumo.Produto.objGrupo.Codigo)) ?? new Grupo();

                    if (movimentoProdutoInsumo.Produto.objFamilia.Codigo.isGreaterThanZero() && movimentoProdutoInsumo.Produto.objFamilia.Nome.isEmpty())
                        movimentoProdutoInsumo.Produto.objFamilia = listFamilia.FirstOrDefault(i => i.Codigo.Equals(movimentoProdutoInsumo.Produto.objFamilia.Codigo)) ?? new Familia();

                    if (movimentoProdutoInsumo.Produto.objMarca.Ide.isNotEmpty() && movimentoProdutoInsumo.Produto.objMarca.Nome.isEmpty())
                        movimentoProdutoInsumo.Produto.objMarca = listMarca.FirstOrDefault(i => i.Ide.Equals(movimentoProdutoInsumo.Produto.objMarca.Ide)) ?? new Marca();
                }
            }
        }

        /// <summary>
        /// Validates, attaches and prices a new combination or kit line on movProd, then saves the
        /// movement unless saveMovimento is false. On any exception the new line is removed from
        /// movProd's ItensKit or Combinacoes and the totals are recomputed before the exception is
        /// rethrown. Returns movProd.
        /// </summary>
        public static Movimento_Produto incluirCombinadoOuKit(Movimento movimento, Movimento_Produto movProd, Movimento_Produto movProdCombinado, bool desmembraItem = false, bool isKit = false, bool saveMovimento = true)
        {
            try
            {
                if (isKit)
                    validIncluiKit(movProd, movProdCombinado);
                else
                    validIncluiCombinado(movProd, movProdCombinado);

                // The new line's totals are computed before it is added, so the movement receives
                // it already valued.
                new BLL.Movimento_ProdutoBLL().calcularTotais(movimento, movProdCombinado);

                //Quando e kit, lanca o movimento produto kit.
                if (!movimento.Produtos.Any(i => i.Ide.Equals(movProd.Ide)))
                    MovimentoBLL.addItem(movimento, movProd, Saida_Config.TIPO_LANCA_ITEM.OUTROS.toStringDescription());

                // The new line goes into the movement here and into movProd's own list just below.
                MovimentoBLL.addItem(movimento, movProdCombinado, Saida_Config.TIPO_LANCA_ITEM.OUTROS.toStringDescription());

                if (isKit)
                    movProd.ItensKit.Add(movProdCombinado);
                else
                    movProd.Combinacoes.Add(movProdCombinado);

                // A combination without desmembraItem reprices movProd. When movProd is itself a
                // kit item whose kit line is in the movement, that kit line is repriced as well,
                // because its price includes the add-ons of its items' combinations.
                if (!isKit && !desmembraItem)
                {
                    recalculaValorCombinado(movProd);
                    //Quando e kit, atualiza o valor dele, como o produto e do kit ps: deveria ser o mesmo obj mas deu erro no passado nao sei mais o motivo, vamos passar no obj do movimento, porem tem fazer uma pesquisa
                    if (movProd.Tipo.Equals(Movimento_Produto.TIPO.KIT.toStringDescription()) && movimento.Produtos.Any(i => i.Ide.Equals(movProd.Relacionado__Ide)))
                    {
                        var movProdKitPrinci = movimento.Produtos.Where(i => i.Ide.Equals(movProd.Relacionado__Ide)).FirstOrDefault() ?? new Movimento_Produto();
                        recalculaValorKit(movimento, movProdKitPrinci);
                        if (saveMovimento)
                            MovimentoBLL.saveLight(movimento, movProdKitPrinci);
                    }
                }
                else if (movProdCombinado.Tipo.Equals(Movimento_Produto.TIPO.COMBINADO.toStringDescription()) & desmembraItem)
                    recalculaValorCombinado(movProd);
                else if (isKit)
                    recalculaValorKit(movimento, movProd);

                // movProd's totals are recomputed after repricing, then the movement's totals.
                new BLL.Movimento_ProdutoBLL().calcularTotais(movimento, movProd);
                movimento.calcTotais();

                if (saveMovimento)
                {
                    // movProd is written back into the movement's list by Ide before saving, so
                    // the saved list holds this instance.
                    var indexAtluzado = movimento.Produtos.FindIndex(i => i.Ide.Equals(movProd.Ide));
                    if (indexAtluzado.isGreaterThanEqualToZero())
                        movimento.Produtos[indexAtluzado] = movProd;

                    MovimentoBLL.save(movimento);
                    MovimentoBLL.save(movimento); //gambi para erro de contexto errado
                }

                return movProd;
            }
            catch (Exception)
            {
                if (isKit)
                    movProd.ItensKit.Remove(movProdCombinado);
                else
                    movProd.Combinacoes.Remove(movProdCombinado);

                new BLL.Movimento_ProdutoBLL().calcularTotais(movimento, movProd);
                movimento.calcTotais();

                throw;
            }
        }
    }
}
