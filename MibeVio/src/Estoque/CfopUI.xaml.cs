/*
 * Edits one CFOP record: a numeric code plus a name. Construction checks the current user and view
 * permission and logs the access, then fills the form. A record passed to the constructor is then
 * loaded for editing. Leaving the code field loads any existing record with that code. Saving
 * re-reads the record by code, copies both fields into it, checks write permission, logs the write
 * and saves through CfopBLL. F2 and biSalvar save and close, F3 and biSalvarContinue save and stay
 * open, and F5 and biNovo clear the form.
 */
using System;
using System.Windows;
using System.Windows.Input;
using A = Util.Extensions.StringExtension;
using B = Util.Extensions.IntExtension;
using SE = Entity.Extensions;
using BLL;
using Entity;
using Util;
using Util.Exceptions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace MibeVio.Estoque
{
    public partial class CfopUI : ThemedWindow
    {
        public Cfop cfop = new Cfop();

        public CfopUI()
        {
            initializeWindow();
        }
        public CfopUI(CfopView pai)
        {
            initializeWindow();
        }
        public CfopUI(Cfop _cfop)
        {
            initializeWindow();
            this.cfop = _cfop;
            fillForm();
            // A loaded record's code field is disabled by fillForm, so focus moves on to the name.
            txtNome.focusAndSelectAll();
        }

        void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.CFOP, BLL.Tipo.Visualizar);
            LogBLL.save(BLL.Tipo.Visualizar, Tela.CFOP.logAcessou(), Tela.CFOP);

            // clearForm writes to the form controls, so it has to stay after InitializeComponent.
            clearForm();
        }
        void clearForm()
        {
            cfop = new Cfop();
            fillForm();
        }
        bool validForm()
        {
            if (string.IsNullOrEmpty(txtCodigo.Text))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (int.Parse(txtCodigo.Text) < 1 || int.Parse(txtCodigo.Text) > 9998)
            {
                // Codes 1 through 9998 pass this check, while 0 or 9999 land here. Non-numeric
                // text makes int.Parse throw, and saveForm's catch shows that in the status bar.
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(txtNome.Text))
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }
            return true;
        }
        void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    // The save starts from whatever CfopBLL.get returns for the typed code; only
                    // Codigo and Nome are then overwritten on that object.
                    cfop = CfopBLL.get(SE.getIntValue(txtCodigo));

                    cfop.Codigo = txtCodigo.getIntValue();
                    cfop.Nome = txtNome.getStringValue();

                    // Write permission is checked after validation. If this throws, nothing is
                    // logged or saved, and the message goes to the status bar.
                    CommonBLL.valPermissao(Tela.CFOP, BLL.Tipo.Gravar);
                    LogBLL.save(BLL.Tipo.Gravar, Tela.CFOP.logGravou(cfop.Codigo.ToString()), Tela.CFOP);

                    CfopBLL.save(cfop);
                    // Locking the code after a save means a save-and-continue keeps editing the
                    // same record.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";


                    if (close)
                        this.Close();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        void fillForm()
        {
            try
            {
                // A Codigo of 0, as in a fresh Cfop, shows as an empty field instead of 0.
                txtCodigo.EditValue = B.emptyIfZero(cfop.Codigo);
                txtNome.EditValue = cfop.Nome;
                // The code field is editable only while it is empty, so a loaded record's code
                // can't be changed; clearForm empties it and makes it editable again.
                txtCodigo.IsEnabled = A.isEmpty(SE.getStringValue(txtCodigo));
                txtCodigo.focusAndSelectAll();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Typing the code of an existing record and leaving the field switches the form to
            // that record, since a Codigo above zero means a record came back. Otherwise the typed
            // values stay on screen.
            cfop = CfopBLL.get(SE.getIntValue(txtCodigo));
            if (B.isGreaterThanZero(cfop.Codigo))
                fillForm();
        }

        #region MetroWindow
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if( e.Key.Equals(Key.F2))
            {
                saveForm(true);
            }
            else if ( e.Key.Equals(Key.F3))
            {
                saveForm(false);
            }
            else if( e.Key.Equals(Key.F5))
            {
                clearForm();
            }
        }
        #endregion

        #region Bar Manager
        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm(true);
        }
        private void biSalvarContinue_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm(false);
        }
        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            clearForm();
        }
        #endregion

    }
}
