/*
 * Serializable record of one branch's revenue on a date, split into products and services with a
 * stored total. The constructor zeroes the numbers and sets both dates to the default date.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class TabelaSimplesNacionalFaturamento
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public int Filial__Codigo { get; set; }
        public decimal FaturamentoProduto { get; set; }
        public decimal FaturamentoServico { get; set; }
        public decimal FaturamentoTotal { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public TabelaSimplesNacionalFaturamento()
        {
            Ide = Guid.Empty;
            Id = Filial__Codigo = Status = 0;
            Data = DataAlteracao = Tool.getDefaultDateTime();
            FaturamentoProduto = FaturamentoServico = FaturamentoTotal = 0;
        }

        /// <summary>
        /// Computed on each read and independent of the stored FaturamentoTotal; 100 in products
        /// plus 50 in services gives 150.
        /// </summary>
        public decimal calcFaturamentoTotal { get { return FaturamentoProduto + FaturamentoServico; } }

    }
}
