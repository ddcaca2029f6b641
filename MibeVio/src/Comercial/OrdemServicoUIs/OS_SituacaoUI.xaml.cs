/*
 * Edit window for an order-of-service situation record with name, order, abbreviation and color.
 * One constructor starts a new record; the other takes an existing record and fills the controls
 * from it. Saving copies the controls into the record and sends it to
 * OS_SituacaoBLL.saveTransaction. When the window closes, the parent list view is refreshed.
 */
using BLL;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Comercial.OrdemServicoUIs
{
    public partial class OS_SituacaoUI :  DXRibbonWindow
    {
        private OS_Situacao_View formPai;
        private OS_Situacao selObject = new OS_Situacao();
        
        public OS_SituacaoUI(OS_Situacao_View formPai)
        {
            initializeWindow(formPai);
            this.selObject = new OS_Situacao();
        }

        /// <summary>
        /// The record is assigned after initializeWindow, because its clearForm call replaces
        /// selObject with a new instance.
        /// </summary>
        public OS_SituacaoUI(OS_Situacao o, OS_Situacao_View formPai)
        {
            initializeWindow(formPai);
            this.selObject = o;
            fillForm();
        }

        private void fillForm()
        {
            try
            {
                txtNome.EditValue = selObject.Nome;
                txtOrdem.EditValue = selObject.Ordem;
                txtSigla.EditValue = selObject.Sigla;
                if (!string.IsNullOrEmpty(selObject.Cor))
                {
                    // Reads back the text that saveForm stores, e.g. "#FFFF0000" becomes opaque
                    // red.
                    colorEdit.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(selObject.Cor);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void initializeWindow(OS_Situacao_View formPai)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Entity.Tela.Situacao_OS, BLL.Tipo.Cadastrou);
            BLL.LogBLL.save(Tipo.Cadastrou, Entity.Tela.Situacao_OS.logAcessou(), Entity.Tela.Situacao_OS);
            this.formPai = formPai;
            // Starts every window on a fresh record. Editing an existing record depends on the
            // constructor assigning it again after this call.
            clearForm();
        }

        private void clearForm()
        {
            // Clearing swaps in a new object, so the next save works on a separate record. A save
            // without close keeps the same instance, so later saves reuse that record.
            this.selObject = new OS_Situacao();
            txtNome.Text = string.Empty;
            colorEdit.EditValue = null;
            txtOrdem.EditValue = 0;
            txtSigla.Text = string.Empty;
            
            txtNome.Focus();
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            // Refreshes the parent list so saved changes show up. The check skips this when no
            // parent window was passed.
            if (formPai != null) formPai.updateLinq();
        }

        private void saveForm(bool close)
        {
            try
            {
                this.selObject.Nome = txtNome.DisplayText;
                this.selObject.Ordem = txtOrdem.getIntValue();
                this.selObject.Sigla = txtSigla.DisplayText;
                // The WPF Color string form, e.g. "#FFFF0000", which fillForm converts back with
                // ColorConverter.
                this.selObject.Cor = colorEdit.Color.ToString();


                OS_SituacaoBLL.saveTransaction(this.selObject);

                bStatus.Content = "Gravado.";
                if (close) this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }

        }

        private void colorEdit_ColorChanged(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            
        }

    }
}
