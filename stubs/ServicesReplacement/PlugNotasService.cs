// Stands in for the PlugNotas NFS-e service: companies, certificates, cities, NFS-e issue, status, XML, PDF and cancellation, kept from what is posted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class PlugNotasService : Service
    {
        public override string Prefix { get { return "plugnotas"; } }

        /// <summary>The key that the x-api-key header must carry.</summary>
        public string ApiKey { get; set; }

        private readonly Dictionary<string, JObject> empresas = new Dictionary<string, JObject>();
        private readonly Dictionary<string, JObject> certificados = new Dictionary<string, JObject>();
        private readonly List<JObject> notas = new List<JObject>();
        private int numeroNfse;

        public PlugNotasService(string apiKey) { ApiKey = apiKey; }

        private static Reply error(int status, string message, string campo = "", JObject fields = null)
        {
            return Reply.Json(status, new JObject { ["error"] = new JObject { ["message"] = message, ["data"] = new JObject { ["campo"] = campo, ["fields"] = fields ?? new JObject() } } });
        }

        public override Reply Handle(Request r)
        {
            if (r.Headers["x-api-key"] != ApiKey) return error(401, "Token inválido");
            lock (sync)
            {
                switch (r.Segment(0))
                {
                    case "empresa": return empresa(r);
                    case "certificado": return certificado(r);
                    case "nfse": return r.Segment(1) == "cidades" ? cidade(r.Segment(2)) : nfse(r);
                }
                return error(404, "Rota não encontrada");
            }
        }

        private Reply empresa(Request r)
        {
            string cnpj = r.Segment(1);
            if (r.Method == "POST" && cnpj == null)
            {
                var body = r.Json as JObject;
                if (body == null) return error(400, "Corpo inválido");
                var missing = new JObject();
                foreach (var campo in new[] { "cpfCnpj", "razaoSocial" })
                    if (string.IsNullOrEmpty((string)body[campo])) missing[campo] = "Campo obrigatório";
                if (missing.HasValues) return error(400, "Falha na validação", "", missing);
                if (empresas.ContainsKey((string)body["cpfCnpj"])) return error(409, "Empresa já cadastrada", "cpfCnpj");
                empresas[(string)body["cpfCnpj"]] = body;
                return Reply.Json(200, new JObject { ["message"] = "Cadastro efetuado com sucesso", ["data"] = new JObject { ["cnpj"] = body["cpfCnpj"] } });
            }
            JObject stored;
            if (cnpj == null || !empresas.TryGetValue(cnpj, out stored)) return error(404, "Empresa não encontrada", "cpfCnpj");
            if (r.Method == "GET") return Reply.Json(200, stored);
            if (r.Method == "PATCH")
            {
                var body = r.Json as JObject;
                if (body == null) return error(400, "Corpo inválido");
                stored.Merge(body, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                return Reply.Json(200, new JObject { ["message"] = "Cadastro alterado com sucesso", ["cpfCnpj"] = cnpj });
            }
            if (r.Method == "POST" && r.Segment(2) == "logotipo")
            {
                var parts = r.FormParts();
                if (!parts.ContainsKey("arquivo")) return error(400, "Arquivo não enviado", "arquivo");
                stored["logotipo"] = int.Parse(parts["arquivo"]);
                return Reply.Json(200, new JObject { ["message"] = "Logotipo cadastrado com sucesso", ["cpfCnpj"] = cnpj });
            }
            return error(405, "Método não suportado");
        }

        private Reply certificado(Request r)
        {
            if (r.Method == "GET") return Reply.Json(200, new JArray(certificados.Values));
            var parts = r.FormParts();
            foreach (var campo in new[] { "arquivo", "senha" })
                if (!parts.ContainsKey(campo) || parts[campo].Length == 0) return error(400, "Falha na validação", campo);
            string id = r.Method == "PUT" ? r.Segment(1) : Guid.NewGuid().ToString("N");
            if (r.Method == "PUT" && (id == null || !certificados.ContainsKey(id))) return error(404, "Certificado não encontrado", "id");
            // The owner's CNPJ is taken from the company registered with that e-mail.
            var dono = empresas.Values.FirstOrDefault(e => (string)e["email"] == (parts.ContainsKey("email") ? parts["email"] : null));
            certificados[id] = new JObject { ["id"] = id, ["email"] = parts.ContainsKey("email") ? parts["email"] : "", ["cnpj"] = dono == null ? "" : new string(((string)dono["cpfCnpj"]).Where(char.IsDigit).ToArray()), ["nome"] = dono == null ? "" : (string)dono["razaoSocial"] };
            return Reply.Json(200, new JObject { ["message"] = "Certificado cadastrado com sucesso", ["data"] = new JObject { ["id"] = id } });
        }

        /// <summary>A city counts as served once a company whose address names its IBGE code is registered.</summary>
        private Reply cidade(string ibge)
        {
            var empresa = empresas.Values.FirstOrDefault(e => (string)e.SelectToken("endereco.codigoCidade") == ibge);
            if (empresa == null) return error(404, "Cidade não homologada", "codigoIbge");
            return Reply.Json(200, new JObject { ["id"] = int.Parse(ibge), ["nome"] = empresa.SelectToken("endereco.descricaoCidade"), ["uf"] = empresa.SelectToken("endereco.estado"), ["certificado"] = true });
        }

        private JObject nota(string id)
        {
            return notas.FirstOrDefault(n => (string)n["idIntegracao"] == id || (string)n["id"] == id);
        }

        private Reply nfse(Request r)
        {
            if (r.Method == "POST" && r.Segment(1) == null)
            {
                var lista = r.Json as JArray;
                if (lista == null || lista.Count == 0) return error(400, "Envie uma lista de notas");
                var documents = new JArray();
                foreach (JObject n in lista)
                {
                    string cnpj = (string)n.SelectToken("prestador.cpfCnpj");
                    if (cnpj == null || !empresas.ContainsKey(cnpj)) return error(400, "Prestador não cadastrado", "prestador.cpfCnpj");
                    if (string.IsNullOrEmpty((string)n["idIntegracao"])) return error(400, "Falha na validação", "idIntegracao");
                    if (nota((string)n["idIntegracao"]) != null) return error(409, "idIntegracao já utilizado", "idIntegracao");
                }
                var protocol = Guid.NewGuid();
                foreach (JObject n in lista)
                {
                    var stored = (JObject)n.DeepClone();
                    stored["id"] = Guid.NewGuid().ToString("N");
                    stored["protocol"] = protocol;
                    // Every note is stored as CONCLUIDO at once in this stub, unlike PlugNotas,
                    // where an issued NFS-e stays in processing until the city answers and can end
                    // rejected.
                    stored["status"] = "CONCLUIDO";
                    stored["numeroNfse"] = (++numeroNfse).ToString();
                    var empresaRps = empresas[(string)n.SelectToken("prestador.cpfCnpj")].SelectToken("nfse.config.rps");
                    stored["rps"] = new JObject { ["tipo"] = "RPS", ["lote"] = (int?)empresaRps?.SelectToken("lote") ?? 1, ["serie"] = (string)empresaRps?.SelectToken("serie") ?? "1", ["numero"] = ((int?)empresaRps?.SelectToken("numeracao[0].numero") ?? 0) + numeroNfse, ["dataEmissao"] = DateTime.Now };
                    stored["codigoVerificacao"] = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
                    notas.Add(stored);
                    documents.Add(new JObject { ["idIntegracao"] = stored["idIntegracao"], ["prestador"] = n.SelectToken("prestador.cpfCnpj"), ["id"] = stored["id"] });
                }
                return Reply.Json(200, new JObject { ["documents"] = documents, ["message"] = "Nota(as) em processamento", ["protocol"] = protocol });
            }
            bool sub = new[] { "consultar", "xml", "pdf", "cancelar" }.Contains(r.Segment(1));
            var found = nota(sub ? r.Segment(2) : r.Segment(1));
            if (found == null) return error(404, "Nota não encontrada", "idIntegracao");
            string action = sub ? r.Segment(1) : "get";
            switch (r.Method + " " + action)
            {
                case "GET get": return Reply.Json(200, found);
                case "GET consultar":
                    return Reply.Json(200, new JArray(new JObject
                    {
                        ["id"] = found["id"], ["idIntegracao"] = found["idIntegracao"], ["situacao"] = found["status"], ["numeroNfse"] = found["numeroNfse"],
                        ["prestador"] = found.SelectToken("prestador.cpfCnpj"), ["tomador"] = found.SelectToken("tomador.cpfCnpj"),
                        ["valorServico"] = found["servico"]?.Sum(s => (decimal?)s.SelectToken("valor.servico") ?? 0m) ?? 0m,
                        ["autorizacao"] = found.SelectToken("rps.dataEmissao"), ["codigoVerificacao"] = found["codigoVerificacao"],
                        ["mensagem"] = (string)found["status"] == "CANCELADO" ? "Nota cancelada" : "Nota autorizada",
                        ["cancelamento"] = found["cancelamento"]
                    }));
                case "GET xml":
                    // The XML here is a fixed five-element shape filled from the stored fields,
                    // not the city's NFS-e document that PlugNotas returns.
                    return Reply.Text(200, $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><Nfse><Numero>{found["numeroNfse"]}</Numero><CodigoVerificacao>{found["codigoVerificacao"]}</CodigoVerificacao><Prestador>{found.SelectToken("prestador.cpfCnpj")}</Prestador><Tomador>{found.SelectToken("tomador.cpfCnpj")}</Tomador><IdIntegracao>{found["idIntegracao"]}</IdIntegracao></Nfse>", "application/xml");
                case "GET pdf":
                    // The PDF here is only a header line and a comment naming the number and
                    // idIntegracao, not a rendered NFS-e as PlugNotas returns.
                    return new Reply { Status = 200, ContentType = "application/pdf", Body = Encoding.ASCII.GetBytes($"%PDF-1.4\n% NFS-e {found["numeroNfse"]} {found["idIntegracao"]}\n%%EOF") };
                case "POST cancelar":
                    if ((string)found["status"] == "CANCELADO") return error(400, "Nota já cancelada", "idIntegracao");
                    // The note turns CANCELADO at once here, even though the reply says the
                    // cancellation is in processing; PlugNotas changes the status only after the
                    // city has processed the cancellation.
                    found["status"] = "CANCELADO";
                    found["cancelamento"] = new JObject { ["justificativa"] = (r.Json as JObject)?["justificativa"], ["protocol"] = Guid.NewGuid() };
                    return Reply.Json(200, new JObject { ["message"] = "Cancelamento em processamento", ["data"] = new JObject { ["protocol"] = found.SelectToken("cancelamento.protocol"), ["id"] = found["id"] } });
            }
            return error(405, "Método não suportado");
        }
    }
}
