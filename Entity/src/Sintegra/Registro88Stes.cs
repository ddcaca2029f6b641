/*
 * Holds one Sintegra stock line for a product on an inventory date: quantity, ICMS ST value and
 * ICMS on own operations, under a Subtipo and CNPJ. Numbers start at zero, strings empty and the
 * date at Util.Tool.getDefaultDateTime.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro88Stes
    {
        public Registro88Stes()
        {
            this.Tipo = 0;
            this.Subtipo = string.Empty;
            this.Cnpj = string.Empty;
            this.DataInventario = Util.Tool.getDefaultDateTime();
            this.CodigoProduto = string.Empty;
            this.Quantidade = 0;
            this.ValorIcmsST = 0;
            this.ValorIcmsOperacoesProprias = 0;
            this.Brancos = string.Empty;
        }
        public int Tipo { get; set; }
        public string Subtipo { get; set; }
        public string Cnpj { get; set; }
        public DateTime DataInventario { get; set; }
        public string CodigoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorIcmsST { get; set; }
        public decimal ValorIcmsOperacoesProprias { get; set; }
        public string Brancos { get; set; }

        /// <summary>
        /// Returns 0 when Tipo passes isZero, else 1. Sintegra counts ListRegistro88Stes by Count.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
