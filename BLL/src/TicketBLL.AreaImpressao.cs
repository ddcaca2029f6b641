/*
 * Prints receipts and kitchen tickets on thermal printers: a list of customer receivables, and the
 * products of an order sent to one print area. printItensPedido splits the products into per-unit
 * tickets and a grouped remainder and passes each batch to printTicketCozinha. printTicketCozinha
 * uses the operation's configured layout through printTicket when one exists, and otherwise falls
 * back to a hand-drawn ticket in printTermica_ItemParaAreaDeImpressao. The drawing helpers share
 * static fields (g, marginWidth, marginLeft, height, width). Each PrintPage handler must assign
 * these before it calls printDefault, printDash or printCenter.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Prints every account in lo on one page. Each account gets a row with emission date, due
        /// date, value and description, followed by a customer line. Totals for count and value
        /// come last. Layout failures are wrapped in a generic exception, but ExceptionFP passes
        /// through unchanged.
        /// </summary>
        public static void printContas(List<Financeiro_Conta> lo)
        {
            try
            {
                Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
                Font fontDefault = new Font("Courier New", 18, FontStyle.Bold);

                PrintDocument pd = new PrintDocument();
                // The handler never sets HasMorePages, so the very tall page lets the whole
                // receipt be drawn in a single PrintPage call.
                var customPaperSize = new PaperSize
                {
                    Width = 290, //caracteres*2
                    Height = 90000
                };
                pd.DefaultPageSettings.PaperSize = customPaperSize;

                // A missing ticket printer is reported as ExceptionFP, so the catch below rethrows
                // it unwrapped instead of hiding it behind the generic message.
                string printerName = Impressoras.printTicket;
                if (String.IsNullOrEmpty(printerName))
                    throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

                pd.PrinterSettings.PrinterName = printerName;
                // Runs during pd.Print() below. It resets the shared drawing state first, so the
                // helpers start from the top of the page at height 10.
                pd.PrintPage += delegate (Object sender1, PrintPageEventArgs e)
                {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;

                    height = 10;
                    width = Impressoras.widthTicket;

                    printLogoDefault();

                    printDefault(Login.get.Filial.Razao, FontStyle.Bold);
                    printDefault(Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold);
                    printDefault(Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold);

                    printDefault("\n", FontStyle.Bold);
                    printDefault("\n", FontStyle.Bold);

                    printCenter("*** RECEBÍVEIS DE CLIENTE ***", fontBold);
                    printDash(new String('.', width));
                    printDefault("\n", FontStyle.Bold);
                    printDefault("\n", FontStyle.Bold);

                    // The header text before the value column is 22 characters ("Emissão" plus 5
                    // spaces, then "Vencimento"). Each row spends 12 + 1 + 10 + 1 = 24 characters
                    // before a value field of formatInfo - 2, so row values end where the header's
                    // value column ends. With width 48, formatInfo is 25 and both reach column 47.
                    var formatInfo = width - 23;
                    var formatDesc = width * 2 - 3;
                    printDefault($"Emissão     Vencimento{formatStringPrint("Valor", formatInfo, false)}   Descrição", FontStyle.Bold);
                    // Moves the cursor up 9 before the dash line and down 8 after it, so the rule
                    // sits right under the header with a net rise of 1.
                    height -= 9;
                    printDash(new String('-', width));
                    height += 8;

                    foreach (var item in lo)
                    {
                        printDefault(
                            formatStringPrint(item.Emissao.ToString("dd/MM/yyyy"), 12, true) + " " +
                            formatStringPrint(item.Vencimento.ToString("dd/MM/yyyy"), 10, true) + " " +
                            formatStringPrint(item.getValor_Final_Calculado.ToString("n2"), formatInfo - 2, false) + "   " +
                            formatStringPrint(item.Descricao, formatDesc, true)
                            , FontStyle.Bold);

                        printDefault(String.Format("CLIENTE: {0} - {1}", item.Cliente.Codigo, item.Cliente.Nome), FontStyle.Bold);
                        // The last account gets a solid rule and the others a dotted separator.
                        // When lo is empty the loop body never runs, Count prints 0 and Sum yields
                        // 0.
                        if (item.Equals(lo.Last()))
                        {
                            height -= 9;
                            printDash(new String('-', width));
                            height += 8;
                        }
                        else
                        {
                            height -= 9;
                            printDash(new String('.', width));
                            height += 8;
                        }
                    }

                    // "Qtde. de contas: " is 17 characters, so a field of width - 18 makes the
                    // line width - 1 long. The total line below does the same with its
                    // 23-character label and width - 24.
                    var descQtd = width - 18;
                    printDefault("Qtde. de contas: " + formatStringPrint(lo.Count.ToString(), descQtd, false), FontStyle.Bold);

                    var descTotal = width - 24;
                    printDefault("Valor total de contas: " + formatStringPrint(lo.Sum(i => i.getValor_Final_Calculado).ToString("n2"), descTotal, false), FontStyle.Bold);
                };

                pd.Print();
            }
            catch (ExceptionFP)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new Exception("Não foi possível imprimir o comprovante de credito\n" + e.getExceptionMessage());
            }
        }

        /// <summary>
        /// Products flagged ImpressaoIndividual are taken from the whole list without checking the
        /// print area, and are printed only when cancelamento is false. Under cancellation they are
        /// dropped entirely, because the remainder filter excludes them too.
        /// </summary>
        public static void printItensPedido(Movimento movimento, List<Movimento_Produto> produtos, Entity.Configs.AreaImpressaoSaidaConfig printer, bool cancelamento, List<Movimento_Produto> insumos = null)
        {
            var produtosComQtdeUnitariaParaTicketXpCozinha = produtos
                .Where(i => i.Produto.ImpressaoIndividual)
                .ToList();

            // When the operation groups kitchen output, products are first merged by
            // ProdutosAgrupadosToPrintAgruparVendedor. Only the non-individual ones whose area
            // matches printer.AreaImpressao__Ide are then kept.
            var restanteDaImpressao = (movimento.Operacao.ImprimeAgrupadoCozinha ? Entity.Movimento.ProdutosAgrupadosToPrintAgruparVendedor(produtos) : produtos)
                .Where(i => !i.Produto.ImpressaoIndividual && i.Produto.Area_Impressao__Ide.Equals(printer.AreaImpressao__Ide))
                .ToList();

            if (produtosComQtdeUnitariaParaTicketXpCozinha.Any() && !cancelamento)
            {
                foreach (var item in produtosComQtdeUnitariaParaTicketXpCozinha)
                {
                    // Quantity and totals are changed on the result of deepCloneByExpressionTree
                    // rather than on item. One ticket per unit is then printed with Qtde 1.
                    var itemCopia = item.deepCloneByExpressionTree();
                    itemCopia.Qtde = 1;

                    new Movimento_ProdutoBLL().calcularTotais(movimento, itemCopia, true, false);

                    // Qtde is compared against an int counter, so a fractional quantity rounds up.
                    // For example, 2.5 gives tickets for i = 0, 1 and 2.
                    for (int i = 0; i < item.Qtde; i++)
                        printTicketCozinha(movimento, new List<Movimento_Produto> { itemCopia }, printer, cancelamento, insumos);
                }
            }

            if (restanteDaImpressao.Any())
                printTicketCozinha(movimento, restanteDaImpressao, printer, cancelamento, insumos);
        }

        public static void printTicketCozinha(Movimento movimento, List<Movimento_Produto> produtos, Entity.Configs.AreaImpressaoSaidaConfig printer, bool cancelamento, List<Movimento_Produto> insumos = null)
        {
            // && binds tighter than ||. The layout path runs either for a normal print when
            // LayoutTicketCozinha__Ide is set, or for a cancellation when
            // LayoutTicketCozinhaCancelamento__Ide is set.
            if (movimento.Operacao.LayoutTicketCozinha__Ide.isNotEmpty() && !cancelamento || cancelamento && movimento.Operacao.LayoutTicketCozinhaCancelamento__Ide.isNotEmpty())
            {
                var movimentoCopia = movimento.deepCloneByExpressionTree();

                // Keeps the cloned movement's products that were passed in. Individual-print items
                // get Qtde 1, and the others take the quantity from the passed list, which may be
                // a grouped total.
                var listProduto = movimentoCopia.Produtos.Where(i => i.Ide.In(produtos.Select(j => j.Ide))).ToList();
                listProduto.ForEach(i => i.Qtde = i.Produto.ImpressaoIndividual ? 1 : produtos.Where(j => j.Ide.Equals(i.Ide)).FirstOrDefault().Qtde);
                // Adds products whose Relacionado__Ide points to a selected product. The next step
                // adds one more level: children of any kit or combined-insumo item now in the
                // list.
                listProduto.AddRange(movimentoCopia.Produtos.Where(i => i.Relacionado__Ide.In(produtos.Select(j => j.Ide))).ToList());

                List<string> listKitCombinado = new List<string> { Movimento_Produto.TIPO.ITEM_KIT.toStringDescription(), Movimento_Produto.TIPO.ITEM_INSUMO_COMBINADO.toStringDescription() };

                listProduto.AddRange(movimentoCopia.Produtos.Where(i =>
                       i.Relacionado__Ide.In(listProduto.Where(j => listKitCombinado.Contains(j.Tipo)).Select(j => j.Ide))).ToList());

                // Distinct drops entries that were picked up both directly and as a related item.
                movimentoCopia.Produtos = listProduto.Distinct().ToList();

                Movimento_ProdutoBLL.fillClassificacoesItens(movimentoCopia.Produtos.Where(i => i.isInsumoCombinadoOrKitAndClassificacaoNaoPreenchida()).ToList());

                if (cancelamento)
                {
                    // Items typed ITEM_CANCELADO are retyped as ITEM_INSUMO on the clone before
                    // the cancellation layout is printed.
                    foreach (var item in movimentoCopia.Produtos.Where(i => i.Tipo.Equals(Movimento_Produto.TIPO.ITEM_CANCELADO.toStringDescription())))
                        item.Tipo = Movimento_Produto.TIPO.ITEM_INSUMO.toStringDescription();
                }

                // The copy count comes from the PDV setting, then the Gourmet setting, then
                // defaults to 1. A configured value of 0 or less still prints one copy.
                var qtdCopiasXP = Login.get.PDV?.QtdCopiasImpressaoCozinha ?? Login.get.Gourmet?.QtdCopiasImpressaoCozinha ?? 1;
                for (int i = 0; i < (qtdCopiasXP.isLessThanEqualToZero() ? 1 : qtdCopiasXP); i++)
                    printTicket(movimentoCopia, printer.PrinterName, cancelamento ? LayoutImpressao.TIPO_IMPRESSAO_TICKET.QUADRO_PRODUTOS_CANCELADOS : LayoutImpressao.TIPO_IMPRESSAO_TICKET.QUADRO_PRODUTOS_GERADOS, null, cancelamento);
            }
            else
                printTermica_ItemParaAreaDeImpressao(movimento, produtos, printer, cancelamento, insumos);
        }

        /// <summary>
        /// Draws a fixed 23-character kitchen ticket in font size 14. It has a header with date,
        /// table, command or customer and sequence, then one dotted block per top-level product,
        /// printed once per configured copy.
        /// </summary>
        public static void printTermica_ItemParaAreaDeImpressao(Movimento movimento, List<Movimento_Produto> produtos, Entity.Configs.AreaImpressaoSaidaConfig printer, bool cancelamento, List<Movimento_Produto> insumos = null)
        {
            try
            {
                // An empty printer name raises ExceptionFP, which is rethrown as is. Any other
                // failure is replaced by a cancellation-specific or item-specific message.
                if (printer.PrinterName.isEmpty())
                    throw new ExceptionFP("Não foi possível determinar o nome da impressora");

                PrintDocument pd = new PrintDocument();
                var customPaperSize = new PaperSize
                {
                    Width = 290, //caracteres*2
                    Height = 90000
                };
                pd.DefaultPageSettings.PaperSize = customPaperSize;
                pd.PrinterSettings.PrinterName = printer.PrinterName;
                pd.PrintPage += delegate (Object sender1, PrintPageEventArgs e)
                {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;

                    height = 10;

                    int fontSize = 14;
                    width = 23;

                    if (cancelamento)
                    {
                        printCenter("*** CANCELAMENTO DE ITEM ***", fontSize);
                        printDefault("\n", FontStyle.Bold);
                    }
                    printDash(new String('.', width), fontSize);

                    printDefault("Data: " + DateTime.Now.ToString("dd/MM/yy HH:mm"), fontSize);
                    // A command (COMANDA) prints its number, plus the associated table when one
                    // with a non-empty Ide is linked. With no table Ide, the customer name is
                    // printed instead. Otherwise the table number is printed.
                    if (movimento.Movimento_Mesa.Mesa.Tipo.Equals((int)Mesa.TIPO_MESA.COMANDA))
                    {
                        printDefault("Comanda: " + movimento.Movimento_Mesa.Mesa.Numero, fontSize);
                        if (movimento.Movimento_Mesa.Mesa_Associada != null && !movimento.Movimento_Mesa.Mesa_Associada.Ide.Equals(Guid.Empty))
                            printDefault("Mesa: " + movimento.Movimento_Mesa.Mesa_Associada.Mesa.Numero, fontSize);
                    }
                    else if (movimento.Movimento_Mesa.Mesa.Ide.isEmpty())
                        printDefault("Cliente: " + movimento.Cli_For.Nome, fontSize);
                    else
                        printDefault("Mesa: " + movimento.Movimento_Mesa.Mesa.Numero, fontSize);

                    // The sequence line appears only for positive values.
                    if (movimento.Sequencia > 0)
                        printDefault("Seq.: " + movimento.Sequencia.ToString(), fontSize);

                    printDash(new String('.', width), fontSize);

                    foreach (var item in produtos)
                    {
                        // Selects the insumos belonging to this product. The result is null when
                        // no insumos list was given, and setupPrintItensNasAreaImpressao treats
                        // null and empty alike.
                        var itemInsumos = insumos?.Where(i => i.Relacionado__Ide.Equals(item.Ide)).ToList();

                        /*  IMPRIME O ITEM DA LISTA SE INSUMO NÂO ESTIVER NA MESMA */
                        if (!produtos.Any(i => i.Ide.Equals(item.Relacionado__Ide)))
                        {
                            setupPrintItensNasAreaImpressao(movimento, item, fontSize, cancelamento, printer, itemInsumos);
                            printDash(new String('.', width), fontSize);
                        }
                    }
                };

                // Each pd.Print() call fires the PrintPage handler again, which resets height, so
                // every copy is drawn from the top.
                int qtdCopias = Login.get.PDV?.QtdCopiasImpressaoCozinha ?? Login.get.Gourmet?.QtdCopiasImpressaoCozinha ?? 1;
                for (int i = 0; i < (qtdCopias.isLessThanEqualToZero() ? 1 : qtdCopias); i++)
                    pd.Print();
            }
            catch (ExceptionFP)
            {
                throw;
            }
            catch (Exception)
            {
                if (cancelamento)
                    throw new Exception("Não foi possível imprimir o cancelamento do item. Verifique a impressora padrão");
                throw new Exception("Não foi possível imprimir o item. Verifique a impressora padrão");
            }
        }

        private static void printItemAreaImpressao(Movimento mov, Movimento_Produto item, int fontSize)
        {
            // A top-level item shows its own quantity. A related item shows its parent's
            // non-cancelled quantity times its own: a parent of 2 with a child of 3 prints 6.
            var qtde = item.Relacionado__Ide.isEmpty() ? item.Qtde : mov.ProdutosNaoCancelados.Find(i => i.Ide.Equals(item.Relacionado__Ide)).Qtde * item.Qtde;

            printDefault("Prod.: " + item.getFullNomeComplementoCombinado(), fontSize);
            printDefault("Qtde: " + qtde.ToString(item.Produto.getMaskQtde), fontSize);

            if (item.Complemento.isNotEmpty())
                printDefault("Obs: " + item.Complemento, fontSize);

            printDefault("Atend.: " + item.Vendedor.Apelido, fontSize);
        }

        /// <summary>
        /// Prints one insumo line, with its quantity scaled by the parent's, followed by its
        /// additions.
        /// </summary>
        private static void printInsumosAreaImpressao(Movimento mov, Movimento_Produto insumo, int fontSize, bool cancelamento)
        {
            decimal qtde;

            // Under cancellation the parent is looked up in all products, because the parent may
            // itself be cancelled. Otherwise only non-cancelled products are searched.
            if (cancelamento)
                qtde = insumo.Relacionado__Ide.Equals(Guid.Empty) ? insumo.Qtde : mov.Produtos.Find(i => i.Ide.Equals(insumo.Relacionado__Ide)).Qtde * insumo.Qtde;
            else
                qtde = insumo.Relacionado__Ide.Equals(Guid.Empty) ? insumo.Qtde : mov.ProdutosNaoCancelados.Find(i => i.Ide.Equals(insumo.Relacionado__Ide)).Qtde * insumo.Qtde;

            printDefault("- " + qtde.ToString(insumo.Produto.getMaskQtde) + " " + insumo.getFullNomeComplementoCombinado(), fontSize);

            printAdicionalAreaImpressao(insumo, fontSize, cancelamento);
        }

        /// <summary>
        /// Normally lists the non-cancelled additions. Under cancellation it lists those whose
        /// Cancelado_Data is at or after the item's own, so additions cancelled together with the
        /// item are shown.
        /// </summary>
        private static void printAdicionalAreaImpressao(Movimento_Produto item, int fontSize, bool cancelamento = false)
        {
            var adicionais = item.AdicionaisNaoCancelados;

            if (cancelamento)
                adicionais = item.Adicionais.Where(i => i.Cancelado_Data >= item.Cancelado_Data).ToList();

            if (adicionais.Any())
            {
                printDefault("\n", FontStyle.Bold);
                printDefault("Adicionais:", fontSize);

                // Additions with the same product code, grade, type and complement are merged into
                // one line with summed quantity. For example, two lines of 1 for the same extra
                // print once with 2.
                var listA = adicionais
                    .GroupBy(i => new { i.Produto__Codigo, i.Produto__Codigo_Grade, i.Adicional__Tipo, i.Complemento })
                    .Select(i => new
                    {
                        adicionalFirst = i.FirstOrDefault(),
                        qtdeTotal = i.Sum(j => j.Qtde)
                    }).ToList();

                foreach (var itemA in listA)
                {
                    string texto = "* " + ((Adicional.TIPO_ADICIONAL)itemA.adicionalFirst.Adicional__Tipo).toStringDescription().ToUpper() + " ";

                    // The quantity is shown for ADICIONAL always, and for ADICIONAL_ELIMINADO only
                    // when the summed quantity exceeds 1.
                    if (itemA.adicionalFirst.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL) ||
                        (itemA.adicionalFirst.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL_ELIMINADO) && itemA.qtdeTotal > 1))
                        texto += itemA.qtdeTotal.ToString(itemA.adicionalFirst.Produto.getMaskQtde) + " ";

                    texto += itemA.adicionalFirst.getFullNomeComplementoCombinado();

                    printDefault(texto, fontSize);

                    if (itemA.adicionalFirst.Complemento.isNotEmpty())
                        printDefault(" Obs: " + itemA.adicionalFirst.Complemento, fontSize);
                }
            }
        }

        /// <summary>
        /// Prints one product block. A top-level item prints its own lines, then its insumos, kit
        /// items, combinations and additions, in that order. A related item prints its parent's
        /// lines and then itself under "Insumos:".
        /// </summary>
        private static void setupPrintItensNasAreaImpressao(Movimento mov, Movimento_Produto item, int fontSize, bool cancelamento, Entity.Configs.AreaImpressaoSaidaConfig printer, List<Movimento_Produto> insumos = null)
        {
            if (item.Relacionado__Ide.Equals(Guid.Empty))
            {
                printItemAreaImpressao(mov, item, fontSize);

                if (insumos != null && insumos.Any())
                {
                    printDefault("\n", FontStyle.Bold);
                    printDefault("Insumos:", fontSize);
                    insumos.ForEach(i =>
                    {
                        printInsumosAreaImpressao(mov, i, fontSize, cancelamento);
                    });
                }

                printItensKitAreaImpressao(item, fontSize, cancelamento);
                printCombinacoesAreaImpressao(item, fontSize, cancelamento);

                printAdicionalAreaImpressao(item, fontSize, cancelamento);
            }
            else
            {
                // When the parent is not among the movement's products, an empty Movimento_Produto
                // stands in for it.
                var itemOriginal = mov.Produtos.FirstOrDefault(i => i.Ide.Equals(item.Relacionado__Ide)) ?? new Movimento_Produto();

                printItemAreaImpressao(mov, itemOriginal, fontSize);

                printDefault("\n", FontStyle.Bold);
                printDefault("Insumos:", fontSize);

                printInsumosAreaImpressao(mov, item, fontSize, cancelamento);
            }
        }

        /// <summary>
        /// Lists combinations with their additions. Under cancellation it uses the combinations
        /// cancelled at or after the item and prefixes each with 1/N, where N is their count. For
        /// example, two halves print as "- 1/2 name".
        /// </summary>
        private static void printCombinacoesAreaImpressao(Movimento_Produto item, int fontSize, bool cancelamento = false)
        {
            var combinacoes = item.CombinacoesNaoCanceladas;
            if (cancelamento)
                combinacoes = item.Combinacoes.Where(i => i.Cancelado_Data >= item.Cancelado_Data).ToList();

            if (combinacoes.Any())
            {
                printDefault("\n", FontStyle.Bold);
                printDefault("Combinações:", fontSize);

                foreach (var combinacao in combinacoes)
                {
                    if(!cancelamento)
                        printDefault("- " + combinacao.getFullNomeComplementoCombinado(), fontSize);
                    else
                        printDefault(string.Format("- 1/{0} {1}", combinacoes.Count, combinacao.getFullNomeComplementoCombinado()), fontSize);

                    // Unlike printAdicionalAreaImpressao, each combination's additions are printed
                    // one by one without grouping, and their notes use fontSize - 2 (12 on the
                    // 14-point ticket).
                    var adicionais = combinacao.AdicionaisNaoCancelados;

                    if (cancelamento)
                        adicionais = combinacao.Adicionais.Where(i => i.Cancelado_Data >= combinacao.Cancelado_Data).ToList();

                    if (adicionais.Any())
                    {
                        foreach (var adicional in adicionais)
                        {
                            string texto = " * " + ((Adicional.TIPO_ADICIONAL)adicional.Adicional__Tipo).toStringDescription().ToUpper() + " ";

                            if (adicional.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL) ||
                                (adicional.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL_ELIMINADO) && adicional.Qtde > 1))
                                texto += adicional.getQtde_str + " ";

                            texto += adicional.Produto.getNome;

                            printDefault(texto, fontSize);

                            if (!String.IsNullOrWhiteSpace(adicional.Complemento))
                                printDefault("  Obs: " + adicional.Complemento, fontSize - 2);
                        }
                    }
                }
            }
        }
    }
}
