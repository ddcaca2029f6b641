/*
 * Holds one Sintegra product record for the period from DataInicial to DataFinal: code, NCM,
 * description, unit, IPI and ICMS rates, ICMS base reduction and ST base. Both dates start from
 * Util.Tool.getDefaultDateTime, numbers at zero and strings empty.
 */
using System;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro75
    {
        public Registro75()
        {
            this.Tipo = 0;
            this.DataInicial = Util.Tool.getDefaultDateTime();
            this.DataFinal = Util.Tool.getDefaultDateTime();
            this.CodigoProduto = string.Empty;
            this.Ncm = string.Empty;
            this.Descricao = string.Empty;
            this.UnidadeComercializacao = string.Empty;
            this.AliquotaIpi = 0;
            this.AliquotaIcms = 0;
            this.ReducaoBaseCalculoIcms = 0;
            this.BaseCalculoIcmsST = 0;
        }
        public int Tipo { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public string CodigoProduto { get; set; }
        public string Ncm { get; set; }
        public string Descricao { get; set; }
        public string UnidadeComercializacao { get; set; }
        public decimal AliquotaIpi { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal ReducaoBaseCalculoIcms { get; set; }
        public decimal BaseCalculoIcmsST { get; set; }

        /// <summary>
        /// Returns 0 when Tipo passes isZero, otherwise 1. Sintegra.QuantRegistros counts
        /// ListRegistro75 through Count instead of this property.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
