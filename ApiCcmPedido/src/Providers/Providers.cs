/*
 * Thin HTTP wrappers over the base Api. Each method builds a relative path in a StringBuilder from
 * the entities' static path strings, then sends one GET or POST. getPedidos reads the pending
 * orders, and importPedido marks one of them by its number.
 */
using System.Text;
using ApiCcmPedido.Entities;
using ApiCcmPedido.Response;

namespace ApiCcmPedido.Providers
{
    public class PedidoProvider : Api
    {
        /// <summary>
        /// The orders not yet imported, of every branch of the company.
        /// </summary>
        public PedidoResponse getPedidos()
        {
            return requestGet<PedidoResponse>(new StringBuilder(PedidoResponse.pedidosUri));
        }

        /// <summary>
        /// Marks the order as imported, so it leaves the pending list.
        /// </summary>
        public string importPedido(int nroPedido)
        {
            // The path grows one segment at a time: order 123 gives pedidos, then 123, then
            // importado.
            var uri = new StringBuilder(PedidoResponse.pedidosUri);
            addUriPathParameter(uri, nroPedido.ToString());
            addUriPathParameter(uri, PedidoResponse.importadoEndPoint);
            // The number is also sent in the body as text, in a Pedido that has only nroPedido
            // set.
            return requestPostText(uri, new Pedido { nroPedido = nroPedido.ToString() });
        }
    }

    public class StatusPedidoProvider : Api
    {
        public string postStatusPedido(StatusPedido status)
        {
            // The status object is posted as is, and requestPostText hands back the reply as a
            // string.
            return requestPostText(new StringBuilder(StatusPedido.statusPedidoUri), status);
        }
    }

    public class StatusAcompanhamentoProvider : Api
    {
        public string postStatusAcompanhamento(StatusAcompanhamento status)
        {
            return requestPostText(new StringBuilder(StatusAcompanhamento.statusAcompanhamentoUri), status);
        }
    }

    public class PingProvider : Api
    {
        public Ping getPing(Ping ping)
        {
            return requestGet<Ping>(new StringBuilder(Ping.pingUri));
        }
    }
}
