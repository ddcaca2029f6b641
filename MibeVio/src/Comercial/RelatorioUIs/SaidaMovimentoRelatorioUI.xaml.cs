// The Movimento de vendas report filter window, opened by RelatorioController and Saidas_View; it passes the parameters that SaidaMovimentoRelatorioUIResult accepts.
using System.Windows;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class SaidaMovimentoRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        public SaidaMovimentoRelatorioUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            RelatorioFiltro.abrir(cbTipo, Tela.Saida_Rel_Movimentos, MenuModuloSub.MovimentoVendas, codigoRelatorio);
            cbEfetivacao.fillFrom_TIPO_BUSCA_MOVIMENTO();
            cbShortcutData.fillShortcutData();
            fcFilial.Filial = Login.get.copyFilial;
            cbTipo.Focus();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>The chosen report's parameter; each report code has its own parameter type, which carries the report as its grouping.</summary>
        private RelMovimentoParameter makeParameter()
        {
            var periodo = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
            int tipo = cbTipo.getIntValue();
            RelMovimentoParameter parameter;

            if (tipo.Equals(MenuReportItem.AgrupadoPorMovimento.Codigo)) parameter = new RelMovimentoPorMovimentoParameter(MenuReportItem.AgrupadoPorMovimento, fcFilial.Filial, periodo);
            else if (tipo.Equals(MenuReportItem.AgrupadoPorProduto.Codigo)) parameter = new RelMovimentoPorProdutoParameter(MenuReportItem.AgrupadoPorProduto, fcFilial.Filial, periodo);
            else if (tipo.Equals(MenuReportItem.ProdutoResumido.Codigo)) parameter = new RelMovimentoPorProdutoResumidoParameter(MenuReportItem.ProdutoResumido, fcFilial.Filial, periodo);
            else throw new ExceptionFP("Selecione o tipo do relatório.");

            parameter.Efetivacao = (Movimento.TIPO_BUSCA_MOVIMENTO)cbEfetivacao.getIntValue();
            return parameter;
        }

        /// <summary>The status bar text; FilialComponent reports its lookup errors here through callWithParameter("setStatus").</summary>
        public void setStatus(string status = "") => bStatus.Content = status;

        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new SaidaMovimentoRelatorioUIResult(p));

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
