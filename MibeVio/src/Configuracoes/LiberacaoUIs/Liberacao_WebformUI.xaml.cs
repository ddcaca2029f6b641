/*
 * Shows a web page, used here for the payment slip, in an embedded browser window. The user can
 * print it, send it by e-mail or open the same URL outside the application. The URL is stored at
 * construction and is only navigated to once the window has loaded.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using mshtml;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes.LiberacaoUIs {
    public partial class Liberacao_WebformUI : DXRibbonWindow {
        private string strURL;

        public Liberacao_WebformUI(string url) {
            this.InitializeComponent();
            Resources = (ResourceDictionary)Resources["subWindowResources"];
            this.strURL = url;
        }

        public void setTitle(string title) {
            this.Title = title;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            this.Browser.Navigate(this.strURL);
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) {
            // Document is null until a page has loaded, so printing is skipped until then.
            IHTMLDocument2 document = this.Browser.Document as IHTMLDocument2;
            // Passing true asks the MSHTML Print command to show the print dialog instead of
            // printing straight away.
            if (document != null)
                document.execCommand("Print", true, (object)null);
        }

        private void btnEnviarEmail_Click(object sender, RoutedEventArgs e) {
            try {
                new Liberacao_EnviaEmailUI().ShowDialog();
            } catch (ExceptionFP ex) {
                this.bStatus.Content = (object)ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void btnAbrirBrowserDefault_Click(object sender, RoutedEventArgs e) {
            // Holding either Shift key forces the page to open in IEXPLORE.EXE. Otherwise the URL
            // is handed to the shell, which opens it with the default handler.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                System.Diagnostics.Process.Start("IEXPLORE.EXE", this.strURL);
            else
                System.Diagnostics.Process.Start(this.strURL);
        }
    }
}
