/*
 * Carries the filters for an order screen: a date range, the screen config, a caller-supplied
 * movement list and a supplier, plus a wrapper list and a name filter that both start empty.
 */
using Entity.Collections;using Entity.Configs;using System.Collections.Generic;
using Util.Collections;
namespace Entity.Parameters
{
    public class PedidoParameter
    {
        public DateRange DateRange { get; set; }
        public ClassificacaoCollection ClassificacaoCollection { get; set; }
        public Pedido_Config ConfigTela { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<MovimentoPedidoWrapper> MovimentoPedidoWrapper { get; set; }
        public Cli_For Fornecedor { get; set; }
        public string FiltroNome { get; set; }

        public PedidoParameter(DateRange dateRange, Pedido_Config configTela, List<Movimento> movimentos, Cli_For fornecedor)
        {
            this.DateRange = dateRange;
            this.ConfigTela = configTela;
            this.Movimentos = movimentos;
            // The wrapper list starts as an empty list rather than null, so callers can add to it
            // at once.
            this.MovimentoPedidoWrapper = new List<MovimentoPedidoWrapper>();
            this.Fornecedor = fornecedor;
            this.FiltroNome = string.Empty;
        }
    }
}
