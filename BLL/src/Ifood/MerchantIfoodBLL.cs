/*
 * Opens or closes the restaurant on iFood after validating the setup. Closing sets status
 * UNAVAILABLE with a timestamped reason; opening sends the request as createRequest builds it. Any
 * failure is rethrown as a plain Exception carrying only its message. The provider's generic error
 * text is replaced by an open- or close-specific message.
 */
using ApiIfood.Enums;
using ApiIfood.Providers;
using ApiIfood.Requests;

using Entity;

using System;

using Util.Extensions;


namespace BLL.Ifood
{
    public class MerchantIfoodBLL
    {
        #region Métodos Públicos

        public static async System.Threading.Tasks.Task setMerchantStatus(bool setUnavailable)
        {
            try
            {
                IfoodBLL.isValidRunIfood();

                var request = new MerchantRequest().createRequest();

                if (setUnavailable)
                {
                    request.status = AVAILABILITY.UNAVAILABLE.toStringDescription();
                    request.reason = "Recebido comando do PDV para fechar restaurante às " + DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                }

                new MerchantProvider().putMerchantStatus(request);
            }
            catch (Exception exc) {
                string message = exc.getExceptionMessage();

                //consertando a mensagem de erro
                if (message.Contains("Ocorreu um erro durante a requisição. Entre em contato com o suporte do IFood ou tente novamente mais tarde."))
                {
                    // setUnavailable true yields the "fechar" wording, false the "abrir" one.
                    message = createMessageExceptionStatusMechant(setUnavailable);
                }

                throw new Exception(message);
            }
        }
        #endregion

        private static string createMessageExceptionStatusMechant(bool setUnavailable) {
            return "Não foi possível " + (setUnavailable ? "fechar" : "abrir") + " o restaurante. Tente novamente mais tarde.";     
        
        }
    }
}
