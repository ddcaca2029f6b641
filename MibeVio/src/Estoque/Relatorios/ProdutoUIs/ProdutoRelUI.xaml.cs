// The Produtos report filter window, opened by RelatorioController and Produto_View; it passes the parameters that ProdutoRelUIResult accepts.
using System.Windows;
using BLL;
using Entity;
using Entity.Collections;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;
using Entity.Parameters.Reports;
using Entity.Reports;
using Entity.Reports.Enums;
using MibeVio.Comercial.RelatorioUIs;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.Relatorios.ProdutoUIs
{
    public partial class ProdutoRelUI : DevExpress.Xpf.Core.ThemedWindow
    {
        public ProdutoRelUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            RelatorioFiltro.abrir(cbTipo, Tela.RelatorioProdutos, MenuModuloSub.Produto, codigoRelatorio);
            // The catalogue lists sale tables only; no table lists them all.
            cbTabela.ItemsSource = TabelaPrecoBLL.listAll(false);
            fillTipoRel();
            cbTipo.Focus();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>The price table and page break are read by the catalogue, the operation and state by the tax class report.</summary>
        private void fillTipoRel()
        {
            llgCatalogo.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.CatalogoProduto.Codigo) ? Visibility.Visible : Visibility.Collapsed;
            llgClasseImposto.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.ProdutosPorClasseImposto.Codigo) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>The chosen report's parameter; the product and classification filters are left empty, which lists every product.</summary>
        private ParameterReportBase makeParameter()
        {
            int tipo = cbTipo.getIntValue();

            if (tipo.Equals(MenuReportItem.CatalogoProduto.Codigo))
                return new CatalogoProdutoRelatorioParameter(Login.get.copyFilial, new Produto(), new ClassificacaoCollection(), new Classificacao_Mercadologica(), new ClasseImposto(),
                    cbTabela.SelectedItem as TabelaPreco ?? new TabelaPreco(), chkUmProdutoPorPagina.IsChecked == true);
            if (tipo.Equals(MenuReportItem.ProdutosPorClasseImposto.Codigo))
                return new ProdutoClasseImpostoRelatorioParameter(Login.get.copyFilial, new Produto(), new ClassificacaoCollection(), new Classificacao_Mercadologica(),
                    txtOperacao.getIntValue(), txtUf.DisplayText.Trim().ToUpper(), new ClasseImposto());
            throw new ExceptionFP("Selecione o tipo do relatório.");
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new ProdutoRelUIResult(p), validar: false);

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
