/*
 * Edits one tax burden record keyed by NCM, holding national, import, state and municipal rates
 * plus a validity period. The window can open empty, preloaded with a record, or in close-on-save
 * mode. Leaving a filled NCM box loads that NCM's record into the form. Saving checks the form,
 * copies the fields into obj, persists it, and then closes or stays open. A validation failure
 * thrown as ExceptionFP goes to the status bar, while any other error opens a message box.
 */
using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using System.Windows;
using BLL;
using Entity;
using Util;
using Util.Exceptions;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Util.Extensions;

namespace MibeVio.Estoque.Carga_TributariaUIs
{
    public partial class CargaTributariaUI : DXRibbonWindow, IDisposable
    {
        public void Dispose() { }

        #region Variaveis

        /// <summary>
        /// The record being edited; clearForm replaces it with a new one, and the NCM lookup and
        /// close-on-save reload it from the BLL.
        /// </summary>
        public Carga_Tributaria obj = new Carga_Tributaria();

        CargaTributaria_View formPai;

        /// <summary>
        /// Set only by the bool constructor; when true, a save always closes the window, whatever
        /// close argument saveForm gets.
        /// </summary>
        bool closeOnSave = false;

        #endregion Variaveis

        #region Constructors

        public CargaTributariaUI(CargaTributaria_View pai)
        {
            this.formPai = pai;
            this.initializeWindow();
        }

        public CargaTributariaUI(Carga_Tributaria o, CargaTributaria_View pai)
        {
            // initializeWindow ends with clearForm, which empties txtNCM, so the guard in
            // fillForm() passes and the record passed in gets copied into the form.
            this.initializeWindow();

            obj = o;
            fillForm();
            this.formPai = pai;
        }

        /// <summary>
        /// Close-on-save mode: after a save, the caller can read obj, which holds the record
        /// reloaded from the BLL.
        /// </summary>
        public CargaTributariaUI(bool close)
        {
            obj = new Carga_Tributaria();
            this.closeOnSave = close;
            initializeWindow();
        }

        #endregion Constructors

        #region Méthods

        private void initializeWindow()
        {
            // The active-user check runs before the controls exist; clearForm must come after
            // InitializeComponent because it touches them.
            App.valCurrentUserActive(Login.get.TipoSerial);

            InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Carga_Tributaria, Tipo.ACESSAR);
            LogBLL.save(Tipo.ACESSAR, Tela.Carga_Tributaria.logAcessou(), Tela.Carga_Tributaria);
            this.clearForm();
        }

        private void clearForm()
        {
            txtNCM.Text = string.Empty;
            txtNCM.IsEnabled = true;
            txtAln.Text = string.Empty;
            txtAli.Text = string.Empty;
            txtAliqEstadual.Text = string.Empty;
            txtAliqMunicipal.Text = string.Empty;
            txtInicioVigencia.Text = string.Empty;
            txtFimVigencia.Text = string.Empty;
            obj = new Carga_Tributaria();
            bStatus.Content = string.Empty;
            txtNCM.Focus();
        }

        private bool validForm()
        {
            // An empty NCM returns false with a status message instead of throwing, so saveForm
            // quietly skips the save.
            if (string.IsNullOrEmpty(txtNCM.Text))
            {
                bStatus.Content = "NCM é obrigatório.";
                return false;
            }

            if (txtNCM.Text.Length > 9)
                throw new ExceptionFP("NCM não pode ser maior que 999999999.");

            // The value must also parse as an int in range, so "12345678" passes, while "12a" or
            // "-5" throw and end up in the status bar.
            if (!int.TryParse(txtNCM.Text, out int ncm) || ncm < 0 || ncm > 999999998)
                throw new ExceptionFP("NCM deve estar entre 0 e 999999999.");

            // A zero rate counts as missing; the state and municipal rates are not checked and may
            // be zero.
            if (txtAln.getDecimalValue().Equals(decimal.Zero))
            {
                txtAln.Focus();
                throw new ExceptionFP("Alíquota nacional é obrigatória");
            }
            if (txtAli.getDecimalValue().Equals(decimal.Zero))
            {
                txtAli.Focus();
                throw new ExceptionFP("Alíquota de importação é obrigatória");
            }
            return true;
        }

        private void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    obj.NCM = txtNCM.Text;
                    obj.Aliq_Nacional = txtAln.getDecimalValue();
                    obj.Aliq_Importado = txtAli.getDecimalValue();
                    obj.AliqEstadual = txtAliqEstadual.getDecimalValue();
                    obj.AliqMunicipal = txtAliqMunicipal.getDecimalValue();
                    obj.InicioVigencia = txtInicioVigencia.getDateTimeValue();
                    obj.FimVigencia = txtFimVigencia.getDateTimeValue();

                    Carga_TributariaBLL.save(obj);

                    bStatus.Content = "Gravado.";

                    // In this mode the record is fetched again by NCM before closing, so obj holds
                    // the stored version rather than the edited copy.
                    if (this.closeOnSave)
                    {
                        this.obj = Carga_TributariaBLL.get(obj.NCM);
                        this.Close();
                    }
                    else
                    {
                        // The close argument tells Gravar/F2 (close) apart from
                        // save-and-continue/F3 (stay open).
                        if (close)
                            this.Close();
                    }

                }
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
        #endregion Methods

        #region Events
        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        private void fillForm()
        {
            // Fills only when the NCM box is empty, so it does not overwrite what the user has
            // typed.
            if (string.IsNullOrEmpty(txtNCM.Text))
            {
                txtNCM.Text = obj.NCM.ToString();
                txtAln.EditValue = obj.Aliq_Nacional;
                txtAli.EditValue = obj.Aliq_Importado;
                txtAliqEstadual.EditValue = obj.AliqEstadual;
                txtAliqMunicipal.EditValue = obj.AliqMunicipal;
                txtInicioVigencia.EditValue = obj.InicioVigencia.toDateTimeOrNull();
                txtFimVigencia.EditValue = obj.FimVigencia.toDateTimeOrNull();
            }
        }

        private void fillForm(Carga_Tributaria o)
        {
            // The form is filled only when the fetched record has a non-empty NCM; otherwise the
            // typed NCM and the other fields stay as they are.
            if (!o.NCM.Equals(string.Empty))
            {
                txtNCM.Text = o.NCM.ToString();
                txtAln.Text = o.Aliq_Nacional.ToString();
                txtAli.Text = o.Aliq_Importado.ToString();
                txtAliqEstadual.EditValue = o.AliqEstadual;
                txtAliqMunicipal.EditValue = o.AliqMunicipal;
                txtInicioVigencia.EditValue = o.InicioVigencia.toDateTimeOrNull();
                txtFimVigencia.EditValue = o.FimVigencia.toDateTimeOrNull();
                // Once an existing record is loaded, its NCM is locked so the key cannot change;
                // clearForm unlocks it.
                txtNCM.IsEnabled = false;
            }
        }

        private void txtNCM_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtNCM.Text))
            {
                // obj is replaced by the fetched record, so a later save works on that object.
                this.obj = Carga_TributariaBLL.get(txtNCM.Text);
                this.fillForm(obj);
            }
        }
        #endregion methods

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Keyboard shortcuts mirror the buttons: F2 saves and closes, F3 saves and keeps the
            // window open, F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }
    }
}
