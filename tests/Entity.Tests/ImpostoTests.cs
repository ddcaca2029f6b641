/*
 * Checks the taxes of one sale item by running the IPI, ICMS, FCP, PIS, COFINS and ISS calculators
 * in that order through CalculadoraImpostoStrategy, each writing its values onto the item. The
 * helpers make an item of quantity 1 on a normal-regime branch and a tax class with an ICMS code
 * and rate, so each test sets only the fields it cares about. The ICMS credit tests change the
 * shared Login.get.Filial and set an empty branch back afterwards. Some tests run the calculation
 * again on the same item or class to show a value being cleared.
 */
using Entity;
using Entity.Imposto;
using Util.Extensions;
using Xunit;

namespace Entity.Tests
{
    /// <summary>
    /// Taxes of a sale item, run in the order the sale calculation chains them.
    /// </summary>
    public class ImpostoTests
    {
        private static Movimento_Produto item(decimal total)
        {
            var mp = new Movimento_Produto { Qtde = 1, Valor_Total = total };
            // The normal regime makes ICMS follow the CST code; a Simples branch uses the CSOSN
            // instead, as the ICMS rules test shows.
            mp.Filial.RegimeTributario = Filial.TIPO_REGIME_TRIBUTARIO.NORMAL.toInt();
            return mp;
        }

        /// <summary>
        /// The default PIS/COFINS type "07" yields no PIS or COFINS value while keeping the base,
        /// as the PIS/COFINS test checks.
        /// </summary>
        private static ClasseImpostoOperacao classe(string icmsCst, decimal icmsPerc = 18) =>
            new ClasseImpostoOperacao { IcmsCst = icmsCst, IcmsPerc = icmsPerc, PisCofinsTipo = "07" };

        private static void calcular(Movimento_Produto mp, ClasseImpostoOperacao c)
        {
            // IPI is calculated before ICMS so that the IPI value is available when the ICMS base
            // adds it.
            var strategy = new CalculadoraImpostoStrategy(mp, c);
            strategy.calcular(new Ipi());
            strategy.calcular(new Icms());
            strategy.calcular(new FundoCombatePobreza());
            strategy.calcular(new Pis());
            strategy.calcular(new Cofins());
            strategy.calcular(new Iss());
        }

        [Fact]
        public void SaleItemGetsIpiIcmsPisAndCofins()
        {
            var mp = item(100);
            var c = classe("00");
            // IPI of 10% on 100 is 10, the ICMS base becomes 110, and 18% of it is 19.80.
            c.IpiCst = "50"; c.IpiPerc = 10; c.BcIcmsSomaIpi = true;
            // PIS and COFINS are taken on 100, not on 110, so the IPI stays out of their base:
            // 1.65% gives 1.65 and 7.6% gives 7.60.
            c.PisCofinsTipo = "01"; c.PisPerc = 1.65m; c.CofinsPerc = 7.6m;
            calcular(mp, c);
            Assert.Equal(10m, mp.Valor_IPI);
            Assert.Equal(110m, mp.Base_ICMS);
            Assert.Equal(19.80m, mp.Valor_ICMS);
            Assert.Equal(1.65m, mp.Valor_PIS);
            Assert.Equal(7.60m, mp.Valor_COFINS);
        }

        [Fact]
        public void IcmsBaseAddsFreightAndIpiEachByItsOwnFlag()
        {
            var mp = item(100);
            mp.Valor_Frete = 10;
            var c = classe("00");
            // Only freight is added here: 100 + 10 = 110, with the 10 of IPI left out.
            c.IpiCst = "50"; c.IpiPerc = 10; c.BcIcmsSomaFrete = true; c.BcIcmsSomaIpi = false;
            calcular(mp, c);
            Assert.Equal(110m, mp.Base_ICMS);

            // A fresh item is used so values from the first run do not carry over, while the class
            // is reused with the flags swapped.
            mp = item(100);
            c.BcIcmsSomaFrete = false; c.BcIcmsSomaIpi = true;
            mp.Valor_Frete = 10;
            calcular(mp, c);
            Assert.Equal(110m, mp.Base_ICMS);
        }

        [Fact]
        public void IcmsRules()
        {
            // Tax inside its own base: 82.00 at 18% is a base of 100.00.
            var mp = item(82);
            var c = classe("00");
            // The base is grossed up so the tax sits inside it: 82 / (1 − 0.18) = 100, and 18% of
            // 100 is 18.
            c.ImpostoIntegraBc = true;
            calcular(mp, c);
            Assert.Equal(100m, mp.Base_ICMS);
            Assert.Equal(18m, mp.Valor_ICMS);

            // Base reduction of 10%.
            mp = item(100);
            c = classe("20");
            // Code 20 cuts the base by 10%: 100 × 0.9 = 90, and 90 × 18% = 16.20.
            c.IcmsPercRedBc = 10;
            calcular(mp, c);
            Assert.Equal(90m, mp.Base_ICMS);
            Assert.Equal(16.20m, mp.Valor_ICMS);

            // A Simples branch keeps no own ICMS outside code 900.
            mp = item(100);
            mp.Filial.RegimeTributario = Filial.TIPO_REGIME_TRIBUTARIO.SIMPLES.toInt();
            calcular(mp, classe("102"));
            Assert.Equal(0m, mp.Valor_ICMS);
            Assert.Equal("102", mp.CSOSN);
        }

        [Fact]
        public void DeferredIcmsLeavesTheRestDue()
        {
            var mp = item(100);
            var c = classe("51");
            // The full tax on the operation is 18, half of it (9) is deferred, and the remaining 9
            // is what the item carries as ICMS.
            c.IcmsPercDiferido = 50;
            calcular(mp, c);
            Assert.Equal(18m, mp.vICMSOp);
            Assert.Equal(9m, mp.vICMSDif);
            Assert.Equal(9m, mp.Valor_ICMS);
        }

        [Fact]
        public void ExemptIcmsIsReportedNotCharged()
        {
            var mp = item(100);
            var c = classe("40", 0);
            // With a zero rate nothing is charged, and the relieved amount is 100 × 20 / (100 −
            // 20) = 25.
            c.IcmsPercDeson = 20;
            calcular(mp, c);
            Assert.Equal(25m, mp.vICMSDeson);
            Assert.Equal(0m, mp.Valor_ICMS);
        }

        [Fact]
        public void IcmsStIsTheMarginTaxLessTheOwnTax()
        {
            var mp = item(100);
            var c = classe("10");
            // A 50% margin makes the ST base 150; 18% of it is 27, minus the own tax of 18, leaves
            // 9.
            c.IcmsPercSt = 18; c.IcmsBcstMva = 50;
            calcular(mp, c);
            Assert.Equal(150m, mp.Base_ICMS_ST);
            Assert.Equal(9m, mp.Valor_ICMS_ST);

            // A code without substitution clears it.
            c.IcmsCst = "00";
            // Recalculating the same item under code 00 resets the earlier ST value to zero.
            calcular(mp, c);
            Assert.Equal(0m, mp.Valor_ICMS_ST);
        }

        [Fact]
        public void FcpIsNeverBelowOneCentWhenItHasARate()
        {
            var mp = item(100);
            var c = classe("00");
            // FCP of 2% on a base of 100 is 2.
            c.FcpPerc = 2;
            calcular(mp, c);
            Assert.Equal(2m, mp.vFCP);

            // 2% of 0.10 is 0.002, which is raised to the one-cent floor.
            mp = item(0.10m);
            calcular(mp, c);
            Assert.Equal(0.01m, mp.vFCP);
        }

        [Fact]
        public void PisCofinsOutsideTaxableCodesKeepOnlyTheBase()
        {
            var mp = item(100);
            var c = classe("00");
            c.PisPerc = 1.65m; c.CofinsPerc = 7.6m;
            calcular(mp, c);
            Assert.Equal(100m, mp.Base_PIS);
            Assert.Equal(0m, mp.Valor_PIS);
            Assert.Equal(0m, mp.Valor_COFINS);
        }

        [Fact]
        public void IcmsCreditTakesTheBranchRateFirst()
        {
            // The branch rate of 2.5% on 200 gives 5 and overrides the class rate of 1%; an empty
            // branch falls back to the class rate, giving 2.
            Login.get.Filial = new Filial { Simples_Perc_Aprov = 2.5m };
            var mp = item(200);
            var c = classe("101", 0);
            c.PercCredIcms = 1;
            new CalculadoraImpostoStrategy(mp, c).calcular(new CreditoIcms());
            Assert.Equal(5m, mp.Valor_Cred_ICMS);

            Login.get.Filial = new Filial();
            new CalculadoraImpostoStrategy(mp, c).calcular(new CreditoIcms());
            Assert.Equal(2m, mp.Valor_Cred_ICMS);
        }

        [Fact]
        public void SintegraIcmsCreditIsTheBranchPercentageOfTheBase()
        {
            // Sintegra credit is 2.5% of the item's ICMS base of 200, and the branch is reset
            // afterwards.
            Login.get.Filial = new Filial { Simples_Perc_Aprov = 2.5m, RegimeTributario = Filial.TIPO_REGIME_TRIBUTARIO.NORMAL.toInt() };
            var mp = item(200);
            mp.Base_ICMS = 200;
            Assert.Equal(5m, mp.getValorCreditoIcmsForSintegra);
            Login.get.Filial = new Filial();
        }

        [Fact]
        public void IssOfAServiceWithWithholdings()
        {
            var mp = item(200);
            // Only a service item with an operation that calculates ISS gets it: 5% of 200 is 10,
            // and the 1.5% IR withholding is 3.
            mp.Produto.Tipo = Produto.TIPO.SERVICO.toStringDescription();
            var c = classe("41", 0);
            c.Operacao.CalculaISS = true;
            c.IssCst = 1; c.IssAliquota = 5; c.IssRetido = true; c.IssIr = 1.5m;
            calcular(mp, c);
            Assert.Equal(10m, mp.IssValor);
            Assert.Equal(3m, mp.IssIrValor);

            // Goods are left alone.
            mp = item(200);
            calcular(mp, c);
            Assert.Equal(0m, mp.IssValor);
        }

        [Fact]
        public void SatCofinsGroupFollowsTheCofinsCode()
        {
            var mp = item(100);
            // The PIS group follows the PIS code, giving PISNT for 04, and the COFINS group
            // follows the COFINS code, giving COFINSAliq for 01.
            mp.PIS_CST = "04"; mp.COFINS_CST = "01";
            Assert.Equal("PISNT", mp.getGrupo_PIS_TipoSat);
            Assert.Equal("COFINSAliq", mp.getGrupo_COFINS_TipoSat);
        }
    }
}
