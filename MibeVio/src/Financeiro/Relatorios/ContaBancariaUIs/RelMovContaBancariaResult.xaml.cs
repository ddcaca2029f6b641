/*
 * Shows a bank-account movement report in a preview control: the constructor picks a report from
 * the parameter's runtime type, builds its document, then hands it to the preview.
 */
using Entity.Parameters.Reports.Financeiro;
using Util.Exceptions;

namespace MibeVio.Financeiro.Relatorios.ContaBancariaUIs {
    public partial class RelMovContaBancariaResult  {
        public RelMovContaBancariaResult(Entity.Parameters.Reports.ParameterReportBase parameter){
            InitializeComponent();
            var relatorio = MakeFactory(parameter);
            // Builds the report's pages before it is assigned as the preview's source.
            relatorio.CreateDocument();
            this.DocumentPreview.DocumentSource = relatorio;
        }

        private DevExpress.XtraReports.UI.XtraReport MakeFactory(Entity.Parameters.Reports.ParameterReportBase parameter) {
            // A parameter matching neither type reaches the exception below.
            if(parameter is RelMovContaBancariaPorDataParameter)
                 return new RelMovContaBancariaPorDataSource(parameter as RelMovContaBancariaParameter);
            if (parameter is RelMovContaBancariaPorContaParameter)
                return new RelMovContaBancariaPorContaSource(parameter as RelMovContaBancariaParameter);
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
