/*
 * Lets the user configure ten custom order-of-service field slots, giving each a label, a value
 * type and a required flag. The constructor builds the settings holder, checks user, mode and
 * permission, logs the access, and resets the form. Picking a slot in cbCampo locks the slot
 * selector, opens the edit group, and loads that slot's stored settings. A save copies the edit
 * controls into the matching slot of obj and persists it with the slot number. Clearing returns to
 * the unselected state so another slot can be picked.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Extensions;

namespace MibeVio.Comercial.OrdemServicoUIs
{
    public partial class DadosOSConfigUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Holds the ten slot configurations; saveForm writes only the slot that matches the
        /// selected combo text.
        /// </summary>
        public MovimentoOsConfig obj;
        /// <summary>
        /// Last slot loaded from storage by fillPersonalizado; it only fills the editors, and saves
        /// go through obj instead.
        /// </summary>
        public CampoConfigOs campoObj;

        #region Methods
        public DadosOSConfigUI()
        {
            obj = new MovimentoOsConfig();
            initializeWindow();
        }

        public void Dispose()
        {
        }

        private void initializeWindow()
        {
            InitializeComponent();
            // Type options come from the CAMPO_TIPO enum, so the stored Tipo is that enum's
            // integer value written as a string.
            cbTipo.Items.AddRange(Util.Enum<CampoConfigOs.CAMPO_TIPO>.toItemCombobox.ToArray());
            App.valCurrentUserActive();
            BLL.CommonBLL.verifBlockedByModoBridge();
            BLL.CommonBLL.valPermissao(Entity.Tela.ConfigurarCamposOS, Tipo.Cadastrou);
            BLL.LogBLL.save(Tipo.Cadastrou, Entity.Tela.ConfigurarCamposOS.logAcessou(), Entity.Tela.ConfigurarCamposOS);
            // Reset runs last, after the checks and the log entry, so the window opens with no
            // slot chosen and the edit group disabled.
            clearForm();
        }

        private void fillPersonalizado()
        {
            // Reads the stored settings for the slot number in cbCampo and shows them, so editing
            // starts from the saved values rather than blanks.
            campoObj = DadosOSConfigBLL.getCampo(cbCampo.getIntValue());
            txtNome.EditValue = campoObj.CampoNome;
            cbTipo.selectIndexFromIntValue(campoObj.Tipo.toInt());
            chkObrigatorio.IsChecked = campoObj.CampoObrigatorio;
            txtNome.Focus();
        }

        private void clearForm()
        {
            // Going back to the first entry lets fillCampoIdentificador decide which controls are
            // enabled, based on the combo's value.
            cbCampo.SelectedIndex = 0;
            fillCampoIdentificador();
            txtNome.EditValue = string.Empty;
            cbTipo.EditValue = string.Empty;
            chkObrigatorio.IsChecked = false;
            bStatus.Content = string.Empty;
            cbCampo.Focus();
        }

        /// <summary>
        /// Finds the slot by comparing cbCampo's display text with each CAMPO description, then
        /// fills that slot's name, flag and type and saves it with the combo's integer value. For
        /// example, the text "Campo 3" matches CAMPO_3, so obj.Campo3 is filled and saved. Text
        /// that matches no description runs no branch and goes straight to the status update. Any
        /// exception, including casting a null IsChecked to bool, is caught and its message is
        /// shown in bStatus.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_1.toStringDescription()))
                {
                    obj.Campo1.CampoNome = txtNome.DisplayText;
                    obj.Campo1.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    // Stored as text, e.g. a type whose integer value is 2 is saved as "2".
                    obj.Campo1.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo1, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_2.toStringDescription()))
                {
                    obj.Campo2.CampoNome = txtNome.DisplayText;
                    obj.Campo2.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo2.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo2, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_3.toStringDescription()))
                {
                    obj.Campo3.CampoNome = txtNome.DisplayText;
                    obj.Campo3.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo3.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo3, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_4.toStringDescription()))
                {
                    obj.Campo4.CampoNome = txtNome.DisplayText;
                    obj.Campo4.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo4.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo4, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_5.toStringDescription()))
                {
                    obj.Campo5.CampoNome = txtNome.DisplayText;
                    obj.Campo5.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo5.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo5, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_6.toStringDescription()))
                {
                    obj.Campo6.CampoNome = txtNome.DisplayText;
                    obj.Campo6.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo6.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo6, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_7.toStringDescription()))
                {
                    obj.Campo7.CampoNome = txtNome.DisplayText;
                    obj.Campo7.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo7.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo7, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_8.toStringDescription()))
                {
                    obj.Campo8.CampoNome = txtNome.DisplayText;
                    obj.Campo8.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo8.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo8, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_9.toStringDescription()))
                {
                    obj.Campo9.CampoNome = txtNome.DisplayText;
                    obj.Campo9.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo9.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo9, cbCampo.getIntValue());
                }
                else if (cbCampo.DisplayText.Equals(CAMPO.CAMPO_10.toStringDescription()))
                {
                    obj.Campo10.CampoNome = txtNome.DisplayText;
                    obj.Campo10.CampoObrigatorio = (bool)chkObrigatorio.IsChecked;
                    obj.Campo10.Tipo = cbTipo.getIntValue().ToString();
                    DadosOSConfigBLL.saveCampo(obj.Campo10, cbCampo.getIntValue());
                }

                // Close runs before the status text is set, so the "Gravado." message is only seen
                // when the window stays open (close is false).
                if (close) Close();
                bStatus.Content = "Gravado.";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            // Also sets IsEnabled to true after clearForm, so the slot selector is usable no
            // matter what fillCampoIdentificador decided.
            cbCampo.Focus();
            clearForm();
            cbCampo.IsEnabled = true;
        }

        /// <summary>
        /// The value 0 (CAMPO_0) means no slot is chosen. In that state only the slot selector is
        /// enabled. For any other value it is locked and the edit group is enabled, so the user
        /// can't switch slots halfway through an edit.
        /// </summary>
        private void fillCampoIdentificador()
        {
            // Campo Identificador
            // ==================================
            cbCampo.IsEnabled = cbCampo.getIntValue().Equals(CAMPO.CAMPO_0.toInt());
            lygCamposEdicao.IsEnabled = !cbCampo.getIntValue().Equals(CAMPO.CAMPO_0.toInt());
        }

        /// <summary>
        /// Sets the enabled state first, then loads the stored values for the chosen slot into the
        /// editors.
        /// </summary>
        private void cbCampo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCampoIdentificador();
            txtNome.selectAllAndFocus();
            fillPersonalizado();
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, F5 clears the form.
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(true);
        }

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(false);
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }
        #endregion Methods

        #region Enums
        /// <summary>
        /// Slot numbers 1–10, with 0 meaning no selection. saveForm matches cbCampo's display text
        /// against these descriptions, so changing a description changes which slot a selection
        /// writes to.
        /// </summary>
        public enum CAMPO
        {
            [System.ComponentModel.DescriptionAttribute("")]
            CAMPO_0 = 0,
            [System.ComponentModel.DescriptionAttribute("Campo 1")]
            CAMPO_1 = 1,
            [System.ComponentModel.DescriptionAttribute("Campo 2")]
            CAMPO_2 = 2,
            [System.ComponentModel.DescriptionAttribute("Campo 3")]
            CAMPO_3 = 3,
            [System.ComponentModel.DescriptionAttribute("Campo 4")]
            CAMPO_4 = 4,
            [System.ComponentModel.DescriptionAttribute("Campo 5")]
            CAMPO_5 = 5,
            [System.ComponentModel.DescriptionAttribute("Campo 6")]
            CAMPO_6 = 6,
            [System.ComponentModel.DescriptionAttribute("Campo 7")]
            CAMPO_7 = 7,
            [System.ComponentModel.DescriptionAttribute("Campo 8")]
            CAMPO_8 = 8,
            [System.ComponentModel.DescriptionAttribute("Campo 9")]
            CAMPO_9 = 9,
            [System.ComponentModel.DescriptionAttribute("Campo 10")]
            CAMPO_10 = 10,
        }
        #endregion Enums
    }
}
