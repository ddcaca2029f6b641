/*
 * Opens a preview window for a customer sales report. The constructor picks a concrete XtraReport
 * from the runtime type of the parameter object, generates that report's document, and hands it to
 * the preview control. A parameter of any other type raises ExceptionFP before anything is shown.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Util.Exceptions;
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.RelatorioUIs
{
    /// <summary>
    /// Interação lógica para VendaClienteRelatorioUIResult.xaml
    /// </summary>
    public partial class VendaClienteRelatorioUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        public VendaClienteRelatorioUIResult(ParameterReportBase parameter)
        {
            // This must run first so that DocumentPreview exists when it is assigned below.
            InitializeComponent();

            var report =  MakeFactory(parameter);

            // The pages are generated here, before the preview receives the report.
            report.CreateDocument();

            DocumentPreview.DocumentSource = report;
        }

        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // The type checks run in order, and the first match wins. A null parameter matches
            // none of them, so it ends in the exception.
            if (parameter is VendaPorClienteRelatorioParameter)
                return new VendaClienteRelatorioUISourcePorCliente(parameter as VendaPorClienteRelatorioParameter);
            else if (parameter is RelClientesPorNFParameter)
                return new RelatoriosUIs.VendaClienteRelatorioUISourcePorNf(parameter as RelClientesPorNFParameter);
            else if (parameter is RelVendaPorClienteAbcParameter)
                return  new VendaClienteRelatorioUISourceAbc(parameter as RelVendaPorClienteAbcParameter);
            else if (parameter is RelVendaPorClienteProdutoParameter)
                return new VendaClienteRelatorioUISourceProduto(parameter as RelVendaPorClienteProdutoParameter);
            else if(parameter is RelVendaPorClienteMovimentoParameter)
                return new VendaClienteRelatorioUISourceMovimento(parameter as RelVendaPorClienteMovimentoParameter);
            else 
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }     
    }
}
