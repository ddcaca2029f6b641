/*
 * Describes one payment of a movement, sending the payment kind as a plain integer together with
 * currency, amount and card details.
 */
using Newtonsoft.Json;
using Util;
using Util.Extensions;
using static Entity.Movimento_Financeiro;

namespace ApiScanntech.Requests
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class MovimientoPagoRequest
    {
        /// <summary>
        /// These values are the integers placed in codigoTipoPago.
        /// ToolScanntech.getCodigoMonedaByTipoMovimentoFinanceiro maps local payment types to them,
        /// so changing a number changes what is sent.
        /// </summary>
        public enum CODIGO_TIPO_PAGO
        {
            EFECTIVO = 9, //Efectivo
            CREDITO = 10, //Crédito
            CHEQUE = 11, //Cheque
            VALE = 12, // Vale
            DEBITO = 13 //Debito
        }

        public int codigoTipoPago { get; set; }
        public string codigoMoneda { get; set; }
        public decimal importe { get; set; }
        public decimal cotizacion { get; set; }
        public string documentoCliente { get; set; }
        public string bin { get; set; }
        public string codigoTarjeta { get; set; }
    }
}
