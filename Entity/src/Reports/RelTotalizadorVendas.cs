using System;
using System.ComponentModel;
using Util.Extensions;

namespace Entity.Reports
{
    public class RelTotalizadorVendas
    {
        /// <summary>
        /// Define o tipo de ordenação que será usado no relatório
        /// </summary>
        public enum TOTALIZADOR_VENDAS_ORDER_BY
        {
            /// <summary>
            /// Ranking Qtde
            /// </summary>
            [Description("Ranking Qtde")] QTDE = 1,
            /// <summary>
            /// Ranking Vendas
            /// </summary>
            [Description("Ranking Vendas")] VENDAS = 2,
            /// <summary>
            /// Código
            /// </summary>
            [Description("Código")] CODIGO = 3,
            /// <summary>
            /// Nome
            /// </summary>
            [Description("Nome")] NOME = 4,
        }

        public Produto Produto { get; set; }
        public decimal QtdeVendaProduto { get; set; }
        public int TotalDeVendas { get; set; }
        public decimal EstoqueAtual__Qtde { get; set; }

        /// <summary>
        /// Average quantity per sale; no sales gives zero. Example: 12 units over 4 sales gives 3.
        /// </summary>
        public decimal getMediaPorVendas => TotalDeVendas.Equals(0) ? decimal.Zero : (QtdeVendaProduto / TotalDeVendas);

        /// <summary>
        /// EstoqueAtual__Qtde is left at the decimal default of zero.
        /// </summary>
        public RelTotalizadorVendas()
        {
            this.Produto = new Produto();
            this.QtdeVendaProduto = decimal.Zero;
            this.TotalDeVendas = 0;
        }
    }
}
