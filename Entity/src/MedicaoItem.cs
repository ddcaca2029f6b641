/*
 * One measurement line for a loan movement and a product movement: period, date range, quantity,
 * days and values. The movements are referenced by Ide rather than by nested objects.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class MedicaoItem
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid MovimentoEmprestimo__Ide { get; set; }
        public Guid MovimentoProduto__Ide { get; set; }
        public string Periodo { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public decimal Qtde { get; set; }
        public int Dias { get; set; }
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// ValorTotal is stored, not computed; nothing here derives it from Qtde, Dias or
        /// ValorUnitario.
        /// </summary>
        public decimal ValorTotal { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        
        public MedicaoItem()
        {
            Ide = Guid.Empty;
            Id = default;
            MovimentoEmprestimo__Ide = Guid.Empty;
            MovimentoProduto__Ide = Guid.Empty;
            Periodo = string.Empty;
            DataInicial = Util.Tool.getDefaultDateTime();
            DataFinal = Util.Tool.getDefaultDateTime();
            Qtde = default;
            Dias = default;
            ValorUnitario = default;
            ValorTotal = default;
            DataAlteracao = Util.Tool.getDefaultDateTime();
            // New items start Ativo; the enum is converted with toInt and then cast to int.
            Status = (int)Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
