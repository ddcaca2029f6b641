/*
 * Shows a print preview window for one romaneio by making it the only record of a
 * RomaneioUIPrintSource report and attaching that report to DocumentPreview.
 */
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Util.Extensions;

namespace MibeVio.Comercial.TransporteUIs.RomaneioUIs
{
    /// <summary>
    /// Interaction logic for RomaneioUIPrintResult.xaml
    /// </summary>
    public partial class RomaneioUIPrintResult : ThemedWindow
    {
        public RomaneioUIPrintResult(Entity.Romaneio romaneio)
        {
            InitializeComponent();
            // Stops construction with ExceptionFP when Ide is empty, so no window or report is
            // built.
            if (romaneio.Ide.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Não foram encontrados registros para o relatório");
            RomaneioUIPrintSource RomaneioUIPrintSourceModel = new RomaneioUIPrintSource();

            //LIST DATASOURCE
            RomaneioUIPrintSourceModel.DataSource = new List<Entity.Romaneio>()
            { romaneio };

            // Builds the document pages before the report is assigned to the preview control.
            RomaneioUIPrintSourceModel.CreateDocument();
            this.DocumentPreview.DocumentSource = RomaneioUIPrintSourceModel;

        }
    }
}
