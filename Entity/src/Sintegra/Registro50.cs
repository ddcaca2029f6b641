/*
 * Holds one invoice-level Sintegra record: the other party's CNPJ and registration, the date, UF,
 * model, series, number, CFOP and the ICMS amounts. The constructor starts numbers at zero,
 * strings empty and the date at Util.Tool.getDefaultDateTime. QuantRegistro reports whether the
 * record counts toward the file total.
 */
using System;
using System.ComponentModel;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro50
    {
        /// <summary>
        /// The Descriptions here are single letters, not phrases. Emitente is a plain string, so
        /// storing this choice in it means writing text, not the enum number.
        /// </summary>
        public enum TIPO_EMITENTE
        {
            [Description("P")]
            PROPRIO = 1, 
            [Description("T")]
            TERCEIRO = 2,
        }

        public Registro50()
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
            this.ValorTotal = 0;
            this.BaseIcms = 0;
            this.ValorIcms = 0;
            this.ValorIsencao = 0;
            this.ValorOutras = 0;
            this.AliquotaIcms = 0;
            this.SituacaoNota = string.Empty;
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
        public decimal ValorTotal { get; set; }
        public decimal BaseIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIsencao { get; set; }
        public decimal ValorOutras { get; set; }
        public decimal AliquotaIcms { get; set; }
        public string SituacaoNota { get; set; }

        /// <summary>
        /// Returns 0 when Tipo passes isZero, otherwise 1. Sintegra.QuantRegistros counts
        /// ListRegistro50 by Count, so it does not read this value for those items.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
