/*
 * Builds the PrintMessagemCozinha parameters from an AreaImpressaoRequest, adding mensagem,
 * numeroMesa and area in that order.
 */
using ApiDroid.Requests;
using System.Text;

namespace ApiDroid.Providers.Parameters
{
    public class AreaImpressaoProviderParameter
    {
        public static void addPrintMensagemCozinhaParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            // An entity of another type yields null here, and the next line throws
            // NullReferenceException.
            AreaImpressaoRequest obj = (entity as AreaImpressaoRequest);
            Api.addUriParameter(requestUri, "mensagem", obj.MensagemCozinha.ToString());
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
            Api.addUriParameter(requestUri, "area", obj.Area.ToString());
        }
    }
}
