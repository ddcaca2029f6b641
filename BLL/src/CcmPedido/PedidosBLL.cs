/*
 * Connects the logged-in branch to the order API providers. It fetches pending orders and hands
 * them on for saving when any belong to this branch. It also confirms an order's import and posts
 * status changes for separation, transport and delivery, returning each provider's reply text.
 */
using Entity;
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using ApiCcmPedido.Response;
using ApiCcmPedido.Providers;
using ApiCcmPedido.Entities;
using Util.Extensions;

namespace BLL.CcmPedido
{
    public class PedidosBLL
    {
        public static void getCcmPedido()
        {
            CcmPedidoBLL.insertLog("> Buscando pedidos pendentes...", true);

            PedidoResponse pedidoResponse = new PedidoProvider().getPedidos();

            // The branch code is compared as a string; this filtered list only decides whether the
            // save runs at all.
            var pedidos = pedidoResponse.pedidos.Where(i => i.CodigoFilial.Equals(Login.get.Filial.Codigo.ToString())).ToList();

            // When no order matches this branch, only a log line is written.
            if (pedidos.Any()) MovimentoCcmPedidoBLL.saveMovimentoMibevio(pedidoResponse);
            else CcmPedidoBLL.insertLog("> Não foram encontrados pedidos pendentes.", true);
        }

        public static void confirmIntegracao(int nroPedido) => new PedidoProvider().importPedido(nroPedido);

        /// <summary>
        /// Sends the "in separation" function as text through its description.
        /// </summary>
        public static string confirmPreparacao(int nroPedido)
        {
            StatusPedido status = new StatusPedido()
            {
                pedido = nroPedido,
                funcao = StatusPedido.FUNCAO_STATUS_PEDIDO.EmSeparacao.toStringDescription()
            };

            return new StatusPedidoProvider().postStatusPedido(status);
        }

        /// <summary>
        /// The tracking endpoint takes the status as an integer value, unlike confirmPreparacao.
        /// </summary>
        public static string confirmDespacho(int nroPedido)
        {
            StatusAcompanhamento status = new StatusAcompanhamento()
            {
                pedido = nroPedido,
                valor = StatusAcompanhamento.VALOR_STATUS.Transporte.toInt()
            };
            
            return new StatusAcompanhamentoProvider().postStatusAcompanhamento(status);
        }
        public static string confirmRecebimento(int nroPedido)
        {
            StatusAcompanhamento status = new StatusAcompanhamento()
            {
                pedido = nroPedido,
                valor = StatusAcompanhamento.VALOR_STATUS.EntregueFaturado.toInt()
            };

            return new StatusAcompanhamentoProvider().postStatusAcompanhamento(status);
        }
    }
}
