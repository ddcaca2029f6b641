/*
 * Holds one row of the profitability report: a reference code and name, sold quantity, value,
 * cost, profit and the percentage columns. The constructor sets every text field to an empty
 * string and every number to zero. The nested AGRUPAMENTO enum lists the product levels a result
 * can be grouped by.
 */
using System;

namespace Entity.Reports
{
    /// <summary>
    /// Classe para relatorio de lucratividade
    /// </summary>
    public class RelLucratividade
    {
        #region Propriedades

        /// <summary>
        /// Codigo de Referencia
        /// </summary>
        public Int32 Codigo { get; set; }

        public String Nome { get; set; }
        /// <summary>
        /// Codigo do Produto
        /// </summary>
        public String CodigoProduto { get; set; }
        public String Tipo { get; set; }

        public Decimal Qtde { get; set; }
        public Decimal Valor { get; set; }
        public Decimal Custo { get; set; }
        public Decimal Vendas_Perc { get; set; }
        public Decimal Valor_Perc { get; set; }
        public Decimal Lucro { get; set; }
        public Decimal Lucro_Perc { get; set; }

        /// <summary>
        /// Porcentagem Vendida * Lucratividade
        /// </summary>
        public Decimal Perc_Total { get; set; }

        #endregion

        #region Construtor
        /// <summary>
        /// Clears all members, including Custo, so a row that a query fills only partly still shows
        /// zeros, not garbage.
        /// </summary>
        public RelLucratividade()
        {
            Codigo = 0;
            Tipo = CodigoProduto = Nome = String.Empty;
            Qtde = Valor = Vendas_Perc = Valor_Perc = Lucro = Lucro_Perc = Lucro_Perc = Perc_Total = Custo = 0;
        }
        #endregion

        /// <summary>
        /// Five grouping levels, in the order of the product hierarchy with MARCA last. Without
        /// explicit values they map to 0 through 4.
        /// </summary>
        public enum AGRUPAMENTO
        {
            CLASSE,
            SUBCLASSE,
            GRUPO,
            FAMILIA,
            MARCA
        }
    }
}
