/*
 * Models an order as received by the order API: header fields, one customer, one delivery address,
 * a list of items and a list of gifts. The Pedido and PedidoItem constructors create their nested
 * objects and lists, so a new order can be filled in without null checks. Each item can carry
 * parts and priced add-ons. Gifts derive from PedidoItem, so they hold the same fields and add-ons
 * as any other item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ApiCcmPedido.Entities
{
    public class Pedido : ModelBaseCcmPedido
    {
        public enum RETIRAR_TIPO
        {
            Entrega = 0,
            RETIRAR = 1,
            /// <summary>
            /// Loja has the same value as RETIRAR, so both names parse to 1 and a stored value
            /// cannot tell them apart. Converting 1 back to a name may give either one.
            /// </summary>
            Loja = RETIRAR
        }

        public string nroPedido { get; set; }
        public string CodigoFilial { get; set; }
        public string DataHoraPedido { get; set; }
        public string ObsGeraisPedido { get; set; }
        public string retira { get; set; }
        public string HorarioRetirada { get; set; }
        public string travaPedido { get; set; }
        public string travaMotivo { get; set; }
        public string PedidoCPF { get; set; }
        public decimal ValorTaxa { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal CreditoUtilizado { get; set; }
        public string PagamentoOnline { get; set; }
        public string CodPdvPagamento { get; set; }
        public string DescricaoPagamento { get; set; }
        public string TrocoPara { get; set; }
        public PedidoCliente cliente { get; set; }
        public PedidoEndereco endereco { get; set; }
        public List<PedidoItem> itens { get; set; }
        public List<PedidoBrinde> brindes { get; set; }

        /// <summary>
        /// The customer, address and both lists are created empty, so a new order never starts with
        /// null members. Code that fills the order can call Add on itens and brindes directly.
        /// </summary>
        public Pedido()
        {
            cliente = new PedidoCliente();
            endereco = new PedidoEndereco();
            itens = new List<PedidoItem>();
            brindes = new List<PedidoBrinde>();
        }

        /// <summary>
        /// This returns the stored ValorTotal as it was set. It is not recomputed from the items,
        /// and ValorTaxa and CreditoUtilizado are not applied here.
        /// </summary>
        public decimal getValorTotal() => ValorTotal;
    }

    public class PedidoCliente
    {
        public string codigo { get; set; }
        public string nome { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
    }

    public class PedidoEndereco
    {
        public string rua { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string cep { get; set; }
        public string referencia { get; set; }
    }

    public class PedidoItem
    {
        public string Codigo { get; set; }
        public string CodPdv { get; set; }
        public string NomeItem { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnit { get; set; }
        public string ObsItem { get; set; }
        public List<PedidoItemParte> partes { get; set; }
        /// <summary>
        /// ValorUnitarioMaisAdicionais multiplies each add-on's price by that add-on's own
        /// Quantidade. The item's Quantidade is not applied there, so for two items the caller
        /// multiplies by 2.
        /// </summary>
        public List<PedidoItemAdicional> adicionais { get; set; }

        /// <summary>
        /// Both lists start empty. ValorUnitarioMaisAdicionais still adds 0 if adicionais has been
        /// set to null.
        /// </summary>
        public PedidoItem()
        {
            partes = new List<PedidoItemParte>();
            adicionais = new List<PedidoItemAdicional>();
        }

        /// <summary>
        /// Unit price with the add-ons of one unit, e.g. 10 plus two add-ons at 1.50 gives 13.
        /// </summary>
        public decimal ValorUnitarioMaisAdicionais => ValorUnit + (adicionais?.Sum(i => i.ValorUnit * i.Quantidade) ?? 0);
    }

    public class PedidoItemParte
    {
        public string CodPdvItem { get; set; }
        public string ObsParte { get; set; }
    }

    public class PedidoItemAdicional
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string CodPdv { get; set; }
        public decimal ValorUnit { get; set; }
        public decimal Quantidade { get; set; }
    }

    /// <summary>
    /// A gift is an order item (the import validates and launches it as one) with its own description.
    /// </summary>
    public class PedidoBrinde : PedidoItem
    {
        /// <summary>
        /// Descricao is a separate field from the NomeItem inherited from PedidoItem.
        /// </summary>
        public string Descricao { get; set; }
    }
}
