// Stands in for the Mercos sales-ordering service: keeps the records posted to each resource, gives their ids in the MeusPedidosID header, lists changes after a date in limited pages, and holds the orders and users made in its own app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class MercosService : Service
    {
        public override string Prefix { get { return "mercos"; } }

        public string ApplicationToken { get; set; }
        public string CompanyToken { get; set; }
        /// <summary>Most records a list answers at once; past that it flags the list as cut short.</summary>
        public int PageSize { get; set; } = 50;
        /// <summary>While set, every call is answered as under maintenance.</summary>
        public bool EmManutencao { get; set; }

        private static readonly string[] resources = { "clientes", "transportadoras", "tabelas_preco", "produtos", "produtos_tabela_preco", "titulos", "pedidos", "usuarios" };
        private readonly Dictionary<string, Dictionary<int, JObject>> data = resources.ToDictionary(r => r, r => new Dictionary<int, JObject>());
        private int nextId = 100;
        private DateTime clock = DateTime.MinValue;

        public MercosService(string applicationToken, string companyToken) { ApplicationToken = applicationToken; CompanyToken = companyToken; }

        /// <summary>Each change gets its own second, so a list read after one change date never repeats or skips a record.</summary>
        private DateTime tick()
        {
            var now = DateTime.Now;
            now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            clock = now > clock ? now : clock.AddSeconds(1);
            return clock;
        }

        /// <summary>A record made in the service's own app (a salesman, an order).</summary>
        public int AddInApp(string resource, JObject record)
        {
            lock (sync)
            {
                record["id"] = ++nextId;
                record["ultima_alteracao"] = tick().ToString("yyyy-MM-dd HH:mm:ss");
                data[resource][nextId] = record;
                return nextId;
            }
        }

        public JObject Get(string resource, int id) { lock (sync) return data[resource][id]; }

        private static Reply error(int status, string message) { return Reply.Json(status, new JObject { ["erros"] = new JArray(new JObject { ["mensagem"] = message }) }); }

        /// <summary>References that must point at existing records.</summary>
        private string invalid(string resource, JObject body)
        {
            var required = new Dictionary<string, string[]>
            {
                ["clientes"] = new[] { "razao_social", "cnpj" }, ["produtos"] = new[] { "codigo", "nome" }, ["tabelas_preco"] = new[] { "nome" },
                ["transportadoras"] = new[] { "nome" }, ["titulos"] = new[] { "numero_documento" }, ["produtos_tabela_preco"] = new string[0]
            };
            foreach (var field in required[resource])
                if (string.IsNullOrEmpty((string)body[field])) return $"O campo {field} é obrigatório";
            var references = new Dictionary<string, string> { ["produto_id"] = "produtos", ["tabela_id"] = "tabelas_preco", ["cliente_id"] = "clientes" };
            foreach (var reference in references)
                if (body[reference.Key] != null && !data[reference.Value].ContainsKey((int)body[reference.Key])) return $"{reference.Key} {body[reference.Key]} não existe";
            return null;
        }

        /// <summary>
        /// Calls are never throttled in this stub, unlike Mercos, which answers 429 when requests
        /// come too fast.
        /// </summary>
        public override Reply Handle(Request r)
        {
            if (EmManutencao) return Reply.Text(503, "Sistema em manutenção");
            if (r.Headers["ApplicationToken"] != ApplicationToken || r.Headers["CompanyToken"] != CompanyToken) return error(401, "Token inválido");
            lock (sync)
            {
                string resource = r.Segment(0);
                if (resource == null || !data.ContainsKey(resource)) return error(404, "Recurso não encontrado");
                var items = data[resource];
                if (r.Segment(1) == null && r.Method == "GET")
                {
                    DateTime after;
                    if (!DateTime.TryParseExact(r.Query["alterado_apos"] ?? "0001-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out after)) return error(400, "alterado_apos inválido");
                    var changed = items.Values.Where(i => DateTime.Parse((string)i["ultima_alteracao"], CultureInfo.InvariantCulture) > after).OrderBy(i => (string)i["ultima_alteracao"]).ToList();
                    var reply = Reply.Json(200, new JArray(changed.Take(PageSize)));
                    if (changed.Count > PageSize) reply.Headers["MEUSPEDIDOS_LIMITOU_REGISTROS"] = "1";
                    return reply;
                }
                var body = r.Json as JObject;
                if (r.Segment(1) == null && r.Method == "POST")
                {
                    if (resource == "pedidos" || resource == "usuarios") return error(405, "Somente leitura");
                    if (body == null) return error(400, "JSON inválido");
                    string problem = invalid(resource, body);
                    if (problem != null) return error(412, problem);
                    body["id"] = ++nextId;
                    body["ultima_alteracao"] = tick().ToString("yyyy-MM-dd HH:mm:ss");
                    items[nextId] = body;
                    var created = Reply.Text(201, "");
                    created.Headers["MeusPedidosID"] = nextId.ToString();
                    return created;
                }
                int id;
                if (!int.TryParse(r.Segment(1), out id) || !items.ContainsKey(id)) return error(404, "Registro não encontrado");
                if (r.Method == "GET") return Reply.Json(200, items[id]);
                if (r.Method != "PUT" || body == null) return error(400, "JSON inválido");
                string invalidPut = invalid(resource, body);
                if (invalidPut != null) return error(412, invalidPut);
                body["id"] = id;
                body["ultima_alteracao"] = tick().ToString("yyyy-MM-dd HH:mm:ss");
                items[id].Merge(body, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                var updated = Reply.Text(200, "");
                updated.Headers["MeusPedidosID"] = id.ToString();
                return updated;
            }
        }
    }
}
