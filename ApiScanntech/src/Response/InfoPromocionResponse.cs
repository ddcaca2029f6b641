/*
 * One promotion returned by Scanntech, with its type, author, details and validity window. Because
 * these properties are not nullable, missing dates deserialize as DateTime.MinValue and a missing
 * per-ticket limit as zero.
 */
using ApiScanntech.Models;
using Newtonsoft.Json;
using System;
using ApiScanntech.Enums;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class InfoPromocionResponse : ModelBaseScanntech
    {
        public int id { get; set; }
        public string titulo { get; set; }
        public string descripcion { get; set; }
        public TIPO_PROMOCION tipo { get; set; }
        public InfoEmpresaResponse autor { get; set; }
        public DetallePromocionResponse detalles { get; set; }
        public DateTime vigenciaDesde { get; set; }
        public DateTime vigenciaHasta { get; set; }
        public int limitePromocionesPorTicket { get; set; }
    }
}
