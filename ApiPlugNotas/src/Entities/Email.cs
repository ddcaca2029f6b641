/*
 * Referenced from NfseConfig.email, it holds one bool envio, which is false unless set.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Email : BaseEntity
    {
        public bool envio { get; set; }
    }
}
