/*
 * After the report prints, stamps a watermark on every page when the note data in selObj is
 * neither authorized, nor in contingency, nor of the isTipoEmissaoFSDA type, and releases designer
 * components on disposal.
 */
using System;

namespace MibeVio.Comercial
{
    using System;
    using DevExpress.XtraReports.UI;
    using Entity;
    using BLL;

    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport
    {
        private void NFe_Report_AfterPrint(object sender, EventArgs e)
        {
            // All three checks must be false to watermark, so an authorized note prints without
            // one.
            if (!selObj.Dados_NFe.isAutorizada() && !selObj.Dados_NFe.isContingencia() && !selObj.Dados_NFe.isTipoEmissaoFSDA)
            {
                // One watermark instance is created and assigned to every page.
                DevExpress.XtraPrinting.Drawing.Watermark watermark = EtiquetaBLL.CriarMarcaDagua();

                for (int i = 0; i < Pages.Count; i++)
                    Pages[i].AssignWatermark(watermark);
            }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base cleanup runs whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
