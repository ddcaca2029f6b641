/*
 * Builds a movement report for one Caixa and shows it in the window's DocumentPreview. Each
 * constructor gathers Financeiro_Caixa rows into lo and fills the RelCaixaMovSource parameters:
 * Filial and Caixa headers, start and end dates, and one final balance per payment type. It then
 * binds lo as the data source and generates the document. The first constructor covers a date
 * range and reads final balances from a stored balance record. The second covers one
 * Financeiro_Caixa_Mov and sums its rows.
 */
using BLL;
using DevExpress.XtraPrinting;
using Entity;
using System;
using System.Linq;
using Util.Extensions;
using DevExpress.Xpf.Core;
using System.Windows;
using DevExpress.Xpf.Printing;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    /// <summary>
    /// Interação lógica para RelCaixaMovUIResult.xaml
    /// </summary>
    public partial class RelCaixaMovUIResult : ThemedWindow
    {
        private DateTime dataIN, dataFN;
        private Filial selFilial;
        private Caixa selCaixa;
        /// <summary>
        /// The rows bound as the report data source, kept for the window's lifetime.
        /// </summary>
        private IQueryable<Financeiro_Caixa> lo;

        /// <summary>
        /// Para relatório de movimentação por dia
        /// </summary>
        /// <param name="filial">Filial</param>
        /// <param name="caixa">Caixa</param>
        /// <param name="data">DataMovimento</param>
        public RelCaixaMovUIResult(Filial filial, Caixa caixa, DateTime data, DateTime datafn)
        {
            InitializeComponent();

            selFilial = filial;
            selCaixa = caixa;
            this.dataIN = data;
            this.dataFN = datafn;

            // The BLL queries use the logged-in user's Filial code, while the header parameter
            // shows the passed filial.
            DateTime dataAux = Financeiro_CaixaBLL.getLastDataMovimentoCaixa(Login.get.Filial.Codigo, selCaixa.Codigo, dataIN, dataFN);

            // A result of 1900-01-01 is treated as "no movement found", so the balance is looked
            // up as of dataFN, the end of the range.
            if (dataAux == new DateTime(1900, 1, 1))
                dataAux = dataFN;


            // This single balance record supplies all seven SaldoFinal parameters below.
            Financeiro_Caixa ult = Financeiro_CaixaBLL.getUltimo_Saldo(Login.get.Filial.Codigo, selCaixa.Codigo, dataAux);
            lo = Financeiro_CaixaBLL.listByDate(Login.get.Filial.Codigo, selCaixa.Codigo, dataIN, dataFN).AsQueryable();

            RelCaixaMovSource report = new RelCaixaMovSource();
            report.Parameters["Filial"].Value = selFilial.Codigo + " - " + selFilial.Nome;
            report.Parameters["Caixa"].Value = selCaixa.Codigo + " - " + selCaixa.Nome;
            report.Parameters["Data"].Value = dataIN;
            report.Parameters["DataFN"].Value = dataFN;

            report.Parameters["SaldoFinal_Dinheiro"].Value = ult.Dinheiro;
            report.Parameters["SaldoFinal_Cheque"].Value = ult.Cheque;
            report.Parameters["SaldoFinal_Cartao"].Value = ult.Cartao;
            report.Parameters["SaldoFinal_CartaoCredito"].Value = ult.Cartao_Credito;
            report.Parameters["SaldoFinal_CartaoDebito"].Value = ult.Cartao_Debito;
            report.Parameters["SaldoFinal_Parcelado"].Value = ult.Parcelado_Total;
            report.Parameters["SaldoFinal_Outros"].Value = ult.Outros;

            // DataSource must be set before CreateDocument, which builds the pages the preview
            // then displays.
            report.DataSource = lo;
            report.CreateDocument();

            DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// Para relatório de movimentação por caixa
        /// </summary>
        /// <param name="filial">Filial</param>
        /// <param name="cx_Mov">Financeiro_Caixa_Mov</param>
        public RelCaixaMovUIResult(Filial filial, Financeiro_Caixa_Mov cx_Mov)
        {
            InitializeComponent();

            selFilial = filial;
            selCaixa = CaixaBLL.get(cx_Mov.Caixa);
            lo = Financeiro_CaixaBLL.listByCaixa_Mov(cx_Mov.Ide);

            RelCaixaMovSource report = new RelCaixaMovSource();
            report.Parameters["Filial"].Value = selFilial.Codigo + " - " + selFilial.Nome;
            report.Parameters["Caixa"].Value = selCaixa.Codigo + " - " + selCaixa.Nome;
            report.Parameters["Data"].Value = cx_Mov.Abertura;
            report.Parameters["DataFN"].Value = cx_Mov.Fechamento;

            // Final balances here are column sums over this session's rows, so Dinheiro rows of 50
            // and -20 give 30.
            report.Parameters["SaldoFinal_Dinheiro"].Value = lo.Sum(i => i.Dinheiro);
            report.Parameters["SaldoFinal_Cheque"].Value = lo.Sum(i => i.Cheque);
            report.Parameters["SaldoFinal_Cartao"].Value = lo.Sum(i => i.Cartao);
            report.Parameters["SaldoFinal_CartaoCredito"].Value = lo.Sum(i => i.Cartao_Credito);
            report.Parameters["SaldoFinal_CartaoDebito"].Value = lo.Sum(i => i.Cartao_Debito);
            report.Parameters["SaldoFinal_Parcelado"].Value = lo.Sum(i => i.Parcelado_Total);
            report.Parameters["SaldoFinal_Outros"].Value = lo.Sum(i => i.Outros);

            report.DataSource = lo;
            // Both end-date labels stay visible only when isNotDefaultDate reports that Fechamento
            // is not the default date.
            report.lblDataFinalLabel.Visible = cx_Mov.Fechamento.isNotDefaultDate();
            report.lblDataFinalValue.Visible = cx_Mov.Fechamento.isNotDefaultDate();
            report.CreateDocument();

            DocumentPreview.DocumentSource = report;
        }
    }
}
