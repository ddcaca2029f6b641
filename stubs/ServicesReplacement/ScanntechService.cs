// Stands in for the Scanntech retail-partner service: takes sales and daily closings per company/store/register, checks them, asks for resends where closings and sales disagree, and lists the promotions it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ServicesReplacement
{
    public class ScanntechService : Service
    {
        public override string Prefix { get { return "scanntech"; } }

        public string Username { get; set; }
        public string Password { get; set; }

        private readonly List<JObject> movimientos = new List<JObject>();
        private readonly List<JObject> cierres = new List<JObject>();
        private readonly List<JObject> solicitudesMovimientos = new List<JObject>();
        private readonly List<JObject> solicitudesCierres = new List<JObject>();
        private readonly List<JObject> promociones = new List<JObject>();
        /// <summary>Closings that a later sale made out of date; their resend replaces them.</summary>
        private readonly HashSet<string> reabertos = new HashSet<string>();

        public ScanntechService(string username, string password) { Username = username; Password = password; }

        /// <summary>A supplier publishes a promotion for a store; estado is "aceptada" or "rechazada".</summary>
        public void AddPromocion(int empresa, int local, string estado, JObject promocion)
        {
            lock (sync)
            {
                promocion["id"] = promociones.Count + 1;
                promocion["_empresa"] = empresa; promocion["_local"] = local; promocion["_estado"] = estado;
                promociones.Add(promocion);
            }
        }

        public int Recebidos(int caja) { lock (sync) return movimientos.Count(m => (int)m["_caja"] == caja); }

        /// <summary>The code goes after the resource that refused it, e.g. "movimientos.FALLO_MOV_SUMA_PAGOS".</summary>
        private static Reply error(string code, string resource = "minoristas") { return Reply.Json(400, new JObject { ["appErrorCode"] = resource + "." + code }); }

        private static string dia(string fecha) { return (fecha ?? "").Length >= 10 ? fecha.Substring(0, 10) : fecha; }

        public override Reply Handle(Request r)
        {
            string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + Password));
            if (r.Headers["Authorization"] != expected) return Reply.Json(401, new JObject { ["message"] = "Unauthorized" });
            // .../minoristas/{e}/locales/{l}[/cajas/{c}]/{endpoint...}
            var path = r.Path.Select(Uri.UnescapeDataString).ToList();
            int i = path.IndexOf("minoristas");
            int empresa, local, caja = 0;
            if (i < 0 || path.Count < i + 5 || path[i + 2] != "locales" || !int.TryParse(path[i + 1], out empresa) || !int.TryParse(path[i + 3], out local))
                return error("DATOS_INVALIDOS_EN_LOS_PARAMETROS_ENVIAD");
            var rest = path.Skip(i + 4).ToList();
            if (rest[0] == "cajas")
            {
                if (rest.Count < 3 || !int.TryParse(rest[1], out caja)) return error("CAJA_NO_EXISTE");
                rest = rest.Skip(2).ToList();
            }
            string endpoint = string.Join("/", rest);
            lock (sync)
            {
                Func<JObject, bool> here = o => (int)o["_empresa"] == empresa && (int)o["_local"] == local;
                switch (r.Method + " " + endpoint)
                {
                    case "POST movimientos": return movimiento(r.Json as JObject, empresa, local, caja);
                    case "POST cierresDiarios": return cierre(r.Json as JObject, empresa, local, caja);
                    case "GET solicitudes/movimientos": return take(solicitudesMovimientos, here);
                    case "GET solicitudes/cierresDiarios": return take(solicitudesCierres, here);
                    case "GET promocionesConLimitePorTicket":
                        var lista = promociones.Where(p => here(p) && (string)p["_estado"] == (r.Query["estado"] ?? "aceptada"))
                            .Select(p => { var c = (JObject)p.DeepClone(); c.Remove("_empresa"); c.Remove("_local"); c.Remove("_estado"); return c; }).ToList();
                        return Reply.Json(200, new JObject { ["total"] = lista.Count, ["results"] = new JArray(lista) });
                }
            }
            return Reply.Json(404, new JObject { ["message"] = "Not found" });
        }

        /// <summary>A resend request is answered once.</summary>
        private static Reply take(List<JObject> solicitudes, Func<JObject, bool> here)
        {
            var mine = solicitudes.Where(here).ToList();
            solicitudes.RemoveAll(s => mine.Contains(s));
            return Reply.Json(200, new JArray(mine.Select(s => new JObject { ["fecha"] = s["fecha"], ["codigoCaja"] = s["codigoCaja"] })));
        }

        private Reply movimiento(JObject m, int empresa, int local, int caja)
        {
            if (m == null) return error("DATOS_INVALIDOS_EN_LOS_PARAMETROS_ENVIAD", "movimientos");
            if (string.IsNullOrEmpty((string)m["fecha"])) return error("FECHA_OPERACION_VACIA", "movimientos");
            var detalles = m["detalles"] as JArray;
            if (detalles == null || !detalles.Any()) return error("FALLO_MOV_DETALLES", "movimientos");
            if (detalles.Any(d => (decimal?)d["importe"] < 0 || (decimal?)d["cantidad"] < 0)) return error("CAMPO_NUMERICO_DETALLE_NEGATIVO", "movimientos");
            decimal total = (decimal?)m["total"] ?? 0;
            decimal sumaDetalles = detalles.Sum(d => ((decimal?)d["importe"] ?? 0) - ((decimal?)d["descuento"] ?? 0) + ((decimal?)d["recargo"] ?? 0)) - ((decimal?)m["descuentoTotal"] ?? 0) + ((decimal?)m["recargoTotal"] ?? 0);
            if (Math.Abs(sumaDetalles - total) > 0.01m) return error("FALLO_MOV_SUMA_DETALLES", "movimientos");
            var pagos = m["pagos"] as JArray ?? new JArray();
            if (!(bool?)m["cancelacion"] ?? true)
                if (Math.Abs(pagos.Sum(p => (decimal?)p["importe"] ?? 0) - total) > 0.01m) return error("FALLO_MOV_SUMA_PAGOS", "movimientos");
            bool repetido = movimientos.Any(o => (int)o["_empresa"] == empresa && (int)o["_local"] == local && (int)o["_caja"] == caja && (string)o["numero"] == (string)m["numero"] && (bool?)o["cancelacion"] == (bool?)m["cancelacion"]);
            if (repetido) return Reply.Json(208, new JObject());
            m["_empresa"] = empresa; m["_local"] = local; m["_caja"] = caja;
            movimientos.Add(m);
            // A sale for a day already closed makes that closing out of date: it is asked for again.
            if (cierres.Any(c => (int)c["_empresa"] == empresa && (int)c["_local"] == local && (int)c["_caja"] == caja && (string)c["fechaVentas"] == dia((string)m["fecha"]))
                && reabertos.Add($"{empresa}/{local}/{caja}/{dia((string)m["fecha"])}"))
                solicitudesCierres.Add(new JObject { ["_empresa"] = empresa, ["_local"] = local, ["_caja"] = caja, ["fecha"] = dia((string)m["fecha"]), ["codigoCaja"] = caja });
            return Reply.Json(200, new JObject());
        }

        private Reply cierre(JObject c, int empresa, int local, int caja)
        {
            if (c == null || string.IsNullOrEmpty((string)c["fechaVentas"])) return error("DATOS_INVALIDOS_EN_LOS_PARAMETROS_ENVIAD", "cierresDiarios");
            string fecha = dia((string)c["fechaVentas"]);
            Func<JObject, bool> same = o => (int)o["_empresa"] == empresa && (int)o["_local"] == local && (int)o["_caja"] == caja;
            if (reabertos.Remove($"{empresa}/{local}/{caja}/{fecha}"))
                cierres.RemoveAll(o => same(o) && (string)o["fechaVentas"] == fecha);
            if (cierres.Any(o => same(o) && (string)o["fechaVentas"] == fecha)) return error("CIERRE_DIARIO_YA_EXISTE", "cierresDiarios");
            c["_empresa"] = empresa; c["_local"] = local; c["_caja"] = caja; c["fechaVentas"] = fecha;
            cierres.Add(c);
            // When the closing counts more sales than arrived, the register is asked to resend that day's sales.
            int recebidos = movimientos.Count(m => same(m) && dia((string)m["fecha"]) == fecha && !((bool?)m["cancelacion"] ?? false));
            if ((int?)c["cantidadMovimientos"] > recebidos)
                solicitudesMovimientos.Add(new JObject { ["_empresa"] = empresa, ["_local"] = local, ["_caja"] = caja, ["fecha"] = fecha, ["codigoCaja"] = caja });
            return Reply.Json(200, new JObject());
        }
    }
}
