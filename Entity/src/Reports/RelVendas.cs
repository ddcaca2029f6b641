/*
 * Groups several sales report row types. RelVendas is a daily sales row with product, client,
 * operator and document objects. RelMovimentos is a general movement row shared across reports.
 * VendaPorClienteRelatorio totals sales per client and product. VendaDiaSemanaRelatorio totals per
 * date and derives the weekday and the average price. Each constructor replaces null text with
 * empty strings and references with new instances, but their default dates differ: DateTime's
 * minimum value, 1900-01-01, or Tool.getDefaultDateTime.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Util.Extensions;
using Util;

namespace Entity.Reports
{
    /// <summary>
    /// Classe para relatorio de vendas diarias
    /// </summary>
    public class RelVendas
    {
        #region Propriedades

        public String Codigo { get; set; }
        public String Nome { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal Total { get; set; }
        public String Codigo_Fabricante1 { get; set; }
        public String Codigo_Fabricante2 { get; set; }
        public String Codigo_EAN { get; set; }
        public Int32 Filial { get; set; }
        public DateTime Data { get; set; }
        public Boolean Efetivado { get; set; }
        public Boolean Desefetivado { get; set; }
        public String Tipo_Operacao { get; set; }
        public String Tipo { get; set; }
        public Int32 Classe { get; set; }
        public Int32 Subclasse { get; set; }
        public Int32 Grupo { get; set; }
        public Int32 Familia { get; set; }
        public Int32 Operacao { get; set; }
        public Int64 Codigo_Cliente { get; set; }
        public String Nome_Cliente { get; set; }
        public Guid Marca { get; set; }
        public Entity.Produto Produto { get; set; }
        public Entity.Funcionario Operador_Caixa { get; set; }
        public Movimento Movimento { get; set; }
        public Movimento_Produto Movimento_Produto { get; set; }
        public Cli_For Cliente { get; set; }
        public DateTime Data_Efetivacao { get; set; }
        public decimal EstoqueAtual__Qtde { get; set; }
        public string Produto__CodigoGrade { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// Filial, Data_Efetivacao, Codigo_Fabricante fields aside, only the members listed here
        /// are reset. Data_Efetivacao and Filial keep their type defaults.
        /// </summary>
        public RelVendas()
        {
            this.Codigo = this.Codigo_Fabricante1 = this.Codigo_Fabricante2 = this.Codigo_EAN = this.Nome = String.Empty;
            this.Qtde = this.Total = 0;
            this.Efetivado = false;
            this.Desefetivado = false;
            // Chained right to left, so Operacao, Familia, Grupo, Subclasse and Classe all become
            // 0.
            this.Classe = Subclasse = Grupo = Familia = Operacao = 0;
            this.Marca = Guid.Empty;
            this.Produto = new Entity.Produto();
            this.Tipo_Operacao = this.Tipo = String.Empty;
            this.Operador_Caixa = new Entity.Funcionario();
            // `new DateTime()` is DateTime.MinValue, which differs from the 1900-01-01 that
            // RelMovimentos uses.
            Data = new DateTime();
            Cliente = new Cli_For();
            Nome_Cliente = String.Empty;
            Codigo_Cliente = 0;
            EstoqueAtual__Qtde = 0;
            Produto__CodigoGrade = String.Empty;
            Movimento = new Movimento();
            Movimento_Produto = new Movimento_Produto();
        }
        #endregion

        #region Funcoes auxiliares
        /// <summary>
        /// Formats Qtde with the product's quantity mask, so it relies on Produto being non-null.
        /// </summary>
        public string getStrQtde { get { return Qtde.ToString(this.Produto.getMaskQtde); } }
        /// <summary>
        /// Formats the current stock with the same product quantity mask as getStrQtde.
        /// </summary>
        public string getStrEstoqueAtualQtde { get { return EstoqueAtual__Qtde.ToString(this.Produto.getMaskQtde); } }
        #endregion

        #region Enums
        
        /// <summary>
        /// Values start at 1, so default(TIPO_DATA), which is 0, matches no named member.
        /// </summary>
        public enum TIPO_DATA
        {
            [Description("Data")]
            DATA = 1,
            [Description("Data e hora")]
            DATA_HORA = 2
        }
        #endregion
    }

    /// <summary>
    /// Classe Basica de Movimentações, acumula varias classes usadas em relatorios
    /// </summary>
    public class RelMovimentos
    {
        #region Propriedades

        /// <summary>
        /// Ordem, Sequencia and Operacao__Codigo are plain integers set by whoever fills the row.
        /// The class derives nothing from them.
        /// </summary>
        public Int32 Ordem { get; set; }
        public Guid Cli_For__Ide { get; set; }
        public String Cliente__Nome { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal Valor { get; set; }
        public String Classificacao { get; set; }
        public Int32 Vendedor { get; set; }
        public Int32 Filial { get; set; }
        public decimal ValorUnitario { get; set; }
        public Int64 Cliente { get; set; }
        public string ClienteTelefone { get; set; }
        public string Cliente__CNPJ { get; set; }
        public String Produto { get; set; }
        public String Produto_Descricao { get; set; }
        public Int32 Sequencia { get; set; }
        public DateTime Data { get; set; }
        public Boolean Efetivado { get; set; }
        public Boolean Desefetivado { get; set; }
        public String Tipo_Operacao { get; set; }
        public String Operacao { get; set; }
        public String Tipo { get; set; }
        public String TipoMP { get; set; }
        public Decimal Desconto { get; set; }
        public Entity.Produto Prod { get; set; }
        public Int32 Operacao__Codigo { get; set; }
        public Guid Movimento__Ide { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// Efetivado defaults to true here, whereas RelVendas starts with false.
        /// </summary>
        public RelMovimentos()
        {
            this.Ordem = 0;
            this.Cli_For__Ide = System.Guid.Empty;
            this.Cliente__Nome = String.Empty;
            this.Qtde = 0;
            this.ValorUnitario = 0;
            this.Valor = 0;
            this.Classificacao = String.Empty;
            this.Vendedor = 0;
            this.Filial = 0;
            this.Cliente = 0;
            // Uses 1900-01-01 as the unset date rather than DateTime.MinValue.
            this.Data = new DateTime(1900, 01, 01);
            this.Efetivado = true;
            this.Desefetivado = false;
            this.Tipo_Operacao = String.Empty;
            this.Tipo = String.Empty;
            this.TipoMP = String.Empty;
            this.Vendedor = 0;
            this.ValorUnitario = 0;
            this.Cliente = 0;
            this.ClienteTelefone = String.Empty;
            this.Cliente__CNPJ = String.Empty;
            this.Produto = String.Empty;
            this.Produto_Descricao = String.Empty;
            this.Sequencia = 0;
            this.Desconto = 0;
            this.Prod = new Entity.Produto();
            this.Operacao__Codigo = 0;
            this.Movimento__Ide = Guid.Empty;
        }
        #endregion
    }

    public class VendaPorClienteRelatorio
    {
        #region Propriedades

        public String Cliente__Nome { get; set; }
        public Int64 Cliente__Codigo { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal ValorTotal { get; set; }
        public Guid ProdutoGrade__Ide { get; set; }
        public Entity.Produto Produto { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// Produto is created so that its members can be read on an unfilled row.
        /// </summary>
        public VendaPorClienteRelatorio()
        {
            Cliente__Nome = String.Empty;
            Cliente__Codigo = 0;
            ValorTotal = Qtde = 0;
            this.Produto = new Produto();
            ProdutoGrade__Ide = Guid.Empty;
        }
        #endregion
    }

    public class VendaDiaSemanaRelatorio
    {
        #region Propriedades

        public DateTime Data { get; set; }
        public String Dia { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal Valor { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// DiaSemanaForOrder is set to 0 here. Callers must fill it for weekday ordering to mean
        /// anything.
        /// </summary>
        public VendaDiaSemanaRelatorio()
        {
            Data = Tool.getDefaultDateTime();   
            Dia = String.Empty;
            Qtde = Valor = 0;
            DiaSemanaForOrder=0;
        }
        #endregion

        /// <summary>
        /// DayOfWeek.ToString returns the enum member name, such as "Monday", independent of the
        /// current culture.
        /// </summary>
        public string DiaSemana { get { return Data.DayOfWeek.ToString(); } }

        /// <summary>
        /// A separate sort key. DiaSemana is text, and sorting by it would order the days
        /// alphabetically.
        /// </summary>
        public int DiaSemanaForOrder { get; set; }

        /// <summary>
        /// When Qtde.isNotZero() is false, the divisor becomes 1 and the result is Valor itself.
        /// For example, Valor 90 and Qtde 3 give 30.
        /// </summary>
        public Decimal PrecoMedio { get { return Valor / (Qtde.isNotZero() ? Qtde : 1); } }
    }
}
