/*
 * Models a movement with item lines, customer, seller and table link, plus totals that callers
 * assign. The item views filter Produtos by the one-letter Tipo code on every read and build a new
 * list each time. getTotais combines those filtered sums with the assigned totals into an ordered
 * list of label and value rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityDroid.Util;

namespace EntityDroid
{
    public class MovimentoDroid
    {
        public Guid Ide { get; set; }
        public List<MovimentoProdutoDroid> Produtos { get; set; }
        public CliForDroid Cli_For { get; set; }
        public FuncionarioDroid Vendedor { get; set; }
        public MovimentoMesaDroid Movimento_Mesa { get; set; }
        /// <summary>
        /// Valor_Outro, Valor_Frete, Total_Final and the get… totals are plain settable values.
        /// Nothing in this class computes them, so getTotais reports whatever was assigned.
        /// </summary>
        public decimal Valor_Outro { get; set; }
        public decimal Valor_Frete { get; set; }
        public decimal Total_Final { get; set; }
        public decimal getTotalPorPessoaGourmet { get; set; }
        public decimal getTotalDescontoAndPromocao { get; set; }
        public decimal getTotalAcrescimosDroid { get; set; }

        public MovimentoDroid()
        {
            Produtos = new List<MovimentoProdutoDroid>();
            Cli_For = new CliForDroid();
            Vendedor = new FuncionarioDroid();
            Movimento_Mesa = new MovimentoMesaDroid();
        }

        public List<MovimentoProdutoDroid> ProdutosOnlyEntradaSaida
        {
            // Keeps only lines whose Tipo is exactly "E" or "S"; cancelled, moved, add-on and
            // other codes are left out.
            get => Produtos.Where(i => i.Tipo.Equals(MovimentoProdutoDroid.TIPO.ENTRADA.toStringDescription())
                     || i.Tipo.Equals(MovimentoProdutoDroid.TIPO.SAIDA.toStringDescription())).ToList();
        }

        public List<MovimentoProdutoDroid> ProdutosOnlySaidaToGourmet
        {
            // Keeps sale ("S") and cancelled ("C") lines ordered by ascending Linha, so cancelled
            // items keep their position; entry lines are left out.
            get => Produtos.Where(i => i.Tipo.Equals(MovimentoProdutoDroid.TIPO.SAIDA.toStringDescription())
                          || i.Tipo.Equals(MovimentoProdutoDroid.TIPO.CANCELADO.toStringDescription()))
                    .OrderBy(i => i.Linha).ToList();
        }

        public decimal getTotal_Comissao
        {
            // Sums Comissao over entry and sale lines. The empty private setter discards
            // assignments, so the value is always computed.
            get => ProdutosOnlyEntradaSaida.Sum(i => i.Comissao);
            private set { }
        }

        public List<TotaisMovimentoDroid> getTotais()
        {
            var qteProdutos = ProdutosOnlyEntradaSaida.Count;
            var valorTotalProduto = ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Total);
            var valorTotalComissao = getTotal_Comissao;
            var valorDescTotal = ProdutosOnlyEntradaSaida.Sum(i => i.Desc_Valor);
            var valorPromocaoTotal = ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Promocao);
            // Sums Valor_Total only for lines whose product has Produto_Couvert set, so each
            // line's Produto must be non-null.
            var valorCouvertTotal = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Produto_Couvert)
                .Sum(i => i.Valor_Total);
            // Builds eleven rows in a fixed order. "n2" gives two decimals with group separators
            // in the current culture, and Qtde_Pessoas uses "f0". Example: lines E 10.00, S 5.50
            // and C 3.00 give a count of 2 and a product total of 15.50.
            var listTotais = new List<TotaisMovimentoDroid>
            {
                new TotaisMovimentoDroid { Descricao = "Qtde de produtos", Valor = qteProdutos.ToString()},
                new TotaisMovimentoDroid { Descricao = "Valor total de produtos", Valor = valorTotalProduto.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor total de comissões", Valor = valorTotalComissao.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor total de couvert", Valor = valorCouvertTotal.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor total de descontos", Valor = valorDescTotal.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor total desconto promoção", Valor = valorPromocaoTotal.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor total de acréscimos", Valor = Valor_Outro.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Pessoas na mesa", Valor = Movimento_Mesa.Qtde_Pessoas.ToString("f0")},
                new TotaisMovimentoDroid { Descricao = "Taxa de entrega", Valor = Valor_Frete.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor por pessoa", Valor = getTotalPorPessoaGourmet.ToString("n2")},
                new TotaisMovimentoDroid { Descricao = "Valor final", Valor = Total_Final.ToString("n2")}
            };
            return listTotais;
        }
    }
}
