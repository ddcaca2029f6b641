/*
 * Edits a ClasseImposto record (code and name) and manages its active operations, which are shown
 * in a grid. Construction runs access checks and logs the access, then resets the form; when a
 * record is passed in, the fields are filled from it. The current record lives in the
 * classeImposto field, which is replaced on clear, on save and when the code field loses focus,
 * and every grid refill reads its OperacoesOnlyAtivos. Adding, editing and cloning an operation
 * open a ClasseImpostoOperacoesUI dialog, and the grid is refilled when the dialog closes. Most
 * actions catch exceptions and show the message in the bStatus label.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using Util;
using BLL;
using Entity;
using Util.Exceptions;
using Util.CustomClasses;
using DevExpress.Xpf.Core;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm.UI;
using System.Windows.Media.Effects;
using Util.Extensions;

namespace MibeVio.Estoque
{
    public partial class ClasseImpostoUI : ThemedWindow, IDisposable
    {
        #region Atributos
        /// <summary>
        /// Record being edited. It is public and gets reassigned by clearForm, saveForm and
        /// txtCodigo_LostFocus, so anyone holding an earlier reference keeps the old object.
        /// </summary>
        public ClasseImposto classeImposto = new ClasseImposto();
        /// <summary>
        /// Set when Up is released on grid row zero. A second Up there sends focus back to the
        /// search box, so the first press doesn't leave the grid.
        /// </summary>
        private bool firstRow = false;
        #endregion

        #region Construtores

        public ClasseImpostoUI()
        {
            initializeWindow();
        }
        /// <summary>
        /// initializeWindow calls clearForm, which replaces the field, so the passed record must be
        /// assigned after it. Otherwise it would be overwritten by an empty one.
        /// </summary>
        public ClasseImpostoUI(ClasseImposto classeImposto)
        {
            initializeWindow();
            this.classeImposto = classeImposto;
            fillForm();
            // Queued after the txtCodigo focus request from initializeWindow at the same priority,
            // so it runs later and focus ends on txtNome.
            this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate { txtNome.focusAndSelectAll(); }));
        }

        #endregion

        #region Inicializa Janela
        private void initializeWindow()
        {
            InitializeComponent();
            // These checks run before anything else on the form. Nothing here catches their
            // exceptions, so a failed check makes the constructor throw.
            App.valCurrentUserActive(Login.get.TipoSerial);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.ClasseImposto, Tipo.Acessar);
            LogBLL.save(Tipo.Acessar, Tela.ClasseImposto.logAcessou(), Tela.ClasseImposto);
            
            clearForm();

            // Deferred to ContextIdle so the focus request runs after the window has been loaded
            // and laid out.
            this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate { txtCodigo.focusAndSelectAll(); }));
        }
        #endregion

        #region Limpar Forms
        private void clearForm()
        {
            classeImposto = new ClasseImposto();

            txtCodigo.Text = String.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = String.Empty;

            bStatus.Content = String.Empty;
            txtCodigo.focusAndSelectAll();

            txtPesquisaOperacao.EditValue = null;
            
            // Binds the grid to the active operations of the fresh, empty record.
            this.grid.ItemsSource = classeImposto.OperacoesOnlyAtivos();
            this.grid.RefreshData();
        }
        #endregion

        #region Métodos de Save
        private void saveForm()
        {
            try
            {
                bStatus.Content = String.Empty;
                // Reloads the record by the typed code instead of saving the in-memory object.
                // Codigo and Nome from the fields then overwrite the loaded values.
                classeImposto = ClasseImpostoBLL.getByCodigo(txtCodigo.getIntValue());
                classeImposto.Codigo = txtCodigo.getIntValue();
                classeImposto.Nome = txtNome.getStringValue();

                ClasseImpostoBLL.saveTransaction(classeImposto);

                // Once saved, the code is locked so the key of the record can no longer be edited.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void saveFormAndClose()
        {
            this.saveForm();
            // Success is detected by comparing the status text with the exact literal saveForm
            // writes on success. Changing one string without the other stops F2 and Salvar from
            // closing the window.
            if ("Gravado.".Equals(bStatus.Content))
                this.Close();
        }
        #endregion

        #region Preencher o Form

        private void fillForm()
        {
            // A zero code returns without touching fields or grid, so they keep whatever they
            // showed before.
            if (classeImposto.Codigo.isZero())
                return;
            txtCodigo.Text = classeImposto.Codigo.emptyIfZero();
            // Always false here, because the zero case returned above. A loaded record therefore
            // locks its code.
            txtCodigo.IsEnabled = classeImposto.Codigo.isZero();
            txtNome.Text = classeImposto.Nome;

            this.grid.ItemsSource = classeImposto.OperacoesOnlyAtivos();
            this.grid.RefreshData();       
        }
        #endregion

        #region Eventos
        //Eventos
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = String.Empty;
                // Leaving the code field loads the record with that code and shows it through
                // fillForm.
                classeImposto = ClasseImpostoBLL.getByCodigo(txtCodigo.getIntValue());
                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, F5 clears. Alt+N adds an operation;
            // with Alt held, WPF reports the letter in SystemKey rather than Key.
            if (e.Key.Equals(Key.F2))
                saveFormAndClose();
            else if (e.Key.Equals(Key.F3))
                saveForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.SystemKey.Equals(Key.N) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                adicionarOperacao();
        }
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is offered only while the code field is editable, that is, not for a
            // loaded or saved record.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = ClasseImpostoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }


        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveFormAndClose();
        }

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm();
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }


        public void Dispose()
        {
        }

        #endregion

        #region Operações
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editOperacao();
        }
        private void editOperacao()
        {
            try
            {
                bStatus.Content = String.Empty;
                // Finds the operation whose Ide matches the selected grid row and passes a deep
                // clone, so the dialog works on a copy and not on the object held in the record's
                // list.
                ClasseImpostoOperacoesUI classeImpostoOperacoesUI = new ClasseImpostoOperacoesUI(classeImposto, this.classeImposto.OperacoesOnlyAtivos().FirstOrDefault(i => i.Ide.Equals(grid.getIdeFromSelectedItemAndValidateRow("Ide"))).deepCloneByExpressionTree());
                classeImpostoOperacoesUI.ShowDialog();
                // Refilled through fillGridOperacao so the current search text still applies after
                // the dialog closes.
                fillGridOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void txtPesquisaOperacao_KeyUp(object sender, KeyEventArgs e)
        {
            // The grid is refiltered on every key release in the search box.
            fillGridOperacao();
            if (e.Key.Equals(Key.Return) || e.Key.Equals(Key.Down))
                this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate { grid.selectFirstItem(); }));
        }
        private void fillGridOperacao()
        {
            // Shows only the active operations that pass filterForEditForm for the search text.
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i=>i.filterForEditForm(txtPesquisaOperacao.getStringValue()));
            this.grid.RefreshData();
        }
        private void adicionarOperacao()
        {
            try
            {
                bStatus.Content = String.Empty;
                // Operations hang off a stored record, so adding requires the record to have an
                // Ide, as it does after a save or a load.
                if(this.classeImposto.Ide.isEmpty())
                    throw new ExceptionFP("Grave um registro antes.");

                ClasseImpostoOperacoesUI abaclasseimpostooperacoesui = new ClasseImpostoOperacoesUI(classeImposto);
                abaclasseimpostooperacoesui.ShowDialog();

                fillGridOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        private void biAdicionarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            adicionarOperacao();
        }
        private void biRemoverOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            apagarOperacao();
        }
        private void apagarOperacao()
        {
            try
            {
                bStatus.Content = String.Empty;
                // Deletes through the BLL straight away with no confirmation step, also reached by
                // the Delete key on the grid, then refills the grid.
                ClasseImpostoOperacaoBLL.del(classeImposto, grid.getIdeFromSelectedItemAndValidateRow("Ide"));
                this.fillGridOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        private void biEditarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            editOperacao();
        }
        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                apagarOperacao();
            else if (e.Key.Equals(Key.Return))
                editOperacao();
            else if (e.Key.Equals(Key.Up) &&  this.tableView.FocusedRowHandle.isZero() && firstRow)
            {
                firstRow = false;
                txtPesquisaOperacao.focusAndSelectAll();
            }
            else if (e.Key.Equals(Key.Up) && this.tableView.FocusedRowHandle.isZero())
                firstRow = true;
            else
                firstRow = false;
        }


        private void biFiltrarEntradas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Each category filter replaces the grid source and ignores the search text.
            // biFiltrarTodos restores the search-filtered list.
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i => i.Operacao.isEntrada());
            this.grid.RefreshData();
        }

        private void biFiltrarSaidas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i => i.Operacao.isSaida());
            this.grid.RefreshData();
        }

        private void biFiltrarVendas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i => i.Operacao.isVenda());
            this.grid.RefreshData();
        }

        private void biFiltrarCompras_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i => i.Operacao.isCompra());
            this.grid.RefreshData();
        }

        private void biFiltrarDevolucaoFornecedor_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // This button shows both customer returns and supplier returns.
            this.grid.ItemsSource = this.classeImposto.OperacoesOnlyAtivos().Where(i => i.Operacao.isDevolucaoCliente() || i.Operacao.isDevolucaoFornecedor());
            this.grid.RefreshData();
        }

        private void biFiltrarTodos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            fillGridOperacao();
        }

        private void biCopiarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = String.Empty;

                // Copy only reports success in the status label and leaves the grid as it is.
                var iclasseimpostooperacao = this.classeImposto.OperacoesOnlyAtivos().FirstOrDefault(i => i.Ide.Equals(grid.getIdeFromSelectedItemAndValidateRow("Ide")));
                ClasseImpostoOperacaoBLL.copiarClasseImpostoOperacao(iclasseimpostooperacao);
                bStatus.Content = "Copiado com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biClonarOperacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = String.Empty;

                Guid ideClasseImpostoOperacaoParaClonar = grid.getIdeFromSelectedItemAndValidateRow("Ide");
                ClasseImpostoOperacao classeImpostoOperacaoParaClonar = this.classeImposto.OperacoesOnlyAtivos().FirstOrDefault(i => i.Ide.Equals(ideClasseImpostoOperacaoParaClonar));
                // The BLL produces the clone, which is then opened in the dialog for editing, and
                // the grid is refilled once the dialog closes.
                ClasseImpostoOperacao classeImpostoOperacaoClonada = ClasseImpostoOperacaoBLL.cloneClasseImpostoOperacao(classeImpostoOperacaoParaClonar);
                
                ClasseImpostoOperacoesUI abaclasseimpostooperacoesui = new ClasseImpostoOperacoesUI(classeImposto, classeImpostoOperacaoClonada);
                abaclasseimpostooperacoesui.ShowDialog();

                fillGridOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biAjuda_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Opens the help page in the default handler for the link.
            Process.Start("https://www.helpdesk.example/publico/post.aspx?Id=eabd5bfb-9e61-461a-a06a-2e2cdc123c12");
        }
        #endregion
    }
}
