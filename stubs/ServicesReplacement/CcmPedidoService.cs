// Stands in for the CcmPedido online ordering service: keeps the orders placed with it, lists the pending ones, takes imports and status changes, answers ping.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class CcmPedidoService : Service
    {
        public override string Prefix { get { return "ccmpedido"; } }

        public string Token { get; set; }

        private readonly List<JObject> pedidos = new List<JObject>();
        private int nroPedido;

        public CcmPedidoService(string token) { Token = token; }

        /// <summary>A customer places an order in the shop; it gets the next order number.</summary>
        public JObject Place(JObject pedido)
        {
            lock (sync)
            {
                pedido["nroPedido"] = (++nroPedido).ToString();
                pedido["importado"] = false;
                pedido["historico"] = new JArray();
                pedidos.Add(pedido);
                return pedido;
            }
        }

        public JObject Pedido(int nro)
        {
            lock (sync) return pedidos.FirstOrDefault(p => (string)p["nroPedido"] == nro.ToString());
        }

        public override Reply Handle(Request r)
        {
            if (string.IsNullOrEmpty(Token) || r.Headers["token"] != Token) return Reply.Text(401, "Token inválido");
            lock (sync)
            {
                switch (r.Method + " " + r.Segment(0))
                {
                    case "GET ping":
                        return Reply.Json(200, new JObject { ["mensagem"] = $"pong {DateTime.Now:yyyy-MM-dd HH:mm:ss}" });
                    case "GET pedidos":
                        return Reply.Json(200, new JObject { ["pedidos"] = new JArray(pedidos.Where(p => !(bool)p["importado"])) });
                    case "POST pedidos":
                        var importado = pedidos.FirstOrDefault(p => (string)p["nroPedido"] == r.Segment(1));
                        if (importado == null || r.Segment(2) != "importado") return Reply.Text(404, "Pedido não encontrado");
                        importado["importado"] = true;
                        return Reply.Text(200, "Pedido " + r.Segment(1) + " importado");
                    case "POST status-pedido":
                    case "POST status-acompanhamento":
                        var body = r.Json as JObject;
                        var pedido = body == null ? null : pedidos.FirstOrDefault(p => (string)p["nroPedido"] == (string)body["pedido"]);
                        if (pedido == null) return Reply.Text(404, "Pedido não encontrado");
                        var valor = r.Segment(0) == "status-pedido" ? body["funcao"] : body["valor"];
                        if (valor == null || valor.Type == JTokenType.Null || valor.ToString().Length == 0) return Reply.Text(400, "Status não informado");
                        ((JArray)pedido["historico"]).Add(new JObject { [r.Segment(0)] = valor });
                        return Reply.Text(200, "Pedido " + body["pedido"] + " atualizado: " + valor);
                }
            }
            return Reply.Text(404, "Recurso não encontrado");
        }
    }
}
