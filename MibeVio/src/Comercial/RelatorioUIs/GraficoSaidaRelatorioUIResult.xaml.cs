/*
 * Shows a preview of one chart report: the constructor picks the report class matching the
 * parameter's concrete type, builds its document and binds it to the preview control.
 */
using BLL;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;

namespace MibeVio.Comercial.RelatorioUIs {
    /// <summary>
    /// Interaction logic for GraficoSaidaRelatorioUIResult.xaml
    /// </summary>
    public partial class GraficoSaidaRelatorioUIResult : DevExpress.Xpf.Core.ThemedWindow {
        public GraficoSaidaRelatorioUIResult(ParameterReportBase parameter) {
            InitializeComponent();
            XtraReport loFactory = MakeFactory(parameter);
            // The document is generated before binding so the preview has pages to show.
            loFactory.CreateDocument();
            DocumentPreview.DocumentSource = loFactory;
        }

        private XtraReport MakeFactory(ParameterReportBase parameter) { 
            // Types are checked in order; any other parameter type throws ExceptionFP, which the
            // caller's print handler catches and shows.
            if (parameter is VendaPorDiaSemanaRelatorioParameter) return new RelVendaPorDiaSemanaResumidoSource(parameter as VendaPorDiaSemanaRelatorioParameter);
            else if (parameter is VendaPorHoraRelatorioParameter) return new GraficoSaidaRelatorioUISourceVendaPorHora(parameter as VendaPorHoraRelatorioParameter);
            else throw new ExceptionFP("Modelo do relatório não encontrado.");
        } 
    }
}
