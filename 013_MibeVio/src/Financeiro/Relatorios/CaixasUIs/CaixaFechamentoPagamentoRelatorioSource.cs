// Plainest layout of the till closing report by payment kind: one row per till entry the parameter picks.
using BLL.Reports;
using DevExpress.XtraReports.UI;
using CaixaRelatorioParameter = Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public class CaixaFechamentoPagamentoRelatorioSource : XtraReport
    {
        public CaixaFechamentoPagamentoRelatorioSource(CaixaRelatorioParameter.CaixaFechamentoFormaPagamentoRelatorioParameter parameter)
        {
            var header = new ReportHeaderBand();
            header.Controls.Add(new XRLabel() { Text = "Fechamento de caixa por forma de pagamento" });

            var detail = new DetailBand();
            foreach (string campo in new[] { "Filial.Nome", "Caixa.Nome", "FinanceiroCaixa.Data", "FinanceiroCaixa.Descricao", "FinanceiroCaixa.Dinheiro", "FinanceiroCaixa.Cheque",
                                             "FinanceiroCaixa.Cartao_Credito", "FinanceiroCaixa.Cartao_Debito", "FinanceiroCaixa.Parcelado_Total", "FinanceiroCaixa.Outros" })
            {
                var label = new XRLabel();
                label.ExpressionBindings.Add(new ExpressionBinding("Text", "[" + campo + "]"));
                detail.Controls.Add(label);
            }

            Bands.AddRange(new Band[] { header, detail });
            DataSource = CaixaFechamentoPagamentoRelatorioBLL.listMovimentacao(parameter);
        }
    }
}
