/*
 * One line of a production run: a product with a quantity, typed as input (I) or loss (P).
 * Final-product quantity and costs are derived from Qtde and the disaggregation fields through
 * Util extensions. geraListaByListComposicaoInsumo builds these lines from the active items of a
 * ProdutoComposicao.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ProducaoProduto
    {
        /// <summary>
        /// Tipo stores the Description text, "I" or "P", not the numeric char code. isInsumo and
        /// isPerda compare against that text. The capitalized members are aliases with the same
        /// values.
        /// </summary>
        public enum TIPO { [Description("I")]INSUMO = 'I', [Description("P")] PERDA = 'P',
            [Description("I")] Insumo = INSUMO,
            [Description("P")] Perda = PERDA }

        [Key]
        public Guid Ide { get; set; }
        public Guid Producao__Ide { get; set; }
        public int Linha { get; set; }
        public String ProducaoProduto__Codigo
        {
            get { return Produto.Codigo; }
            set { if (Produto == null) Produto = new Produto(); Produto.Codigo = value; }
        }
        public Guid Produto__Ide
        {
            // Unlike the code setter, this does not create Produto, so Produto must be non-null
            // here.
            get { return Produto.Ide; }
            set { Produto.Ide = value; }
        }
        public decimal Qtde { get; set; }
        public String Tipo { get; set; }
        public Int32 Id { get; set; }
        public Entity.Produto Produto { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public ProducaoProduto()
        {
            Ide = Guid.Empty;
            Produto = new Produto();

            Producao__Ide = Guid.Empty;
            Linha = 0;
            Qtde = 0;
            Tipo = string.Empty;
            DataAlteracao = Util.Tool.getDefaultDateTime();
            Id = 0;
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();

            Desagregacao__Qtde = 0;    
        }   

        public decimal Desagregacao__Qtde { get; set; }

        public decimal Desagregacao__Custo { get; set; }

        /// <summary>
        /// Derived from Qtde and Desagregacao__Qtde via calcValorDesconto. The setter rewrites Qtde
        /// via getPercentual_Do_Valor, so a value read back matches the one set only if those two
        /// extensions invert each other.
        /// </summary>
        public decimal getQtdeProdutoFinal
        {
            get { return Qtde.calcValorDesconto(Desagregacao__Qtde); }
            set { Qtde = Desagregacao__Qtde.getPercentual_Do_Valor(value); }
        }

        public String getStringQtdeProdutoFinal
        {
            get { return getQtdeProdutoFinal.ToString(Produto.getMaskQtde); }
        }

        public decimal getCustoUnitCalculado
        {
            // Returns 0 when the final quantity is zero, which avoids a DivideByZeroException from
            // decimal division.
            get { return getQtdeProdutoFinal.isZero() ? 0 : Qtde.calcValorDesconto(Desagregacao__Custo) / getQtdeProdutoFinal; }
        }

        public String getQtde
        {
            get { return Qtde.ToString(Produto.getMaskQtde); }
        }

        public bool isInsumo()
        {
            return Tipo.Equals(TIPO.INSUMO.toStringDescription());
        }

        public bool isPerda()
        {
            return Tipo.Equals(TIPO.PERDA.toStringDescription());
        }

        public String getCustoTotal
        {
            // n2 formats with two decimals and group separators in the current culture; for
            // example, Custo1 2.5 times Qtde 4 gives 10.00.
            get { return (Produto.Custo1 * Qtde).ToString("n2"); }
        }

        public String getCustoTotalProdutoFinal
        {
            get { return (Produto.Custo1 * getQtdeProdutoFinal).ToString("n2"); }
        }

        public String getCustoTotalProdutoFinalCalculado
        {
            get { return (getCustoUnitCalculado * getQtdeProdutoFinal).ToString("n2"); }
        }

        public static List<ProducaoProduto> geraListaByListComposicaoInsumo(Entity.ProdutoComposicao composicao)
        {
            List<ProducaoProduto> lstInsumos = new List<ProducaoProduto>();
            // ItensAtivos covers active final products, losses and inputs, so each active item of
            // the composition becomes one production line.
            foreach (Entity.ProdutoInsumo itemInsumo in composicao.ItensAtivos)
            {
                ProducaoProduto itemProd = new ProducaoProduto();
                itemProd.Desagregacao__Qtde = composicao.QtdeEstimada;
                itemProd.ProducaoProduto__Codigo = itemInsumo.ProdutoInsumo__Codigo;
                itemProd.Produto__Ide = itemInsumo.Produto__Ide;
                itemProd.Linha = itemInsumo.Linha;
                itemProd.Qtde = itemInsumo.Qtde;
                // From here on the line refers to the composition item's own Produto object, not
                // the one the constructor created.
                itemProd.Produto = itemInsumo.Produto;
                // Only loss items become P; inputs and final products both become I.
                itemProd.Tipo = itemInsumo.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PERDA) ? ProducaoProduto.TIPO.PERDA.toStringDescription() : ProducaoProduto.TIPO.INSUMO.toStringDescription();
                lstInsumos.Add(itemProd);
            }
            return lstInsumos;
        }

        /// <summary>
        /// A plain product; for example, cost 2.50 and quantity 4 give 10.00.
        /// </summary>
        public static decimal getCustoTotalDesagregacao(decimal custo, decimal qtde)
        {
            return custo * qtde;
        }
    }
}
