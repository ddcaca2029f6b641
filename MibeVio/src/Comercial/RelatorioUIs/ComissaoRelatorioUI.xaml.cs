// The Comissão report filter window, opened by RelatorioController and Saidas_View; it passes the parameters that ComissaoRelatorioUIResult accepts.
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Collections;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class ComissaoRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// makeParameter hands this object to every commission parameter as the seller. The search
        /// and lost-focus handlers replace it, and the search falls back to a new Funcionario when
        /// nothing is chosen.
        /// </summary>
        private Funcionario selVendedor = new Funcionario();

        /// <summary>The dates that the commission reports filter by.</summary>
        private static readonly TipoData[] tiposData = { TipoData.EMISSAO, TipoData.EFETIVACAO_ESTOQUE, TipoData.DIGITACAO, TipoData.DataSaida, TipoData.DATA_PREVISAO_OU_ENTREGA, TipoData.DATA_COMISSAO_PARCIAL };

        public ComissaoRelatorioUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            RelatorioFiltro.abrir(cbTipo, Tela.Rel_Comissoes, MenuModuloSub.Comissao, codigoRelatorio);
            // Each entry's text is the date type's description and its value is the enum's int as
            // a string. makeParameter reads it back with getIntValue and casts it to TipoData, and
            // index 0 makes EMISSAO the default.
            cbTipoData.ItemsSource = tiposData.Select(t => new ItemCombobox { Text = t.toStringDescription(), Value = t.toInt().ToString() }).ToList();
            cbTipoData.SelectedIndex = 0;
            cbShortcutData.fillShortcutData();
            // The branch picker starts on the logged-in branch.
            fcFilial.Filial = Login.get.copyFilial;
            // This runs after RelatorioFiltro.abrir has filled the report list, so the class
            // fields match whatever report is selected when the window opens.
            fillTipoRel();
            cbTipo.Focus();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>The class limits are read by the ABC report only.</summary>
        private void fillTipoRel()
        {
            llgClasses.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.VendedorAbc.Codigo) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The shortcut writes its start and end dates into txtDataIN and txtDataFN, which
            // makeParameter reads as the period.
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>The chosen report's parameter; each report code has its own parameter type.</summary>
        private RelComissaoParameter makeParameter()
        {
            // The period is read from the two date edits as they stand, whether they were typed or
            // filled by the shortcut.
            var periodo = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
            var tipoData = (TipoData)cbTipoData.getIntValue();
            int tipo = cbTipo.getIntValue();
            RelComissaoParameter parameter;

            // Every branch builds from the same branch, period, seller and date type. Choosing
            // VendedorAbc also reads the two class limits as decimals. A code with no match throws
            // ExceptionFP before any parameter exists, so the Produto line below is reached only
            // with a parameter.
            if (tipo.Equals(MenuReportItem.ComissaoPorProduto.Codigo)) parameter = new RelComissaoPorProdutoParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoPorVenda.Codigo)) parameter = new RelComissaoPorVendaParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoPorVendaLiquido.Codigo)) parameter = new ComissaoPorVendaLiquidaRelatorioParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoPorCliente.Codigo)) parameter = new RelComissaoClienteParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissoesPorClienteComissionado.Codigo)) parameter = new RelComissaoClienteComissionadoParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoResumoPorVendedor.Codigo)) parameter = new RelComissaoResumoPorVendedorParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoResumido.Codigo)) parameter = new RelComissaoResumidoParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.VendaDiariaPorVendedor.Codigo)) parameter = new RelComissaoVendaDiariaPorVendedorParameter(fcFilial.Filial, periodo, selVendedor, tipoData);
            else if (tipo.Equals(MenuReportItem.ComissaoPorRecebiveisEfetivados.Codigo))
                // The receivables paid in the period, as the financial analysis window asks for them.
                parameter = new RelComissaoRecebivelNaoEfetivadoParameter(fcFilial.Filial, periodo, selVendedor, tipoData) { Situacao = Financeiro_Conta.SITUACAO.EFETIVADO.toStringDescription() };
            else if (tipo.Equals(MenuReportItem.VendedorAbc.Codigo))
                parameter = new RelVendaPorVendedorAbcParameter(fcFilial.Filial, periodo, selVendedor, tipoData) { ClasseA = txtClasseA.getDecimalValue(), ClasseB = txtClasseB.getDecimalValue() };
            else throw new ExceptionFP("Selecione o tipo do relatório.");

            // The parameter leaves the product unset; the reports read it as "any product" when empty.
            parameter.Produto = new Produto();
            return parameter;
        }

        /// <summary>The status bar text; FilialComponent reports its lookup errors here through callWithParameter("setStatus").</summary>
        public void setStatus(string status = "") => bStatus.Content = status;

        /// <summary>
        /// imprimir receives makeParameter as a delegate, so the parameter is built at click time
        /// from the current fields. The lambda builds the result window from that parameter.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new ComissaoRelatorioUIResult(p));

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        private void callVendedorSearch(string start_filtro)
        {
            // The search window is disposed when the using block ends, after its choice has been
            // copied into selVendedor and shown.
            using (var search = new MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro))
            {
                search.ShowDialog();
                // If the search closes with selectedObject null, the seller resets to an empty
                // Funcionario.
                selVendedor = search.selectedObject ?? new Funcionario();
                fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Down in the seller box opens the search, pre-filtered with the text typed
            // so far.
            if (e.Key.Equals(Key.Down)) callVendedorSearch(txtVendedor.DisplayText);
        }

        /// <summary>An empty seller lists every seller's commissions.</summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            // A non-empty box is read as a seller code and loaded with FuncionarioBLL.get, e.g.
            // typing 12 loads seller 12; a cleared box resets to an empty Funcionario.
            selVendedor = txtVendedor.DisplayText.isNotEmpty() ? FuncionarioBLL.get(txtVendedor.getIntValue()) : new Funcionario();
            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e) => callVendedorSearch(txtVendedor.DisplayText);

        private void fillVendedor()
        {
            // A seller code of zero, as on an empty Funcionario, shows a blank box rather than 0.
            // The label shows the seller's name.
            txtVendedor.EditValue = selVendedor.Codigo.isNotZero() ? selVendedor.Codigo.ToString() : string.Empty;
            lblVendedor__Nome.Label = selVendedor.Nome;
        }
    }
}
