/*
 * dataEmissao and dataVencimento each sit beside an int whose name ends in Tz. Nothing here ties
 * each pair together, so callers must set both members of a pair. lote and numero are ints, while
 * tipo and serie are strings.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;
using System;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Rps : BaseEntity
    {
        public string tipo { get; set; }
        public int lote { get; set; }
        public string serie { get; set; }
        public int numero { get; set; }
        public DateTime dataEmissao { get; set; }
        public int dataEmissaoTz { get; set; }
        public DateTime dataVencimento { get; set; }
        public int dataVencimentoTz { get; set; }
    }
}
