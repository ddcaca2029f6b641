/*
 * Tests the tax calculator on a single sale item. Helpers build operations for given states and a
 * sale to a customer in PR. calcularImposto picks the operation for the customer's state and
 * writes the CFOP, CST, bases, rates and tax values onto the item. When no class or operation can
 * be chosen, it throws ExceptionFP naming the item code.
 */
using System;
using System.Collections.Generic;
using BLL.ImpostoBLL;
using Entity;
using Util.Exceptions;
using Xunit;

namespace BLL.Tests
{
    public class CalculadoraImpostoTests
    {
        const int Venda = 5102;

        /// <summary>
        /// Each operation gets a fresh id and class id, one state, the sale operation code and the
        /// CFOP, and set then changes whatever a test needs.
        /// </summary>
        static ClasseImpostoOperacao operacao(string uf, Action<ClasseImpostoOperacao> set)
        {
            var o = new ClasseImpostoOperacao
            {
                Ide = Guid.NewGuid(), ClasseImposto__Ide = Guid.NewGuid(),
                Ufs = new List<ClasseImpostoOperacaoUf> { new ClasseImpostoOperacaoUf { Uf = uf } }
            };
            o.Operacao.Codigo = Venda;
            o.Cfop.Codigo = 5102;
            set(o);
            return o;
        }

        // An item of 200.00 with a 20.00 discount, so every base is 180.00, sold to a customer in PR.
        static (Movimento, Movimento_Produto) venda(params ClasseImpostoOperacao[] operacoes)
        {
            // Puts a new Filial on the shared login, so state left by other tests doesn't carry
            // over.
            Login.get.Filial = new Filial();
            var item = new Movimento_Produto { Valor_Total = 200m, Desc_Valor = 20m, Valor_Final = 180m };
            // The item's branch uses the normal regime, and that is why CSOSN comes back empty.
            item.Filial.RegimeTributario = (int)Filial.TIPO_REGIME_TRIBUTARIO.NORMAL;
            item.Produto.Codigo = "123";
            item.Produto.ClasseImposto.Operacoes.AddRange(operacoes);
            var mov = new Movimento { Operacao = new Operacao { Codigo = Venda }, Cli_For = new Cli_For { UF = "PR" } };
            return (mov, item);
        }

        [Fact]
        public void TaxesOfTheOperationForTheCustomersStateAreWrittenOnTheItem()
        {
            // There are two operations, and the SP one at 12 percent must be skipped because the
            // customer is in PR.
            var (mov, item) = venda(
                operacao("SP", o => { o.IcmsCst = "00"; o.IcmsPerc = 12; }),
                operacao("PR", o =>
                {
                    o.IcmsCst = "00"; o.IcmsPerc = 18; o.FcpPerc = 2;
                    o.IpiCst = "50"; o.IpiPerc = 10;
                    o.PisCofinsTipo = "01"; o.PisPerc = 1.65m; o.CofinsPerc = 7.6m;
                }));

            new CalculadoraImpostoStrategyBLL().calcularImposto(mov, item);

            Assert.Equal(5102, item.CFOP);
            Assert.Equal("00", item.ICMS_CST);
            Assert.Equal("", item.CSOSN);
            // The base is 200 minus the 20 discount, which is 180. ICMS at 18 percent of 180 is
            // 32.40, and FCP at 2 percent is 3.60.
            Assert.Equal(180.00m, item.Base_ICMS);
            Assert.Equal(18m, item.ICMS_Perc);
            Assert.Equal(32.40m, item.Valor_ICMS);
            Assert.Equal(3.60m, item.vFCP);
            // IPI at 10 percent of 180 is 18.00, and Valor_Final grows from 180 to 198 by that
            // IPI.
            Assert.Equal(180.00m, item.Base_IPI);
            Assert.Equal(18.00m, item.Valor_IPI);
            Assert.Equal(198.00m, item.Valor_Final);
            // On the same 180 base, PIS at 1.65 percent is 2.97 and COFINS at 7.6 percent is
            // 13.68.
            Assert.Equal(2.97m, item.Valor_PIS);
            Assert.Equal(13.68m, item.Valor_COFINS);
        }

        [Fact]
        public void AnOperationWithoutClassOrOperationCodeStopsWithTheItemCode()
        {
            // An empty class id makes the class selection fail, and the message carries the item
            // code 123.
            var (mov, item) = venda(operacao("PR", o => o.ClasseImposto__Ide = Guid.Empty));
            var ex = Assert.Throws<ExceptionFP>(() => new CalculadoraImpostoStrategyBLL().calcularImposto(mov, item));
            Assert.Equal("Erro ao selecionar uma classe de imposto para o item 123", ex.Message);

            (mov, item) = venda(operacao("PR", o => o.Operacao.Codigo = 0));
            // Code 0 on both the operation and the movement leaves no operation to select.
            mov.Operacao.Codigo = 0;
            ex = Assert.Throws<ExceptionFP>(() => new CalculadoraImpostoStrategyBLL().calcularImposto(mov, item));
            Assert.Equal("Erro ao selecionar operação para o item 123", ex.Message);
        }
    }
}
