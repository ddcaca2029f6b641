/*
 * A window that copies an existing Caixa under a new code typed by the user, then opens the copy
 * in CaixaUI and closes itself. The constructor runs the access checks, builds the XAML, logs the
 * access and resets the form, and only then stores the original Caixa, which is read only when
 * cloning. Cloning runs from the Clonar button or F2, while F3 or Fechar close without cloning.
 * Exceptions from cloning or from fetching a next code are shown as text in bStatus rather than
 * propagated.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using BLL;
using Util.Extensions;
using Entity;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Interaction logic for CaixaUIClonar.xaml
    /// </summary>
    public partial class CaixaUIClonar : ThemedWindow
    {
        private Caixa selCaixaOriginal = new Caixa();

        public CaixaUIClonar(Caixa caixaOriginal)
        {
            initializeWindow();
            selCaixaOriginal = caixaOriginal;
        }

        private void initializeWindow()
        {
            BLL.CommonBLL.verifBlockedByModoBridge();

            App.valCurrentUserActive(Login.get.TipoSerial);

            // InitializeComponent has to run before clearForm, because txtCodigo and bStatus are
            // created from the XAML.
            InitializeComponent();

            CommonBLL.valPermissao(Tela.CaixaClonar, Tipo.Acessar);

            LogBLL.save(Tipo.Acessar, Tela.CaixaClonar.logAcessou(), Tela.CaixaClonar);

            clearForm();
        }        

        private void clearForm()
        {
            txtCodigo.EditValue = string.Empty;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }        

        private void saveForm(bool close)
        {
            try
            {
                bStatus.Content = string.Empty;
                
                // Valida Clone
                BLL.CaixaBLL.isValidClone(txtCodigo.getIntValue());
                    
                // cloneCaixa receives the original's Codigo and the typed code, and whatever it
                // returns is opened in a new CaixaUI.
                CaixaUI caixaUI = new CaixaUI(BLL.CaixaBLL.cloneCaixa(selCaixaOriginal.Codigo, txtCodigo.getIntValue()));
                caixaUI.Show();

                // The window closes only when validation and cloning returned without throwing. On
                // failure it stays open and shows the message.
                this.Close();
            }
            catch (Exception ex) 
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnClonar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
            {
                saveForm(true);
            }
            else if (e.Key.Equals(Key.F3))
            {
                this.Close();
            }
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // nextCodigo only fills the field. The code is checked when cloning, not here.
                txtCodigo.EditValue = BLL.CaixaBLL.nextCodigo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
