/*
 * Holds the pending-order list, which starts empty so a reply that lacks it or gives null still
 * leaves a list to iterate.
 */
using System.Collections.Generic;
using ApiCcmPedido.Entities;

namespace ApiCcmPedido.Response
{
    public class PedidoResponse : ModelBaseCcmPedido
    {
        public static string pedidosUri = "pedidos";
        public static string importadoEndPoint = "importado";

        public List<Pedido> pedidos { get; set; }

        public PedidoResponse()
        {
            pedidos = new List<Pedido>();
        }
    }
}
