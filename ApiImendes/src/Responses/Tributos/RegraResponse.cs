/*
 * One per-UF tax rule in a response group, with CST/CSOSN codes, ICMS rates and reductions, FCP
 * and validity dates. Helpers trim the codes to their trailing characters and subtract fcp from
 * the ICMS rates, floored at zero.
 */
using Newtonsoft.Json;
using System;
using Util.Extensions;

namespace ApiImendes.Responses.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class RegraResponse
    {
        public int codigo { get; set;}
        public string uf { get; set;}
        public int excecao { get; set;}
        public decimal pICMSPDV { get; set;}
        public string simbPDV { get; set;}
        public string cst { get; set;}
        public string csosn { get; set;}
        public decimal aliqicms { get; set; }
        public decimal reducaobcicms { get; set; }
        public decimal reducaobcicmsst { get; set; }
        public decimal aliqicmsst { get; set; }
        public decimal iva { get; set; }
        public decimal fcp { get; set; }
        public string codBenef { get; set; }
        public decimal pDifer { get; set; }
        public string antecipado { get; set; }
        public int cfopCompra { get; set; }
        public int cfopVenda { get; set; }
        public string desonerado { get; set; }
        public decimal icmsdeson { get; set; }
        public decimal percIsencao { get; set; }
        public DateTime? dtVigIni { get; set; }
        public DateTime? dtVigFin { get; set; }
        public string cest { get; set; }

        /// <summary>
        /// Keeps the last two characters when cst has three or more, so "000" becomes "00"; shorter
        /// values return unchanged, and a null cst throws.
        /// </summary>
        public string getCst() => this.cst.Length >= 3 ? this.cst.Substring(this.cst.Length -2) : this.cst;

        /// <summary>
        /// Keeps the last three characters when csosn has four or more, so "0102" becomes "102";
        /// shorter codes return unchanged, and a null csosn throws.
        /// </summary>
        public string getCsosn() => this.csosn.Length >= 4 ? this.csosn.Substring(this.csosn.Length -3) : this.csosn;
        
        /// <summary>
        /// Subtracts fcp and floors the result at zero: pICMSPDV 18 with fcp 2 gives 16, while 1
        /// with fcp 2 gives 0.
        /// </summary>
        public decimal getIcmsPdvMenosFcp() => (this.pICMSPDV - this.fcp).isLessThanEqualToZero() ? decimal.Zero : this.pICMSPDV - this.fcp;

        /// <summary>
        /// Same floor for aliqicms: 12 with fcp 2 gives 10, and any fcp of 12 or more gives 0.
        /// </summary>
        public decimal getAliqIcmsMenosFcp() => (this.aliqicms - this.fcp).isLessThanEqualToZero() ? decimal.Zero : this.aliqicms - this.fcp;
    }
}
