/*
 * Holds the filters for the top-selling products report. The constructor passes the branch and
 * date range to the RelVendaParameter base, then keeps the period, ranking size, price table and
 * weekday list exactly as passed. The remaining reference filters start as empty objects. A static
 * helper turns the OrdemTopProduto values into combobox items for picking the sort order.
 */
using Entity.Collections;
using Entity.Parameters.Reports.Comercial;
using System.Collections.Generic;
using System.ComponentModel;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter
{
    /// <summary>
    /// Top-selling products report. TopNumero holds the ranking size, and DiasSemana holds the day
    /// numbers as ints.
    /// </summary>
    public class VendaTopProdutosRelatorioParameter : RelVendaParameter
    {

        public enum OrdemTopProduto
        {
            [Description("Ranking Qtde")] Qtde = 1,
            [Description("Ranking Valor")] Valor = 2,
            [Description("Ranking Lucro")] Lucro = 3,
            [Description("Ranking Custo")] Custo = 4,
            /// <summary>
            /// Quantidade shares value 1 with Qtde, so the two compare equal and a stored 1 cannot
            /// tell them apart.
            /// </summary>
            [Description("Ranking Qtde")]
            Quantidade = Qtde,
        }


        public ClassificacaoCollection Classificacao { get; set; }
        public DateRange Periodo { get; set; }
        public TabelaPreco TabelaPreco { get; set; }
        public int TopNumero { get; set; }
        public List<int> DiasSemana { get; set; }
        public Cli_For Fornecedor { get; set; }
        public Produto Produto { get; set; }
        public Funcionario OperadorCaixa { get; set; }
        public Operacao Operacao { get; set; }
        public VendaTopProdutosRelatorioParameter(Filial filial, DateRange dateRange, DateRange periodo, int topNumero, TabelaPreco tabelaPreco, List<int> diasSemana) : base(filial, dateRange)
        {
            // Periodo is kept here apart from the dateRange handed to the base constructor, so the
            // object carries both ranges.
            this.Periodo = periodo;
            this.TopNumero = topNumero;
            TabelaPreco = tabelaPreco;
            // The caller's list reference is stored, not copied, so later changes to that list
            // show up here, and a null argument stays null.
            this.DiasSemana = diasSemana;
            // These filters start as empty objects rather than null, and none of them is taken
            // from the constructor arguments.
            this.Classificacao = new ClassificacaoCollection();
            this.Fornecedor = new Cli_For();
            this.Produto = new Produto();
            this.OperadorCaixa = new Funcionario();
            this.Operacao = new Operacao();
        }

        /// <summary>
        /// Despite its name, this lists all four OrdemTopProduto members. Value is the enum number
        /// as text.
        /// </summary>
        public static List<ItemCombobox> getOrdemComboboxOnlyQtdeAndValor() =>
            new List<ItemCombobox>
                {
                    new ItemCombobox
                    {
                        // Quantidade is left out, so each of the four entries has a distinct
                        // Value.
                        Text = OrdemTopProduto.Qtde.toStringDescription(),
                        Value = OrdemTopProduto.Qtde.toInt().ToString()
                    },
                    new ItemCombobox
                    {
                        Text = OrdemTopProduto.Valor.toStringDescription(),
                        Value = OrdemTopProduto.Valor.toInt().ToString()
                    },
                    new ItemCombobox
                    {
                        Text = OrdemTopProduto.Lucro.toStringDescription(),
                        Value = OrdemTopProduto.Lucro.toInt().ToString()
                    },
                    new ItemCombobox
                    {
                        Text = OrdemTopProduto.Custo.toStringDescription(),
                        Value = OrdemTopProduto.Custo.toInt().ToString()
                    }
                };
    }
}
