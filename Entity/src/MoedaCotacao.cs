/*
 * Records a rate between two currencies, each identified by code text, for a given date; a new
 * record starts empty and active.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity
{
    public class MoedaCotacao
    {
        /// <summary>
        /// Only three distinct values exist and every other name is an alias of one of them, so
        /// ORIGEM.Moeda equals ORIGEM.MOEDA_VIEW, and ToString on a value may return any of the
        /// names that share it.
        /// </summary>
        public enum ORIGEM
        {
            RECEBIVEIS_VIEW = 1,
            CONTA_PAGAR_VIEW = 2,
            MOEDA_VIEW = 3,
            CONTAS_PAGAR = CONTA_PAGAR_VIEW,
            ContaPagar = CONTA_PAGAR_VIEW,
            Moeda = MOEDA_VIEW,
            RECEBIVEIS = RECEBIVEIS_VIEW,
            Recebivel = RECEBIVEIS_VIEW,
        }

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public string MoedaTo__Code { get; set; }
        public string MoedaFrom__Code { get; set; }
        public decimal Rate { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public MoedaCotacao()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Data = Tool.getDefaultDateTime();
            this.MoedaTo__Code = this.MoedaFrom__Code = string.Empty;
            // Starts at zero, so an unset quotation carries a rate of zero.
            this.Rate = decimal.Zero;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }

    }
}
