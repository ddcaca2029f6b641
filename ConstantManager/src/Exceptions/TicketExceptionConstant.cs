/*
 * Holds Portuguese texts for ticket printing: a missing or unselected printer, an unselected
 * layout, a badly configured ticket, and print failures for a ticket or a credit receipt.
 */
namespace ConstantManager.Exceptions
{
    public class TicketExceptionConstant
    {
        public const string IMPRESSORA_TICKET_NAO_CONFIGURADA = "Não existe impressora configurada para impressão de Ticket";
        public const string IMPRESSORA_ERRO_IMPRIMIR = "Erro ao imprimir este ticket. Verifique a impressora.";
        public const string SELECIONE_IMPRESSORA = "Selecione uma impressora";
        public const string SELECIONE_LAYOUT_TICKET = "Selecione um layout de ticket!";
        public const string TICKET_SEM_DADOS_GERAL = "Impossível imprimir, Ticket mal configurado!";
        public const string IMPOSSIVEL_IMPRIMIR_COMPROVANTE = "Não foi possível imprimir o comprovante de credito";
    }
}
