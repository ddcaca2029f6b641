// Plainest layout of the till closing report: one row per till entry of the sessions the parameter picks.
using BLL;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public class RelCaixaFechamentoSource : XtraReport
    {
        public RelCaixaFechamentoSource(RelCaixaFechamentoParameter parameter)
        {
            var header = new ReportHeaderBand();
            header.Controls.Add(new XRLabel() { Text = "Fechamento de caixa" });

            var detail = new DetailBand();
            foreach (string campo in new[] { "Filial.Nome", "Caixa.Nome", "Data", "Descricao", "Dinheiro", "Cheque", "Cartao_Credito", "Cartao_Debito", "Parcelado_Total", "Outros" })
            {
                var label = new XRLabel();
                label.ExpressionBindings.Add(new ExpressionBinding("Text", "[" + campo + "]"));
                detail.Controls.Add(label);
            }

            Bands.AddRange(new Band[] { header, detail });
            DataSource = Financeiro_CaixaBLL.listMovimentacao(parameter);
        }
    }
}
