/*
 * Shows the mailing-label print settings for the current branch and lets the user edit and store
 * them. The constructor checks the active user and screen permission and logs the access before it
 * loads the form. Loading and saving both read the stored record through
 * Etiqueta_MalaDireta_ConfigBLL.get, so the two stay in step. Saving copies every editor back onto
 * that record, stores it and logs the change. The default button refills only the editors and
 * stores nothing, and any error goes to the status bar.
 */
using Entity;
using System;
using Util;
using Entity.Configs;
using BLL.Configs;
using DevExpress.XtraReports.UI;
using System.Drawing.Imaging;
using BLL;
using System.Windows;
using DevExpress.XtraPrinting;
using DevExpress.Data.Filtering;
using DAL;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.Native;


namespace MibeVio.Configuracoes.ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for Config_Etiquetas_MalaDiretaUI.xaml
    /// </summary>
    public partial class Config_Etiquetas_MalaDiretaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        public Config_Etiquetas_MalaDiretaUI()
        {
            App.valCurrentUserActive();
            InitializeComponent();
            // The permission check and access log run before fillForm, so no stored values reach
            // the editors before they are done.
            CommonBLL.valPermissao(Tela.Config_Etiq_Mala_Direta, Tipo.Acesso);
            LogBLL.save(BLL.Tipo.ACESSO, Tela.Config_Etiq_Mala_Direta.logAcessou(),Tela.Config_Etiq_Mala_Direta);
            fillForm();
        }

        private void fillForm()
        {
            try
            {
                txtFilial.Text = Login.get.Filial.Codigo.ToString();
                lblFilial__Nome.Label = Login.get.Filial.Nome;

                // The paper type is matched against the combo items by the string form of its
                // stored number.
                Etiqueta_MalaDireta_Config c = Etiqueta_MalaDireta_ConfigBLL.get();
                txtMargemSuperior.EditValue = c.Margem_Superior;
                txtMargemEsquerda.EditValue = c.Margem_Esquerda;
                txtHorizontalPitch.EditValue = c.Horizonttal_Pitch;
                txtVerticalPitch.EditValue = c.Vertical_Pitch;
                txtAltura.EditValue = c.Altura;
                txtLargura.EditValue = c.Largura;
                txtFonteNome.EditValue = c.SizeNome;
                txtFonteCodigo.EditValue = c.SizeCodigo;
                txtFontePreco.EditValue = c.SizePreco;
                txtAlturaBarCode.EditValue = c.AlturaBarCode;
                txtDensidadeBarCode.EditValue = c.ModuleBarCode;
                cbTipoPapel.selectIndexFromStringValue(c.TipoPapel.ToString());

            }
            catch (Exception ex)
            {
                // If an exception stops the load partway, the editors set before it keep their
                // values and the rest stay blank.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The stored record is fetched first, so any field this form does not set keeps
                // the value get returns.
                Etiqueta_MalaDireta_Config c = Etiqueta_MalaDireta_ConfigBLL.get();
                c.Margem_Superior = txtMargemSuperior.getIntValue();
                c.Margem_Esquerda = txtMargemEsquerda.getIntValue();
                c.Horizonttal_Pitch = txtHorizontalPitch.getIntValue();
                c.Vertical_Pitch = txtVerticalPitch.getIntValue();
                c.Largura = txtLargura.getIntValue();
                c.Altura = txtAltura.getIntValue();
                c.SizeNome = txtFonteNome.getFloatValue();
                c.SizeCodigo = txtFonteCodigo.getFloatValue();
                c.SizePreco = txtFontePreco.getFloatValue();
                c.AlturaBarCode = txtAlturaBarCode.getFloatValue();
                c.ModuleBarCode = txtDensidadeBarCode.getFloatValue();
                c.TipoPapel = cbTipoPapel.getIntValue();

                // The log entry and success message come after save, so they are skipped when save
                // throws.
                Etiqueta_MalaDireta_ConfigBLL.save(c);

                LogBLL.save(BLL.Tipo.ALTERAR, "Gravou configurações da Etiqueta de Mala Direta", Tela.Config_Etiq_Mala_Direta);

                bStatus.Content = "Salvo com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Resets only the six margin, pitch and size values; fonts, barcode settings and paper
        /// type are left as they are, and nothing is stored until Salvar is pressed.
        /// </summary>
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtMargemSuperior.EditValue = 170;
                txtMargemEsquerda.EditValue = 70;
                txtHorizontalPitch.EditValue = 700;
                txtVerticalPitch.EditValue = 255;
                txtLargura.EditValue = 650;
                txtAltura.EditValue = 230;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
