/*
 * Prints TEF receipt copies on the thermal printer, loading missing receipt texts through the
 * loader that matches each record's own ModeloTEF. Sale receipts favour the reduced copy over the
 * customer copy, add the establishment copy, and use the single copy only as a fallback. The
 * static cancelamentosImprimir list is shared state: the cancellation code adds to it, and
 * printCancelamentoTEF prints it and then resets it.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Enumerators = Entity.Enumerators;

namespace BLL.Tef
{
    public class PrintTefBLL
    {
        /// <summary>
        /// Filled by CancelamentoVendaTefBLL after a successful cancellation, and replaced by a new
        /// empty list once printCancelamentoTEF has run, whether printing succeeded or threw.
        /// </summary>
        public static List<Movimento_TEF> cancelamentosImprimir = new List<Movimento_TEF>();

        private static void loadComprovantes(Movimento_TEF tef)
        {
            // Dispatches on the model stored in the record, not the branch's current setting, so
            // each receipt is read by the loader of the model it was taken with.
            if (tef.ModeloTEF.Equals((int)Enumerators.Tef.ModeloTef.ApiPayGo))
                Paygo.ArquivoRetornoPaygoBLL.carregarComprovantesTefApi(tef);
            else
                ArquivoRetornoTefBLL.carregarComprovantesTefGerenciadorPadrao(tef);
        }

        public static void printTEF(Movimento movimento)
        {
            // The first pass only loads receipts, and only for active entries with an Ide that
            // lack at least one of the four copies, so the printing pass below works on loaded
            // texts.
            foreach (var financeiro in movimento.FinanceiroOnlyAtivos)
            {
                if (financeiro.Movimento_TEF.Ide.isNotEmpty() && (financeiro.Movimento_TEF.Via_Reduzida_Comprovante == null || financeiro.Movimento_TEF.Via_Cliente_Comprovante == null || financeiro.Movimento_TEF.Via_Estabelecimento_Comprovante == null || financeiro.Movimento_TEF.Via_Unica_Comprovante == null))
                    loadComprovantes(financeiro.Movimento_TEF);
            }

            foreach (var financeiro in movimento.FinanceiroOnlyAtivos)
            {
                financeiro.Movimento_TEF.Impresso = false;
                // The reduced copy wins over the customer copy, and either one sets Impresso,
                // which later stops the single copy. Example: with reduced empty and customer,
                // establishment and single filled, customer and establishment print and single
                // does not.
                if (financeiro.Movimento_TEF.Ide.isNotEmpty() && financeiro.Movimento_TEF.Via_Reduzida_Comprovante.Any())
                {
                    TicketBLL.printTermica_ComprovanteTEF(financeiro.Movimento_TEF.Via_Reduzida_Comprovante, financeiro.getViasTefFormaPagamentoOrUmPorDefault());
                    financeiro.Movimento_TEF.Impresso = true;
                }
                else if (financeiro.Movimento_TEF.Ide.isNotEmpty() && financeiro.Movimento_TEF.Via_Cliente_Comprovante.Any())
                {
                    TicketBLL.printTermica_ComprovanteTEF(financeiro.Movimento_TEF.Via_Cliente_Comprovante, financeiro.getViasTefFormaPagamentoOrUmPorDefault());
                    financeiro.Movimento_TEF.Impresso = true;
                }

                if (financeiro.Movimento_TEF.Ide.isNotEmpty() && financeiro.Movimento_TEF.Via_Estabelecimento_Comprovante.Any())
                {
                    TicketBLL.printTermica_ComprovanteTEF(financeiro.Movimento_TEF.Via_Estabelecimento_Comprovante, financeiro.getViasTefFormaPagamentoOrUmPorDefault());
                    financeiro.Movimento_TEF.Impresso = financeiro.Movimento_TEF.Impresso;
                }

                if (financeiro.Movimento_TEF.Ide.isNotEmpty() && financeiro.Movimento_TEF.Via_Unica_Comprovante.Any() && !financeiro.Movimento_TEF.Impresso)
                {
                    TicketBLL.printTermica_ComprovanteTEF(financeiro.Movimento_TEF.Via_Unica_Comprovante, financeiro.getViasTefFormaPagamentoOrUmPorDefault());
                    financeiro.Movimento_TEF.Impresso = true;
                }
            }
        }

        /// <summary>
        /// Reprints one record vias times, each pass printing every chosen copy once; passing
        /// reloadComprovantes as false reuses the texts already on the record.
        /// </summary>
        public static void printTEF(Movimento_TEF tef, int vias, Boolean reloadComprovantes = true)
        {
            try
            {
                if (tef.Ide.isNotEmpty())
                {
                    if (reloadComprovantes)
                        loadComprovantes(tef);

                    for (var i = 1; i <= vias; i++)
                    {
                        tef.Impresso = false;
                        if (tef.Via_Reduzida_Comprovante.Any())
                        {
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Reduzida_Comprovante, 1);
                            tef.Impresso = true;
                        }
                        else if (tef.Via_Cliente_Comprovante.Any())
                        {
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Cliente_Comprovante, 1);
                            tef.Impresso = true;
                        }

                        // Unlike the movement overload, an empty establishment copy resets
                        // Impresso, so the single copy also prints. Example: customer filled,
                        // establishment empty, single filled and vias 2 print customer then
                        // single, twice.
                        if (tef.Via_Estabelecimento_Comprovante.Any())
                        {
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Estabelecimento_Comprovante, 1);
                            tef.Impresso = tef.Impresso;
                        }
                        else tef.Impresso = false;

                        // Impresso is still true here only when a first-choice copy and the
                        // establishment copy were both printed in this pass.
                        if (tef.Via_Unica_Comprovante.Any() && !tef.Impresso)
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Unica_Comprovante, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void printCancelamentoTEF()
        {
            try
            {
                if (cancelamentosImprimir.Count > 0)
                {
                    foreach (var tef in cancelamentosImprimir)
                    {
                        // Each queued cancellation prints the customer and establishment copies
                        // together when either has text, otherwise the single copy, otherwise the
                        // reduced one.
                        if (tef.Via_Cliente_Comprovante.Any() || tef.Via_Estabelecimento_Comprovante.Any())
                        {
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Cliente_Comprovante, 1);
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Estabelecimento_Comprovante, 1);
                        }
                        else if (tef.Via_Unica_Comprovante.Any())
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Unica_Comprovante, 1);
                        else if (tef.Via_Reduzida_Comprovante.Any())
                            TicketBLL.printTermica_ComprovanteTEF(tef.Via_Reduzida_Comprovante, 1);
                    }

                    // The queue is replaced rather than cleared, and also in the catch below, so a
                    // failed print is not retried on the next call.
                    cancelamentosImprimir = new List<Movimento_TEF>();
                }
            }
            catch (Exception ex)
            {
                cancelamentosImprimir = new List<Movimento_TEF>();
                throw ex;
            }
        }
    }
}
