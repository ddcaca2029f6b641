/*
 * Holds one product item of an invoice with an entry date, for a Sintegra 88 record. It carries
 * the invoice identity (CNPJ, model, series, number, CFOP, ChaveNfe), the CST, item number and
 * DataEntrada. It then holds the quantity, value, discount, separate ICMS bases and rates for own
 * operation and ST, and IPI.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro88Stitnf
    {
        public Registro88Stitnf()
        {
            this.Tipo = 0;
            this.Subtipo = string.Empty;
            this.Cnpj = string.Empty;
            this.Serie = string.Empty;
            this.Modelo = 0;
            this.Numero = 0;
            this.Cfop = 0;
            this.Cst = string.Empty;
            this.NumeroDeItem = 0;
            this.DataEntrada = Util.Tool.getDefaultDateTime();
            this.CodigoProduto = string.Empty;
            this.Quantidade = 0;
            this.ValorProduto = 0;
            this.ValorDesconto = 0;
            this.BaseCalculoIcmsOp = 0;
            this.BaseCalculoIcmsSt = 0;
            this.AliquotaIcmsSt = 0;
            this.AliquotaIcmsOp = 0;
            this.ValorIpi = 0;
            // ChaveNfe starts empty rather than null, like every other string here, so code that
            // builds the line can read it before it is filled.
            this.ChaveNfe = string.Empty;
        }
        public int Tipo { get; set; }
        public string Subtipo { get; set; }
        public string Cnpj { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public string Cst { get; set; }
        public int NumeroDeItem { get; set; }
        public DateTime DataEntrada { get; set; }
        public string CodigoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorProduto { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal BaseCalculoIcmsOp { get; set; }
        public decimal BaseCalculoIcmsSt { get; set; }
        public decimal AliquotaIcmsSt { get; set; }
        public decimal AliquotaIcmsOp { get; set; }
        public decimal ValorIpi { get; set; }
        public string ChaveNfe { get; set; }

        /// <summary>
        /// Gives 1 unless Tipo passes isZero. Sintegra.QuantRegistros counts ListRegistro88Stitnf
        /// items by Count instead.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
