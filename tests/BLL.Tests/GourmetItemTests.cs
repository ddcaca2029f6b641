/*
 * Exercises the Movimento_ProdutoBLL, MovimentoBLL and DeliveryBLL rules for restaurant orders, on
 * in-memory movements built with linha. Most rules are checked through the ExceptionFP they throw:
 * which lines may be repeated or split, which orders may change delivery status or courier. A
 * split copies the marked lines and their live extras into a new movement, and a manufactured
 * item's composition keeps only some of its lines. The tests also confirm that the source
 * movement's line list is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class GourmetItemTests
    {
        /// <summary>
        /// Each line gets a new Ide, and tipo is stored as its description string. A line hangs
        /// from pai through Relacionado__Ide, and Guid.Empty means it has no parent.
        /// </summary>
        static Movimento_Produto linha(decimal qtde, Movimento_Produto pai = null, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.SAIDA) => new Movimento_Produto
        {
            Ide = Guid.NewGuid(), Qtde = qtde, Tipo = tipo.toStringDescription(),
            Relacionado__Ide = pai == null ? Guid.Empty : pai.Ide
        };

        [Fact]
        public void OnlyALiveMainLineIsRepeated()
        {
            var principal = linha(2);
            // A SAIDA line with no parent must pass without throwing, while a combined child, a
            // cancelled line and a blank line must each throw.
            Movimento_ProdutoBLL.isValidForRepetirItem(principal);

            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(linha(1, principal, Movimento_Produto.TIPO.COMBINADO)));
            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(linha(1, null, Movimento_Produto.TIPO.CANCELADO)));
            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(new Movimento_Produto()));
        }

        [Fact]
        public void ALineIsSplitOnlyWhenItHasMoreThanOneUnitAndNothingHangsFromIt()
        {
            var movimento = new Movimento();
            var comAdicional = linha(3);
            var unidade = linha(1);
            movimento.Produtos.Add(comAdicional);
            movimento.Produtos.Add(linha(1, comAdicional, Movimento_Produto.TIPO.ADICIONAL));
            movimento.Produtos.Add(unidade);

            // The line has three units but an ADICIONAL hangs from it, so it fails with the
            // related-items message; the single-unit line fails on quantity instead.
            var relacionado = Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.desmembraItem(movimento, comAdicional));
            Assert.Equal(ConstantManager.Exceptions.MovimentoExceptionConstant.DESMEMBRAMENTO_ITENS_RELACIONADOS, relacionado.Message);
            var umaUnidade = Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.desmembraItem(movimento, unidade));
            Assert.Equal(ConstantManager.Exceptions.MovimentoProdutoExceptionConstant.QTDE_DESMEBRAMENTO_INCORRETA, umaUnidade.Message);
            // Neither failure adds or removes lines.
            Assert.Equal(3, movimento.Produtos.Count);
        }

        [Fact]
        public void ASplitTakesTheMarkedLinesWithTheirLiveExtrasAsNewLinesAndTotalsThem()
        {
            var movimento = new Movimento { Ide = Guid.NewGuid() };
            movimento.Movimento_Mesa.Ide = Guid.NewGuid();
            var pizza = linha(1);
            pizza.Valor_Total = pizza.Valor_Final = 55m;
            var adicional = linha(1, pizza, Movimento_Produto.TIPO.ADICIONAL);
            var refrigerante = linha(1);
            refrigerante.Valor_Total = refrigerante.Valor_Final = 8m;
            // The pizza has one live and one cancelled extra; the soda is not marked.
            movimento.Produtos.AddRange(new[] { pizza, adicional, linha(1, pizza, Movimento_Produto.TIPO.ADICIONAL_CANCELADO), refrigerante });

            var desmembrado = MovimentoBLL.getMovimentoDesmembrado(movimento, new List<Guid> { pizza.Ide });

            // Only the pizza copy and its live extra come over; the cancelled extra and the
            // unmarked soda stay behind.
            Assert.Equal(2, desmembrado.Produtos.Count);
            var copiaPizza = Assert.Single(desmembrado.ProdutosOnlyEntradaSaida);
            Assert.NotEqual(pizza.Ide, copiaPizza.Ide);
            // The copied extra is relinked to the pizza copy's new Ide, not to the original.
            Assert.Equal(copiaPizza.Ide, desmembrado.Produtos.Single(i => i.Relacionado__Ide.isNotEmpty()).Relacionado__Ide);
            // The total is the pizza's 55.00, since the extra carries no value.
            Assert.Equal(55m, desmembrado.Total_Final);
            Assert.True(desmembrado.Ide.isEmpty() && desmembrado.Movimento_Mesa.Ide.isEmpty());
            // The new movement and its table record start without an Ide, and the table record
            // points back to the source movement.
            Assert.Equal(movimento.Ide, desmembrado.Movimento_Mesa.Movimento_Pai__Ide);
            Assert.Equal(4, movimento.Produtos.Count);
        }

        [Fact]
        public void AManufacturedLinesCompositionHoldsOnlyItsIngredientLines()
        {
            var lanche = linha(1);
            lanche.Composicao = new ProdutoComposicao { Ide = Guid.NewGuid() };
            var pao = linha(1, lanche, Movimento_Produto.TIPO.INDUSTRIA);
            var semQueijo = linha(1, lanche, Movimento_Produto.TIPO.INDUSTRIA_CANCELADO);
            var bacon = linha(1, lanche, Movimento_Produto.TIPO.ADICIONAL);

            var composicao = Movimento_ProdutoBLL.criaComposicaoForItemFabricado(lanche, new List<Movimento_Produto> { lanche, pao, semQueijo, bacon });

            // Of the four lines passed, two become ingredients, with Linha 1 then 0.
            Assert.Equal(new[] { 1, 0 }, composicao.Insumos.Select(i => i.Linha));
        }

        [Fact]
        public void DeliveryStatusAndCourierChangesNeedPickedOrdersThatAreStillOpen()
        {
            var semPedidos = Assert.Throws<ExceptionFP>(() => DeliveryBLL.setProntoPraEntregaTransaction(new List<Movimento>()));
            // An empty selection is rejected with this message.
            Assert.Equal("Selecione ao menos um registro.", semPedidos.Message);

            var baixado = new Movimento { Ide = Guid.NewGuid(), Delivery_Status = Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA.toInt() };
            var entregador = new Funcionario { Ide = Guid.NewGuid() };
            // An order whose delivery status is BAIXA cannot be given a courier.
            var comEntregaBaixada = Assert.Throws<ExceptionFP>(() => DeliveryBLL.setEntregadorForPedidoTransaction(new List<Movimento> { baixado }, entregador, true));
            Assert.Equal("Não é possível atribuir delivery para pedidos com o delivery cancelado ou baixado.", comEntregaBaixada.Message);
        }
    }
}
