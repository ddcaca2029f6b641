/*
 * Flat row of branch, effective date, operation type, product Ide and quantity; with no
 * constructor, TipoOperacao starts null.
 */
using System;

namespace Entity
{
    public class MovimentoPedidoCompraVendaWrapper
    {
        public int Filial__Codigo { get; set; }
        public DateTime EfetivadoData { get; set; }
        public string TipoOperacao { get; set; }
        public Guid Produto__Ide { get; set; }
        public decimal Qtde { get; set; }
    }
}
