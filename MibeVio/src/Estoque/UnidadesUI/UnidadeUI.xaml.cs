/*
 * Ribbon window that edits one Unidades record: a description, a unit text and whether fractional
 * quantities are allowed. The record being edited is kept in selObj. Saving reloads it through
 * UnidadeBLL.get by its Ide, copies the form values onto it and calls UnidadeBLL.save. When a save
 * also closes the window, the parent Unidade_View grid is refreshed first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Grid;
using DAL;
using Util.Exceptions;

namespace MibeVio.Estoque.UnidadesUI
{
    public partial class UnidadeUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Public current record; clearForm replaces it with a new empty Unidades, dropping the
        /// link to any record being edited.
        /// </summary>
        public Entity.Unidades selObj = new Entity.Unidades();
        Unidade_View formPai;

        public UnidadeUI(Unidade_View pai)
        {
            initializeWindow();
            formPai = pai;
            txtDescricao.Focus();
        }
        public UnidadeUI(Unidade_View pai, Entity.Unidades unidade)
        {
            initializeWindow();
            formPai = pai;
            // Assigned after initializeWindow, because its clearForm would otherwise reset selObj
            // to an empty record.
            selObj = unidade;
            fillForm();
            txtDescricao.Focus();
        }
        public UnidadeUI()
        {
            initializeWindow();
            selObj = new Entity.Unidades();
            txtDescricao.Focus();
        }

        void initializeWindow()
        {
            // Order: active-user check with the session's serial type, then the controls,
            // bridge-mode and permission checks, the access log, and finally an empty form.
            App.valCurrentUserActive(Login.get.TipoSerial);
            this.InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Unidade, BLL.Tipo.Consultar);
            LogBLL.save(BLL.Tipo.Consultar, Tela.Unidade.logAcessou(), Tela.Unidade);
            clearForm();
        }

        void fillForm()
        {
            txtDescricao.EditValue = selObj.Descricao;
            txtUnidade.EditValue = selObj.Unidade;
            chkFacionado.IsChecked = selObj.QtdeFracionada;
        }

        void clearForm()
        {
            selObj = new Entity.Unidades();
            txtDescricao.EditValue = string.Empty;
            txtUnidade.EditValue = string.Empty;
            chkFacionado.IsChecked = false;
            txtDescricao.Focus();
        }

        bool validForm()
        {
            if (string.IsNullOrEmpty(txtDescricao.Text))
            {
                this.bStatus.Content = "Descrição é obrigatória.";
                txtDescricao.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txtUnidade.Text))
            {
                this.bStatus.Content = "Unidade é obrigatória.";
                txtUnidade.Focus();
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
                    // Looks up by selObj.Ide, so edits go onto the record fetched for that Ide.
                    // After clearForm, the lookup uses the Ide of a fresh Unidades.
                    selObj = UnidadeBLL.get(selObj.Ide);
                    selObj.Descricao = txtDescricao.Text;
                    selObj.Unidade = txtUnidade.Text;
                    selObj.QtdeFracionada = (bool)chkFacionado.IsChecked;
                    UnidadeBLL.save(selObj, false);
                    this.bStatus.Content = "Gravado.";
                    if (close)
                    {
                        // The parent grid is refreshed only when closing; saving and continuing
                        // leaves it as it was until a later close or search.
                        if (formPai != null) formPai.updateLinq();
                        this.Close();
                    }
                }
            }
            catch (Exception gex)
            {
                // Any exception from validation, loading or saving ends up in the status bar, and
                // the window stays open.
                this.bStatus.Content = gex.getExceptionMessage();
            }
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

        public void Dispose()
        {
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays, F5 clears both the form and the current
            // record.
            if (e.Key == Key.F2)
                saveForm(true);

            if (e.Key == Key.F3)
                saveForm(false);
            if (e.Key == Key.F5)
                clearForm();
        }
    }
}
