/*
 * Represents one product line of a Transferencia, linked back by Transferencia__Ide, with
 * requested and counted quantities, prices and a record of a stock reversal. Produto__Codigo,
 * Produto__Ide, ProdutoGrade__Ide and Tabela_Preco__Ide write into the nested Produto and
 * TabelaPreco objects, which the constructor creates. The getStr properties format numbers with
 * the product's own masks.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class Transferencia_Produto
    {
        public Guid      Ide                    { get; set; }
        public int           Id                 { get; set; }
        public Guid      Transferencia__Ide     { get; set; }

        public Produto Produto { get; set; }
        public string      Produto__Codigo      
        {
            get { return this.Produto.Codigo;  }
            set { this.Produto.Codigo = value; }
        }
        public Guid        Produto__Ide         
        {
            get { return this.Produto.Ide;  }
            set { this.Produto.Ide = value; }
        }
        
        public decimal   Qtde                   { get; set; }
        /// <summary>
        /// Counted quantity, kept apart from Qtde;
        /// Transferencia.delTransferencia_Produto_Conferencia resets it to zero.
        /// </summary>
        public decimal   Qtde_Conferencia       { get; set; }
        public decimal   Valor_Unit             { get; set; }
        /// <summary>
        /// Stored as given; nothing in this class derives it from Qtde and Valor_Unit.
        /// </summary>
        public decimal   Valor_Total            { get; set; }

        public TabelaPreco Tabela_Preco { get; set; }
        public Guid Tabela_Preco__Ide
        {
            get { return Tabela_Preco.Ide; }
            set { Tabela_Preco.Ide = value; }
        }
        public DateTime  Data_Alteracao         { get; set; }

        public string    Produto__Tipo          { get; set; }
        public string    Produto__Codigo_Grade  { get; set; }
        public int       Produto__Tamanho       { get; set; }
        public int       Produto__Cor           { get; set; }
        /// <summary>
        /// A Tipo of "C" marks the line as cancelled for Transferencia's filtered list.
        /// </summary>
        public string    Tipo                   { get; set; }
        /// <summary>
        /// Goes one level deeper, into Produto.SelectedGrade, so that grade object must be non-null
        /// as well as Produto.
        /// </summary>
        public Guid      ProdutoGrade__Ide      
        {
            get { return this.Produto.SelectedGrade.Ide;  }
            set { this.Produto.SelectedGrade.Ide = value; }
        }
        /// <summary>
        /// These fields record the reversal flag together with its date, user Ide, machine MAC and
        /// name, version and bridge marker; they start false, empty or at the default date.
        /// </summary>
        public bool DesefetivadoEstoque { get; set; }
        public DateTime DesefetivadoEstoqueData { get; set; }
        public Guid DesefetivadoEstoquePor__Ide { get; set; }
        public string DesefetivadoEstoqueMachineMac { get; set; }
        public string DesefetivadoEstoqueMachineName { get; set; }
        public string DesefetivadoEstoqueVersao { get; set; }
        public bool DesefetivadoEstoqueBridge { get; set; }

        public Transferencia_Produto()
        {
            Ide                     = Guid.Empty;
            Id                      = 0;
            Transferencia__Ide      = Guid.Empty;
            Produto                 = new Produto();
            Qtde                    = 0;
            Qtde_Conferencia        = 0;
            Valor_Unit              = 0;
            Valor_Total             = 0;
            Data_Alteracao          = Tool.getDefaultDateTime();
            Produto__Tipo           = string.Empty;
            Produto__Codigo_Grade   = string.Empty;
            Produto__Tamanho        = 0;
            Produto__Cor            = 0;
            Tipo                    = string.Empty;
            DesefetivadoEstoque     = false;
            DesefetivadoEstoqueData = Tool.getDefaultDateTime();
            DesefetivadoEstoquePor__Ide = Guid.Empty;
            DesefetivadoEstoqueMachineMac = string.Empty;
            DesefetivadoEstoqueMachineName = string.Empty;
            DesefetivadoEstoqueVersao = string.Empty;
            DesefetivadoEstoqueBridge = false;
            Tabela_Preco            = new TabelaPreco();
        }

        #region Propriedades
        public string getStrQtde                 { get { return Qtde                .ToString(Produto.getMaskQtde);  } }
        public string getStrValor_Unit           { get { return Valor_Unit          .ToString(Produto.getMaskValor); } }
        /// <summary>
        /// The total always uses the fixed "n2" format, two decimals with group separators in the
        /// current culture (1234.5 becomes "1,234.50" under en-US). Quantity and unit price follow
        /// the product masks instead.
        /// </summary>
        public string getStrValorTotal           { get { return Valor_Total         .ToString("n2");  } } 
        public string getStrQtdeConferencia      { get { return Qtde_Conferencia    .ToString(Produto.getMaskQtde);  } }
        #endregion 
    }
}
