// Stands in for the exchange-rate service: answers a currency pair from the quotes it holds, directly, inverted or crossed through a common currency.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class StockService : Service
    {
        public override string Prefix { get { return "stock"; } }

        public string Token { get; set; }

        private readonly Dictionary<Tuple<string, string>, decimal> quotes = new Dictionary<Tuple<string, string>, decimal>();

        public StockService(string token) { Token = token; }

        /// <summary>Records how many units of <paramref name="to"/> one unit of <paramref name="from"/> buys.</summary>
        public void Quote(string from, string to, decimal rate)
        {
            lock (sync) quotes[Tuple.Create(from.ToUpper(), to.ToUpper())] = rate;
        }

        private decimal? rate(string from, string to)
        {
            if (from == to) return 1m;
            decimal r;
            if (quotes.TryGetValue(Tuple.Create(from, to), out r)) return r;
            if (quotes.TryGetValue(Tuple.Create(to, from), out r) && r != 0) return Math.Round(1m / r, 6);
            return null;
        }

        public override Reply Handle(Request r)
        {
            if (string.IsNullOrEmpty(Token) || r.Query["token"] != Token) return Reply.Json(401, new { message = "Invalid token" });
            if (r.Method != "GET" || r.Segment(0) != "exchange-rate") return Reply.Json(404, new { message = "Unknown endpoint" });
            string from = r.Query["from_currency"]?.ToUpper(), to = r.Query["to_currency"]?.ToUpper();
            if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to)) return Reply.Json(400, new { message = "from_currency and to_currency are required" });
            decimal? found;
            lock (sync)
            {
                found = rate(from, to);
                // Crossed through any currency quoted against both ends.
                if (found == null)
                    found = quotes.Keys.SelectMany(k => new[] { k.Item1, k.Item2 }).Distinct()
                        .Select(via => rate(from, via) * rate(via, to)).FirstOrDefault(v => v != null);
            }
            if (found == null) return Reply.Json(404, new { message = $"No quote for {from}/{to}" });
            return Reply.Json(200, new JObject { ["CurrencyExRate"] = new JObject { ["FromCurrency"] = from, ["ToCurrency"] = to, ["Rate"] = Math.Round(found.Value, 6), ["Date"] = DateTime.Now } });
        }
    }
}
