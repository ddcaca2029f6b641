/*
 * One sold item in the tax-situation sales report. It links product, movement and movement line
 * with quantity, total, and the ICMS ST, retained ST and effective ICMS bases and amounts.
 */
using Util;
namespace Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio
{
    public class VendaSituacaoTributariaRelatorio
    {
        public Produto Produto { get; set; }
        public Movimento Movimento { get; set; }
        public Movimento_Produto Movimento_Produto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal BaseIcmsSt { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal BaseIcmsStRet { get; set; }
        public decimal ValorIcmsStRet { get; set; }
        public decimal IcmsEfetivoBc { get; set; }
        public decimal IcmsEfetivoValor { get; set; }

        public VendaSituacaoTributariaRelatorio()
        {
            // The three linked objects start as new instances and every amount at zero, so a row
            // can be read before it is filled without null checks.
            this.Produto = new Produto();
            this.Movimento = new Movimento();
            this.Movimento_Produto = new Movimento_Produto();
            this.Quantidade = 0.0M;
            this.ValorTotal = 0.0M;
            this.BaseIcmsSt = 0.0M;
            this.ValorIcmsSt = 0.0M;
            this.BaseIcmsStRet = 0.0M;
            this.ValorIcmsStRet = 0.0M;
            this.IcmsEfetivoBc = 0.0M;
            this.IcmsEfetivoValor = 0.0M;
        }
    }
}
