/*
 * Builds the item, service and payment lists and the totals used when a movement is printed. When
 * the operation asks for grouped printing, eligible item lines are merged into one row per
 * product, grade and unit price, and optionally per seller. Lines that can't be merged are
 * appended after the merged rows unchanged. The chosen list is then sorted by the requested field.
 * Line numbering, lookup of a line by number, root-parent lookup, profit margin and quantity and
 * surcharge totals all read the same item lists of the movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Util.Exceptions;
using Util.Extensions;
using static Entity.LayoutImpressao;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        #region Métodos Opções de Impressão
        /// <summary>
        /// Merges eligible lines into one row per key, with quantities and money fields summed.
        /// Eligibility is checked against produtosNaoCancelados. When agruparVendedor is false, the
        /// seller part of the key is Guid.Empty, so sellers merge together. Produto, Ide and
        /// Vendedor come from the first line of each group. Example: lines of one product at unit
        /// price 10 with Qtde 1 and 2 give one row with Qtde 3 and the two Valor_Total values
        /// added.
        /// </summary>
        private static List<Movimento_Produto> createListAgrupadaDeItens(List<Movimento_Produto> itensParaAgrupar, List<Movimento_Produto> produtosNaoCancelados, bool agruparVendedor)
        {
            var produtosAgrupados = itensParaAgrupar.Where(i => i.isEnabelForAgrupado(produtosNaoCancelados)).ToList() ?? new List<Movimento_Produto>();

            var libAgrupada = produtosAgrupados.
                                    GroupBy(mp => new
                                            {
                                                mp.Produto__Codigo,
                                                mp.Produto__Ide,
                                                mp.ProdutoGrade__Ide,
                                                mp.Valor_Unit,
                                                Vendedor__Ide = agruparVendedor == true ? mp.Vendedor__Ide : Guid.Empty
                                            },
                                            mp => new { mp }).
                                    Select(gmp => new
                                        {
                                            gmp,
                                            qtd = gmp.Sum(i => i.mp.Qtde)
                                        }).
                                    Select(e => new
                                    {
                                        e,
                                        valTot = e.gmp.Sum(i => i.mp.Valor_Total)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        descValorTot = e.e.gmp.Sum(i => i.mp.Desc_Valor)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        promoValorTot = e.e.e.gmp.Sum(i => i.mp.Valor_Promocao)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        freteTot = e.e.e.e.gmp.Sum(i => i.mp.Valor_Frete)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        outroValorTot = e.e.e.e.e.gmp.Sum(i => i.mp.Valor_Outro)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        valFin = e.e.e.e.e.e.gmp.Sum(i => i.mp.Valor_Final)
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        prod = e.e.e.e.e.e.e.gmp.Select(i => i.mp.Produto).First()
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        ide = e.e.e.e.e.e.e.e.gmp.Select(i => i.mp.Ide).First()
                                    }).
                                    Select(e => new
                                    {
                                        e,
                                        vendedor = e.e.e.e.e.e.e.e.e.gmp.Select(i => i.mp.Vendedor).First()
                                    }).
                                    Select(e => new Movimento_Produto
                                    {
                                        Produto__Codigo = e.e.e.e.e.e.e.e.e.e.gmp.Key.Produto__Codigo,
                                        Produto__Ide = e.e.e.e.e.e.e.e.e.e.gmp.Key.Produto__Ide,
                                        ProdutoGrade__Ide = e.e.e.e.e.e.e.e.e.e.gmp.Key.ProdutoGrade__Ide,
                                        Produto = e.e.e.prod,
                                        Valor_Unit = e.e.e.e.e.e.e.e.e.e.gmp.Key.Valor_Unit,
                                        Qtde = e.e.e.e.e.e.e.e.e.e.qtd,
                                        Desc_Valor = e.e.e.e.e.e.e.e.descValorTot,
                                        Valor_Promocao = e.e.e.e.e.e.e.promoValorTot,
                                        Valor_Frete = e.e.e.e.e.e.freteTot,
                                        Valor_Outro = e.e.e.e.e.outroValorTot,
                                        Valor_Total = e.e.e.e.e.e.e.e.e.valTot,
                                        Valor_Final = e.e.e.e.valFin,

                                        Ide = e.e.ide,
                                        Vendedor = e.vendedor,
                                    }).ToList() ?? new List<Movimento_Produto>();

            // Lines not eligible for merging are kept as they are and placed after all merged
            // rows, so merging changes line order.
            libAgrupada.AddRange(itensParaAgrupar.Where(i => i.isNotEnabelForAgrupado(produtosNaoCancelados)));

            return libAgrupada.ToList() ?? new List<Movimento_Produto>();

        }

        public List<Movimento_Produto> ProdutosAgrupadosToPrint()
        {
            // Merges the entry/exit lines without splitting by seller.
            return createListAgrupadaDeItens(this.ProdutosOnlyEntradaSaida, ProdutosNaoCancelados, false);
        }
        /// <summary>
        /// Uses the given list both as the lines to merge and as the reference list for the
        /// eligibility check.
        /// </summary>
        public static List<Movimento_Produto> ProdutosAgrupadosToPrintAgruparVendedor(List<Movimento_Produto> produtosParaAgrupar)
        {
            return createListAgrupadaDeItens(produtosParaAgrupar, produtosParaAgrupar, true);
        }
        public List<Movimento_Produto> ProdutosAgrupadosToPrintAgruparVendedor()
        {
            return createListAgrupadaDeItens(ProdutosOnlyEntradaSaida, ProdutosNaoCancelados, true);
        }

        public List<Movimento_Produto> ServicoAgrupadoToPrint
        {
            // Merges without seller first, then keeps only the rows whose product is a service.
            get { return ProdutosAgrupadosToPrint().Where(i => i.Produto.isServico()).ToList(); }
        }
        /// <summary>
        /// Despite the name, services are removed from the result unless cancelados is true.
        /// </summary>
        public List<Movimento_Produto> listProdutoAndServicoOrdenados(CAMPO_ORDENACAO orderField, bool cancelados = false, TIPO_IMPRESSAO_TICKET layoutImpressao = TIPO_IMPRESSAO_TICKET.GERAL)
        {
            // Cancelled lines are taken as they are. Otherwise the kitchen layout checks
            // ImprimeAgrupadoCozinha and merges per seller, and any other layout checks
            // Imprime_Agrupado and merges without seller. When the flag checked is false, the
            // unmerged entry/exit lines are used.
            List<Movimento_Produto> produtosDesordenadosToPrintAgrupado = cancelados == true ? ProdutosCancelados :
                                                                            (layoutImpressao.Equals(TIPO_IMPRESSAO_TICKET.COZINHA) == true ? Operacao.ImprimeAgrupadoCozinha : Operacao.Imprime_Agrupado) == true ? ((layoutImpressao.Equals(TIPO_IMPRESSAO_TICKET.COZINHA) == true) ? ProdutosAgrupadosToPrintAgruparVendedor() : ProdutosAgrupadosToPrint()) : ProdutosOnlyEntradaSaida;

            // Cancelled lines keep their services. Only the active list is restricted to
            // non-services.
            if (cancelados == false)
                produtosDesordenadosToPrintAgrupado = produtosDesordenadosToPrintAgrupado.Where(i => i.Produto.isNotServico()).ToList();

            return ordernarProdutoAndServicoToPrint(produtosDesordenadosToPrintAgrupado, orderField);

        }
        public List<Movimento_Produto> listServicoOrdenados(CAMPO_ORDENACAO orderField, bool cancelados = false)
        {
            // With cancelados set, the whole cancelled list is passed on without a service filter.
            // Otherwise Imprime_Agrupado picks between merged and unmerged service lines.
            List<Movimento_Produto> servicosDesordenadosToPrintAgrupado = cancelados == true ? ProdutosCancelados :
                                                                        this.Operacao.Imprime_Agrupado == true ? ServicoAgrupadoToPrint : ServicosOnlyEntradaSaida;




            return ordernarProdutoAndServicoToPrint(servicosDesordenadosToPrintAgrupado, orderField);
        }
        /// <summary>
        /// Sorting is stable, so lines with equal keys keep the order in which they were built.
        /// </summary>
        private List<Movimento_Produto> ordernarProdutoAndServicoToPrint(IEnumerable<Movimento_Produto> listaDesordenada, CAMPO_ORDENACAO orderField)
        {
            switch (orderField)
            {
                case CAMPO_ORDENACAO.LANCAMENTO: return listaDesordenada.OrderBy(i => i.Linha).ToList();
                case CAMPO_ORDENACAO.CODIGO_PADRAO_FILIAL: return listaDesordenada.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
                case CAMPO_ORDENACAO.NOME: return listaDesordenada.OrderBy(i => i.Produto.Nome).ToList();
                case CAMPO_ORDENACAO.LOCALIZACAO: return listaDesordenada.OrderBy(i => i.Produto.Localizacao).ToList();
                // A field with no case here yields an empty list, so nothing would be printed for
                // it.
                default: return new List<Movimento_Produto>();
            }
        }

        public List<Movimento_Financeiro> FinanceiroOnlyAtivos
        {
            // Only payment entries whose status is not deleted are kept.
            get { return Financeiro.Where(i => i.Status.isNotApagado()).ToList(); }
        }

        public List<Movimento_Financeiro> FinanceiroOnlyAtivosByFinalidade(Movimento_Financeiro.FINALIDADE finalidade)
        {
            // Finalidade is stored as a number, so the enum is converted with toInt before
            // comparing.
            return FinanceiroOnlyAtivos.Where(i => i.Finalidade.Equals(finalidade.toInt())).ToList();
        }

        /// <summary>
        /// Assumes the entry/exit lines are numbered 1 to n, so the next free number is the count
        /// plus one.
        /// </summary>
        public int getNextLinha()
        {
            return ProdutosOnlyEntradaSaida.Count() + 1;
        }
        public int getNextLinhaToGourmet()
        {
            return ProdutosOnlySaidaToGourmet.Count() + 1;
        }
        /// <summary>
        /// Follows Relacionado__Ide upward through the non-cancelled lines until it reaches a line
        /// with no parent, and returns that top line. If a parent id isn't found among those lines,
        /// a new empty Movimento_Produto is returned instead.
        /// </summary>
        public Movimento_Produto getRelacionadoPaiPrincipal(Movimento_Produto movimentoProdutoFilho)
        {
            Movimento_Produto movimentoProdutoPai = ProdutosNaoCancelados.FirstOrDefault(i => i.Ide.Equals(movimentoProdutoFilho.Relacionado__Ide)) ?? new Movimento_Produto();
            if (movimentoProdutoPai.Relacionado__Ide.isNotEmpty())
                movimentoProdutoPai = getRelacionadoPaiPrincipal(movimentoProdutoPai);

            return movimentoProdutoPai;
        }
        /// <summary>
        /// Accepts line numbers from 1 to the entry/exit count. Example: with 3 such lines, 3 is
        /// searched and 4 throws. The search runs over all Produtos, and First throws if no line
        /// has that number.
        /// </summary>
        public Movimento_Produto getLinhaProd(int linha)
        {
            if (linha > 0 && linha < getNextLinha())
                return this.Produtos.Where(e => e.Linha.Equals(linha)).First();
            else
                throw new ExceptionFP("Linha inválida!");
        }

        /// <summary>
        /// Margin on sale-type lines (Tipo "S") as a percentage of net sales. Each value is rounded
        /// to two decimals by a round trip through the "n" format in the current culture.
        /// </summary>
        public decimal getTotal_Lucro_Perc_Mov
        {
            get
            {
                Decimal totVendas = decimal.Zero;
                Decimal totCusto = decimal.Zero;

                foreach (Movimento_Produto e in this.Produtos.Where(e => e.Tipo.Equals('S'.ToString())))
                {
                    totVendas += decimal.Parse(e.Valor_Total.ToString("n")) - decimal.Parse(e.getValorDescontoTotal.ToString("n"));
                    totCusto += decimal.Parse(e.Total_Custo.ToString("n"));
                }

                // Returns zero unless both totals are positive, which also avoids dividing by
                // zero. Example: sales 200 and cost 150 give (200 - 150) / 200 * 100 = 25.00.
                decimal retorno = (totCusto > decimal.Zero) && (totVendas > decimal.Zero) ? decimal.Parse((((totVendas - totCusto) / totVendas) * 100).ToString("n")) : decimal.Zero;

                return retorno;
            }
        }

        /// <summary>
        /// The setter discards any value, so the count always reflects the current lines.
        /// </summary>
        public int getQtde_Itens { get { return ProdutosOnlyEntradaSaida.Count(); } private set { } }

        public string getQtde_Total
        {
            get
            {

                Decimal qtdTotal = ProdutosOnlyEntradaSaida.Sum(i => i.Qtde);

                // Shows as many decimals as the most precise product needs, or none when there are
                // no lines. Example: Qtde 1.5 and 2 with Qtde_Decimal 3 and 0 show the sum 3.5
                // with three decimals.
                return qtdTotal.ToString(string.Format("n{0}", ProdutosOnlyEntradaSaida.Select(i => i.Produto.Qtde_Decimal).DefaultIfEmpty(0).Max()));
            }
        }

        public decimal getTotal_Comissao { get { return ProdutosOnlyEntradaSaida.Sum(i => i.Comissao); } private set { } }

        public decimal getTotalBaseImpostoOnlyProduto() { return ProdutosOnlyEntradaSaida.Sum(i => i.TotalBaseImposto); }

        public decimal getTotalBaseImpostoOnlyServico() { return ServicosOnlyEntradaSaida.Sum(i => i.TotalBaseImposto); }

        /// <summary>
        /// Commission adds to the surcharge only on lines with SomaComissao set. Valor_Outro is
        /// always added.
        /// </summary>
        public decimal getTotalAcrescimos { get { return ProdutosOnlyEntradaSaida.Sum(i => (i.SomaComissao == true ? i.Comissao : decimal.Zero) + i.Valor_Outro); } private set { } }

        /// <summary>
        /// Marked DataMember so it is serialized with the movement. It adds the movement-level
        /// freight to the line surcharges.
        /// </summary>
        [DataMember]
        public decimal getTotalAcrescimosDroid
        {
            get
            {
                return this.getTotalAcrescimos + this.Valor_Frete;
            }
        }
        #endregion
    }
}
