/*
 * Edits one ICMS rate record, keyed by an origin UF and a destination UF, with a rate and a
 * poverty-fund value. Both constructors run initializeWindow, which checks the user, the bridge
 * mode and access permission, logs the access and requires the branch UF. It then resets the form
 * to the record for the branch UF and the first destination. Choosing a destination reloads the
 * matching record unless the combo is tagged "Locked", which fillForm sets while it selects stored
 * values. saveForm copies the controls into obj, checks the write permission, logs the change and
 * saves the record.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using System.Windows.Threading;
using Util.Exceptions;
using Exceptions = Util.Exceptions;
using System.Data.SqlClient;
using System.Data.Linq;

namespace MibeVio.Estoque.ImpostoUIs
{
    public partial class ICMS_UFsUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, System.IDisposable
    {
        private ICMS_UFs_View formPai;

        public void Dispose()
        {
        }

        #region Construtores
        /// <summary>
        /// The record being edited. clearForm and the destination handler replace it with what
        /// ICMS_UFsBLL.get returns, and save receives it by reference so it can be swapped for the
        /// stored version.
        /// </summary>
        public ICMS_UFs obj = new ICMS_UFs();
        public ICMS_UFsUI(ICMS_UFs_View pai)
        {
            formPai = pai;

            initializeWindow();
        }

        public ICMS_UFsUI(ICMS_UFs o, ICMS_UFs_View pai)
        {
            // initializeWindow runs first, and its clearForm loads the default pair; assigning obj
            // afterwards and calling fillForm replaces that with the record passed in.
            initializeWindow();

            obj = o;
            fillForm();

            formPai = pai;
        }
        #endregion Construtores

        #region Padrão
        private void initializeWindow()
        {
            // An exception from any of these checks leaves the constructor; ICMS_UFs_View catches
            // it and shows its message.
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();
            BLL.CommonBLL.verifBlockedByModoBridge();
            BLL.CommonBLL.valPermissao(Tela.ICMS_UFs, BLL.Tipo.Acesso);

            BLL.LogBLL.save(BLL.Tipo.Acesso, Tela.ICMS_UFs.logAcessou(), Tela.ICMS_UFs);

            // The UF is needed because clearForm selects the origin combo from it.
            if (String.IsNullOrEmpty(Login.get.Filial.UF))
                throw new Util.Exceptions.ExceptionFP("Para acessar essa tela é obrigatório que a UF na sua filial esteja configurada");

            clearForm();

            // A class handler applies to every TextEdit in the application, not only this window.
            // BeginInvoke delays SelectAll until focus handling has finished, so the selected text
            // is not cleared again.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), DevExpress.Xpf.Editors.TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                DevExpress.Xpf.Editors.TextEdit txtEditor = (DevExpress.Xpf.Editors.TextEdit)s;
                txtEditor.Dispatcher.BeginInvoke(new SimpleDelegate(txtEditor.SelectAll));
            }));
        }

        private delegate void SimpleDelegate();
        #endregion Padrão

        #region Form
        private void clearForm()
        {
            cbOrigem.selectIndexFromStringValue(Entity.Login.get.Filial.UF);
            cbDestino.SelectedIndex = 0;
            // Parsing "0" gives a decimal zero, so EditValue holds a decimal rather than an int.
            txtAliquota.EditValue = decimal.Parse("0");
            txtFCB.EditValue = decimal.Parse("0");
            // fillForm only overwrites the fields when the returned record has a non-empty Ide, so
            // for a pair with no stored record both values stay at zero.
            obj = BLL.ICMS_UFsBLL.get(cbOrigem.getStringValue(), cbDestino.getStringValue());
            fillForm();

            bStatus.Content = string.Empty;
        }

        private void saveForm(bool close)
        {
            try
            {
                // The fields are assigned before the permission check, so obj keeps the edited
                // values even when the check or the save throws.
                obj.Origem = cbOrigem.getStringValue();
                obj.Destino = cbDestino.getStringValue();
                obj.Aliquota = App.getDecimalTextBox(txtAliquota.DisplayText);
                obj.FundoCombatePobreza = App.getDecimalTextBox(txtFCB.DisplayText);

                BLL.CommonBLL.valPermissao(Tela.ICMS_UFs, BLL.Tipo.Gravar);
                BLL.LogBLL.save(BLL.Tipo.Gravar, Tela.ICMS_UFs.logGravou("ICMS UF origem " + obj.Origem + " - UF destino " + obj.Destino), Tela.ICMS_UFs);

                BLL.ICMS_UFsBLL.save(ref obj);
                
                bStatus.Content = "Gravado";

                // close is true from F2 and Gravar and false from F3 and Salvar e continuar, which
                // leave the window open for the next pair.
                if (close)
                    this.Close();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillForm()
        {
            // An empty Ide means there is no stored record, and the current controls are left as
            // they are.
            if (!obj.Ide.Equals(Guid.Empty))
            {
                // While the tag is "Locked", the edit-value handler skips its reload, so selecting
                // the stored UFs does not fetch and overwrite obj. The tags are cleared afterwards
                // so later user choices reload again.
                cbOrigem.Tag = "Locked";
                cbOrigem.selectIndexFromStringValue(obj.Origem);
                cbDestino.Tag = "Locked";
                cbDestino.selectIndexFromStringValue(obj.Destino);
                txtAliquota.EditValue = obj.Aliquota;
                txtFCB.EditValue = obj.FundoCombatePobreza;

                cbOrigem.Tag = null;
                cbDestino.Tag = null;
            }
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

        private void cbDestino_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                // A null Tag means the user changed the value, not fillForm.
                if (((DevExpress.Xpf.Editors.ComboBoxEdit)sender).Tag == null)
                {
                    obj = BLL.ICMS_UFsBLL.get(cbOrigem.getStringValue(), cbDestino.getStringValue());
                    txtAliquota.EditValue = obj.Aliquota;
                    txtFCB.EditValue = obj.FundoCombatePobreza;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion Form
    }
}
