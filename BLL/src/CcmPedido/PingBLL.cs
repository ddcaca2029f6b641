/*
 * Sends a new Ping through the provider and returns the reply's mensagem.
 */
using ApiCcmPedido.Entities;
using ApiCcmPedido.Providers;

namespace BLL.CcmPedido
{
    public class PingBLL
    {
        public static string eventPing()
        {
            Ping ping = new PingProvider().getPing(new Ping());

            return ping.mensagem;
        }
    }
}
