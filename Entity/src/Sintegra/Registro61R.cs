/*
 * Holds one Sintegra per-product summary for a date: product code, quantity, gross value, ICMS
 * base and rate, with Resumo and Brancos as text fields. It has no QuantRegistro, so
 * Sintegra.QuantRegistros counts each ListRegistro61R entry through the list's Count.
 */
using System;

namespace Entity.Sintegra
{
    public class Registro61R
    {
        public Registro61R()
        {
            this.Tipo = 0;
            this.Resumo = string.Empty;
            this.DataEmissao = Util.Tool.getDefaultDateTime();
            this.CodigoProduto = string.Empty;
            this.Quantidade = 0;
            this.ValorBruto = 0;
            this.BaseCalculoIcms = 0;
            this.AliquotaIcms = 0;
            this.Brancos = string.Empty;
        }

        public int Tipo { get; set; }
        public string Resumo { get; set; }
        public DateTime DataEmissao { get; set; }
        public string CodigoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorBruto { get; set; }
        public decimal BaseCalculoIcms { get; set; }
        public decimal AliquotaIcms { get; set; }
        public string Brancos { get; set; }
    }
}
