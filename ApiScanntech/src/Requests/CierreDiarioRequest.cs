/*
 * Builds the daily-closing payload from a FechamentoDiario. Every public property is serialized
 * under its own name, so renaming one changes the JSON that is sent.
 */
using Entity.Scanntech;
using Newtonsoft.Json;

namespace ApiScanntech.Requests
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class CierreDiarioRequest : Models.ModelBaseScanntech
    {
        public const string SendCierresDiariosEndPoint = "cierresDiarios";

        public string fechaVentas { get; set; }
        public int cantidadMovimientos { get; set; }
        public decimal montoVentaLiquida { get; set; }
        public decimal montoCancelaciones { get; set; }
        public int cantidadCancelaciones { get; set; }

        /// <summary>
        /// Besides filling the request, sets IdCaja on the shared ConnectionScanntechCore instance
        /// to the closing's IdCaixa, so later calls see that register id. The date is written as a
        /// four-digit year, month and day joined by hyphens.
        /// </summary>
        public static CierreDiarioRequest fillForSendMovimento(FechamentoDiario fechamentoDiario)
        {
            var request = new CierreDiarioRequest();
            ConnectionScanntechCore.get.IdCaja = fechamentoDiario.IdCaixa;
            request.fechaVentas = fechamentoDiario.Data.ToString("yyyy-MM-dd");
            request.cantidadMovimientos = fechamentoDiario.QtdeMovimentos;
            request.montoVentaLiquida = fechamentoDiario.ValorFinalMovimentos;
            request.cantidadCancelaciones = fechamentoDiario.QtdeCancelamentos;
            request.montoCancelaciones = fechamentoDiario.ValorCancelamentos;
            return request;
        }
    }
}
