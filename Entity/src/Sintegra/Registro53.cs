/*
 * Holds one Sintegra invoice record for tax substitution: the ST base, retained ICMS and accessory
 * expenses, alongside the document's CNPJ, state registration, date, UF, model, series, number and
 * CFOP. Strings start empty, numbers at zero and the date at Util.Tool.getDefaultDateTime.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro53
    {
        public Registro53()
        {
            this.Tipo = 0;
            this.Cnpj = string.Empty;
            this.InscricaoEstadual = string.Empty;
            this.DataEmissaoOrRecebimento = Util.Tool.getDefaultDateTime();
            this.Uf = string.Empty;
            this.Modelo = 0;
            this.Serie = string.Empty;
            this.Numero = 0;
            this.Cfop = 0;
            this.Emitente = string.Empty;
            this.BaseIcmsSt = 0;
            this.IcmsRetido = 0;
            this.DespesasAcessorias = 0;
            this.SituacaoNota = string.Empty;
            this.Brancos = string.Empty;
        }
        public int Tipo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public DateTime DataEmissaoOrRecebimento { get; set; }
        public string Uf { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public string Emitente { get; set; }
        public decimal BaseIcmsSt { get; set; }
        public decimal IcmsRetido { get; set; }
        public decimal DespesasAcessorias { get; set; }
        public string SituacaoNota { get; set; }
        public string Brancos { get; set; }

        /// <summary>
        /// Yields 0 when Tipo passes isZero and 1 otherwise. Sintegra.QuantRegistros counts
        /// ListRegistro53 by its Count, so a list item whose Tipo is 0 is still counted there.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
