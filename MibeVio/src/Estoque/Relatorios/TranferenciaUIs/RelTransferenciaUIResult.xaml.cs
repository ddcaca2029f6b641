/*
 * Shows transfer reports in a DevExpress document preview. One constructor maps a report parameter
 * to its report class through MakeFactory. The other prints a single Transferencia. Both run
 * CreateDocument before setting the preview's DocumentSource.
 */
using System.Windows;
using Entity;
using Util.Collections;
using BLL;
using Entity.Parameters.Reports.Estoque;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using Entity.Parameters.Reports;
using Util.Exceptions;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    /// <summary>
    /// Interaction logic for RelTransferenciaUIResult.xaml
    /// </summary>
    public partial class RelTransferenciaUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        public RelTransferenciaUIResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            XtraReport report = this.MakeFactory(parameter);
            report.CreateDocument();
            this.DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// Checks the parameter type against the three transfer report types in order and builds
        /// the first match. Any other type throws ExceptionFP.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            if (parameter is RelTransferenciaDetalhadaParameter) return new RelTransferenciasDetalhadasSource(parameter as RelTransferenciaDetalhadaParameter);
            if (parameter is RelTransferenciaExtratoProdutoParameter) return new RelExtratoProdutoSource(parameter as RelTransferenciaExtratoProdutoParameter);
            if (parameter is RelTransferenciaFilialResumidoParameter) return new RelTransferenciaFilialResumidoSource(parameter as RelTransferenciaFilialResumidoParameter);           
            
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }

        /// <summary>
        /// The report takes a list as its data source, so the single transfer is wrapped in a
        /// one-item list. ExibirPreco defaults to true and is passed to the report class.
        /// </summary>
        public RelTransferenciaUIResult(Transferencia transferencia,bool ExibirPreco=true)
        {
            InitializeComponent();
            this.Title = "Transferência de produtos";

            List<Transferencia> data = new List<Transferencia>();
            data.Add(transferencia);

            RelTransferenciaImpressaoSource report = new RelTransferenciaImpressaoSource(ExibirPreco);
            report.DataSource = data;
            report.CreateDocument();
            this.DocumentPreview.DocumentSource = report;
        }

        

    }
}
