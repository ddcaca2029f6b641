/*
 * Shows a branch's usage license and lets the user open the payment page or confirm a payment. The
 * constructor checks the active user and the screen permission before building any control, then
 * fillLiberacao fills the form from the license, the partner settings and the version serial.
 * Confirming a payment asks KeysBLL under a splash screen and, on success, calls fillLiberacao
 * again so the form shows the new license. ExceptionFP errors are shown to the user, and other
 * exceptions go to Liberacao_AvisoUI.checkErroInternet.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes.LiberacaoUIs
{
    /// <summary>
    /// Interaction logic for LiberacaoUI.xaml
    /// </summary>
    public partial class LiberacaoUI : DXRibbonWindow
    {
        /// <summary>
        /// Replaced by the constructor argument before fillLiberacao reads it.
        /// </summary>
        Filial objFilial = new Filial();

        public LiberacaoUI(Filial filial)
        {
            // Both checks run before InitializeComponent, so an exception from either leaves the
            // constructor before any control exists.
            App.valCurrentUserActive(Login.get.TipoSerial);
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteInformarLicenca);

            InitializeComponent();
            this.objFilial = filial;

            fillLiberacao();
        }

        private void fillLiberacao()
        {
            txtFilial.EditValue = objFilial.Codigo;
            lblFilial__Nome.Label = objFilial.Nome;

            Liberacao obj = KeysBLL.getLiberacao(objFilial);
            txtLiberacao.EditValue = obj.Ide.ToString();

            // Dates on or before 1 Jan 1900 count as unset and leave the field empty.
            if (obj.ValidadeIN > new DateTime(1900, 1, 1))
                txtDataIN.EditValue = obj.ValidadeIN;
            else
                txtDataIN.EditValue = null;

            if (obj.ValidadeFN > new DateTime(1900, 1, 1))
            {
                txtDataFN.EditValue = obj.ValidadeFN;
                // Days left are the end date minus today's date: an end of the 10th at 00:00
                // viewed on the 3rd gives 7, and a past end date gives a negative count.
                txtDias.EditValue = (obj.ValidadeFN - DateTime.Now.Date).TotalDays;
            }
            else
            {
                txtDataFN.EditValue = null;
                txtDias.EditValue = null;
            }

            Partner partner = PartnerBLL.get();
            // Nothing in this file makes the button visible again, so a later refill keeps it
            // hidden.
            if (partner.Bloquear_Boleto) btnEfetuarPagamento.Visibility = Visibility.Collapsed;

            // The serial shown is the version-type serial of this branch.
            txtSerie.EditValue = KeysBLL.getSerial(Keys.TIPO.Versao, objFilial).Serie;
        }

        private void btnEfetuarPagamento_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The payment page address depends on App.Version and opens in a modal web form.
                String remoteUri = KeysBLL.getURL_Boleto(App.Version);
                Liberacao_WebformUI UI = new Liberacao_WebformUI(remoteUri);
                UI.ShowDialog();
            }
            catch (ExceptionFP exFP)
            {
                // Business errors go to the status bar here, while the confirm button uses message
                // boxes.
                bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                Liberacao_AvisoUI.checkErroInternet(ex);
            }
        }

        private void btnConfirmarPagamento_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The splash is opened only if none is active, and every exit path closes it, with
                // the finally block as the last guard.
                if (!DXSplashScreen.IsActive)
                    DXSplashScreen.Show<SplashScreen_View>();

                DXSplashScreen.SetState("Aguarde estamos verificando se existe uma Liberação de Uso válida");
                Liberacao lib = KeysBLL.confirmarPagamentoLiberacao(objFilial, App.Version);

                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                // After the end date is shown, the form is refilled so dates, days and serial
                // match the confirmed license.
                System.Windows.MessageBox.Show("Sistema liberado até " + lib.ValidadeFN.ToShortDateString());
                fillLiberacao();
            }
            catch (ExceptionFP exFP)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                System.Windows.MessageBox.Show(exFP.getExceptionMessage());
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                Liberacao_AvisoUI.checkErroInternet(ex);
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }
        
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
