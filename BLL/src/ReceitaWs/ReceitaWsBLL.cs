/*
 * Fetches company registry data by CNPJ from ReceitaWS and the remaining query balance from
 * SintegraWS, both as JSON over HTTP GET. Each public method cleans and checks its input and
 * builds the URL from a static base address. It then calls get, which turns HTTP and JSON failures
 * into ExceptionFP messages, and then validStatus, so that an answer with status ERROR also
 * becomes an ExceptionFP. Fields are read through texto, so an absent field comes out as an empty
 * string, not null.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text;
using ConstantManager.Exceptions;
using ConstantManager.Messages;
using Entity;
using Entity.Enumerators;
using Newtonsoft.Json.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.ReceitaWs
{
    /// <summary>
    /// Company data by CNPJ from the ReceitaWS service, and the query balance of SintegraWS. The
    /// base addresses come from the settings ReceitaWsUrl and SintegraWsSaldoUrl, with the
    /// addresses of ReceitaWsMessageConstant when unset.
    /// </summary>
    public class ReceitaWsBLL
    {
        /// <summary>
        /// Both initializers read the configuration once, when the class is first used. A later
        /// change to the settings is not seen unless the property is assigned.
        /// </summary>
        public static string UrlReceitaWs { get; set; } = setting("ReceitaWsUrl", ReceitaWsMessageConstant.BASE_URL_RECEITAWS);
        public static string UrlSintegraWsSaldo { get; set; } = setting("SintegraWsSaldoUrl", ReceitaWsMessageConstant.BASE_URL_SINTEGRAWS_CONSULTA_SALDO);

        /// <summary>
        /// AppSettings yields null for a missing key. The default is returned whenever isNotEmpty
        /// is false for the configured value.
        /// </summary>
        private static string setting(string key, string padrao)
        {
            string valor = ConfigurationManager.AppSettings[key];
            return valor.isNotEmpty() ? valor : padrao;
        }

        /// <summary>
        /// The registry data of the company; fields the service leaves empty stay empty.
        /// </summary>
        public static Cli_For getDadosCliente(string cnpj)
        {
            // Only digits are kept, so "12.345.678/0001-90" becomes "12345678000190". No length
            // check follows, and the digits are appended directly to the base address.
            string numero = (cnpj ?? string.Empty).removeCaracteresExcetoOnlyNumero();
            if (numero.isEmpty())
                throw new ExceptionFP(ReceitaWsExceptionConstant.INFORME_CNPJ);

            // With no logged-in user or no branch, the token is null and the request goes out
            // without an Authorization header.
            string token = Login.get?.Filial?.TokenConsultaClienteApi;
            JObject json = get(UrlReceitaWs + numero, token);
            validStatus(json);

            return new Cli_For
            {
                CNPJ = numero,
                Nome = texto(json, "nome"),
                Fantasia = texto(json, "fantasia"),
                Endereco = texto(json, "logradouro"),
                Numero = texto(json, "numero"),
                Complemento = texto(json, "complemento"),
                Bairro = texto(json, "bairro"),
                Cidade = texto(json, "municipio"),
                UF = texto(json, "uf"),
                Email = texto(json, "email"),
                Fone1 = texto(json, "telefone"),
                CEP = texto(json, "cep").removeCaracteresExcetoOnlyNumero()
            };
        }

        /// <summary>
        /// A state registry lookup needs the document and the state of one of the lookup pages.
        /// </summary>
        public static void isValidInformacaoIeSintegra(string cnpj, string uf)
        {
            if ((cnpj ?? string.Empty).removeCaracteresExcetoOnlyNumero().isEmpty())
                throw new ExceptionFP(ReceitaWsExceptionConstant.INFORME_CNPJ);
            SintegraUrl estado;
            // Enum.TryParse also accepts numeric text, so "99" parses into a value with no member,
            // and IsDefined rejects it. Input is trimmed and uppercased before matching, so a
            // padded lowercase code still matches.
            if (uf.isEmpty() || !Enum.TryParse(uf.Trim().ToUpper(), out estado) || !Enum.IsDefined(typeof(SintegraUrl), estado))
                throw new ExceptionFP(ReceitaWsExceptionConstant.INFORME_UF);
        }

        /// <summary>
        /// The text of the balance of queries left for the token.
        /// </summary>
        public static string consultaSaldoSintegraWs(string token)
        {
            if (token.isEmpty())
                throw new ExceptionFP(ReceitaWsExceptionConstant.INFORME_TOKEN);
            // "token=" is appended directly, so the base address must already end where a query
            // parameter can follow. The token travels in the query string, not in a header.
            JObject json = get(UrlSintegraWsSaldo + "token=" + Uri.EscapeDataString(token.Trim()), null);
            validStatus(json);
            // An answer of 150 returns "Consultas disponíveis: 150". With neither balance field
            // present, the service's message is returned, and that may be empty.
            string saldo = texto(json, "qtd_consultas_disponiveis");
            if (saldo.isEmpty()) saldo = texto(json, "saldo");
            return saldo.isNotEmpty() ? "Consultas disponíveis: " + saldo : texto(json, "message");
        }

        private static JObject get(string url, string token)
        {
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    if (token.isNotEmpty())
                        client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token.Trim();
                    return JObject.Parse(client.DownloadString(url));
                }
            }
            catch (WebException ex)
            {
                // A failure with no HTTP response, such as a timeout, leaves resposta null and
                // falls through to the generic message. Exceptions of other types pass through
                // unchanged.
                var resposta = ex.Response as HttpWebResponse;
                if (resposta != null && (resposta.StatusCode == HttpStatusCode.Unauthorized || resposta.StatusCode == HttpStatusCode.Forbidden))
                    throw new ExceptionFP(ReceitaWsExceptionConstant.TOKEN_INVALIDO);
                if (resposta != null && (int)resposta.StatusCode == 429)
                    throw new ExceptionFP(ReceitaWsExceptionConstant.CREDITOS_ACABARAM);
                throw new ExceptionFP(ReceitaWsExceptionConstant.NAO_FOI_POSSIVEL_CAPTURAR_DADOS);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                // This is also raised when the body is valid JSON but not an object, because
                // JObject.Parse rejects arrays.
                throw new ExceptionFP(ReceitaWsExceptionConstant.NAO_FOI_POSSIVEL_CAPTURAR_DADOS);
            }
        }

        /// <summary>
        /// The services answer status ERROR with a message for a refused query.
        /// </summary>
        private static void validStatus(JObject json)
        {
            // A missing status reads as an empty string and passes, so only an explicit ERROR, in
            // any letter case, is refused.
            if (texto(json, "status").Equals("ERROR", StringComparison.OrdinalIgnoreCase))
            {
                string mensagem = texto(json, "message");
                throw new ExceptionFP(mensagem.isNotEmpty() ? mensagem : ReceitaWsExceptionConstant.NAO_FOI_POSSIVEL_CAPTURAR_DADOS);
            }
        }

        /// <summary>
        /// A missing field or a JSON null gives an empty string, and a number gives its text, so
        /// 150 becomes "150".
        /// </summary>
        private static string texto(JObject json, string campo) => (json[campo]?.ToString() ?? string.Empty).Trim();
    }
}
