/*
 * Holds one product item of an invoice for Sintegra: the document key fields (CNPJ, model, series,
 * number, CFOP), the CST, the item position NumeroItem, and the item's quantity, value, discount,
 * ICMS and ST bases, IPI and ICMS rate. Numbers start at zero and strings empty.
 */
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro54
    {
        public Registro54()
        {
            this.Tipo = 0;
            this.Cnpj = string.Empty;
            this.Modelo = 0;
            this.Serie = string.Empty;
            this.Numero = 0;
            this.Cfop = 0;
            this.Cst = string.Empty;
            this.NumeroItem = 0;
            this.CodigoProduto = string.Empty;
            this.Quantidade = 0;
            this.ValorProduto = 0;
            this.ValorDesconto = 0;
            this.BaseIcms = 0;
            this.BaseIcmsSt = 0;
            this.ValorIpi = 0;
            this.AliquotaIcms = 0;
        }
        public int Tipo { get; set; }
        public string Cnpj { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public string Cst { get; set; }
        public int NumeroItem { get; set; }
        public string CodigoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorProduto { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal BaseIcms { get; set; }
        public decimal BaseIcmsSt { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal AliquotaIcms { get; set; }

        /// <summary>
        /// Returns 0 if Tipo passes isZero, else 1. Within Sintegra.QuantRegistros the
        /// ListRegistro54 items are counted by Count, not through this property.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
