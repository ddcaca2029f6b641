/*
 * Shows the Ficha report in a themed window. The constructor checks the print permission, builds a
 * FichaUISource report from the given parameter, generates its pages and hands it to the
 * DocumentPreview viewer. After the window has loaded, the viewer's ribbon is switched to
 * simplified mode.
 */
using BLL;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using System.Linq;
using System.Windows;
using static Entity.Extensions;
using Entity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using ConstantManager;


namespace MibeVio.CRM.RelatoriosUIs.FichaUIs
{
    /// <summary>
    /// Interaction logic for FichaUIResult.xaml
    /// </summary>
    public partial class FichaUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        FichaParameter Parameter = new FichaParameter();

        /// <summary>
        /// Inicializa os componentes e valida se a tela pode ser acessada
        /// </summary>
        public FichaUIResult(FichaParameter parameter)
        {
            // This runs before InitializeComponent, so if the check throws, no UI is built and no
            // report is generated.
            CommonBLL.valPermissao(Tela.PermiteImprimirFicha, Tipo.Executar);

            InitializeComponent();
            Parameter = parameter;
            callFichaReport();
        }

        /// <summary>
        /// Prepara o DataSet e invocar o Relatório
        /// </summary>
        private void callFichaReport()
        {
            DevExpress.XtraReports.UI.XtraReport report = new FichaUISource(Parameter);

            // The pages are generated before the report is assigned, so the viewer receives a
            // document that is already built.
            report.CreateDocument();
            ((DocumentViewerControl)this.DocumentPreview).DocumentSource = report;
        }

        private void ThemedWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The ribbon belongs to the viewer's own visual tree, so it is found by walking the
            // viewer's visual children once the window is loaded.
            RibbonControl ribbon = LayoutTreeHelper.GetVisualChildren(DocumentPreview).OfType<RibbonControl>().FirstOrDefault();
            ribbon.AllowSimplifiedRibbon = true;
            ribbon.IsSimplified = true;
        }
    }
}
