/*
 * Finds the tax-class operation entry that fits a movement item, by the movement's operation code
 * and the customer or supplier's UF. If no usable entry is already on the product's tax class, it
 * loads one through ClasseImpostoOperacaoBLL.get and appends it there. It then fills the automatic
 * ISS rate when that option is on and validates the entry. Finally it passes fresh IPI, ICMS, FCP,
 * PIS, COFINS, ICMS-credit and ISS objects, in that fixed order, to one CalculadoraImpostoStrategy
 * built for the item.
 */
using Entity;
using Entity.Imposto;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.ImpostoBLL
{
    public class CalculadoraImpostoStrategyBLL
    {
        public void calcularImposto(Movimento movimento, Movimento_Produto movimentoProduto)
        {
            // Takes the first entry whose operation code matches and whose UF list contains the
            // partner's UF; FirstOrDefault yields null when none match.
            var classeImpostoOperacaoItem = movimentoProduto.Produto.ClasseImposto
                .Operacoes.Where(i => i.Operacao__Codigo.Equals(movimento.Operacao.Codigo)
             && i.Ufs.Exists(j => j.Uf.Equals(movimento.Cli_For.UF))).FirstOrDefault();

            // An entry that exists but has an empty Ide counts as a miss, the same as null.
            if (classeImpostoOperacaoItem == null || classeImpostoOperacaoItem.Ide.isEmpty())
            {
                classeImpostoOperacaoItem = ClasseImpostoOperacaoBLL.get(movimentoProduto.Produto.ClasseImposto.Ide, movimento.Operacao.Codigo, movimento.Cli_For.UF);
                // Appending the loaded entry means a later call with the same product object finds
                // it in memory instead of loading it again.
                movimentoProduto.Produto.ClasseImposto.Operacoes.Add(classeImpostoOperacaoItem);
            }

            if (classeImpostoOperacaoItem.CalculoAutomaticoIssPerc)
                classeImpostoOperacaoItem.AliquotaIssPercAutomatico = TabelaSimplesNacionalBLL.getAliquotaIssPercAutomatico(movimentoProduto.Produto.AnexoSimplesNacional);

            // Runs after the lookup and any fallback, so a bad entry throws ExceptionFP, naming
            // the item's code, before any tax is calculated.
            isValidCalcular(classeImpostoOperacaoItem, movimentoProduto.Produto.getCodigo_PadraoFilial);

            CalculadoraImpostoStrategy calculadoraImpostoStrategy = new CalculadoraImpostoStrategy(movimentoProduto, classeImpostoOperacaoItem);

            Ipi ipi = new Ipi();
            Icms icms = new Icms();
            FundoCombatePobreza fundoCombatePobreza = new FundoCombatePobreza();
            Pis pis = new Pis();
            Cofins cofins = new Cofins();
            CreditoIcms creditoIcms = new CreditoIcms();
            Iss iss = new Iss();

            calculadoraImpostoStrategy.calcular(ipi);
            calculadoraImpostoStrategy.calcular(icms);
            calculadoraImpostoStrategy.calcular(fundoCombatePobreza);
            calculadoraImpostoStrategy.calcular(pis);
            calculadoraImpostoStrategy.calcular(cofins);
            calculadoraImpostoStrategy.calcular(creditoIcms);
            calculadoraImpostoStrategy.calcular(iss);
        }

        /// <summary>
        /// Rejects an entry with an empty tax-class id or an operation code of zero.
        /// </summary>
        private void isValidCalcular(ClasseImpostoOperacao classeImpostoOperacaoItem, string codigoPadraoFilial)
        {
            if (classeImpostoOperacaoItem.ClasseImposto__Ide.isEmpty())
                throw new ExceptionFP("Erro ao selecionar uma classe de imposto para o item " + codigoPadraoFilial);

            if (classeImpostoOperacaoItem.Operacao.Codigo.isZero())
                throw new ExceptionFP("Erro ao selecionar operação para o item " + codigoPadraoFilial);
        }
    }
}
