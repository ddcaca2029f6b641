/*
 * Shows a validator web page for an XML document inside the window's embedded browser and puts
 * that XML on the clipboard so it can be pasted into the page. A flag passed to the constructor
 * picks one of two validator addresses, and every later action reads that flag and the stored XML.
 * Toolbar items and keys reopen the page, copy the XML again, open the page in an external
 * browser, or close the window.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Windows.Input;
using Entity;
using DevExpress.Xpf.Core;
using System.Windows.Controls;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_WebValidador : ThemedWindow
    {
        private WebClient client = new System.Net.WebClient();
        private bool nfeXml = false;
        private string XML = string.Empty;

        public SaidaUI_WebValidador(bool xmlNfe, string xml)
        {
            InitializeComponent();
            ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());
            Browser.NavigateToString("Aguarde...");
            // Both fields are set before abrirSite runs, because it reads them to choose the
            // address and fill the clipboard.
            XML = xml;
            nfeXml = xmlNfe;
            abrirSite();
        }

        private string URL => nfeXml ? "https://www.sefaz.rs.gov.br/NFE/NFE-VAL.aspx" : "https://dfe-portal.svrs.rs.gov.br/MDFE/ValidadorXML";

        public void setTitle(string title) => Title = title;

        private void abrirSite()
        {
            try {
                // The clipboard is filled before navigation; any failure in either step appears in
                // the status bar instead of being thrown.
                Clipboard.SetDataObject(XML);
                Browser.Navigate(URL);
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biAbrir_ItemClick(object sender, ItemClickEventArgs e) => abrirSite();

        private void biCopiaXML_ItemClick(object sender, ItemClickEventArgs e) => Clipboard.SetDataObject(XML);

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e) => Close();

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void abrirNavegador()
        {
            // Holding Shift opens Internet Explorer; otherwise the address goes to the system's
            // default handler.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                Process.Start("IEXPLORE.EXE", URL);
            else
                Process.Start(URL);
        }

        private void biAbrirNavegador_ItemClick(object sender, ItemClickEventArgs e) => abrirNavegador();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try {
                // F2 copies the XML, F5 reloads the page, F6 opens an external browser and Escape
                // closes the window.
                if (e.Key.Equals(Key.F2))
                    Clipboard.SetDataObject(XML);
                else if (e.Key.Equals(Key.F5))
                    abrirSite();
                else if (e.Key.Equals(Key.F6))
                    abrirNavegador();
                else if (e.Key.Equals(Key.Escape)) Close();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
