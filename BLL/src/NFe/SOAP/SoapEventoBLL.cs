/*
 * Picks the event-request builder by document model, in bare or SOAP-enveloped form.
 */
using BLL.NFe.SOAP.NFe;
using Entity;
using System;
using System.Data.SqlTypes;
using Util.CustomClasses;

namespace BLL.NFe.SOAP
{
    public class SoapEventoBLL
    {
        /// <summary>
        /// Este método incicia o XML de envio para a autorização do Evento
        /// </summary>
        public static string soapXmlEvento(Movimento_NFe.MODELO modelo, string xml)
        {
            // Only the NFe model is handled; any other model, such as MDFE or NFSe, yields an
            // empty string instead of an exception, which callers must check.
            if (modelo.Equals(Movimento_NFe.MODELO.NFe))
                return SoapEventoNfeBLL.soapXmlEnvioEventoNfe(xml);
            else
                return string.Empty;
        }


        public static string soapXmlEventoWS(Movimento_NFe.MODELO modelo, string xml)
        {
            if (modelo.Equals(Movimento_NFe.MODELO.NFe))
                return SoapEventoNfeBLL.soapXmlEnvioEventoNfeWS(xml);
            else
                return string.Empty;
        }
    }
}
