/*
 * Start page of the main window, showing the latest version notice, news, a welcome line, a
 * certificate expiry warning and an export or pendency area. The constructor calls syncPosts, then
 * exportXML, then avisoCertificado. Because exportXML runs after syncPosts and resets both grids,
 * the version notice is visible whenever no export or pendency run is flagged, even if no notice
 * post was found. The Principal passed in supplies those flags and the pendency list, and the
 * public methods let the page be refreshed later.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Scheduling;
using Entity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Navigation;
using Util.Extensions;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Inicio_View.xaml
    /// </summary>
    public partial class Inicio_View : UserControl
    {

        /// <summary>
        /// Owner window whose run flags and pendency list this page reads.
        /// </summary>
        private Principal principal;
        ButtonsPDV tileRelease = new ButtonsPDV();
        ButtonsPDV tileExportXML = new ButtonsPDV();
        Post release = new Post();
        List<Post> listNews = new List<Post>();
        public int indexNews = 0;

        public Inicio_View(Principal p)
        {
            InitializeComponent();
            this.principal = p;
            syncPosts();
            exportXML();
            avisoCertificado();
        }

        public void exportXML()
        {
            gridAvisoVersao.Visibility = Visibility.Collapsed;
            gridExportXML.Visibility = Visibility.Collapsed;

            // An export or pendency run takes precedence over the version notice.
            if (principal.runExport || principal.runPendencias)
                gridExportXML.Visibility = Visibility.Visible;
            else
                gridAvisoVersao.Visibility = Visibility.Visible;
        }

        public void setStatusExportXML(string passo)
        {
            txtStatusImportacao.Text = passo;
            App.DoEvents();
        }

        public void syncPosts()
        {
            release = BLL.PostBLL.getLastByCategoria(Post.CATEGORIA.AvisoVersao);

            // An empty Ide means no version notice post exists.
            if (!release.Ide.Equals(Guid.Empty))
            {
                String strVersao = App.Version;
                gridAvisoVersao.Visibility = Visibility.Visible;
                imgTituloAvisoVersao.Source = DevExpress.Xpf.Core.DXImageHelper.GetImageSource(release.getImageAvisoVersao(strVersao));
                txtTituloAvisoVersao.Text = release.getTituloAvisoVersao(strVersao);
                txtNumeroAvisoVersao.Text = release.Titulo;
                // new Uri throws UriFormatException when the link text is not an absolute URI.
                hlkSaibaMaisAvisoVersao.NavigateUri = new Uri(release.getLink);
            } else
                gridAvisoVersao.Visibility = Visibility.Collapsed;

            listNews = BLL.PostBLL.listLatestNews();
            icNews.ItemsSource = listNews;
            txbSejaBemVindo.Text = Login.get.User.getSejaBemVindo();
        }

        public void fillPendenciaSistema()
        {
            // Pendencies are shown only when the owner allows it, bound to its loPendencias list.
            if (principal.allowShowPendencias)
            {
                grid.Visibility = Visibility.Visible;
                grid.ItemsSource = principal.loPendencias;
            }
            else
                grid.Visibility = Visibility.Collapsed;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Hyperlink hl = (Hyperlink)sender;
            string navigateUri = hl.NavigateUri.ToString();
            // Opens the link in an external process and marks the event handled, so the hyperlink
            // does not navigate by itself.
            Process.Start(new ProcessStartInfo(navigateUri));
            e.Handled = true;
        }

        public void avisoCertificado()
        {
            // Visibility is decided from Login.get.Filial, but the date and day count shown come
            // from Login.get.copyFilial.
            if (Login.get.Filial.isCertificadoNaValidadeComAviso())
            {
                lgAvisoCertificado.Visibility = Visibility.Visible;
                txtAvisoCertificado.Text = "CERTIFICADO DIGITAL";
                txtValidade.Text = "Validade: " + Login.get.copyFilial.NFe_Cert_Validade.toStringFormat() + ".";
                // Zero or more days shows the count, for example "5 dia(s).", and a negative
                // difference shows "Vencido!".
                txtDataVencimento.Text = Login.get.copyFilial.diferencaValidadeCertificadoAvisoDias().isGreaterThanEqualToZero() ? $"{Login.get.copyFilial.diferencaValidadeCertificadoAvisoDias()} dia(s)." : "Vencido!";
            } else
                lgAvisoCertificado.Visibility = Visibility.Collapsed;
        }
    }    
}
