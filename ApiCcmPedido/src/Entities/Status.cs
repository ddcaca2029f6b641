/*
 * Request bodies and relative paths for posting an order's status or tracking value and for a
 * ping. Each class keeps its path in a static string, which the providers wrap in a StringBuilder.
 */
using System.ComponentModel;

namespace ApiCcmPedido.Entities
{
    public class StatusPedido : ModelBaseCcmPedido
    {
        public enum FUNCAO_STATUS_PEDIDO
        {
            [Description("EmSeparacao")]
            EmSeparacao
        }

        public static string statusPedidoUri = "status-pedido";

        public int pedido { get; set; }
        public string funcao { get; set; }
    }

    public class StatusAcompanhamento : ModelBaseCcmPedido
    {
        /// <summary>
        /// Members start at 1, so a valor left at its default of 0 matches no member.
        /// </summary>
        public enum VALOR_STATUS
        {
            Transporte = 1,
            EntregueFaturado = 2
        }

        public static string statusAcompanhamentoUri = "status-acompanhamento";

        public int pedido { get; set; }
        public int valor { get; set; }
    }

    public class Ping : ModelBaseCcmPedido
    {
        public static string pingUri = "ping";

        public string mensagem { get; set; }
    }
}
