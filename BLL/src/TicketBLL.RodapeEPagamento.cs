/*
 * Prints the lower sections of a receipt ticket: ingredient and add-on lines under a product, the
 * cash receivables footer, the general footer, an eyeglass prescription block, payment summaries
 * and details, payment conditions, and the CFe cancellation data with its barcodes and QR codes.
 * The layout-driven methods take the fields of one group from the shared static layout and sort
 * them by Linha, then Posicao. They build each printed line by joining field texts until they
 * reach the last field of that line, then hand the result to printDefault. Several methods move
 * the shared height cursor directly to add vertical gaps. printRodape instead resets the shared
 * currentLine and texto and lets printCabecalhoOrRodapeFields do the line assembly.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Util.Extensions;

namespace BLL
{
    public partial class TicketBLL : System.Drawing.Printing.PrintDocument
    {
        #region Campos
        #endregion

        #region Métodos
        /// <summary>
        /// Prints the ingredient lines of one product item, then each add-on product linked to it
        /// and, through printAdicionaisInsumos, whatever hangs under each add-on.
        /// </summary>
        private static void printInsumos(Movimento_Produto item, Movimento selObj)
        {
            // Runs only for a fabricated product whose composition was changed, or when some
            // non-cancelled product of the movement has Relacionado__Ide equal to this item's Ide;
            // otherwise nothing is printed.
            if ((item.Produto.Fabricado && item.Composicao.AlterarComposicao) || selObj.ProdutosNaoCancelados.Any(i => i.Relacionado__Ide.Equals(item.Ide)))
            {
                //Buscar campos dos insumos do layout de impressão
                List<LayoutImpressaoField> insumosFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Produto_Insumo.toInt()))
                    .OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                // linha starts at 0, so the first field with Linha 1 or more starts a fresh line;
                // str holds the text of the line being built.
                int linha = 0;
                string str = string.Empty;
                foreach (LayoutImpressaoField field in insumosFields)
                {
                    //Incrementar a váriavel do resultado final da linha
                    if (field.Linha > linha)
                    {
                        // Starting a line replaces str outright; the previous line was already
                        // printed when its last field was reached. The ingredient texts come from
                        // the whole movement (selObj), not from the item.
                        str = field.getTexto(selObj);
                        linha = field.Linha;
                    }
                    else
                        str += field.getTexto(selObj);
                    //Se não for o último campo da linha imprimir sem quebrar linha
                    if (!insumosFields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                        printDefault(str, field);
                }
                //Buscar campos dos insumos adicionais do layout de impressão
                insumosFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Produto_Insumo_Adicional.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                // Same line state is reused for the add-on group's fields, which are sorted the
                // same way.
                linha = 0;
                str = string.Empty;
                // Add-ons are the non-cancelled products of the movement whose Relacionado__Ide
                // points at this item; an empty list prints no add-on lines.
                List<Movimento_Produto> insumosAdicionais = selObj.ProdutosNaoCancelados.Where(i => i.Relacionado__Ide.Equals(item.Ide)).ToList();
                // Each add-on runs the whole add-on field list again, so every add-on gets its own
                // set of lines.
                foreach (Movimento_Produto adicional in insumosAdicionais)
                {
                    // Reset per add-on so the text of one add-on's last line never leaks into the
                    // next add-on's first line.
                    linha = 0;
                    str = string.Empty;
                    foreach (LayoutImpressaoField field in insumosFields)
                    {
                        //Incrementar a váriavel do resultado final da linha
                        if (field.Linha > linha)
                        {
                            // Add-on texts come from the add-on product itself rather than from
                            // the movement.
                            str = field.getTexto(adicional);
                            linha = field.Linha;
                        }
                        else
                            str += field.getTexto(adicional);
                        //Se não for o último campo da linha imprimir sem quebrar linha
                        if (!insumosFields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                            printDefault(str, field);
                    }
                    // Nested entries of the add-on print right after its own lines, keeping them
                    // grouped under it.
                    printAdicionaisInsumos(adicional, selObj);
                }
            }
        }

        /// <summary>
        /// Prints the receivables footer of a cash register record. Each payment-summary field
        /// prints through printValorIfGreaterThanZero with a fixed label and the matching
        /// Financeiro_Caixa amount; every other field goes through the usual line assembly. Credit
        /// and debit labels are indented three spaces to sit under the card total.
        /// </summary>
        private static void printRodapeRecebivel(Financeiro_CaixaWrapper selObj)
        {
            //Buscar campos do rodapé do layout de impressão
            List<LayoutImpressaoField> rodapeFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Rodape_Recebivel.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            // Line state for the ordinary fields; summary fields neither read nor change it.
            int linha = 0;
            string str = string.Empty;
            // A line is printed only when the current field is the last on its line and is not a
            // summary field. So text built from ordinary fields is printed only if an ordinary
            // field closes that line.
            foreach (LayoutImpressaoField field in rodapeFields)
            {
                //Verificar se o texto do campo é um resumo de pagamento
                if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_DINHEIRO.ToString()))
                    printValorIfGreaterThanZero(field, "Dinheiro", selObj.Financeiro_Caixa.Dinheiro);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CHEQUE.ToString()))
                    printValorIfGreaterThanZero(field, "Cheque", selObj.Financeiro_Caixa.Cheque);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO.ToString()))
                    printValorIfGreaterThanZero(field, "Cartão", selObj.Financeiro_Caixa.Cartao);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_CREDITO.ToString()))
                    printValorIfGreaterThanZero(field, "   Crédito", selObj.Financeiro_Caixa.Cartao_Credito);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_DEBITO.ToString()))
                    printValorIfGreaterThanZero(field, "   Débito", selObj.Financeiro_Caixa.Cartao_Debito);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_BOLETO.ToString()))
                    printValorIfGreaterThanZero(field, "Boleto", selObj.Financeiro_Caixa.Parcelamento_Boleto);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARNE.ToString()))
                    printValorIfGreaterThanZero(field, "Carnê", selObj.Financeiro_Caixa.Parcelamento_Carne);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTEIRA.ToString()))
                    printValorIfGreaterThanZero(field, "Carteira", selObj.Financeiro_Caixa.Parcelamento_Carteira);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_OUTROS.ToString()))
                    printValorIfGreaterThanZero(field, "Outros", selObj.Financeiro_Caixa.Outros);
                else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_TROCO.ToString()))
                    printValorIfGreaterThanZero(field, "Troco", selObj.Financeiro_Caixa.Troco);
                //Se não for um campo de resumo de pagamento fazer o tratamento padrão do campo
                else
                {
                    //Incrementar a váriavel do resultado final da linha
                    if (field.Linha > linha)
                    {
                        // Ordinary field texts are taken from the wrapper (selObj), not from its
                        // Financeiro_Caixa.
                        str = field.getTexto(selObj);
                        linha = field.Linha;
                    }
                    else
                        str += field.getTexto(selObj);
                }
                //Verificar se o campo é de resumo de pagamento
                List<string> camposCustomRodapePagamento = new List<string>()
                {
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_DINHEIRO.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CHEQUE.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_CREDITO.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_DEBITO.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_BOLETO.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARNE.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTEIRA.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_OUTROS.ToString(),
                    LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_TROCO.ToString(),
                };
                //Se não for o último campo da linha e não for um campo de resumo de pagamento imprimir sem quebrar de linha
                if (!rodapeFields.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)) &&
                    !camposCustomRodapePagamento.Any(i => i.Equals(field.Nome)))
                    printDefault(str, field);
            }
        }

        /// <summary>
        /// Prints the general footer group by passing every sorted field, along with the full list,
        /// to printCabecalhoOrRodapeFields, which needs the list to tell when a field closes its
        /// line.
        /// </summary>
        private static void printRodape(Movimento selObj, PrintPageEventArgs e = null)
        {
            //Buscar campos do rodapé do layout de impressão
            List<LayoutImpressaoField> rodapeFields = layout.Fields.Where(i => i.Grupo == LayoutImpressao.GRUPO.Rodape.toInt()).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            // Clears the shared line counter and text buffer so that state left by earlier
            // sections, such as the header, does not merge into the footer's first line.
            currentLine = 0;
            texto = string.Empty;
            foreach (LayoutImpressaoField field in rodapeFields)
                printCabecalhoOrRodapeFields(selObj, field, rodapeFields);
        }

        /// <summary>
        /// Prints the client's eyeglass prescriptions as fixed-width text rows in bold.
        /// </summary>
        private static void printReceituario(Movimento selObj)
        {
            // Reloads the prescriptions for the client on every call and stores them on Cli_For,
            // replacing what was there.
            selObj.Cli_For.pessoaReceituarios = PessoaReceituarioBLL.list(selObj.Cli_For.Ide);
            // With no prescriptions at all, not even the title is printed.
            if (selObj.Cli_For.pessoaReceituarios.Any())
            {
                // Courier New is monospaced, so the padded columns below line up under their
                // headers.
                Font fonteEspecial = new Font("Courier New", fontSize);
                printCenter("*** RECEITUÁRIO ***", fonteEspecial);
                // The title prints once even if no prescription is marked Imprimir, in which case
                // only the title appears.
                foreach (PessoaReceituario x in selObj.Cli_For.pessoaReceituarios)
                {
                    // Only prescriptions flagged Imprimir produce rows.
                    if (x.Imprimir)
                    {
                        printDefault("DATA       | ENTREGA    | NÚMERO DA ORDEM | MÉDICO", FontStyle.Bold);
                        // Each value goes through formatStringPrint with a width per column (10,
                        // 10, 15, 20) and is joined with " | ", like the header row above it.
                        printDefault(
                        formatStringPrint(x.Data.toStringDateTimeOrEmpty(), 10, true) + " | " +
                        formatStringPrint(x.DataEntrega.toStringDateTimeOrEmpty(), 10, true) + " | " +
                        formatStringPrint(x.Num.ToString(), 15, true) + " | " +
                        formatStringPrint(x.MedicoNome, 20, true), FontStyle.Bold);

                        // Empty lines are used as vertical separators between the blocks of one
                        // prescription.
                        printDefault("", FontStyle.Bold);
                        printDefault("DEPENDENTE | NOME", FontStyle.Bold);

                        // Dependent type and name use widths 10 and 30 to match the two-column
                        // header.
                        printDefault(
                                formatStringPrint(x.getStringTipoDependente, 10, true) + " | " +
                                formatStringPrint(x.DependenteNome, 30, true), FontStyle.Bold);

                        printDefault("", FontStyle.Bold);
                        // Lens values for far (L) and near (P) vision, with one row per eye below.
                        printDefault("     ESF.L  |  CIL.L  |  EIXO  |  ESF.P  |  CIL.P  |  DNP.  |  ALT.", FontStyle.Bold);
                        // Detail rows whose Olho is neither DIREITO nor ESQUERDO are skipped. Alt
                        // is appended without padding because it is the last column.
                        foreach (PessoaReceituarioDetalhes y in x.Detalhes)
                        {
                            // OD rows and OE rows share the same column widths: 7, 7, 6, 7, 7 and
                            // 6.
                            if (y.Olho.Equals(PessoaReceituarioDetalhes.OLHO.DIREITO.toInt()))
                                printDefault("OD: " +
                                formatStringPrint(y.EsfLonge, 7, true) + " | " +
                                formatStringPrint(y.CilLonge, 7, true) + " | " +
                                formatStringPrint(y.Eixo, 6, true) + " | " +
                                formatStringPrint(y.EsfPerto, 7, true) + " | " +
                                formatStringPrint(y.CilPerto, 7, true) + " | " +
                                formatStringPrint(y.Dnp, 6, true) + " | " +
                                y.Alt, FontStyle.Bold);
                            else if (y.Olho.Equals(PessoaReceituarioDetalhes.OLHO.ESQUERDO.toInt()))
                                printDefault("OE: " +
                                formatStringPrint(y.EsfLonge, 7, true) + " | " +
                                formatStringPrint(y.CilLonge, 7, true) + " | " +
                                formatStringPrint(y.Eixo, 6, true) + " | " +
                                formatStringPrint(y.EsfPerto, 7, true) + " | " +
                                formatStringPrint(y.CilPerto, 7, true) + " | " +
                                formatStringPrint(y.Dnp, 6, true) + " | " +
                                y.Alt, FontStyle.Bold);
                        }
                        // Addition and observation print as free text after a blank line, so long
                        // values are not truncated by column widths.
                        printDefault("", FontStyle.Bold);
                        printDefault("ADIÇÃO: " + x.Adicao, FontStyle.Bold);
                        printDefault("OBSERVAÇÃO: " + x.Obs, FontStyle.Bold);
                        printDefault("", FontStyle.Bold);
                        // Frame measurements A, B, P and ED, each padded to 5 columns.
                        printDefault("      A   |   B   |   P   |   ED", FontStyle.Bold);
                        printDefault("    " +
                        formatStringPrint(x.AroHorizontal, 5, true) + " | " +
                        formatStringPrint(x.AroVertical, 5, true) + " | " +
                        formatStringPrint(x.Ponte, 5, true) + " | " +
                        formatStringPrint(x.MaiorDiagonalEd, 5, true), FontStyle.Bold);
                        // Frame and lens descriptions, then a trailing blank line that separates
                        // this prescription from the next.
                        printDefault("", FontStyle.Bold);
                        printDefault("ARMAÇÃO: " + x.ArmacaoDetalhe, FontStyle.Bold);
                        printDefault("LENTE: " + x.LenteDetalhe, FontStyle.Bold);
                        printDefault("", FontStyle.Bold);
                    }
                }
            }
        }

        /// <summary>
        /// Prints one line per active financial entry of the movement: a label and an amount under
        /// a "FORMA DE PAGAMENTO / R$" header. The label takes width − 15 columns and the amount
        /// 14, so with width at 48 that is 33 + 14 = 47 columns.
        /// </summary>
        private static void printResumoPagamento(LayoutImpressaoField field, Movimento selObj)
        {
            // Prints nothing, not even the header, when the movement has no active financial
            // entries.
            if (selObj.FinanceiroOnlyAtivos.Any())
            {
                //Imprimir cabeçalho da forma de pagamento
                if (selObj.FinanceiroOnlyAtivos.FirstOrDefault().Forma_Pagamento__Ide.isNotEmpty())
                    printDefault(formatStringPrint("FORMA DE PAGAMENTO", width - 15, true) + formatStringPrint("R$", 14, false), field);
                else
                    printDefault(formatStringPrint("FORMA DE PAGAMENTO", width - 15, true) + formatStringPrint("R$", 14, false), field);

                //Imprimir resumo das formas de pagamento
                foreach (Movimento_Financeiro x in selObj.FinanceiroOnlyAtivos)
                {
                    // Entries linked to a payment form use its Descricao as the label; credit
                    // entries also append getTipo_Parcelamento. The chain stops at the first
                    // match, so each entry prints at most one line, and an entry that matches no
                    // Tipo and is not isGerarCredito prints none.
                    if (x.Forma_Pagamento__Ide.isNotEmpty())
                    {
                        // Amounts use the "n" format: group separators and two decimals in the
                        // current culture, so 1234.5 becomes 1,234.50 under en-US or 1.234,50
                        // under pt-BR.
                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CREDITO.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao + " " + x.getTipo_Parcelamento, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CARTAO.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.OUTROS.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.USOU_CREDITO.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.isGerarCredito())
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        else if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription()))
                            printDefault(formatStringPrint(x.Forma_Pagamento.Descricao, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);
                    }
                    else
                    {
                        // Entries without a payment form get fixed labels. These checks are
                        // separate ifs, so an entry that matches a Tipo and also passes
                        // isGerarCredito prints two lines.
                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription()))
                            printDefault(formatStringPrint("Dinheiro", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription()))
                            printDefault(formatStringPrint("Cheque", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        // The store-credit label also carries the installment type, as in the
                        // branch above.
                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CREDITO.toStringDescription()))
                            printDefault(formatStringPrint("Crédito Loja " + x.getTipo_Parcelamento, width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CARTAO.toStringDescription()))
                            printDefault(formatStringPrint("Cartão", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.OUTROS.toStringDescription()))
                            printDefault(formatStringPrint("Outros", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.USOU_CREDITO.toStringDescription()))
                            printDefault(formatStringPrint("Usado crédito", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        // isGerarCredito is a method check rather than a Tipo comparison, so it
                        // can coincide with any of the Tipo matches.
                        if (x.isGerarCredito())
                            printDefault(formatStringPrint("Gerado crédito", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription()))
                            printDefault(formatStringPrint("Troco", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);

                        if (x.Tipo.Equals(Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription()))
                            printDefault(formatStringPrint("Conta bancária", width - 15, true) +
                                formatStringPrint(x.Valor.ToString("n"), 14, false), field);
                    }
                }
            }
        }
        /// <summary>
        /// Prints a detailed list of the active financial entries: first every non-cheque entry,
        /// then the cheques with their bank data, each group under its own header.
        /// </summary>
        private static void printDetalharPagamento(LayoutImpressaoField field, Movimento selObj)
        {
            // Nothing is printed, not even the title, without active entries.
            if (selObj.FinanceiroOnlyAtivos.Any())
            {
                Font fonteEspecial = new Font("Courier New", fontSize);
                printCenter("*** DETALHAR PAGAMENTO ***", fonteEspecial);
                // Adds a small gap below the centered title before the first header.
                height += 5;
                // The non-cheque header is printed only when at least one such entry exists; the
                // same holds for the cheque group below.
                if (selObj.FinanceiroOnlyAtivos.Where(i => !i.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())).Any())
                {
                    printDefault("TIPO - VENCIMENTO - VALOR R$", field);
                    // Sorting by the Tipo string groups entries of the same type together. Each
                    // row reads as type, short date and amount, for example "Dinheiro - 10/03/2024
                    // - 50.00", with the date and number formatted by the current culture.
                    foreach (Movimento_Financeiro x in selObj.FinanceiroOnlyAtivos.Where(i => !i.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())).OrderBy(i => i.Tipo))
                        printDefault(string.Format("{0} - {1} - {2:n}", x.getTipo, x.Vencimento.ToShortDateString(), x.Valor), field);
                }
                //Imprimir as parcelas de cheque separadas
                if (selObj.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())).Any())
                {
                    // Cheque rows add bank, branch, account, number and third-party holder after
                    // the common three columns.
                    printDefault("TIPO - VENCIMENTO - VALOR R$ - BANCO - AGÊNCIA - CONTA - NÚMERO - TERCEIRO", field);
                    // Cheques keep the order of FinanceiroOnlyAtivos, with no sorting. Banco.Nome
                    // is read directly for each cheque entry.
                    foreach (Movimento_Financeiro x in selObj.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())))
                        printDefault(
                            x.getTipo + " - " +
                            x.Vencimento.ToShortDateString() + " - " +
                            x.Valor.ToString("n") + " - " +
                            x.Banco.Nome + " - " +
                            x.Cheque_Agencia + " - " +
                            x.Cheque_Conta + " - " +
                            x.Cheque_Numero + " - " +
                            x.Cheque_Terceiro, field);
                }
            }
        }
        /// <summary>
        /// Prints the installment options for the movement's final total, limited to the active
        /// installments flagged ImprimirResumoTicket.
        /// </summary>
        private static void printFormaPagamentoMarcadaImpressao(LayoutImpressaoField field, Movimento obj)
        {
            // The options are fetched for obj.Total_Final, so the values printed below are worked
            // out from that total.
            List<FormaPagamento> condicoes = FormaPagamentoBLL.listFormaPagamentoParaImpressao(obj.Total_Final);
            // The title and rows appear only if at least one payment form has an active
            // installment flagged for the ticket.
            if (condicoes.Any(i => i.ParcelaOnlyAtivo.Any(j => j.ImprimirResumoTicket)))
            {
                Font fonteEspecial = new Font("Courier New", fontSize);
                printCenter("*** CONDIÇÕES PAGAMENTO ***", fonteEspecial);
                height += 5;
                foreach (FormaPagamento x in condicoes.Where(i => i.ParcelaOnlyAtivo.Any(j => j.ImprimirResumoTicket)))
                    foreach (FormaPagamentoParcela y in x.ParcelaOnlyAtivo.Where(i => i.ImprimirResumoTicket))
                    {
                        // Four columns of width − 29, 6, 9 and 13: the description, the
                        // down-payment count followed by "x", the remaining installment value, and
                        // "= " plus the total. With width at 48 they fill 19 + 6 + 9 + 13 = 47
                        // columns.
                        printDefault(formatStringPrint(x.getDescricaoAndTipoParcelamento(), width - 29, true) +
                            formatStringPrint(x.getFormatEntradaParaImpressao(y.getParcelaNotZero) + "x", 6, false) +
                                formatStringPrint(x.getDemaisParcelas(y.getParcelaNotZero).ToString("n"), 9, false) +
                                formatStringPrint("= " + x.getValorTotal(y.getParcelaNotZero).ToString("n"), 13, false), field);
                    }
            }
        }
        /// <summary>
        /// Prints the QR code of the cancellation only when a cancellation access key exists; true
        /// asks CFeBLL for the cancellation URL.
        /// </summary>
        private static void printQrCodeCancelamentoCfe(Movimento selObj)
        {
            //QR CODE CUPOM CANCELADO
            if (selObj.Dados_NFe.ChaveAcessoCancelamento.isNotEmpty())
                printQrCode(CFeBLL.getURL_QRCode(selObj, true));
        }
        /// <summary>
        /// For a CFe with an id and an access key, prints the key as two barcodes followed by its
        /// formatted text.
        /// </summary>
        private static void printChaveAcessoCodebar(Movimento selObj)
        {
            if (selObj.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.CFe.toInt()) && selObj.Dados_NFe.Ide.isNotEmpty() && selObj.Dados_NFe.Chave_Acesso.isNotEmpty())
            {
                // A CFe access key has 44 digits, so it is split into two halves of 22 to keep
                // each barcode narrow enough for the paper. A key shorter than 22 characters makes
                // Substring throw.
                printCodeBar(selObj.Dados_NFe.Chave_Acesso.Substring(0, 22), true);
                printCodeBar(selObj.Dados_NFe.Chave_Acesso.Substring(22), true);
                // A small 6-point font fits the formatted key on one line; the 10-unit gap
                // separates it from what follows.
                Font fonteEspecial = new Font("Courier New", 6);
                printCenter(selObj.Dados_NFe.getChave_Acesso_Formatada, fonteEspecial);
                height += 10;
            }
        }
        /// <summary>
        /// Prints the cancellation block of a CFe: a rule, a two-line title, the SAT serial and
        /// cancellation time, then the access key, barcode and QR code of the cancellation. It runs
        /// only when the CFe is flagged cancelled and g is not null.
        /// </summary>
        private static void printInfoCancelamentoCfe(Movimento selObj)
        {
            if (selObj.Dados_NFe.Cancelado && g != null)
            {
                // str is reused for each centered line in turn.
                string str = string.Empty;
                Font fonteEspecial = new Font("Arial", 9, FontStyle.Bold);
                Font fonteTraces = new Font("Courier New", 6, FontStyle.Bold);
                // A 56-character underscore rule separates this block from the ticket above it.
                printDash(new string('_', 56), true);
                height += 10;
                str = "DADOS DO CUPOM FISCAL ELETRÔNICO";
                printCenter(str, fonteEspecial);
                height += 5;
                str = "DE CANCELAMENTO";
                printCenter(str, fonteEspecial);
                height += 10;
                // "N0" adds group separators before the zero padding, so 123456 becomes "123,456"
                // in en-US and is padded to "00123,456".
                str = "SAT No: " + selObj.Dados_NFe.NumeroSerieSatCancelamento.ToString("N0").PadLeft(9, '0');
                printCenter(str, fonteTraces);
                // Date as dd/MM/yyyy followed by the stored cancellation time text.
                str = selObj.Dados_NFe.Data_Cancelamento.ToString("dd/MM/yyyy") + " - " + selObj.Dados_NFe.Hora_Cancelamento;
                printCenter(str, fonteTraces);
                height += 10;

                // Each of the three calls passes true so that it uses the cancellation data rather
                // than the sale data.
                printChaveAcessoFormatada(selObj, true);
                printBarCodeCfe(selObj, true);
                printQrCode(CFeBLL.getURL_QRCode(selObj, true));
            }
        }
        #endregion
    }
}
