/*
 * Response carrying a date and a register code. The constructor presets fecha with
 * getDefaultDateTime and codigoCaja with zero, so fields missing from the JSON keep those values.
 */
using Newtonsoft.Json;
using System;
using ApiScanntech.Models;
using static Util.Tool;
namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class SolicitudeResponse : BaseResponseScanntech
    {
        public DateTime fecha { get; set; }
        public int codigoCaja { get; set; }

        public SolicitudeResponse()
        {
            this.fecha= getDefaultDateTime();
            this.codigoCaja = 0;
        }
    }
}
