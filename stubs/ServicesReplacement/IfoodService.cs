// Stands in for the iFood merchant API: issues tokens to registered merchants, keeps the catalog (categories, skus, option groups and their links), the orders its customers place, their events, statuses and cancellations.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class IfoodService : Service
    {
        public override string Prefix { get { return "ifood"; } }

        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        private class Merchant
        {
            public string Id, Username, Password, Status = "AVAILABLE", Reason;
            public readonly Dictionary<string, JObject> Categories = new Dictionary<string, JObject>();
            public readonly Dictionary<string, JObject> Skus = new Dictionary<string, JObject>();
            public readonly Dictionary<string, JObject> OptionGroups = new Dictionary<string, JObject>();
            public readonly Dictionary<string, JObject> Orders = new Dictionary<string, JObject>();
            public readonly List<JObject> Events = new List<JObject>();
        }

        private readonly Dictionary<string, Merchant> merchants = new Dictionary<string, Merchant>();
        private readonly Dictionary<string, Merchant> tokens = new Dictionary<string, Merchant>();
        private int shortReference = 1000;

        public IfoodService(string clientId, string clientSecret) { ClientId = clientId; ClientSecret = clientSecret; }

        public void AddMerchant(string merchantId, string username, string password)
        {
            lock (sync) merchants[merchantId] = new Merchant { Id = merchantId, Username = username, Password = password };
        }

        public string MerchantStatus(string merchantId) { lock (sync) return merchants[merchantId].Status; }

        /// <summary>A customer places an order in the app: it gets its ids and a PLACED event.</summary>
        public string PlaceOrder(string merchantId, JObject order)
        {
            lock (sync)
            {
                var merchant = merchants[merchantId];
                string reference = Guid.NewGuid().ToString();
                order["id"] = Guid.NewGuid();
                order["reference"] = reference;
                order["shortReference"] = (++shortReference).ToString();
                order["createdAt"] = DateTime.UtcNow;
                order["statuses"] = new JArray();
                merchant.Orders[reference] = order;
                addEvent(merchant, "PLACED", reference);
                return reference;
            }
        }

        /// <summary>The customer asks to cancel the order.</summary>
        public void RequestCancellationByCustomer(string merchantId, string reference)
        {
            lock (sync) addEvent(merchants[merchantId], "CANCELLATION_REQUEST_REQUESTED", reference);
        }

        public JObject Order(string merchantId, string reference) { lock (sync) return merchants[merchantId].Orders[reference]; }

        private static void addEvent(Merchant merchant, string code, string reference)
        {
            merchant.Events.Add(new JObject { ["id"] = Guid.NewGuid(), ["code"] = code, ["correlationId"] = reference, ["createdAt"] = DateTime.UtcNow });
        }

        private static Reply error(int status, string code, string message)
        {
            return Reply.Json(status, new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } });
        }

        public override Reply Handle(Request r)
        {
            lock (sync)
            {
                if (r.Segment(0) == "oauth") return token(r);
                string auth = r.Headers["Authorization"] ?? "";
                Merchant merchant;
                if (!auth.StartsWith("Bearer ") || !tokens.TryGetValue(auth.Substring(7), out merchant)) return error(401, "Unauthorized", "Invalid token");
                var body = r.Json;
                switch (r.Segment(0))
                {
                    case "events":
                        if (r.Method == "GET" && r.Segment(1) == "polling") return Reply.Json(200, new JArray(merchant.Events));
                        if (r.Segment(1) != "acknowledgment" || !(body is JArray)) return error(400, "BadRequest", "A list of event ids is expected");
                        var ids = body.Select(e => (string)e["id"]).ToList();
                        merchant.Events.RemoveAll(e => ids.Contains((string)e["id"]));
                        return Reply.Text(202, "");
                    case "orders":
                        return order(r, merchant, body as JObject);
                    case "merchants":
                        if (r.Segment(1) != merchant.Id) return error(403, "Forbidden", "The token does not belong to this merchant");
                        return catalog(r, merchant, body as JObject);
                }
                return error(404, "NotFound", "Unknown resource");
            }
        }

        private Reply token(Request r)
        {
            var q = r.Query;
            if (q["client_id"] != ClientId || q["client_secret"] != ClientSecret) return error(401, "Unauthorized", "Invalid client");
            var merchant = merchants.Values.FirstOrDefault(m => m.Username == q["username"] && m.Password == q["password"]);
            if (q["grant_type"] != "password" || merchant == null) return error(401, "Unauthorized", "Invalid username or password");
            string token = Guid.NewGuid().ToString("N");
            // A token issued here stays valid for the life of this stub and is never removed, even
            // though the answer reports expires_in as 3600. An OAuth token from the real service
            // stops being accepted once that period has passed.
            tokens[token] = merchant;
            return Reply.Json(200, new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600 });
        }

        private static readonly Dictionary<string, Tuple<string, string>> transitions = new Dictionary<string, Tuple<string, string>>
        {
            // action -> (status required before, status after)
            ["integration"] = Tuple.Create((string)null, "INTEGRATED"),
            ["confirmation"] = Tuple.Create((string)null, "CONFIRMED"),
            ["readyToDeliver"] = Tuple.Create("CONFIRMED", "READY_TO_DELIVER"),
            ["dispatch"] = Tuple.Create("CONFIRMED", "DISPATCHED"),
        };

        private Reply order(Request r, Merchant merchant, JObject body)
        {
            JObject order;
            if (r.Segment(1) == null || !merchant.Orders.TryGetValue(r.Segment(1), out order)) return error(404, "NotFound", "Order not found");
            var statuses = (JArray)order["statuses"];
            if (r.Method == "GET" && r.Segment(2) == null) return Reply.Json(200, order);
            if (r.Method == "POST" && r.Segment(2) == "requestCancellation")
            {
                if (body == null || string.IsNullOrEmpty((string)body["cancellationCode"])) return error(400, "BadRequest", "cancellationCode is required");
                if (statuses.Any(s => (string)s == "DISPATCHED" || (string)s == "CANCELLED")) return error(409, "Conflict", "The order can no longer be cancelled");
                statuses.Add("CANCELLED");
                order["cancellation"] = body;
                addEvent(merchant, "CANCELLED", r.Segment(1));
                return Reply.Text(202, "");
            }
            Tuple<string, string> step;
            if (r.Method == "POST" && r.Segment(2) == "statuses" && transitions.TryGetValue(r.Segment(3) ?? "", out step))
            {
                if (statuses.Any(s => (string)s == "CANCELLED")) return error(409, "Conflict", "The order was cancelled");
                if (statuses.Any(s => (string)s == step.Item2)) return error(409, "Conflict", "Status already informed");
                if (step.Item1 != null && !statuses.Any(s => (string)s == step.Item1)) return error(409, "Conflict", $"The order must be {step.Item1} first");
                statuses.Add(step.Item2);
                return Reply.Text(202, "");
            }
            return error(404, "NotFound", "Unknown resource");
        }

        private Reply catalog(Request r, Merchant merchant, JObject body)
        {
            string kind = r.Segment(2), code = r.Segment(3), sub = r.Segment(4);
            if (kind == "status" && r.Method == "PUT")
            {
                var status = (string)body?["status"];
                if (status != "AVAILABLE" && status != "UNAVAILABLE") return error(400, "BadRequest", "status must be AVAILABLE or UNAVAILABLE");
                merchant.Status = status;
                merchant.Reason = (string)body["reason"];
                return Reply.Json(200, new JObject { ["status"] = status, ["reason"] = merchant.Reason });
            }
            Dictionary<string, JObject> items = kind == "categories" ? merchant.Categories : kind == "skus" ? merchant.Skus : kind == "option-groups" ? merchant.OptionGroups : null;
            if (items == null) return error(404, "NotFound", "Unknown resource");

            if (code == null)
            {
                if (r.Method == "GET") return Reply.Json(200, new JArray(items.Values.Select(i => expand(merchant, kind, i))));
                if (r.Method != "POST") return error(405, "MethodNotAllowed", "");
                if (body == null || string.IsNullOrEmpty((string)body["externalCode"]) || string.IsNullOrEmpty((string)body["name"])) return error(400, "BadRequest", "externalCode and name are required");
                if (items.ContainsKey((string)body["externalCode"])) return error(409, "Conflict", "externalCode already exists");
                body["id"] = Guid.NewGuid().ToString();
                body[kind == "categories" ? "skus" : kind == "option-groups" ? "options" : "optionGroups"] = new JArray();
                items[(string)body["externalCode"]] = body;
                return Reply.Json(201, body);
            }
            // A category or sku is found by its external code or its iFood id.
            var item = items.Values.FirstOrDefault(i => (string)i["externalCode"] == code || (string)i["id"] == code);
            if (item == null) return error(404, "NotFound", $"{kind} {code} not found");
            if (sub == null)
            {
                if (r.Method == "GET") return Reply.Json(200, expand(merchant, kind, item));
                if (body == null) return error(400, "BadRequest", "Invalid body");
                foreach (var p in body.Properties().Where(p => p.Name != "id" && p.Name != "externalCode")) item[p.Name] = p.Value;
                return Reply.Json(200, item);
            }
            if (kind == "skus" && sub == "status" && r.Method == "PATCH")
            {
                if ((string)body?["availability"] != "AVAILABLE" && (string)body?["availability"] != "UNAVAILABLE") return error(400, "BadRequest", "availability is required");
                item["availability"] = body["availability"];
                return Reply.Json(200, item);
            }
            if (kind == "skus" && sub == "option-groups")
            {
                var links = (JArray)item["optionGroups"];
                if (r.Method == "GET")
                    return Reply.Json(200, new JArray(links.Select(l => (string)l).Where(merchant.OptionGroups.ContainsKey).Select(l => expand(merchant, "option-groups", merchant.OptionGroups[l]))));
                if (!merchant.OptionGroups.ContainsKey((string)body?["externalCode"] ?? "")) return error(404, "NotFound", "Option group not found");
                if (!links.Any(l => (string)l == (string)body["externalCode"])) links.Add(body["externalCode"]);
                return Reply.Json(201, new JObject());
            }
            if ((kind == "categories" || kind == "option-groups") && (sub == "link" || sub == "unlink") && r.Method == "POST")
            {
                var sku = (string)body?["externalCode"] ?? "";
                if (!merchant.Skus.ContainsKey(sku)) return error(404, "NotFound", $"sku {sku} not found");
                var list = (JArray)item[kind == "categories" ? "skus" : "options"];
                var linked = list.FirstOrDefault(l => (string)l["externalCode"] == sku);
                if (sub == "unlink")
                {
                    if (linked == null) return error(404, "NotFound", "sku is not linked");
                    linked.Remove();
                }
                else if (linked == null)
                    list.Add(new JObject { ["externalCode"] = sku, ["price"] = body["price"] });
                return Reply.Json(200, new JObject());
            }
            return error(404, "NotFound", "Unknown resource");
        }

        /// <summary>Linked skus and options are answered with the sku's current data.</summary>
        private static JObject expand(Merchant merchant, string kind, JObject item)
        {
            var copy = (JObject)item.DeepClone();
            string list = kind == "categories" ? "skus" : kind == "option-groups" ? "options" : null;
            if (list != null)
                copy[list] = new JArray(((JArray)item[list]).Where(l => merchant.Skus.ContainsKey((string)l["externalCode"])).Select(l =>
                {
                    var sku = (JObject)merchant.Skus[(string)l["externalCode"]].DeepClone();
                    if (l["price"] != null && l["price"].Type != JTokenType.Null) sku["price"] = l["price"];
                    return sku;
                }));
            return copy;
        }
    }
}
