using System;
using ApiWs;
using Entity;

namespace WS
{
    /// <summary>
    /// What every service of the handheld does with its BLL call: answers the envelope as JSON text, and
    /// an error of the BLL in the envelope's (token, error) form, which ApiDroid reads as the response's Error.
    /// As a web service the connection file (ArqID) is read from the site's folder.
    /// </summary>
    public static class ServicoWS
    {
        public static string executaAcao<T>(string token, Func<T> acao, Func<Guid, string, T> erro) where T : BaseResponseWS
        {
            Login.get.isWebService = true;
            try
            {
                return acao().ToJson();
            }
            catch (Exception e)
            {
                Guid.TryParse(token, out Guid ide);
                return erro(ide, e.Message).ToJson();
            }
        }
    }
}
