/*
 * Header of a tax-rule response, echoing the request header fields and adding date parts, a
 * timestamp, and further status and message fields.
 */
using Newtonsoft.Json;
using System;

namespace ApiImendes.Responses.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CabecalhoResponse
    {
        public string cnpj { get; set;}
        public string cnae { get; set;}
        public int crt { get; set;}
        public int codFaixa { get; set;}
        public int amb { get; set;}
        public int dia { get; set;}
        public int mes { get; set;}
        public int ano { get; set;}
        /// <summary>
        /// Non-nullable, so a JSON null here makes deserialization fail, and a missing value leaves
        /// DateTime.MinValue.
        /// </summary>
        public DateTime dthr { get; set;}
        public int prodEnv { get; set;}
        public int prodRet { get; set;}
        public string transacao { get; set;}
        public string mensagem { get; set;}
    }
}
