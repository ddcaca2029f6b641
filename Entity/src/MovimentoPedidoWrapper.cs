/*
 * Holds one product row of a purchase order. It carries the product and its price, stock
 * quantities, purchase and sale movement histories, and ten slots for order quantities and prices.
 * The category properties read and write straight through the Produto object. The computed
 * properties derive totals, a monthly sales average, a fitted monthly demand value and a purchase
 * suggestion from the lists. Their private setters are empty, so any assignment is dropped and the
 * value is recomputed on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;

namespace Entity
{
    /// <summary>
    /// Classe de pedidos 
    /// </summary>
    [Serializable]
    public class MovimentoPedidoWrapper
    {
        /// <summary>
        /// Produto
        /// </summary>
        public Produto Produto { get; set; }

        /// <summary>
        ///  Preço
        /// </summary>
        public Decimal Preco { get; set; }

        /// <summary>
        /// Estoque
        /// </summary>
        public List<MovimentoPedidoEstoqueAtualWrapper> Estoques { get; set; }

        /// <summary>
        /// Compra
        /// </summary>
        public List<MovimentoPedidoCompraVendaWrapper> Movimentos_Compra { get; set; }

        /// <summary>
        /// Venda 
        /// </summary>
        public List<MovimentoPedidoCompraVendaWrapper> Movimentos_Venda { get; set; }

        /// <summary>
        /// Pedido 1 
        /// </summary>
        public Decimal Pedido_1 { get; set; }

        /// <summary>
        /// Pedido 2
        /// </summary>
        public Decimal Pedido_2 { get; set; }

        /// <summary>
        /// Pedido 3
        /// </summary>
        public Decimal Pedido_3 { get; set; }

        /// <summary>
        /// Pedido 4
        /// </summary>
        public Decimal Pedido_4 { get; set; }

        /// <summary>
        /// Pedido 5
        /// </summary>
        public Decimal Pedido_5 { get; set; }

        /// <summary>
        /// Pedido 6
        /// </summary>
        public Decimal Pedido_6 { get; set; }

        /// <summary>
        /// Pedido 7
        /// </summary>
        public Decimal Pedido_7 { get; set; }

        /// <summary>
        /// Pedido 8
        /// </summary>
        public Decimal Pedido_8 { get; set; }

        /// <summary>
        /// Pedido 9
        /// </summary>
        public Decimal Pedido_9 { get; set; }

        /// <summary>
        /// Pedido 10
        /// </summary>
        public Decimal Pedido_10 { get; set; }

        /// <summary>
        /// Preço 1 
        /// </summary>
        public Decimal Preco_1 { get; set; }

        /// <summary>
        /// Preço 2 
        /// </summary>
        public Decimal Preco_2 { get; set; }

        /// <summary>
        /// Preço 3 
        /// </summary>
        public Decimal Preco_3 { get; set; }

        /// <summary>
        /// Preço 4 
        /// </summary>
        public Decimal Preco_4 { get; set; }
        /// <summary>
        /// Preço 5 
        /// </summary>
        public Decimal Preco_5 { get; set; }

        /// <summary>
        /// Preço 6 
        /// </summary>
        public Decimal Preco_6 { get; set; }

        /// <summary>
        /// Preço 7 
        /// </summary>
        public Decimal Preco_7 { get; set; }

        /// <summary>
        /// Preço 8 
        /// </summary>
        public Decimal Preco_8 { get; set; }

        /// <summary>
        /// Preço 9 
        /// </summary>
        public Decimal Preco_9 { get; set; }

        /// <summary>
        /// Preço 10
        /// </summary>
        public Decimal Preco_10 { get; set; }

        /// <summary>
        /// Tipo do pedido
        /// </summary>
        public enum TIPO_PEDIDO
        {
            /// <summary>
            /// Agrupado todas as filiais no pedido
            /// </summary>
            AGRUPADO = 0,
            /// <summary>
            /// Pedido por filial cada filial aparecerá em uma parte do pedido
            /// </summary>
            POR_FILIAL = -1,
        }

        #region "ClassZero"
        public MovimentoPedidoWrapper()
        {
            Produto = new Produto();
            Estoques = new List<MovimentoPedidoEstoqueAtualWrapper>();
            Movimentos_Compra = new List<MovimentoPedidoCompraVendaWrapper>();
            Movimentos_Venda = new List<MovimentoPedidoCompraVendaWrapper>();

            // Sets the ten order quantities, the ten prices and Preco to zero in one chained
            // assignment.
            Pedido_1 = Pedido_2 = Pedido_3 = Pedido_4 = Pedido_5 = Pedido_6 = Pedido_7 = Pedido_8 = Pedido_9 = Pedido_10
                = Preco = Preco_1 = Preco_2 = Preco_3 = Preco_4 = Preco_5 = Preco_6 = Preco_7 = Preco_8 = Preco_9 = Preco_10 = Decimal.Zero;
        }
        #endregion

        #region "Helper"
        /// <summary>
        /// Quantities follow the order of Movimentos_Venda. No sorting by date happens here.
        /// </summary>
        public List<Decimal> Sparkline_Venda { get { return Movimentos_Venda.Select(i => i.Qtde).ToList(); } }
        public List<Decimal> Sparkline_Compra { get { return Movimentos_Compra.Select(i => i.Qtde).ToList(); } }
        /// <summary>
        /// Has no storage of its own, so replacing Produto changes what this property and the ones
        /// below return.
        /// </summary>
        public Classe Classe
        {
            get { return Produto.objClasse; }
            set { Produto.objClasse = value; }
        }

        public Subclasse Subclasse
        {
            get { return Produto.objSubclasse; }
            set { Produto.objSubclasse = value; }
        }

        public Grupo Grupo
        {
            get { return Produto.objGrupo; }
            set { Produto.objGrupo = value; }
        }

        public Familia Familia
        {
            get { return Produto.objFamilia; }
            set { Produto.objFamilia = value; }
        }

        public Marca Marca
        {
            get { return Produto.objMarca; }
            set { Produto.objMarca = value; }
        }

        public Unidades Unidade_Venda
        {
            get { return Produto.Unidade; }
            set { Produto.Unidade = value; }
        }

        public CEST CEST
        {
            get { return Produto.CESTobj; }
            set { Produto.CESTobj = value; }
        }

        /// <summary>
        /// Sums the quantities over all stock entries. An empty list gives 0.
        /// </summary>
        public Decimal Estoque_Total { get { return Estoques.Sum(i => i.Qtde); } }

        /// <summary>
        /// Adds the ten order slots. The empty setter at 396 means that assigning a value has no
        /// effect.
        /// </summary>
        public Decimal Pedido_Total
        {
            get
            {
                return Pedido_1
                + Pedido_2
                + Pedido_3
                + Pedido_4
                + Pedido_5
                + Pedido_6
                + Pedido_7
                + Pedido_8
                + Pedido_9
                + Pedido_10;
            }
            private set { }
        }
        public Decimal Venda_Total { get { return Movimentos_Venda.Sum(i => i.Qtde); } }
        public Decimal Compra_Total { get { return Movimentos_Compra.Sum(i => i.Qtde); } }

        /// <summary>
        /// Divides total sold by the number of months between the earliest and the latest sale
        /// date.
        /// </summary>
        public Decimal Media_Mensal
        {
            get
            {
                if (!Movimentos_Venda.Any())
                    return Decimal.Zero;

                var inicio = Movimentos_Venda.Min(i => i.EfetivadoData);
                var fim = Movimentos_Venda.Max(i => i.EfetivadoData);
                // Takes start minus end, then negates it. For example, Jan to Mar of the same year
                // gives (0)*12 + 1 - 3 = -2, which becomes 2. Sales within one month give 0, which
                // is then turned into 1 to avoid dividing by zero.
                int meses = (inicio.Year - fim.Year) * 12 + inicio.Month - fim.Month;
                meses *= -1;
                if (meses == 0)
                    meses = 1;

                return Venda_Total / meses;
            }
            private set { }
        }

        /// <summary>
        /// Fits a least-squares line to monthly sale totals, using the month index 1..n as x. It
        /// returns the line's intercept, fator = mean(y) - slope * mean(x).
        /// </summary>
        public Decimal Demanda_Mensal
        {
            get
            {
                if (!Movimentos_Venda.Any())
                    return Decimal.Zero;

                Decimal x = default(decimal), y = default(decimal);

                // Groups sales by calendar month and year and sums Qtde in each group. GroupBy
                // keeps the order in which each group first appears, so the index follows the list
                // order, not the date order.
                var lmes = Movimentos_Venda.GroupBy(m => new { m.EfetivadoData.Month, m.EfetivadoData.Year }, movimentos => new { m = movimentos }).Select(gmp => new { gmp, qtd = gmp.Sum(i => i.m.Qtde) }).Select(e => new { e.qtd }).Select(i => i.qtd).ToList();

                if (lmes.Count () < 1)
                    return Decimal.Zero;

                for (int meses = 0; meses < lmes.Count(); meses++)
                {
                    // Adds up 1..n and the monthly totals. Dividing both by n below gives their
                    // means.
                    x += meses + 1;
                    y += lmes [meses];
                }

                x /= lmes.Count();
                y /= lmes.Count();

                Decimal mediaPonderada = default(decimal);
                Decimal mediasQuadradas = default(decimal);

                for (int meses = 0; meses < lmes.Count(); meses++)
                {
                    // Adds the covariance term and the squared deviation of x. The square is
                    // computed with Math.Pow and converted through text back to decimal.
                    mediaPonderada += (meses + 1 - x) * (lmes [meses] - y);
                    mediasQuadradas += decimal.Parse(Math.Pow(double.Parse((meses + 1 - x).ToString()), 2).ToString ());
                }

                // With a single month the only deviation is 0, so the result is 0. For totals
                // [10,20,30]: the means are 2 and 20, the sums are 20 and 2, the slope is 10, and
                // fator = 20 - 10*2 = 0.
                if (mediasQuadradas == Decimal.Zero)
                    return Decimal.Zero;

                var incremento = mediaPonderada / mediasQuadradas;
                var fator = y - (incremento * x);
                return fator;
            }
            private set { }
        }

        public Decimal Sugestao_Compra
        {
            get
            {
                // When demand is positive, the suggestion is demand minus total stock. For
                // example, demand 30 and stock 12 give 18. If stock is larger, the result is
                // negative. Zero or negative demand gives 0.
                Decimal d = Demanda_Mensal;
                if (d > Decimal.Zero)
                    return (((Estoque_Total - Demanda_Mensal) * -1));
                
                return Decimal.Zero;
            }
            private set {}
        }

        #endregion
    }
}
