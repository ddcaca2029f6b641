/*
 * Renders a ticket's header, exchange, receivables, product, service and add-on sections from a
 * configurable print layout. Each section filters the layout's fields by group, sorts them by line
 * and then position, and walks them while building one line of text. A field on a higher line
 * replaces the text, and a field on the same line appends to it. The text goes to printDefault
 * only when no later field remains on that line. Header fields with special names go to dedicated
 * printers (barcodes, QR codes, logos, payments). Unlike the other sections, the header walk keeps
 * its line state in the class-level currentLine and texto.
 */
#region inclusoes

using Entity;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Util.Extensions;
using System.Drawing.Imaging;
using BLL.NFe.XML;
using Zen.Barcode;

#endregion

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Método para printar os campos presentes no rodapé e no cabeçalho de acordo com a classificação do field (LayoutImpressao) informado.
        /// </summary>
        /// <param name="selObj">Movimento</param>
        /// <param name="field">LayoutImpressaoField</param>
        private static void printCabecalhoOrRodapeFields(Entity.Movimento selObj, LayoutImpressaoField field, List<LayoutImpressaoField> fields)
        {
            // The custom field names are tested before the line-building branches. So a field with
            // one of these names calls its own printer and never adds to texto or changes
            // currentLine. Both the NFC-e and the CF-e formatted-key names call
            // printChaveAcessoFormatada with false; only the CF-e cancellation name passes true.
            if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RESUMO_PAGAMENTO.ToString())) printResumoPagamento(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.FORMA_PAGAMENTO_MARCADA_IMPRESSAO.ToString())) printFormaPagamentoMarcadaImpressao(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR.ToString())) printChaveAcessoCodebar(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.PARCELAS_CODEBAR.ToString())) printParcelasCodebar(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.DETALHAR_PAGAMENTOS.ToString())) printDetalharPagamento(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SEQUENCIA_CODEBAR.ToString())) printSequenciaCodebar(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.ID_CODEBAR.ToString())) printIdCodebar(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.PARTNER_LOGO.ToString())) printPartnerLogo();

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString())) printMelleTiaLogo();

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.FILIAL_LOGO.ToString())) printFilialLogo(selObj.Filial.Codigo);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.URL_CONSULTA_NFCE.ToString())) printUrlConsultaNfce(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_NFCE.ToString())) printChaveAcessoFormatada(selObj, false);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.EMISSAO_NORMAL_CONTINGENCIA_NFCE.ToString())) printTipoEmissaoNfce(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.QR_CODE_NFCE.ToString())) printQrCode(NfBLL.getURL_QRCode(selObj));

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.QR_CODE_MAIS_INFOS.ToString())) printQrCodeNfceMaisInfos(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE.ToString())) printBarCodeCfe(selObj, false);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE_CANCELAMENTO.ToString())) printBarCodeCfe(selObj, true);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE.ToString())) printChaveAcessoFormatada(selObj, false);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE_CANCELAMENTO.ToString())) printChaveAcessoFormatada(selObj, true);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.INFO_CANCELAMENTO_CFE.ToString())) printInfoCancelamentoCfe(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE.ToString())) printQrCode(CFeBLL.getURL_QRCode(selObj, false));

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE_CANCELAMENTO.ToString())) printQrCodeCancelamentoCfe(selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CREDITO_CLIENTE.ToString())) printCreditoCliente(field, selObj);

            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.RECEITUARIO.ToString()))
                printReceituario(selObj);
            else if (field.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SALDO_DEVEDOR.ToString()))
                printSaldoDevedor(field, selObj.Cli_For);

            else if (field.Linha > currentLine)
            {
                texto = field.getTexto(selObj);
                currentLine = field.Linha;
            }
            else
            {
                // This branch runs for any field whose line is not greater than currentLine.
                // Because the list is sorted, that means a field on the same line, and its text is
                // appended to what earlier fields on that line produced.
                texto += field.getTexto(selObj);
            }

            // The names handled by the dispatch chain above. The list must stay in step with that
            // chain. A name handled there but missing here would also reach printDefault with
            // whatever texto held at that point.
            List<string> nomeFields = new List<string>(){LayoutImpressao.CUSTOM_FIELDS.RESUMO_PAGAMENTO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.FORMA_PAGAMENTO_MARCADA_IMPRESSAO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.PARCELAS_CODEBAR.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.DETALHAR_PAGAMENTOS.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.SEQUENCIA_CODEBAR.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.ID_CODEBAR.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.PARTNER_LOGO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.FILIAL_LOGO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.URL_CONSULTA_NFCE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_NFCE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.EMISSAO_NORMAL_CONTINGENCIA_NFCE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.QR_CODE_NFCE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.QR_CODE_MAIS_INFOS.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE_CANCELAMENTO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE_CANCELAMENTO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.INFO_CANCELAMENTO_CFE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE_CANCELAMENTO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.CREDITO_CLIENTE.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.RECEITUARIO.ToString(),
                                                        LayoutImpressao.CUSTOM_FIELDS.SALDO_DEVEDOR.ToString()};

            // Prints only when this field is the last on its line (no other field has the same
            // line and a greater position) and it is not a custom field. The check runs against
            // the whole sorted list passed in, so the caller must pass the full group, not a slice
            // of it.
            if (!fields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)) &&
                !nomeFields.Any(i => i.Equals(field.Nome)))
                printDefault(texto, field);
        }

        /// <summary>
        /// Método para buscar os fields classificados como cabeçalho e enviar para o método de print.
        /// </summary>
        /// <param name="selObj">Movimento</param>
        private static void printCabecalho(Entity.Movimento selObj, PrintPageEventArgs e = null)
        {
            //realiza um filtro dos fields com classificação de cabeçalho, ordena e envia para o método de print campo à campo
            List<LayoutImpressaoField> pFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            // The static line state is reset before the header walk. Otherwise text or a line
            // number left over from an earlier walk through printCabecalhoOrRodapeFields would
            // make the first header field append to stale text.
            currentLine = 0;
            texto = string.Empty;
            foreach (LayoutImpressaoField field in pFields)
                printCabecalhoOrRodapeFields(selObj, field, pFields);
        }

        /// <summary>
        /// Prints the exchange section only when the movement has a nonzero Troca__Ide. The section
        /// has the CABECALHO_TROCA header fields filled from the exchanged movement, then one
        /// CONTEUDO_PRODUTOS_TROCA block per product of that movement. With Guid.Empty nothing is
        /// printed.
        /// </summary>
        private static void printTroca(Entity.Movimento selObj)
        {
            Movimento troca = new Movimento();
            if (!selObj.Troca__Ide.Equals(Guid.Empty))
            {
                // The exchanged movement is loaded by its id. Every field in this section reads
                // from it, not from selObj.
                troca = MovimentoBLL.get(selObj.Troca__Ide);
                //realiza um filtro dos fields com classificação de cabeçalho, ordena e envia para o método de print campo à campo
                List<LayoutImpressaoField> pFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO_TROCA.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();

                // These locals hide the static currentLine and texto. This keeps the exchange walk
                // from disturbing the state that printCabecalhoOrRodapeFields relies on.
                int currentLine = 0;
                string texto = string.Empty;
                foreach (LayoutImpressaoField field in pFields)
                {
                    if (field.Linha > currentLine)
                    {
                        texto = field.getTexto(troca);
                        currentLine = field.Linha;
                    }
                    else
                    {
                        texto += field.getTexto(troca);
                    }

                    // The same last-on-line rule as in the header, but with no custom-field
                    // filtering. Every field in these groups contributes its getTexto value.
                    if (!pFields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                        printDefault(texto, field);
                }

                //realiza um filtro dos fields com classificação de conteúdo dos itens, ordena e envia para o método de print campo à campo
                pFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CONTEUDO_PRODUTOS_TROCA.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                currentLine = 0;
                texto = string.Empty;
                // Only products in ProdutosOnlyEntradaSaida of the exchanged movement are listed,
                // each with the full set of content fields.
                foreach (Movimento_Produto item in troca.ProdutosOnlyEntradaSaida)
                {
                    currentLine = 0;
                    texto = string.Empty;
                    foreach (LayoutImpressaoField field in pFields)
                    {
                        if (field.Linha > currentLine)
                        {
                            texto = field.getTexto(item);
                            currentLine = field.Linha;
                        }
                        else
                        {
                            texto += field.getTexto(item);
                        }

                        if (!pFields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                            printDefault(texto, field);
                    }
                }
            }
        }

        /// <summary>
        /// Método para buscar os fields classificados como conteúdo dos itens e enviar para o método de print.
        /// </summary>
        /// <param name="obj">Movimento</param>
        private static void printItensRecebiveis(Financeiro_CaixaWrapper selObj)
        {
            // Receivables print in two parts. The CABECALHO_ITENS_RECEBIVEIS fields are read from
            // the wrapper itself, then one CONTEUDO_ITENS_RECEBIVEIS block is printed per account.
            List<LayoutImpressaoField> pFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO_ITENS_RECEBIVEIS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            int currentLine = 0;
            string texto = string.Empty;

            foreach (LayoutImpressaoField field in pFields)
            {

                if (field.Linha > currentLine)
                {
                    texto = field.getTexto(selObj);
                    currentLine = field.Linha;
                }
                else
                {
                    texto += field.getTexto(selObj);
                }

                // Linha.Equals gives the same comparison as == here: the line prints once no later
                // field shares its line.
                if (!pFields.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                    printDefault(texto, field);
            }

            pFields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CONTEUDO_ITENS_RECEBIVEIS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            currentLine = 0;
            texto = string.Empty;
            // Each Financeiro_Conta in the wrapper repeats the whole content layout. An empty
            // FinanceiroConta list leaves just the header printed.
            foreach (Financeiro_Conta fc in selObj.FinanceiroConta)
            {
                // A per-account reset, so one account's lines never append to the previous
                // account's text.
                currentLine = 0;
                texto = string.Empty;
                foreach (LayoutImpressaoField field in pFields)
                {
                    if (field.Linha > currentLine)
                    {
                        texto = field.getTexto(fc);
                        currentLine = field.Linha;
                    }
                    else
                    {
                        texto += field.getTexto(fc);
                    }

                    if (!pFields.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                        printDefault(texto, field);
                }
            }
        }

        /// <summary>
        /// Prints a section header from fields the caller has already filtered and sorted by line
        /// and position. The replace-or-append logic depends on that order. An unsorted list would
        /// split or merge lines wrongly.
        /// </summary>
        private static void printCabecalhoItens(List<LayoutImpressaoField> fields, Entity.Movimento selObj)
        {
            int currentLine = 0;
            string texto = string.Empty;

            foreach (LayoutImpressaoField field in fields)
            {
                if (field.Linha > currentLine)
                {
                    texto = field.getTexto(selObj);
                    currentLine = field.Linha;
                }
                else
                {
                    texto += field.getTexto(selObj);
                }

                if (!fields.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                    printDefault(texto, field);
            }
        }

        /// <summary>
        /// Prints one item's content lines. currentLine starts at 0 on every call, so each item's
        /// first field begins a new line regardless of the item before it.
        /// </summary>
        private static void printConteudoItens(List<LayoutImpressaoField> fields, Movimento_Produto obj)
        {
            int currentLine = 0;
            string texto = string.Empty;

            foreach (LayoutImpressaoField field in fields)
            {
                if (field.Linha > currentLine)
                {
                    texto = field.getTexto(obj);
                    currentLine = field.Linha;
                }
                else
                {
                    texto += field.getTexto(obj);
                }

                if (!fields.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                    printDefault(texto, field);
            }
        }

        /// <summary>
        /// Método para buscar os fields classificados como conteúdo dos itens e enviar para o método de print.
        /// </summary>
        /// <param name="itens">List</param>
        /// <param name="obj">Movimento</param>
        private static void printProdutos(List<Movimento_Produto> itens, Entity.Movimento selObj)
        {
            // With an empty list, not even the product header is printed.
            if (itens.Any())
            {
                List<LayoutImpressaoField> fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO_PRODUTOS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();

                // The product header fields read from the movement, while the content fields below
                // read from each product.
                printCabecalhoItens(fields, selObj);

                fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CONTEUDO_PRODUTOS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                foreach (Movimento_Produto item in itens)
                {
                    // Each product's content lines are followed by printInsumos for that product,
                    // before the next product is printed.
                    printConteudoItens(fields, item);
                    printInsumos(item, selObj);
                }
            }
        }

        /// <summary>
        /// Método para buscar os fields classificados como conteúdo dos itens e enviar para o método de print.
        /// </summary>
        /// <param name="itens">List</param>
        /// <param name="obj">Movimento</param>
        private static void printServicos(List<Movimento_Produto> itens, Entity.Movimento selObj)
        {
            // Services follow the same header-then-items pattern as products, using the service
            // groups and with no insumo step after each item.
            if (itens.Any())
            {
                List<LayoutImpressaoField> fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO_SERVICOS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();

                printCabecalhoItens(fields, selObj);

                fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CONTEUDO_SERVICOS.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                foreach (Movimento_Produto item in itens)
                    printConteudoItens(fields, item);
            }
        }
        /// <summary>
        /// The add-on section is printed when (the product is manufactured and its composition may
        /// be changed) or when any non-cancelled product of the movement is related to this item,
        /// since &amp;&amp; binds tighter than ||. In the first case with no related products, only
        /// the header lines are printed.
        /// </summary>
        private static void printAdicionaisInsumos(Movimento_Produto item, Entity.Movimento selObj)
        {
           /*****************************************************
             * Insumos
         * ***********************************************************/
            if ((item.Produto.Fabricado) && (item.Composicao.AlterarComposicao) || selObj.ProdutosNaoCancelados.Any(i => i.Relacionado__Ide.Equals(item.Ide)))
            {
                // The add-on header fields are filled from the movement, not from the item.
                List<LayoutImpressaoField> fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CABECALHO_ADICIONAIS_CONTEUDO.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                int currentLine = 0;
                string texto = string.Empty;

                foreach (LayoutImpressaoField field in fields)
                {
                    if (field.Linha > currentLine)
                    {
                        texto = field.getTexto(selObj);
                        currentLine = field.Linha;
                    }
                    else
                    {
                        texto += field.getTexto(selObj);
                    }
                   
                    if (!fields.Any(i => (i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide))))
                        printDefault(texto, field);
                }

                fields = layout.Fields.Where(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CONTEUDO_ADICIONAIS_CONTEUDO.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
                currentLine = 0;
                texto = string.Empty;
                // The add-ons are the non-cancelled products whose Relacionado__Ide equals this
                // item's Ide. They are printed in the order ProdutosNaoCancelados returns them.
                List<Movimento_Produto> insumos = selObj.ProdutosNaoCancelados.Where(i => i.Relacionado__Ide.Equals(item.Ide)).ToList();

                foreach (Movimento_Produto insumo in insumos)
                {
                    // A reset for each add-on, so every insumo starts its own set of lines instead
                    // of appending to the previous one's last line.
                    currentLine = 0;
                    texto = string.Empty;
                    foreach (LayoutImpressaoField field in fields)
                    {
                        if (field.Linha > currentLine)
                        {
                            texto = field.getTexto(insumo);
                            currentLine = field.Linha;
                        }
                        else
                        {
                            texto += field.getTexto(insumo);
                        }

                        // Same rule: an insumo's line prints once no later field in the content
                        // group shares that line number.
                        if (!fields.Any(i => i.Linha == field.Linha && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)))
                            printDefault(texto, field);
                    }
                }
            }
        }
    }
}
