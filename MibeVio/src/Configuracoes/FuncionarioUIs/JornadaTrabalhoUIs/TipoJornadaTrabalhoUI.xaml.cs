/*
 * Edits a work-journey type made of a code, an hour type chosen in a combo box and a description.
 * Unlike the sector window, the held tipoJornadaTrabalho object is what gets saved. The
 * constructors, clearForm, the new-code button and the lookup on leaving the code box each set or
 * replace it, and saveForm copies the three fields onto it before TipoJornadaTrabalhoBLL.save.
 * initializeWindow checks the user, the bridge-mode block and SELECT permission and logs the
 * access, but does not clear the form.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs
{
    public partial class TipoJornadaTrabalhoUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Initialised here so the parameterless constructor has an object to save into.
        /// </summary>
        TipoJornadaTrabalho tipoJornadaTrabalho = new TipoJornadaTrabalho();

        public void Dispose()
        {
        }

        public TipoJornadaTrabalhoUI(TipoJornadaTrabalho selectedTipoJornadaTrabalho)
        {
            initializeWindow();
            this.tipoJornadaTrabalho = selectedTipoJornadaTrabalho;
            this.fillForm();
            // fillForm skips a record with code zero, leaving the box empty and therefore
            // editable; a loaded record leaves it disabled.
            this.txtCodigo.IsEnabled = this.txtCodigo.getStringValue().isEmpty();
        }

        public TipoJornadaTrabalhoUI() => initializeWindow();

        private void initializeWindow()
        {
            this.InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.TipoJornadaTrabalho, Tipo.SELECT);
            LogBLL.save(Tipo.SELECT, Tela.TipoJornadaTrabalho.logAcessou(), Tela.TipoJornadaTrabalho);
        }

        private void clearForm()
        {
            // A fresh object drops the previous record's state, so the next save starts only from
            // what is typed.
            this.tipoJornadaTrabalho = new TipoJornadaTrabalho();
            this.cbxTipoHora.SelectedIndex = 0;
            this.txtDescricao.EditValue = string.Empty;
            this.txtCodigo.EditValue = string.Empty;
            this.txtCodigo.IsEnabled = true;
        }

        private void fillForm()
        {
            if (this.tipoJornadaTrabalho.Codigo.isZero()) return;
            this.txtCodigo.EditValue = this.tipoJornadaTrabalho.Codigo.emptyIfZero();
            this.txtCodigo.IsEnabled = this.tipoJornadaTrabalho.Codigo.isZero();
            this.cbxTipoHora.selectIndexFromIntValue(this.tipoJornadaTrabalho.Tipo);
            this.txtDescricao.EditValue = this.tipoJornadaTrabalho.Descricao;
        }

        private void saveForm(bool close)
        {
            try
            {
                // All three values come from the controls, overwriting whatever the held object
                // carried.
                this.tipoJornadaTrabalho.Tipo = this.cbxTipoHora.getIntValue();
                this.tipoJornadaTrabalho.Descricao = this.txtDescricao.getStringValue();
                this.tipoJornadaTrabalho.Codigo = this.txtCodigo.getIntValue();

                TipoJornadaTrabalhoBLL.save(this.tipoJornadaTrabalho);

                // Locked after success so further saves keep the same code; close is honoured only
                // when save did not throw, since a failure jumps to the catch first.
                this.txtCodigo.IsEnabled = false;
                this.bStatus.Content = "Gravado com sucesso!";
                if (close) this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) => this.saveForm(true);
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => this.saveForm(false);
        private void btnLimpar_Click(object sender, ItemClickEventArgs e) => this.clearForm();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // F2 saves and closes, F3 saves and stays open, F5 clears.
                case Key.F2: this.saveForm(true); break;
                case Key.F3: this.saveForm(false); break;
                case Key.F5: this.clearForm(); break;
                default: break;
            }
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e) => this.fillNewCodigo();

        private void fillNewCodigo()
        {
            if (this.txtCodigo.IsEnabled)
            {
                // The value from getLastCodigo is stored on the object as well as shown, then
                // focus moves on to the description.
                this.tipoJornadaTrabalho.Codigo = TipoJornadaTrabalhoBLL.getLastCodigo();
                this.txtCodigo.EditValue = this.tipoJornadaTrabalho.Codigo;

                this.txtDescricao.Focus();
            }
        }

        private void searchTipoJornada()
        {
            // Replaces the held object with whatever get returns for the typed code, so leaving
            // the box on a stored code loads and shows it; fillForm leaves the fields untouched
            // when the returned code is zero.
            this.tipoJornadaTrabalho = TipoJornadaTrabalhoBLL.get(this.txtCodigo.getIntValue());
            this.fillForm();
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) => this.searchTipoJornada();
    }
}
