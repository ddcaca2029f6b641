/*
 * Edits one city record in a window that either starts blank or is filled from an existing
 * Cidades. Before any data appears, construction checks the user and bridge mode, requires insert
 * permission and logs the access. Saving copies the four editor values into obj, saves it through
 * CidadesBLL with a permission check, logs the change and closes. F2 saves and closes, and F5
 * clears.
 */
using System;
using System.Windows;
using DevExpress.Xpf.WindowsUI;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using BLL;
using Entity;
using Util.Exceptions;
using static Entity.Extensions;
using System.Windows.Threading;

namespace MibeVio.CRM.CidadesUIs
{
    public partial class CidadesUI : DXRibbonWindow, IDisposable
    {
        private Cidades_View formPai;
        /// <summary>
        /// The record being edited; clearForm replaces it with a new empty instance, so a save
        /// after a clear saves a fresh object built only from the fields.
        /// </summary>
        public Cidades obj = new Cidades();

        private delegate void SimpleDelegate();

        public void Dispose()
        {

        }

        public CidadesUI(Cidades_View pai)
        {
            formPai = pai;
            this.initializeWindow();
        }

        public CidadesUI(Cidades o, Cidades_View pai)
        {
            // initializeWindow runs clearForm, which resets obj, so the record must be assigned
            // and filled after it; reversing the order would wipe the loaded record.
            this.initializeWindow();
            obj = o;
            this.fillForm();
            formPai = pai;
        }

        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
            // Insert permission is required by both constructors, including when an existing
            // record is opened for editing.
            CommonBLL.valPermissao(Tela.Cidades, Tipo.Inclusão);
            LogBLL.save(Tipo.Inclusão, Tela.Cidades.logAcessou(), Tela.Cidades);            
            this.clearForm();

            //Todos os editores ao obterem foco selecionarao o texto digitado ja preenchido
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
            new RoutedEventHandler(delegate (Object s, RoutedEventArgs e) { Dispatcher.BeginInvoke(new SimpleDelegate((s as TextEdit).SelectAll), new object[] { }); }));
        }
        private void clearForm()
        {
            txtCidadeCodigo.EditValue = null;
            txtCidadeNome.EditValue = null;
            txtUFCodigo.EditValue = null;
            obj = new Cidades();
            fillForm();
            bStatus.Content = string.Empty;
        }
        private void saveForm(bool close)
        {
            try
            {
                // The field values go into obj before validation, so after a failed save obj holds
                // the typed values and the window stays open showing the error.
                obj.Cod_Cidade = txtCidadeCodigo.getIntValue();
                obj.Cidade = txtCidadeNome.DisplayText;
                obj.Cod_UF = txtUFCodigo.getIntValue();
                obj.UF = cbUF.getStringValue();

                // Validation and permission errors arrive as ExceptionFP and show in the status
                // bar, while any other exception opens a message box; in both cases nothing is
                // logged and the window stays open.
                CidadesBLL.SaveAndValidPermissao(obj);
                LogBLL.save(Tipo.Alteração, Tela.Cidades.logGravou("Cidade: " + obj.Cidade + " - UF: " + obj.UF), Tela.Cidades);
                bStatus.Content = "Gravado";
                if (close) this.Close();
            }
            catch (ExceptionFP ExceptionFP)
            {
                bStatus.Content = ExceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(true);
        }
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        private void fillForm()
        {
            // Only a record with a positive Id is copied into the editors; a new Cidades leaves
            // the fields as clearForm set them.
            if (obj.Id > 0)
            {
                txtCidadeCodigo.EditValue = obj.Cod_Cidade;
                txtCidadeNome.EditValue = obj.Cidade;
                txtUFCodigo.EditValue = obj.Cod_UF;
                cbUF.selectIndexFromStringValue(obj.UF);
            }
        }


        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes like the Gravar button, and F5 clears like Limpar.
            if (e.Key == Key.F2) this.saveForm(true);
            else if (e.Key == Key.F5) this.clearForm();
        }
    }
}
