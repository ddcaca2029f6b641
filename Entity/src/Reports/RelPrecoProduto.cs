/*
 * Defines rows for price and promotion reports. PrecoProdutoRelatorio carries the product code,
 * name, grade code, unit, quantity and price, plus a second code field, CodigoProdutoOrdenacao.
 * ProdutoPromocaoRelatorio holds a promotion's type, start and end dates and discount figures, and
 * derives the promotional price and display text from them.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports
{
    public class PrecoProdutoRelatorio
    {
        public string NomeProduto { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoProdutoOrdenacao { get; set; }
        public string ProdutoCodigoGrade { get; set; }
        public Produto Produto { get; set; }
        public string Unidade { get; set; }
        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }
        public PrecoProdutoRelatorio()
        {
            this.Produto = new Produto();
            this.CodigoProduto = this.NomeProduto = this.Unidade = this.CodigoProdutoOrdenacao = this.ProdutoCodigoGrade = string.Empty;
            this.Qtde = this.Valor = decimal.Zero;
        }
    }

    public class ProdutoPromocaoRelatorio
    {
        public string ProdutoCodigo { get; set; }
        public string ProdutoCodigoOrdenacao { get; set; }
        public string ProdutoNome { get; set; }
        public int ProdutoPromocaoTipo { get; set; }

        public DateTime DataInicioPromocao { get; set; }
        public DateTime DataFimPromocao { get; set; }

        public decimal ProdutoPromocaoQtde { get; set; }
        public decimal ProdutoPromocaoPerc { get; set; }
        public decimal ProdutoPromocaoValor { get; set; }

        public decimal Preco { get; set; }

        public ProdutoPromocaoRelatorio() {
            this.ProdutoCodigoOrdenacao = this.ProdutoNome = this.ProdutoCodigo = string.Empty;
            this.ProdutoPromocaoTipo = 0;
            this.DataInicioPromocao = this.DataFimPromocao = Tool.getDefaultDateTime();
            this.Preco = this.ProdutoPromocaoValor = this.ProdutoPromocaoQtde = this.ProdutoPromocaoPerc = decimal.Zero;
        }

        /// <summary>
        /// Retorna o valor produto aplicado a promoção
        /// </summary>
        public decimal ValorPromocional => this.Preco.applyDescontoPerc(ProdutoPromocaoPerc) - this.ProdutoPromocaoValor;
        /// <summary>
        /// Casts the stored integer to ProdutoPromocao.TIPO and takes its description; the cast
        /// succeeds even for an integer with no matching member.
        /// </summary>
        public string getTipoPromocao => ((ProdutoPromocao.TIPO)ProdutoPromocaoTipo).toStringDescription();
        /// <summary>
        /// Default dates, as tested by isNotDefaultDate, show as empty text. Other dates use
        /// DateTime.ToString() in the current culture, time included.
        /// </summary>
        public string getDataInicio => DataInicioPromocao.isNotDefaultDate() ? DataInicioPromocao.ToString() : string.Empty;
        public string getDataFim => DataFimPromocao.isNotDefaultDate() ? DataFimPromocao.ToString() : string.Empty;
    }
}
