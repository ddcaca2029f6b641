/*
 * Holds one Sintegra invoice record centred on IPI: document identity, CFOP, and the total, IPI,
 * exempt and other amounts, plus a Brancos filler string. Every string starts empty and every
 * number at zero, so a record read before being filled yields zeros and empty text rather than
 * null.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro51
    {
        public Registro51()
        {
            this.Tipo = 0;
            this.Cnpj = string.Empty;
            this.InscricaoEstadual = string.Empty;
            this.DataEmissaoOrRecebimento = Util.Tool.getDefaultDateTime();
            this.Uf = string.Empty;
            this.Serie = string.Empty;
            this.Numero = 0;
            this.Cfop = 0;
            this.ValorTotal = 0;
            this.ValorIpi = 0;
            this.ValorIsencao = 0;
            this.ValorOutras = 0;
            this.Brancos = string.Empty;
            this.SituacaoNota = string.Empty;
        }
        public int Tipo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public DateTime DataEmissaoOrRecebimento { get; set; }
        public string Uf { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorIsencao { get; set; }
        public decimal ValorOutras { get; set; }
        public string Brancos { get; set; }
        public string SituacaoNota { get; set; }

        /// <summary>
        /// Gives 1 unless Tipo passes isZero. Sintegra.QuantRegistros counts ListRegistro51 by
        /// Count instead.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
