/*
 * Row for a product price-change report: product, product code plus a separate code for sorting,
 * name, unit, value, price table name and adjustment date. The constructor sets every field, so no
 * reference starts null.
 */
using System;
using Util;

namespace Entity.Reports {
    public class AlteracaoPrecoProdutoRelatorio {
        public Produto Produto { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoProdutoOrdenacao { get; set; }
        public string NomeProduto { get; set; }
        public string Unidade { get; set; }
        public decimal Valor { get; set; }
        public string NomeTabela { get; set; }
        public DateTime DataReajuste { get; set; }

        public AlteracaoPrecoProdutoRelatorio() {
            this.CodigoProduto = this.CodigoProdutoOrdenacao = this.NomeProduto = this.NomeTabela = this.Unidade = string.Empty;
            this.Valor = 0.0M;
            this.DataReajuste = Tool.getDefaultDateTime();
            this.Produto = new Produto();
        }
    }
}
