/*
 * Renders a fiscal document or a correction-letter report for one Movimento and shows it in
 * DocumentPreview. The first constructor always takes the fiscal-document path, and the second
 * picks that path or the correction letter from TIPO_REPORT. The fiscal-document path chooses a
 * report class by setTipo_NFe_Emissao. For NFe, the report is either the built-in NFe_Report or a
 * stored layout loaded from bytes when the operation names one. The ribbon's print, save and
 * export actions are stripped when the NFe is neither authorized nor in contingency and the user
 * lacks the preview-print permission.
 */
using BLL;
using Entity;
using MibeVio.Comercial.MdfeUIs;
using System;
using System.Collections.Generic;
using System.Windows;
using Util;
using Util.Extensions;
using DevExpress.XtraReports.UI;
using System.IO.Compression;
using DevExpress.Xpf.Printing;

namespace MibeVio.Comercial
{
    public partial class NFe_Print : DevExpress.Xpf.Core.ThemedWindow
    {
        Entity.Movimento selObject = new Entity.Movimento();
        /// <summary>
        /// Set only by the second constructor, so with the first constructor it stays 0.
        /// </summary>
        int sequenciaCartaCorrecao;

        public NFe_Print(Entity.Movimento o)
        {
            InitializeComponent();
            selObject = o;
            callNFeReport();
        }

        private void callNFeReport()
        {
            // A model that matches none of the three branches leaves DocumentSource unset, so the
            // preview stays empty.
            if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFe)
            {
                // The report is still shown, but printing, direct printing, saving and exporting
                // are removed from the ribbon.
                if (!selObject.Dados_NFe.isAutorizada() && !selObject.Dados_NFe.isContingencia() && !CommonBLL.valPermissaoBool(Tela.Permite_Imprimir_PreVisualizacaoNF, Tipo.NENHUM))
                {
                    this.DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction { ElementName = "printGroup" });
                    this.DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction { ElementName = "bPrint" });
                    this.DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction { ElementName = "bPrintDirect" });
                    this.DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction { ElementName = "bSave" });
                    this.DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction { ElementName = "bExport" });
                }

                // An empty layout identifier falls back to the built-in NFe_Report.
                if (selObject.Operacao.LayoutNFe__Ide.isEmpty())
                {
                    NFe_Report r = new NFe_Report(selObject);
                    r.CreateDocument();
                    DocumentPreview.DocumentSource = r;
                }
                else
                {
                    XtraReport xtraReport = new XtraReport();
                    // The stored report definition is fetched by the layout identifier, and its
                    // bytes are loaded into the new XtraReport.
                    Entity.EtiquetaReport eti = EtiquetaReportBLL.get(selObject.Operacao.LayoutNFe__Ide);
                    (xtraReport as XtraReport).fromByteArray(eti.Report);

                    // The logo is set on the Filial before CreateDocument, which renders the bound
                    // data at that point.
                    selObject.Filial.Logo = BLL.Filial_FotoBLL.getLogo(selObject.Filial.Codigo);
                    xtraReport.DataSource = new List<Movimento> { selObject };
                    // The AfterPrint handler is attached under the same unauthorized,
                    // non-contingency condition used for the ribbon restriction.
                    if (!selObject.Dados_NFe.isAutorizada() && !selObject.Dados_NFe.isContingencia())
                        xtraReport.AfterPrint += BLL.EtiquetaBLL.Report_AfterPrint;
                    xtraReport.CreateDocument();

                    DocumentPreview.DocumentSource = xtraReport;
                }
            }
            else if (selObject.setTipo_NFe_Emissao == Movimento_NFe.MODELO.MDFE)
            {
                MdfeReport r = new MdfeReport(selObject);
                r.CreateDocument();
                DocumentPreview.DocumentSource = r;
            }
            else if (selObject.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFSe))
            {
                NFSeReport r = new NFSeReport(selObject);
                r.CreateDocument();
                DocumentPreview.DocumentSource = r;
            }
        }

        private void callCCeReport()
        {
            CCe_Report r = new CCe_Report(selObject, sequenciaCartaCorrecao);
            r.CreateDocument();
            DocumentPreview.DocumentSource = r;
        }

        public enum TIPO_REPORT { NFE, CARTA_CORRECAO };
        /// <summary>
        /// sequenciaCarta is needed only for CARTA_CORRECAO, where CCe_Report receives it.
        /// </summary>
        public NFe_Print(Entity.Movimento obj, TIPO_REPORT tipoReport, int sequenciaCarta = 0)
        {
            InitializeComponent();
            selObject = obj;
            sequenciaCartaCorrecao = sequenciaCarta;

            if (tipoReport.Equals(TIPO_REPORT.CARTA_CORRECAO))
                callCCeReport();
            else if (tipoReport.Equals(TIPO_REPORT.NFE))
                callNFeReport();
        }
    }
}
