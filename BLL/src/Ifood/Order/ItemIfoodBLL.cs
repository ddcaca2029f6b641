/*
 * Turns the items of an iFood order into product lines of a Movimento. Each order item becomes a
 * main line, and its subitems are attached to that line as combination parts, kit parts or
 * additions, depending on flags of the matched product. Subitems not claimed by those branches are
 * attached as additions at the end. Products are loaded once by external code. Codes with no
 * matching product fall back to the iFood product configured in Login.get.Bridge, and
 * criaObservacao puts the iFood name into the note of those lines.
 */
using System.Collections.Generic;
using System.Linq;
using ApiIfood.Responses.Order;
using Entity;
using Entity.Configs;
using Util.Extensions;

namespace BLL.Ifood.Order {
    public class ItemIfoodBLL {
        #region Métodos Estáticos

        /// <summary>
        /// Items are handled in list order. For each item the main line is created first, because
        /// every subitem line is linked to it through movProd or movProd.Ide.
        /// </summary>
        public static void parseItemsToMovimentoProduto(Movimento movimento, List<OrderItem> items) {
            var codigos = items.Select(i => i.externalCode).ToList();
            // Adds each distinct subitem code once, since the GroupBy keeps one code per group, so
            // a single product query covers both main items and subitems.
            codigos.AddRange(items.SelectMany(i => i.subItems).GroupBy(i => i.externalCode).Select(i => i.FirstOrDefault()?.externalCode).ToList());
            var listProduto = ProdutoBLL.listProdutosByCodigos(codigos);

            foreach (var item in items) {
                // A code missing from listProduto maps to the configured iFood fallback product,
                // so every item yields a line even when no product has that code.
                var produtoPrincipal = listProduto.FirstOrDefault(i => i.Codigo.Equals(item.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                var observacao = criaObservacao(produtoPrincipal, item.name, item.observations);
                // Working copy of the subitems: each branch below removes the ones it attaches,
                // and whatever is left is attached as additions by the final loop.
                var subItens = new List<OrderSubItem>(item.subItems);

                // The line is added with the iFood unit price and discount, with item.totalPrice
                // passed as the final value.
                var movProd = MovimentoBLL.addOutgoingItem(movimento, produtoPrincipal, Login.get.Bridge.FuncionarioIfood, item.quantity, Login.get.Bridge.TabelaPrecoIfood, Saida_Config.TIPO_LANCA_ITEM.INTEGRACAO_IFOOD.toStringDescription(),
                    item.discount, true, false, false, item.price, Movimento_Produto.TIPO.FOOD_DELIVERY, complemento: observacao, dcmValorFinal: item.totalPrice);
                movProd.Data_Lancamento = movimento.Data;

                if (produtoPrincipal.Combinado) {
                    // Subitems whose product belongs to the main product's combination
                    // classification become combination parts. A subitem whose code is not in
                    // listProduto never matches here and is left for the final loop.
                    foreach (var subItem in item.subItems.Where(i => listProduto.Where(j => produtoPrincipal.Combinado_Classificacao__Ide.isNotEmpty() && produtoPrincipal.Combinado_Classificacao__Ide.Equals(j.Classificacao_Mercadologica__Ide)).Select(j => j.Codigo).ToList().Contains(i.externalCode))) {
                        var produto = listProduto.FirstOrDefault(i => i.Codigo.Equals(subItem.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                        var observacaoCombinado = criaObservacao(produto, subItem.name, string.Empty);

                        var movProdCombinado = Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(produto, movProd, movimento, movProd.Vendedor, Login.get.Bridge.TabelaPrecoIfood, observacaoCombinado);
                        Movimento_ProdutoBLL.incluirCombinadoOuKit(movimento, movProd, movProdCombinado, false, false, true);

                        subItens.Remove(subItem);
                    }

                    // Subitems whose product has a different classification, or none at all, are
                    // candidates for additions. The condition groups as (has a classification and
                    // it differs) or (has none).
                    foreach (var subItem in item.subItems.Where(i => listProduto.Where(j => j.Classificacao_Mercadologica__Ide.isNotEmpty() && !produtoPrincipal.Combinado_Classificacao__Ide.Equals(j.Classificacao_Mercadologica__Ide) || j.Classificacao_Mercadologica__Ide.isEmpty()).Select(j => j.Codigo).ToList().Contains(i.externalCode))) {
                        var produto = listProduto.FirstOrDefault(i => i.Codigo.Equals(subItem.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                        // Products not flagged as Adicional are skipped here but stay in subItens,
                        // so the final loop still attaches them as additions.
                        if (!produto.Adicional) continue;
                        
                        var observacaoCombinado = criaObservacao(produto, subItem.name, string.Empty);
                        // On a combination or kit line, a matched product with an empty note gets
                        // the iFood subitem name as its note instead.
                        if (produtoPrincipal.isCombinadoOuKit() && produto.Ide.isNotEmpty() && observacaoCombinado.isEmpty()) observacaoCombinado = subItem.name;
                            
                        var movProdAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(produto, movProd.Ide, Adicional.TIPO_ADICIONAL.QUANTIDADE.toInt(), movProd.Vendedor, movimento, Login.get.Bridge.TabelaPrecoIfood, subItem.quantity, subItem.price, observacaoCombinado);
                        Movimento_ProdutoBLL.incluirAdicional(movimento, movProd, movProdAdicional, false);

                        subItens.Remove(subItem);
                    }
                } else if (produtoPrincipal.UtilizaKit) {
                    // Kit composition of the main product. Subitems whose code appears as
                    // Adicional__Codigo in a row for this product become kit parts.
                    var teste = AdicionalBLL.getByProdutoForKit(produtoPrincipal.Codigo);
                    foreach (var subItem in item.subItems.Where(i => teste.Where(j => produtoPrincipal.Codigo.Equals(j.Produto__Codigo)).Select(j => j.Adicional__Codigo).ToList().Contains(i.externalCode))) {
                        var produto = listProduto.FirstOrDefault(i => i.Codigo.Equals(subItem.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                        var observacaoCombinado = criaObservacao(produto, subItem.name, string.Empty);

                        var movProdCombinado = Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(produto, movProd, movimento, movProd.Vendedor, Login.get.Bridge.TabelaPrecoIfood, observacaoCombinado);
                        Movimento_ProdutoBLL.incluirCombinadoOuKit(movimento, movProd, movProdCombinado, false, true, true);

                        subItens.Remove(subItem);
                    }

                    // Enumerates a ToList() snapshot because subItens is changed inside the loop,
                    // and removing from the list being enumerated would throw.
                    foreach (var subItem in subItens.ToList().Where(i => listProduto.Where(j => j.Classificacao_Mercadologica__Ide.isNotEmpty() && !produtoPrincipal.Combinado_Classificacao__Ide.Equals(j.Classificacao_Mercadologica__Ide) || j.Classificacao_Mercadologica__Ide.isEmpty()).Select(j => j.Codigo).ToList().Contains(i.externalCode))) {
                        var produto = listProduto.FirstOrDefault(i => i.Codigo.Equals(subItem.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                        if (!produto.Adicional) continue;
                        
                        var observacaoCombinado = criaObservacao(produto, subItem.name, string.Empty);
                        if (produtoPrincipal.isCombinadoOuKit() && produto.Ide.isNotEmpty() && observacaoCombinado.isEmpty()) observacaoCombinado = subItem.name;
                            
                        var movProdAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(produto, movProd.Ide, Adicional.TIPO_ADICIONAL.QUANTIDADE.toInt(), movProd.Vendedor, movimento, Login.get.Bridge.TabelaPrecoIfood, subItem.quantity, subItem.price, observacaoCombinado);
                        Movimento_ProdutoBLL.incluirAdicional(movimento, movProd, movProdAdicional, false);

                        subItens.Remove(subItem);
                    }
                }

                // Every subitem still unclaimed, including those matched to the fallback product,
                // is attached as an addition with its iFood quantity and price.
                foreach (var subItem in subItens) {
                    var produto = listProduto.FirstOrDefault(i => i.Codigo.Equals(subItem.externalCode)) ?? Login.get.Bridge.ProdutoIfood;
                    var observacaoCombinado = criaObservacao(produto, subItem.name, string.Empty);

                    var movProdAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(produto, movProd.Ide, Adicional.TIPO_ADICIONAL.QUANTIDADE.toInt(), movProd.Vendedor, movimento, Login.get.Bridge.TabelaPrecoIfood, subItem.quantity, subItem.price, observacaoCombinado);
                    Movimento_ProdutoBLL.incluirAdicional(movimento, movProd, movProdAdicional, false);
                }

                // For combination or kit lines, the unit value is replaced by the iFood total for
                // the whole item, and the line totals are then recalculated from it.
                if (produtoPrincipal.isCombinadoOuKit()) {
                    movProd.Valor_Unit = item.totalPrice;
                    new Movimento_ProdutoBLL().calcularTotais(movimento, movProd, true);
                }
            }
        }

        /// <summary>
        /// Builds a line note. For the fallback product the note starts with the iFood name, and
        /// otherwise it starts empty. The complement is then appended. Example: fallback product,
        /// name "Pizza", complement "sem borda" gives "Pizza - sem borda", while a matched product
        /// with the same complement gives "sem borda".
        /// </summary>
        private static string criaObservacao(Produto produto, string nomeProdutoIfood, string complementoIfood) {
            var observacao = produto.Codigo.Equals(Login.get.Bridge.ProdutoIfood.Codigo) ? nomeProdutoIfood ?? "" : string.Empty;
            observacao += observacao.isEmpty() ? complementoIfood : complementoIfood.isEmpty() ? string.Empty : " - " + complementoIfood;

            return observacao;
        }

        #endregion Métodos Estáticos
    }
}
