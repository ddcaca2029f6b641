/*
 * Combines codigo, cnae, discriminacao and other strings with a decimal quantidade and the nested
 * Iss, Valor, Deducao, Retencao and Ibpt objects, making it the deepest branch of the entity
 * graph. Nested references stay null unless assigned, and decimal keeps fractional quantities
 * exact.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Servico : BaseEntity
    {
        public string codigo { get; set; }
        public string discriminacao { get; set; }
        public string codigoTributacao { get; set; }
        public string cnae { get; set; }
        public string codigoCidadeIncidencia { get; set; }
        public string descricaoCidadeIncidencia { get; set; }
        public string unidade { get; set; }
        public decimal quantidade { get; set; }
        public Iss iss { get; set; }
        public Valor valor { get; set; }
        public Deducao deducao { get; set; }
        public Retencao retencao { get; set; }
        public Ibpt ibpt { get; set; }
    }
}
