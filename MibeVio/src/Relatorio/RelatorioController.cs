/*
 * Opens the report window that matches a menu entry's report kind. The single static method
 * compares the item's MenuModuloSub against each known value in turn. It builds the matching
 * report window from the item's identifier and shows it without waiting. No reference to the
 * window is kept.
 */
using MibeVio.Comercial.RelatorioUIs;
using MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs;
using MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs;
using MibeVio.Configuracoes.CustomReportUIs;
using MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs;
using MibeVio.Estoque.Relatorios.EntradasUIs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Estoque.Relatorios.PrecosUIs;
using MibeVio.Estoque.Relatorios.ProdutoUIs;
using MibeVio.Estoque.Relatorios.TranferenciaUIs;
using MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs;
using MibeVio.Financeiro.Relatorios.CaixasUIs;
using MibeVio.Financeiro.Relatorios.ContaBancariaUIs;
using MibeVio.Financeiro.Relatorios.ContaPagarUIs;
using MibeVio.Financeiro.Relatorios.ContasPagasUIs;
using MibeVio.Financeiro.Relatorios.CreditoUIs;
using MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs;
using MibeVio.Financeiro.Relatorios.RecebiveisUIs;
using System.Windows;

namespace MibeVio.Relatorio
{
    /// <summary>
    /// Holds only a static method, so it keeps no state between calls.
    /// </summary>
    public class RelatorioController
    {
        /// <summary>
        /// menuReportItem must not be null, because its MenuModuloSub is read at once. Codigo is
        /// passed to almost every window, but the custom report filter receives Ide instead. Show
        /// opens non-modal windows, so the method returns at once, and two calls open two separate
        /// windows.
        /// </summary>
        public static void openRelatorio(Entity.Reports.MenuReportItem menuReportItem)
        {
            // The first matching branch wins and the rest are skipped. A value with no branch
            // opens nothing and raises no error. AcertoEmprestimoVenda and AcertoEmprestimoCompra
            // both open AcertoEmprestimoRelatorioUI and differ only in the direction passed: SAIDA
            // for the sale entry and ENTRADA for the purchase entry. A new report kind needs its
            // own branch in this chain to open anything.
            if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.RelatorioRemessa)) new VendaClienteRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.GraficoVendas)) new GraficoSaidaRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.MovimentoVendas)) new SaidaMovimentoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Lucratividade)) new LucratividadeRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Comissao)) new ComissaoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.ProdutoVendido)) new VendaProdutoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.OrdemServico)) new OrdemServicoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.AcertoEmprestimoVenda)) new AcertoEmprestimoRelatorioUI(Entity.Operacao.ENTRADA_SAIDA.SAIDA, menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.ESTOQUE_INVENTARIO)) new EstoqueRelUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.TabelaPreco)) new ProdutoPrecoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Entrada)) new RelEntradasUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Transferencia)) new RelTransferenciaUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.AcertoEmprestimoCompra)) new AcertoEmprestimoRelatorioUI(Entity.Operacao.ENTRADA_SAIDA.ENTRADA, menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Cliente)) new CadastroClienteRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Caixa)) new RelCaixaFechamentoUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.CaixaMov)) new RelCaixaMovUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.RecebivelAberto)) new RecebivelAbertoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.RecebivelPago)) new RecebivelPagoRelatorioUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.AnaliseFinanceira)) new RelAnaliseFinanceiraUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.ContaPagarModulo)) new ContaPagarRelUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.ContaPagas)) new ContaPagasRelUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.CreditoCliente)) new CreditoRelUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.ContaBancaria)) new ContaBancariaRelUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.NFe)) new Comercial.SaidaUIs.NFe_ReportUI(menuReportItem.Codigo).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.CustomReport)) new CustomReportUIFilter(menuReportItem.Ide).Show();
            else if (menuReportItem.MenuModuloSub.Equals(Entity.Reports.Enums.MenuModuloSub.Produto)) new ProdutoRelUI(menuReportItem.Codigo).Show();
        }
    }
}
