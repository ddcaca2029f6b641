/*
 * Request model for promotion calls; each factory fills only one of its two fields.
 */
using ApiScanntech.Models;
using ApiScanntech.Utilities;
using Newtonsoft.Json;
using System;
using Util.Extensions;
using ApiScanntech.Enums;

namespace ApiScanntech.Requests {
    [JsonObject(MemberSerialization.OptOut)]
    public class PromocionRequest : ModelBaseScanntech{
        public const string checkNuevasPromocionesEndPoint  = "promociones/ultimas";
        public const string nuevasPromocionesEndPoint       = "promocionesConLimitePorTicket";

        /// <summary>
        /// Also used as the query value in PromocionProvider.listNovas; ToJson writes it as
        /// "estado" when it is not null.
        /// </summary>
        public string   Estado  { get; set; }
        public string   Fecha   { get; set; }

        public PromocionRequest() { }

        /// <summary>
        /// Sets only Fecha, formatted by toScanntechFormat; Estado stays null.
        /// </summary>
        public static PromocionRequest fillForCheckNuevasPromociones(DateTime data) {
            PromocionRequest            request = new PromocionRequest();
            request.Fecha                       = data.toScanntechFormat();
            return request;
        }

        /// <summary>
        /// Sets only Estado, from the enum's Description text.
        /// </summary>
        public static PromocionRequest fillForListPromocoes(ESTADO_PROMOCION estado) {
            PromocionRequest            request = new PromocionRequest();
            request.Estado                      = estado.toStringDescription();
            return request;
        }
    }
}
