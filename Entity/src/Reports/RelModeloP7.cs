/*
 * Holds rows for the RelModeloP7 report. RelModeloP7 carries one product line with quantity, unit
 * price, unit and tax class, and derives a total and formatted text from them. SummaryRelatorioP7
 * and RelModeloP7ClasseImposto each pair a tax class with a value.
 */
using System;

namespace Entity.Reports
{
    public class RelModeloP7 
    {
        public Entity.Produto Produto { get; set; }
        public decimal Qtde { get; set; }
        public decimal Valor_Unit { get; set; }
        public Entity.Unidades Unidade { get; set; }
        public Entity.ClasseImposto ClasseImposto { get; set; }

        /// <summary>
        /// Reads and writes straight through to Produto.Codigo, so the row keeps no separate copy
        /// of the code.
        /// </summary>
        public string Produto__Codigo {
            get => this.Produto.Codigo;
            set => this.Produto.Codigo = value;
        }

        /// <summary>
        /// Goes through Produto.SelectedGrade, which has to be non-null for either accessor to
        /// work.
        /// </summary>
        public string Produto__Codigo_Grade {
            get => this.Produto.SelectedGrade.Codigo;
            set => this.Produto.SelectedGrade.Codigo = value;
        } 

        public Guid Tabela__Ide { get; set; }

        public RelModeloP7()
        {
            this.Produto = new Entity.Produto();
            this.Qtde = this.Valor_Unit = decimal.Zero;
            this.Unidade = new Unidades();
            this.ClasseImposto = new ClasseImposto();
            this.Tabela__Ide = Guid.Empty;
        }

        /// <summary>
        /// Computed on each read. For example, Qtde 2.5 and Valor_Unit 4.00 give 10.000.
        /// </summary>
        public decimal getValorTotal { get=> this.Qtde * this.Valor_Unit; }

        /// <summary>
        /// Both strings use the format masks returned by Produto, so the decimal places follow
        /// whatever mask the product supplies.
        /// </summary>
        public string getStrQtde { get => Qtde.ToString(Produto.getMaskQtde); }
        public string getStrValorUnit { get => Valor_Unit.ToString(Produto.getMaskValor); }
    }

    public class SummaryRelatorioP7
    {
        /// <summary>
        /// Classe de imposto
        /// </summary>
        public Entity.ClasseImposto ClasseImposto { get; set; }
        /// <summary>
        /// Valor total da Classe de imposto
        /// </summary>
        public decimal Valor { get; set; }

        public SummaryRelatorioP7()
        {
            this.ClasseImposto = new Entity.ClasseImposto();
            this.Valor = decimal.Zero;
        }
    }

    public class RelModeloP7ClasseImposto
    {
        public Entity.ClasseImposto ClasseImposto { get; set; }

        public decimal Valor { get; set; }

        public RelModeloP7ClasseImposto()
        {
            this.ClasseImposto = new Entity.ClasseImposto();
            this.Valor = decimal.Zero;
        }
    }
}
