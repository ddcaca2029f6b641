/*
 * Print and e-mail settings menu whose item click handlers either open a separate window with Show
 * or navigate the main window's document frame to a newly built view. The main window passed to
 * the constructor serves two purposes: it supplies the shared frame for navigation and the result
 * status bar for errors. Each handler catches every exception itself, so a failure while building
 * or opening a screen leaves this menu in place and only writes a message to that status bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Entity;
using BLL;
using Util;
using Entity.Configs;
using BLL.Configs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.NavBar;
using MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Produto;
using MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Entrega;
using MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.NFe;
using MibeVio.Configuracoes.CustomReportUIs;

namespace MibeVio.Configuracoes.ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for Impressao_View.xaml
    /// </summary>
    public partial class Impressao_View : UserControl
    {
        /// <summary>
        /// Main window that owns the shared document frame and the status bar used for error
        /// messages.
        /// </summary>
        Principal winPai;
        /// <summary>
        /// Menu of print settings; some items open separate windows and others replace the content
        /// of the main window's document frame.
        /// </summary>
        public Impressao_View(Principal p)
        {
            // Unlike the label settings window, this check is given the serial type of the
            // logged-in user.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            // Every handler reads this field both to navigate and to report errors, so it must be
            // set before any item is clicked; if it were null, even the catch blocks would throw
            // when they touch bResult.
            winPai = p;
        }

        private void biConfigImpressora_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Opened with Show, so it is not modal and this menu stays usable while it is
                // open.
                ImpressoraUI v = new ImpressoraUI();
                v.Show();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; its text, produced by getExceptionMessage, is the
                // only trace the user sees.
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biMalaDireta_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The label settings window checks the active user and the permission and writes
                // its access log inside its own constructor, so a rejection from those checks ends
                // up in this catch.
                Config_Etiquetas_MalaDiretaUI v = new Config_Etiquetas_MalaDiretaUI();
                // A new instance is created on each click and shown non-modally, so clicking the
                // item again opens another copy.
                v.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biLayout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Navigating replaces the current page in the main document frame, and a new view
                // is built on each click.
                winPai.documentFrame.Navigate(new LayoutImpressaoView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biConfigServEmail_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // E-mail server settings open inside the document frame, replacing the current
                // page, while the e-mail log below opens as its own window.
                winPai.documentFrame.Navigate(new Servidor_Email_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biLogEmail_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Only this log and the two settings windows above open outside the frame; all
                // other items navigate it.
                MibeVio.Configuracoes.EmailUIs.Email_LogUI ver = new EmailUIs.Email_LogUI();
                ver.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEtiquetaProdutos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Each frame view is given the main window, the same object this menu uses for
                // navigation and error messages.
                winPai.documentFrame.Navigate(new EtiquetaReportProdutoView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BiEtiquetaEntrega_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new EtiquetaReportEntregaView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BiGeradorRelatorio_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new CustomReportView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BiEtiquetaNFe_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new LayoutReportNFeView(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biLayoutReportCarne_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The full namespace is needed here because the Carne namespace is not among the
                // using directives above.
                winPai.documentFrame.Navigate(new MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Carne.LayoutReportCarneView(winPai));
            }
            catch (Exception ex)
            {
                // If the view's constructor throws, Navigate is never reached, so the frame keeps
                // showing its previous page.
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }

}
