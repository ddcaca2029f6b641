/*
 * Picks a print layout for a Movimento by ticket type, loads its fields on demand, copies width,
 * font, margin and page settings into static fields shared across the partial class, validates
 * them and hands off to a continuous or paginated printing routine. printTermica_Ticket is the
 * main entry: it prints the ticket when the type has a layout and, for normal tickets, one extra
 * ticket per distinct payment-form layout, then records the print date. generateTicketForPrint
 * builds a paginated ticket as a string, and printTicketRecebivel prints receipt copies for a cash
 * entry. Every call overwrites the static layout and settings, which the printing routines then
 * read.
 */
using DevExpress.XtraPrinting.BarCode;
using Entity;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using Util.Exceptions;
using System.Collections.Generic;

using static Entity.LayoutImpressao;
using static Entity.Login;
using Util.Extensions;

namespace BLL
{
    public partial class TicketBLL : PrintDocument
    {
        /// <summary>
        /// Static, so one Graphics value is shared by every call rather than held per instance.
        /// </summary>
        private static Graphics g;
        private static IEnumerator<Linha> enuLinhas;

        /// <summary>
        /// Item ordering of the current layout, cast from OrdenacaoItens by each entry point next
        /// to the page settings.
        /// </summary>
        static CAMPO_ORDENACAO orderField;
        /// <summary>
        /// Layout of the ticket in progress; the three entry points set it, and isValidForPrint and
        /// printCabecalhoRecebivel read it, so it must be set before either of those runs.
        /// </summary>
        static LayoutImpressao layout;

        /// <summary>
        /// Each branch reloads its layout by Ide when the Fields list is empty and stores the
        /// result back on the owning object (operation, logged-in branch or payment form), so later
        /// calls reuse the loaded fields. An unmatched type gets a blank layout, which fails the
        /// Ide check below.
        /// </summary>
        private static void printTicket(Movimento selObj, string printName, TIPO_IMPRESSAO_TICKET tipoImpressao,  FormaPagamento formaPagamento = null, bool cancelamento = false, bool skipValidation = false, bool visualizarImpressao = false)
        {
            if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Normal))
            {
                if (!selObj.Operacao.Layout_Ticket.Fields.Any())
                    selObj.Operacao.Layout_Ticket = LayoutImpressaoBLL.get(selObj.Operacao.Layout_Ticket.Ide);

                layout = selObj.Operacao.Layout_Ticket;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Nfce))
            {
                if (!Login.get.Filial.LayoutImpressaoNfce.Fields.Any())
                    Login.get.Filial.LayoutImpressaoNfce = LayoutImpressaoBLL.get(Login.get.Filial.LayoutImpressaoNfce.Ide);

                layout = Login.get.Filial.LayoutImpressaoNfce;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Cfe))
            {
                if (!Login.get.Filial.LayoutImpressaoCfe.Fields.Any())
                    Login.get.Filial.LayoutImpressaoCfe = LayoutImpressaoBLL.get(Login.get.Filial.LayoutImpressaoCfe.Ide);

                layout = Login.get.Filial.LayoutImpressaoCfe;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.OS))
            {
                if (!selObj.Operacao.Layout_Ticket_OS.Fields.Any())
                    selObj.Operacao.Layout_Ticket_OS = LayoutImpressaoBLL.get(selObj.Operacao.Layout_Ticket_OS.Ide);

                layout = selObj.Operacao.Layout_Ticket_OS;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.FormaPagamento))
            {
                // formaPagamento defaults to null, so a caller asking for the FormaPagamento type
                // must pass it, as printTermica_Ticket does.
                if (!formaPagamento.LayoutTicket.Fields.Any())
                    formaPagamento.LayoutTicket = LayoutImpressaoBLL.get(formaPagamento.LayoutTicket.Ide);

                layout = formaPagamento.LayoutTicket;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Cozinha))
            {
                if (selObj.Operacao.LayoutTicketCozinha.Fields.isEmpty())
                    selObj.Operacao.LayoutTicketCozinha = LayoutImpressaoBLL.get(selObj.Operacao.LayoutTicketCozinha__Ide);

                layout = selObj.Operacao.LayoutTicketCozinha;
            }
            else if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.CozinhaCancelamento))
            {
                if (selObj.Operacao.LayoutTicketCozinhaCancelamento.Fields.isEmpty())
                    selObj.Operacao.LayoutTicketCozinhaCancelamento = LayoutImpressaoBLL.get(selObj.Operacao.LayoutTicketCozinhaCancelamento__Ide);

                layout = selObj.Operacao.LayoutTicketCozinhaCancelamento;
            }
            else
                layout = new LayoutImpressao();

            // With an empty Ide, every type except FormaPagamento throws below; a payment-form
            // layout with an empty Ide returns without printing or error.
            if (layout.Ide.isNotEmpty())
            {
                // The layout's printer overrides the printName argument; the default ticket
                // printer is used only when both are empty.
                if (layout.Impressora.isNotEmpty())
                    printName = layout.Impressora;

                if (string.IsNullOrEmpty(printName))
                    printName = Impressoras.printTicket;

                // Each setting comes from the first field, active or not, whose Grupo matches; a
                // missing group yields the Tamanho of a newly built field instead of an error.
                width = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.Tamanho)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                tipoTicket = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.TipoPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                recuoEsquerda = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.MargemEsquerda)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                // Unlike the other settings, a missing TamanhoFonte field gives 12; a field
                // present with Tamanho 0 stays 0 and isValidForPrint rejects it.
                fontSize =
                    (layout.Fields.FirstOrDefault(i => i.Grupo.Equals((int)GRUPO.TamanhoFonte))?.Tamanho) ?? 12;
                alturaPagina = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.AlturaPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                larguraPagina = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.LarguraPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                recuoDireita = (layout.Fields.Where(i => i.Grupo.Equals((int)GRUPO.MargemDireita)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
                orderField = (LayoutImpressao.CAMPO_ORDENACAO)layout.OrdenacaoItens;

                // Runs after the settings are filled because it checks them; any failure throws
                // ExceptionFP before anything prints.
                isValidForPrint(selObj, printName, skipValidation);

                // Only CONTINUO selects the continuous routine; any other value goes paginated.
                // The paginated call takes its flags in a different order, with false as the third
                // argument where generateTicketForPrint passes true and uses the returned string.
                if (tipoTicket.Equals((int)TIPO_PAGINACAO.CONTINUO))
                    printTermica_Ticket_Continuo(selObj, printName, cancelamento, tipoImpressao, visualizarImpressao);
                else
                    printTermica_Ticket_Paginado(selObj, printName, false, cancelamento, visualizarImpressao, tipoImpressao);
            }
            else if (!tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.FormaPagamento))
                throw new ExceptionFP("Não foi possível identificar o layout de impressão.");
        }

        /// <summary>
        /// Reads the static layout and settings, so it must run after they are filled. Checks in
        /// order: active fields, a printer name, tickets allowed by the operation, nonzero width,
        /// font size and page width, plus page height for paginated tickets. Unless skipValidation
        /// is set, a true result from any of the three MovimentoBLL rules throws ExceptionFP
        /// carrying a Tela entry's Nome.
        /// </summary>
        public static void isValidForPrint(Movimento selObj, string printName, bool skipValidation)
        {
            if (!layout.FieldsOnlyAtivo().Any())
                throw new ExceptionFP("Não foi possível carregar as configurações do Ticket");

            if (string.IsNullOrEmpty(printName))
                throw new ExceptionFP("Não existe impressora configurada para impressão de Ticket");

            if (!selObj.Operacao.Ticket)
                throw new ExceptionFP("Essa operação não permite a impressão de Ticket.");

            if (width == 0)
                throw new ExceptionFP("Largura da linha do Ticket não configurada.");

            if (fontSize == 0)
                throw new ExceptionFP("Tamanho da fonte do Ticket não configurado.");

            if (tipoTicket.Equals((int)TIPO_PAGINACAO.PAGINADO) && alturaPagina.isZero())
                throw new ExceptionFP("Altura da pagina é obrigatório para Ticket Paginado.");

            if (larguraPagina == 0)
                throw new ExceptionFP("Largura da pagina é obrigatório.");

            if (!skipValidation)
            {
                if (MovimentoBLL.validPermitePrimeiraImpressaoTicket(selObj))
                    throw new ExceptionFP(Tela.ImpressaoTicket.Nome);

                if (MovimentoBLL.validPermiteImprimirTicketDeVendaNaoEfetivado(selObj))
                    throw new ExceptionFP(Tela.ExigirEfetivacaoImpressaoTicketVenda.Nome);

                if (MovimentoBLL.validPermiteReimpressaoTicket(selObj))
                    throw new ExceptionFP(Tela.NaoPermiteReimpressaoTicket.Nome);
            }
        }

        /// <summary>
        /// Builds the ticket text without printing; layTicket also replaces the operation's
        /// Layout_Ticket. Only active fields count, font size has no default of 12, and
        /// isValidForPrint is not called, so nonzero page height is the only check.
        /// </summary>
        public static string generateTicketForPrint(Movimento selObj, LayoutImpressao layTicket)
        {
            layout = selObj.Operacao.Layout_Ticket = layTicket;

            width = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.Tamanho)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            tipoTicket = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.TipoPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            recuoEsquerda = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.MargemEsquerda)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            fontSize = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.TamanhoFonte)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            alturaPagina = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.AlturaPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;

            if (alturaPagina.isZero())
                throw new ExceptionFP("Não permite altura zero.");

            larguraPagina = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.LarguraPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            recuoDireita = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.MargemDireita)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            orderField = (LayoutImpressao.CAMPO_ORDENACAO)layout.OrdenacaoItens;

            return printTermica_Ticket_Paginado(selObj, "", true, false, false, TIPO_IMPRESSAO_TICKET.Normal);
        }

        /// <summary>
        /// Reloads each movement by Ide, so list entries only need their Ide. layImpressao replaces
        /// the movement's own layout only when the operation has Solicitar_Ticket set and
        /// layImpressao has an Ide. An exception on one movement stops the loop, leaving earlier
        /// ones printed.
        /// </summary>
        public static void printTicketFromList(List<Movimento> listMovimentos, LayoutImpressao layImpressao, string printName = "", TIPO_IMPRESSAO_TICKET tipoImpressao = TIPO_IMPRESSAO_TICKET.Normal)
        {
            foreach (Movimento item in listMovimentos)
            {
                Movimento itemMov = MovimentoBLL.get(item.Ide);

                if (itemMov.Operacao.Solicitar_Ticket && layImpressao.Ide.isNotEmpty())
                    itemMov.Operacao.Layout_Ticket = layImpressao;

                // The tipoImpressao argument is passed on, so every item prints with the requested
                // ticket type.
                TicketBLL.printTermica_Ticket(itemMov, printName, tipoImpressao);

            }
        }

        /// <summary>
        /// The main ticket is attempted only when printOnlyFormaPagamento is false and the type is
        /// Normal, Nfce, Cfe, OS or Cozinha with a layout Ide; CozinhaCancelamento never prints
        /// here. Otherwise some active financial entry must have a payment form with a layout, or
        /// ExceptionFP is thrown.
        /// </summary>
        public static void printTermica_Ticket(Movimento selObj, string printName = "", TIPO_IMPRESSAO_TICKET tipoImpressao = TIPO_IMPRESSAO_TICKET.Normal, bool printOnlyFormaPagamento = false, bool skipValidation = false, bool visualizarImpressao = false)
        {
            if ((tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Normal) && selObj.Operacao.Layout_Ticket__Ide.isNotEmpty() ||
                (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Nfce) && Login.get.Filial.LayoutImpressaoNfce.Ide.isNotEmpty() ||
                tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Cfe) && Login.get.Filial.LayoutImpressaoCfe.Ide.isNotEmpty() ||
                tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.OS) && selObj.Operacao.Layout_Ticket_OS.Ide.isNotEmpty()) ||
                tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Cozinha) && selObj.Operacao.LayoutTicketCozinha__Ide.isNotEmpty()
                )
                && !printOnlyFormaPagamento)
                printTicket(selObj, printName, tipoImpressao, null, false, skipValidation, visualizarImpressao);
            else
            {
                if (!selObj.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.LayoutTicket.Ide.isNotEmpty()))
                    throw new ExceptionFP("Sem layout de impressão da forma de pagamento.");
            }

            /* Imprimir recebimento separado. */
            if (tipoImpressao.Equals(TIPO_IMPRESSAO_TICKET.Normal))
            {
                // One ticket per distinct payment layout Ide, using the first payment form of each
                // group. Example: forms with layouts A, A and B print two tickets. This runs for
                // Normal even when printOnlyFormaPagamento skipped the main ticket.
                foreach (FormaPagamento item in selObj.FinanceiroOnlyAtivos.GroupBy(i => i.Forma_Pagamento.LayoutTicket__Ide).Select(i => i.FirstOrDefault().Forma_Pagamento).ToList())
                    printTicket(selObj, printName, TIPO_IMPRESSAO_TICKET.FormaPagamento, item, false, skipValidation, visualizarImpressao);
            }

            // Reached only when no print above threw, so the date is recorded after every ticket
            // has gone out.
            MovimentoBLL.setImpressaoData(selObj);
        }

        /// <summary>
        /// Unlike printTicket, the branch's receipt layout is reloaded on every call, and failures
        /// throw plain Exception rather than ExceptionFP.
        /// </summary>
        public static void printTicketRecebivel(Financeiro_Caixa caixa, List<Financeiro_Conta> listContas, Cli_For cliente, decimal troco = 0, int vias = 2, bool visualizarImpressao = false )
        {
            /* Decisão para imprimir recibo. */
            get.Filial.LayoutImpressaoRecebivel = LayoutImpressaoBLL.get(get.Filial.LayoutImpressaoRecebivel.Ide);
            layout = get.Filial.LayoutImpressaoRecebivel;

            Financeiro_CaixaWrapper objRecebivel = new Financeiro_CaixaWrapper
            {
                Financeiro_Caixa = caixa,
                FinanceiroConta = listContas,
                Cliente = cliente,
                Filial = Login.get.Filial,
                Troco = troco,
            };

            string printName = Impressoras.printTicket;
            if (layout.Impressora.isNotEmpty())
                printName = layout.Impressora;

            if (layout.Ide.isEmpty() || !layout.FieldsOnlyAtivo().Any())
                throw new Exception("Não foi possível identificar o layout de impressão.");

            if (string.IsNullOrEmpty(printName))
                throw new Exception("Não existe impressora configurada para impressão de Ticket");

            // The null check short-circuits first, so Tamanho is read only when an active
            // font-size field exists; zero or negative sizes are rejected.
            if (layout.FieldsOnlyAtivo().FirstOrDefault(i => i.Grupo.Equals((int)GRUPO.TamanhoFonte)).isNull() || layout.FieldsOnlyAtivo().FirstOrDefault(i => i.Grupo.Equals((int)GRUPO.TamanhoFonte)).Tamanho.isLessThanEqualToZero())
                throw new Exception("Impossível imprimir, Ticket mal configurado!");

            width = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.Tamanho)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            tipoTicket = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.TipoPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            recuoEsquerda = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.MargemEsquerda)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            fontSize = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.TamanhoFonte)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            alturaPagina = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.AlturaPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            larguraPagina = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.LarguraPagina)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            recuoDireita = (layout.FieldsOnlyAtivo().Where(i => i.Grupo.Equals((int)GRUPO.MargemDireita)).FirstOrDefault() ?? new LayoutImpressaoField()).Tamanho;
            orderField = (LayoutImpressao.CAMPO_ORDENACAO)layout.OrdenacaoItens;

            // Counts from 1 to vias inclusive: the default 2 prints two receipts, and 0 or less
            // prints nothing without error.
            for (int i = 1; i <= vias; i++)
            {
                if (tipoTicket.Equals((int)TIPO_PAGINACAO.CONTINUO))
                    printTicketRecebivelContinuo(objRecebivel, printName, visualizarImpressao);
                else
                    printTicketRecebivelPaginado(objRecebivel, printName, visualizarImpressao);
            }
        }

        /// <summary>
        /// Walks custom fields from all layout fields, active or not, ordered by Linha then
        /// Posicao. Special names go to their own helpers; other fields accumulate text, restarting
        /// when a field has a higher Linha.
        /// </summary>
        private static void printCabecalhoRecebivel(Financeiro_CaixaWrapper selObj)
        {
            List<LayoutImpressaoField> list = layout.Fields.Where(i => i.Grupo.Equals(GRUPO.CampoCustomizado.toInt())).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).ToList();
            int linha = 0;
            string txtLinha = string.Empty;
            foreach (LayoutImpressaoField field in list)
            {
                if (field.Nome.Equals(CUSTOM_FIELDS.DATA_IMPRESSAO.ToString()))
                    printDataImpressao(field);
                else if (field.Nome.Equals(CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString()))
                    printMelleTiaLogo();
                else if (field.Nome.Equals(CUSTOM_FIELDS.FILIAL_LOGO.ToString()))
                    printFilialLogo(selObj.Filial.Codigo);
                else if (field.Nome.Equals(CUSTOM_FIELDS.LIMITE_CREDITO_DISPONIVEL.ToString()))
                    printLimiteCreditoDisponivel(field, selObj.Cliente);
                else if (field.Nome.Equals(CUSTOM_FIELDS.SALDO_DEVEDOR.ToString()))
                    printSaldoDevedor(field, selObj.Cliente);
                else if (field.Nome.Equals(CUSTOM_FIELDS.CAIXA_MOV_IDE.ToString()))
                    printCaixaMovIde(field, selObj.Financeiro_Caixa.Caixa_MovIde);
                else
                {
                    if (field.Linha > linha)
                    {
                        txtLinha = field.getTexto(selObj);
                        linha = field.Linha;
                    }
                    else
                        txtLinha += field.getTexto(selObj);
                }

                List<string> listFieldPrint = new List<string> { CUSTOM_FIELDS.DATA_IMPRESSAO.ToString(), CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString(), CUSTOM_FIELDS.FILIAL_LOGO.ToString(), CUSTOM_FIELDS.LIMITE_CREDITO_DISPONIVEL.ToString(), CUSTOM_FIELDS.SALDO_DEVEDOR.ToString(), CUSTOM_FIELDS.CAIXA_MOV_IDE.ToString() };
                if (!list.Any(i => i.Linha.Equals(field.Linha) && i.Posicao > field.Posicao && !i.Ide.Equals(field.Ide)) && !listFieldPrint.Any(i => i.Equals(field.Nome)))
                    TicketBLL.printDefault(txtLinha, field, 1f);
            }
        }
    }
}
