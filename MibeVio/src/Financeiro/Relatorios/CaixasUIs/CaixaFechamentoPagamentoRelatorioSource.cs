// The layout of the CaixaFechamentoPagamentoRelatorioSource report, whose designer file is missing: a blank report that loads its data from CaixaFechamentoPagamentoRelatorioBLL.listMovimentacao.
using BLL.Reports;
using DevExpress.XtraReports.UI;
using Entity;
using CaixaRelatorioParameter = Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public class CaixaFechamentoPagamentoRelatorioSource : XtraReport
    {
        public CaixaFechamentoPagamentoRelatorioSource(CaixaRelatorioParameter.CaixaFechamentoFormaPagamentoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(CaixaFechamentoPagamentoRelatorioBLL.listMovimentacao(parameter));
        }
    }
}
