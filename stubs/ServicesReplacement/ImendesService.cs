// Stands in for the iMendes tax-rule service: answers RegrasFiscais from the product groups in its catalog, matching the posted product codes and states.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class ImendesService : Service
    {
        public override string Prefix { get { return "imendes"; } }

        public string Login { get; set; }
        public string Senha { get; set; }

        /// <summary>The service's own rule base: groups with ncm, cest, piscofins, ipi, a regra per state and the product codes they cover.</summary>
        public List<JObject> Catalogo { get; } = new List<JObject>();

        public ImendesService(string login, string senha) { Login = login; Senha = senha; }

        private static Reply error(int status, string message)
        {
            return Reply.Json(status, new JObject { ["Message"] = message, ["ExceptionMessage"] = message, ["ExceptionType"] = "ValidationException" });
        }

        public override Reply Handle(Request r)
        {
            if (r.Headers["login"] != Login || r.Headers["senha"] != Senha) return error(401, "Login ou senha inválidos");
            if (r.Method != "POST" || !string.Equals(r.Segment(0), "RegrasFiscais", StringComparison.OrdinalIgnoreCase)) return error(404, "Recurso não encontrado");
            var body = r.Json as JObject;
            var cabecalho = body?["cabecalho"] as JObject;
            if (cabecalho == null || string.IsNullOrEmpty((string)cabecalho["cnpj"])) return error(400, "CNPJ do emitente não informado");
            var ufs = (body["Uf"] as JArray)?.Select(u => (string)u).ToList() ?? new List<string>();
            if (!ufs.Any()) return error(400, "Informe ao menos uma UF");
            var produtos = (body["produto"] as JArray ?? new JArray()).OfType<JObject>().ToList();

            var grupos = new JArray();
            int retornados = 0;
            lock (sync)
            {
                foreach (var grupo in Catalogo)
                {
                    var codigos = (grupo["produto"] as JArray).Select(c => (string)c).ToList();
                    var ids = (grupo["codIMendes"] as JArray)?.Select(c => (string)c).ToList() ?? new List<string>();
                    var achados = produtos.Where(p => codigos.Contains((string)p["codigo"]) || ((int?)p["codIMendes"] != null && ids.Contains(p["codIMendes"].ToString()))).ToList();
                    if (!achados.Any()) continue;
                    retornados += achados.Count;
                    var resposta = (JObject)grupo.DeepClone();
                    resposta["produto"] = new JArray(achados.Select(p => (string)p["codigo"]));
                    resposta["regra"] = new JArray(((JArray)grupo["regra"]).Where(g => ufs.Contains((string)g["uf"])));
                    grupos.Add(resposta);
                }
            }
            var agora = DateTime.Now;
            cabecalho["dia"] = agora.Day; cabecalho["mes"] = agora.Month; cabecalho["ano"] = agora.Year; cabecalho["dthr"] = agora;
            cabecalho["prodEnv"] = produtos.Count;
            cabecalho["prodRet"] = retornados;
            cabecalho["transacao"] = Guid.NewGuid().ToString("N");
            cabecalho["mensagem"] = retornados == produtos.Count ? "OK" : $"{produtos.Count - retornados} produto(s) não encontrado(s)";
            return Reply.Json(200, new JObject { ["cabecalho"] = cabecalho, ["grupo"] = grupos });
        }
    }
}
