/*
 * One response group holding shared classification, PIS/COFINS and IPI data, the per-UF rules in
 * regra and product identifiers. getRegra picks a state's rule, and createNomeForClasseImposto
 * combines that rule with the PIS/COFINS data into a one-line label.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace ApiImendes.Responses.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class GrupoResponse
    {
        public int codigo { get; set; }
        public string ncm { get; set; }
        public string cest { get; set; }
        public string lista { get; set; }
        public string tipo { get; set; }
        public string codANP { get; set; }
        public PiscofinsResponse piscofins { get; set;}
        public IpiResponse ipi { get; set;}
        public List<RegraResponse> regra { get; set;}
        public List<string> produto { get; set; }
        public List<string> codIMendes { get; set; }

        /// <summary>
        /// Throws NullReferenceException when no rule matches uf, because getRegra then returns
        /// null; piscofins must also be set.
        /// </summary>
        public string createNomeForClasseImposto(int codigoOperacaoVenda, string uf) 
        {
            var regra = this.getRegra(uf);

            // Optional parts are added only when their isNotEmpty or isNotZero check passes,
            // otherwise an empty string is used. Example: op 5, cst "00", empty csosn, aliqicms
            // 18, other rates zero, cstSai "01" and zero PIS/COFINS rates give "Op: 5 CST: 00
            // P.ICMS: 18 PIS/COFINS: 01".
            return string.Format("Op: {0} CST: {1} {2} {3}{4}{5} PIS/COFINS: {6}{7}{8}", codigoOperacaoVenda, regra.cst, regra.csosn.isNotEmpty() ? "CSOSN : " + regra.csosn : string.Empty,
                regra.aliqicms.isNotZero() ? string.Format(" P.ICMS: {0}", regra.aliqicms) : string.Empty, regra.aliqicmsst.isNotZero() ? string.Format(" P.ST: {0}", regra.aliqicmsst) : string.Empty, regra.iva.isNotZero() ? string.Format(" MVA : {0}", regra.iva) : string.Empty,
                piscofins.cstSai, piscofins.aliqPIS.isNotZero() ? string.Format(" P.PIS: {0}", piscofins.aliqPIS) : string.Empty, piscofins.aliqCOFINS.isNotZero() ? string.Format(" P.COFINS: {0}", piscofins.aliqCOFINS) : string.Empty);
        }

        /// <summary>
        /// Returns the first rule whose uf equals the argument exactly (ordinal, case-sensitive),
        /// or null when none match; it throws if regra or a rule's uf is null.
        /// </summary>
        public RegraResponse getRegra(string uf) => regra.Where(i => i.uf.Equals(uf)).FirstOrDefault();

    }
}
