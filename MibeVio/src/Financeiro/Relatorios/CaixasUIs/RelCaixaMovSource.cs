// Plainest layout of the till movement report: the parameters its window fills and one row per till entry.
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    /// <summary>
    /// Builds the whole layout in code: a header with the filter parameters, one detail row per
    /// data record, and a footer of closing balances. Parameters are referenced in expressions with
    /// "?Name", and data fields with "[Name]".
    /// </summary>
    public class RelCaixaMovSource : XtraReport
    {
        /// <summary>
        /// Unlike the other labels, the final-date caption and value are public fields, so code
        /// outside the constructor can reach them.
        /// </summary>
        public XRLabel lblDataFinalLabel = new XRLabel() { Text = "Data final" };
        public XRLabel lblDataFinalValue = new XRLabel();

        public RelCaixaMovSource()
        {
            // Every parameter is created invisible, so the report never prompts for it. Each name
            // must match a "?Name" expression in the bands below.
            foreach (string nome in new[] { "Filial", "Caixa", "Data", "DataFN", "SaldoFinal_Dinheiro", "SaldoFinal_Cheque", "SaldoFinal_Cartao",
                                            "SaldoFinal_CartaoCredito", "SaldoFinal_CartaoDebito", "SaldoFinal_Parcelado", "SaldoFinal_Outros" })
                Parameters.Add(new Parameter() { Name = nome, Visible = false });
            lblDataFinalValue.ExpressionBindings.Add(new ExpressionBinding("Text", "?DataFN"));

            var header = new ReportHeaderBand();
            header.Controls.Add(new XRLabel() { Text = "Movimentação de caixa" });
            header.Controls.Add(label("?Filial"));
            header.Controls.Add(label("?Caixa"));
            header.Controls.Add(label("?Data"));
            header.Controls.Add(lblDataFinalLabel);
            header.Controls.Add(lblDataFinalValue);

            var detail = new DetailBand();
            // Detail labels bind to fields of each data row through the bracket syntax. For
            // example, "Dinheiro" becomes "[Dinheiro]".
            foreach (string campo in new[] { "Data", "Descricao", "Dinheiro", "Cheque", "Cartao_Credito", "Cartao_Debito", "Parcelado_Total", "Outros" })
                detail.Controls.Add(label("[" + campo + "]"));

            var footer = new ReportFooterBand();
            // Each footer expression is built from a suffix. For example, "Cartao" becomes
            // "?SaldoFinal_Cartao", which must match a parameter name added above.
            foreach (string saldo in new[] { "Dinheiro", "Cheque", "Cartao", "CartaoCredito", "CartaoDebito", "Parcelado", "Outros" })
                footer.Controls.Add(label("?SaldoFinal_" + saldo));

            Bands.AddRange(new Band[] { header, detail, footer });
        }

        private static XRLabel label(string expressao)
        {
            var label = new XRLabel();
            label.ExpressionBindings.Add(new ExpressionBinding("Text", expressao));
            return label;
        }
    }
}
