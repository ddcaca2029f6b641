// Stands in for the NuvemShop store API and its app-authorization endpoint: issues tokens for authorized codes, keeps categories, products with variants and images, and pages the store's customers.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class NuvemShopService : Service
    {
        public override string Prefix { get { return "nuvemshop"; } }

        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        private class Store
        {
            public string Token;
            public readonly Dictionary<string, Dictionary<int, JObject>> Resources = new Dictionary<string, Dictionary<int, JObject>>
            {
                ["categories"] = new Dictionary<int, JObject>(), ["products"] = new Dictionary<int, JObject>(), ["customers"] = new Dictionary<int, JObject>()
            };
        }

        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        private readonly Dictionary<string, Store> stores = new Dictionary<string, Store>();
        private int nextId = 1000;

        public NuvemShopService(string clientId, string clientSecret) { ClientId = clientId; ClientSecret = clientSecret; }

        /// <summary>The owner of store <paramref name="userId"/> authorizes the app; the code is what the authorize page hands back.</summary>
        public string Authorize(string userId)
        {
            lock (sync)
            {
                string code = Guid.NewGuid().ToString("N");
                codes[code] = userId;
                if (!stores.ContainsKey(userId)) stores[userId] = new Store();
                return code;
            }
        }

        /// <summary>A shopper signs up in the store.</summary>
        public void AddCustomer(string userId, JObject customer)
        {
            lock (sync)
            {
                customer["id"] = ++nextId;
                customer["created_at"] = DateTime.UtcNow;
                stores[userId].Resources["customers"][nextId] = customer;
            }
        }

        private static Reply error(int code, string message, string description)
        {
            return Reply.Json(code, new JObject { ["code"] = code, ["message"] = message, ["description"] = description });
        }

        public override Reply Handle(Request r)
        {
            lock (sync)
            {
                if (r.Segment(0) == "apps") return token(r);
                Store store;
                if (!stores.TryGetValue(r.Segment(0) ?? "", out store)) return error(404, "Not Found", "Store not found");
                if (store.Token == null || r.Headers["Authentication"] != "bearer " + store.Token) return error(401, "Unauthorized", "Invalid access token");
                string resource = r.Segment(1);
                if (resource == null || !store.Resources.ContainsKey(resource)) return error(404, "Not Found", "Unknown resource");
                var items = store.Resources[resource];
                if (resource == "customers" && r.Method == "GET") return customers(r, items);
                int id;
                if (r.Segment(2) == null) return r.Method == "POST" ? create(resource, items, r.Json as JObject, store) : error(405, "Method Not Allowed", "");
                if (!int.TryParse(r.Segment(2), out id) || !items.ContainsKey(id)) return error(404, "Not Found", $"{resource} {r.Segment(2)} not found");
                var item = items[id];
                if (r.Segment(3) != null) return child(r, item, id);
                switch (r.Method)
                {
                    case "GET": return Reply.Json(200, item);
                    case "DELETE": items.Remove(id); return Reply.Json(200, new JObject());
                    case "PUT":
                        var body = r.Json as JObject;
                        if (body == null) return error(400, "Bad Request", "Invalid JSON");
                        body.Remove("id"); body.Remove("created_at");
                        item.Merge(body, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                        item["updated_at"] = DateTime.UtcNow;
                        return Reply.Json(200, item);
                }
                return error(405, "Method Not Allowed", "");
            }
        }

        private Reply token(Request r)
        {
            var body = r.Json as JObject;
            string userId;
            if (body == null || (string)body["client_id"] != ClientId || (string)body["client_secret"] != ClientSecret)
                return error(401, "Unauthorized", "Invalid client credentials");
            if (!codes.TryGetValue((string)body["code"] ?? "", out userId)) return error(400, "Bad Request", "The authorization code is invalid or expired");
            codes.Remove((string)body["code"]);
            stores[userId].Token = Guid.NewGuid().ToString("N");
            // The scope is always the same fixed string in this stub, whatever permissions the app
            // was granted, unlike NuvemShop, which returns the scopes that were authorized.
            return Reply.Json(200, new JObject { ["access_token"] = stores[userId].Token, ["token_type"] = "bearer", ["scope"] = "write_products,read_customers", ["user_id"] = userId });
        }

        private Reply create(string resource, Dictionary<int, JObject> items, JObject body, Store store)
        {
            if (body == null) return error(400, "Bad Request", "Invalid JSON");
            if (string.IsNullOrEmpty((string)body.SelectToken("name.pt"))) return error(422, "Unprocessable Entity", "name.pt is required");
            body["id"] = ++nextId;
            body["created_at"] = body["updated_at"] = DateTime.UtcNow;
            if (resource == "categories")
            {
                int parent = (int?)body["parent"] ?? 0;
                if (parent != 0 && !items.ContainsKey(parent)) return error(422, "Unprocessable Entity", "parent does not exist");
            }
            if (resource == "products")
            {
                var unknown = (body["categories"] as JArray ?? new JArray()).Select(c => (int)c).FirstOrDefault(c => !store.Resources["categories"].ContainsKey(c));
                if (unknown != 0) return error(422, "Unprocessable Entity", $"category {unknown} does not exist");
                body["variants"] = new JArray(new JObject { ["id"] = ++nextId, ["product_id"] = body["id"], ["price"] = "0.00" });
                body["images"] = new JArray();
            }
            items[(int)body["id"]] = body;
            return Reply.Json(201, body);
        }

        /// <summary>Variants and images of a product.</summary>
        private Reply child(Request r, JObject product, int productId)
        {
            string kind = r.Segment(3);
            var list = product[kind] as JArray;
            if (list == null) return error(404, "Not Found", "Unknown resource");
            var body = r.Json as JObject;
            if (r.Segment(4) == null)
            {
                if (r.Method != "POST" || body == null) return error(400, "Bad Request", "Invalid JSON");
                if (kind == "images" && string.IsNullOrEmpty((string)body["attachment"]) && string.IsNullOrEmpty((string)body["src"])) return error(422, "Unprocessable Entity", "src or attachment is required");
                body["id"] = ++nextId;
                body["product_id"] = productId;
                // An attached image gets only a relative path built from the product id, the image
                // id and the filename, unlike NuvemShop, which stores the upload and returns a
                // full image URL.
                if (kind == "images" && body["attachment"] != null) { body["src"] = $"/images/{productId}/{body["id"]}/{body["filename"]}"; body.Remove("attachment"); }
                list.Add(body);
                return Reply.Json(201, body);
            }
            var item = list.OfType<JObject>().FirstOrDefault(i => (string)i["id"] == r.Segment(4));
            if (item == null) return error(404, "Not Found", $"{kind} {r.Segment(4)} not found");
            if (r.Method == "DELETE") { item.Remove(); return Reply.Json(200, new JObject()); }
            if (r.Method != "PUT" || body == null) return error(400, "Bad Request", "Invalid JSON");
            body.Remove("id"); body["product_id"] = productId;
            if (kind == "images" && body["attachment"] != null) { body["src"] = $"/images/{productId}/{item["id"]}/{body["filename"]}"; body.Remove("attachment"); }
            item.Merge(body);
            return Reply.Json(200, item);
        }

        private static Reply customers(Request r, Dictionary<int, JObject> items)
        {
            int page, perPage;
            if (!int.TryParse(r.Query["page"] ?? "1", out page) || page < 1) page = 1;
            if (!int.TryParse(r.Query["per_page"] ?? "30", out perPage) || perPage < 1) perPage = 30;
            var pageItems = items.Values.OrderBy(c => (int)c["id"]).Skip((page - 1) * perPage).Take(perPage).ToList();
            if (!pageItems.Any()) return error(404, "Not Found", "Last page is 0");
            var reply = Reply.Json(200, new JArray(pageItems));
            reply.Headers["x-total-count"] = items.Count.ToString();
            return reply;
        }
    }
}
