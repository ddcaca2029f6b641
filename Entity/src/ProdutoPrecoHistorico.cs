/*
 * Records a product price at one movement, with the movement ids, date, branch, sequence,
 * operation type and quantity.
 */
using System;
using Util;

namespace Entity
{
    public class ProdutoPrecoHistorico
    {

        public Guid Movimento__Ide { get; set; }
        public Guid Movimento_Produto__Ide { get; set; }
        public DateTime Data { get; set; }
        public decimal Preco { get; set; }
        public int Filial { get; set; }
        public int Sequencia { get; set; }
        public string TipoOperacao { get; set; }
        public decimal Qtde { get; set; }

        /// <summary>
        /// The chained assignments reset both ids, both integers and both decimals to empty or
        /// zero.
        /// </summary>
        public ProdutoPrecoHistorico()
        {
            this.Movimento__Ide = this.Movimento_Produto__Ide = Guid.Empty;
            this.Data = Tool.getDefaultDateTime();
            this.Qtde = this.Preco = decimal.Zero;
            this.Filial = this.Sequencia = 0;
            this.TipoOperacao = string.Empty;

        }
    }

}
