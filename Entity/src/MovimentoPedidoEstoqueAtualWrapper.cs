/*
 * Flat row of a product's quantity per branch, keyed by product Ide and branch code.
 */
using System;

namespace Entity
{
    public class MovimentoPedidoEstoqueAtualWrapper
    {
        public Guid Produto__Ide { get; set; }
        public int Filial__Codigo { get; set; }
        public decimal Qtde { get; set; }
    }
}
