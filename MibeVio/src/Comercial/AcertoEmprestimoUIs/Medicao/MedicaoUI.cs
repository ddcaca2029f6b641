/*
 * Provides the window for entering and editing a loan measurement for one client over a date
 * period. Either constructor runs initializeWindow, and the one taking a movement id and sequence
 * also loads that saved measurement. fillFormProduto asks MovimentoEmprestimoBLL for the product
 * movements and places the wrappers in ListProdutos, which is both the grid's source and the basis
 * of UpdateTotal. selCliFor, selObj and selFuncionario are shared state. Changing the client
 * through fillForm empties the product list, and saving copies the form fields into selObj before
 * validating and saving in one transaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using BLL;
using Entity;
using MibeVio.Comercial.AcertoEmprestimoUIs;
using DevExpress.Xpf.Editors;

using Util.Extensions;

using MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs.MedicoesEmprestimoUIs;

namespace MibeVio.Comercial.AcertoEmprestimoUIs.Medicao
{
    /// <summary>
    /// Lógica interna para MedicaoUI.xaml
    /// </summary>
    public partial class MedicaoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region | Atributos

        /// <summary>
        /// Backing list for gcProduto. fillForm and fillFormProduto replace it rather than clear
        /// it, so the grid's ItemsSource must be reassigned each time.
        /// </summary>
        ObservableCollection<Movimento_ProdutoWrapper> ListProdutos = new ObservableCollection<Movimento_ProdutoWrapper>();
        /// <summary>
        /// Search period; the end date is pushed to endOfDay so the last day is fully included.
        /// </summary>
        Util.Collections.DateRange selDateRange;

        /// <summary>
        /// These start as empty instances so fillForm, resultMsgBox and the save can read them
        /// before any search or load.
        /// </summary>
        Cli_For selCliFor = new Cli_For();
        Funcionario selFuncionario = new Funcionario();
        MovimentoEmprestimo selObj = new MovimentoEmprestimo();
        Produto selProduto = new Produto();
        /// <summary>
        /// Fixed operation type passed to every product query in fillFormProduto.
        /// </summary>
        Operacao.TIPO selTipoOperacao = Operacao.TIPO.ACERTO_EMPRESTIMO;

        #endregion

        #region | Construtores

        /// <summary>
        /// Opens an existing measurement: a non-empty ideMovimentoEmprestimo lets fillFormProduto
        /// take its loading branch when rows are found.
        /// </summary>
        public MedicaoUI(Guid ideMovimentoEmprestimo, int sequencia)
        {
            this.initializeWindow();

            this.fillFormProduto(ideMovimentoEmprestimo, sequencia);
        }

        public MedicaoUI()
        {
            this.initializeWindow();
        }

        #endregion

        #region | Eventos

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.callClose();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biGravar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callSaveTransaction();
        }

        private void biImprimir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.print();
        }

        /// <summary>
        /// Clears at once, without the confirmation that F5 asks for through callClearForm.
        /// </summary>
        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.clearForm();
        }

        private void biProsseguir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.fillFormProduto();
        }

        private void callClearForm()
        {
            if (this.resultMsgBox())
            {
                this.clearForm();
            }
        }

        private void callClose()
        {
            if (this.resultMsgBox())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Nothing is saved while the product list is empty; in that case the status is only
        /// cleared.
        /// </summary>
        private void callSaveTransaction()
        {
            try
            {
                this.bStatus.Content = string.Empty;

                if (ListProdutos.ToList().isNotEmpty())
                {
                    // Pushes a cell still being edited into its wrapper, so the total and the
                    // saved items include it.
                    this.gcProduto.View.CommitEditing();

                    // Recomputes lblTotal_Final, whose text is parsed back into TotalFinal below.
                    this.UpdateTotal();

                    this.selObj.UsuarioAcerto = this.selFuncionario;
                    this.selObj.Tipo = MovimentoEmprestimo.TIPO.MEDICAO.toInt();
                    // The alteration and settlement dates share one timestamp.
                    this.selObj.DataAlteracao = this.selObj.DataAcerto = DateTime.Now;
                    this.selObj.Obra = this.txtObra.Text;
                    this.selObj.Observacao = this.txtObservacao.Text;
                    this.selObj.DataInicial = this.txtSearch_DataIN.getDateTimeValue();
                    this.selObj.DataFinal = this.txtSearch_DataFN.getDateTimeValue();

                    this.selObj.AVista = this.chkAVista.IsChecked.toBool();
                    this.selObj.Desconto = this.txtDesc_Valor.getDecimalValue();
                    this.selObj.OutroTexto = this.txtOutrosTexto.Text;
                    this.selObj.OutroValor = this.txtOutrosValor.getDecimalValue();
                    // The total is taken from the label text converted with toDecimal, so it
                    // matches the UpdateTotal call just made.
                    this.selObj.TotalFinal = this.lblTotal_Final.Label.toDecimal(",", ".");
                    this.selObj.DataVencimento = this.txtSearch_DataVencimento.getDateTimeValue();
                    this.selObj.DataEmissao = this.txtSearch_DataEmissao.getDateTimeValue();


                    // Both calls take selObj by ref and may replace it; the sequence shown
                    // afterwards is read from the object they leave.
                    MovimentoEmprestimoBLL.validMedicao(ref this.selObj, this.selCliFor, this.ListProdutos.ToList());
                    MovimentoEmprestimoBLL.saveMedicaoTransaction(ref this.selObj, this.selCliFor, this.ListProdutos);

                    this.txtSequencia.EditValue = this.selObj.Sequencia;

                    this.bStatus.Content = "Medição do empréstimo salvo com sucesso.";
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callSearchCliente(string start_filtro)
        {
            try
            {
                // The dialog's selected object replaces the current client however the dialog was
                // closed; fillForm then shows it and drops the loaded products.
                using (var form = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.AMBAS, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.COM_PARAMETRO))
                {
                    form.ShowDialog();
                    this.selCliFor = form.selectedObject;

                    this.fillForm();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void cbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                // Fills the start and end date editors from the chosen shortcut period.
                Entity.Extensions.setDataEdits(this.cbShortcutData, this.txtSearch_DataIN, this.txtSearch_DataFN);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void clearForm()
        {
            this.bStatus.Content = string.Empty;
            this.selObj = new MovimentoEmprestimo();
            this.selFuncionario = new Funcionario();
            this.selCliFor = new Cli_For();
            // Both ends of the period are set to the default date.
            this.selDateRange = new Util.Collections.DateRange(Util.Tool.getDefaultDateTime(), Util.Tool.getDefaultDateTime());

            this.txtObra.EditValue = this.txtObservacao.EditValue = this.txtSearch_DataEmissao.EditValue =
            this.txtSearch_DataVencimento.EditValue = this.txtSequencia.EditValue = this.txtOutrosTexto.EditValue = string.Empty;
            this.chkAVista.IsChecked = false;
            txtDesc_Valor.EditValue = txtOutrosValor.EditValue = 0;

            this.fillForm();

            this.gcProduto.ItemsSource = null;
            this.gcProduto.RefreshData();
            
            // Focus is queued at ContextIdle so it runs after the window has processed the reset,
            // not during it.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate()
            {
                this.txtCliente.Focus();
            }));
        }

        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 saves only while the search button is visible, while F5 and F12 go through
                // the unsaved-measurement confirmation.
                if (this.biPesquisar.IsVisible && e.Key.Equals(Key.F2))
                {
                    this.callSaveTransaction();
                }
                else if (e.Key.Equals(Key.F3))
                {
                    this.fillFormProduto();
                }
                else if (e.Key.Equals(Key.F4))
                {
                    this.print();
                }
                else if (e.Key.Equals(Key.F5))
                {
                    this.callClearForm();
                }
                else if (e.Key.Equals(Key.F12))
                {
                    this.callClose();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the current client and discards the product list, since the listed movements
        /// belonged to the previous client.
        /// </summary>
        private void fillForm()
        {
            this.txtCliente.EditValue = this.selCliFor.Codigo.isZero() ? string.Empty : this.selCliFor.Codigo.ToString();
            this.lblCliente__Nome.Label = this.selCliFor.Nome;

            this.ListProdutos = new ObservableCollection<Movimento_ProdutoWrapper>();
            this.gcProduto.ItemsSource = null;
            this.gcProduto.RefreshData();
        }

        private void fillFormProduto()
        {
            // Guid.Empty and sequence 0 select the new-measurement branch below.
            this.fillFormProduto(Guid.Empty, 0);
        }

        private void fillFormProduto(Guid ideMovimentoEmprestimo, int sequencia)
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // Built from the editors before validation, so the query uses the period typed by
                // the user even when loading a saved measurement.
                this.selDateRange = new Util.Collections.DateRange(
                    this.txtSearch_DataIN.getDateTimeValue(),
                    this.txtSearch_DataFN.getDateTimeValue().endOfDay());
                MovimentoEmprestimoBLL.validCamposBuscaMedicao(this.selDateRange, this.selCliFor, ideMovimentoEmprestimo);

                var listMedição = MovimentoEmprestimoBLL.listMovimentoProdutoMedicao(this.selTipoOperacao, this.selDateRange, this.selCliFor, ideMovimentoEmprestimo, sequencia);
                // A saved measurement is loaded only when an id was given and the query returned
                // rows; otherwise the rows start a new measurement.
                if (ideMovimentoEmprestimo.isNotEmpty() && listMedição.Any())
                {
                    // The client comes from the first row, not from the client box. fillForm must
                    // run before ListProdutos is filled again at the end of this branch, because
                    // it resets the list.
                    this.selCliFor = Cli_ForBLL.get(listMedição[0].Cliente.Codigo);
                    this.fillForm();

                    this.selObj = listMedição[0].MovimentoEmprestimo;

                    this.txtSearch_DataIN.EditValue = this.selObj.DataInicial;
                    this.txtSearch_DataFN.EditValue = this.selObj.DataFinal;
                    // The range is rebuilt from the stored dates so ListMedicaoExistente works
                    // with the saved period.
                    this.selDateRange = new Util.Collections.DateRange(
                        this.txtSearch_DataIN.getDateTimeValue(),
                        this.txtSearch_DataFN.getDateTimeValue().endOfDay());
                    this.txtSequencia.EditValue = this.selObj.Sequencia;
                    this.selFuncionario = this.selObj.UsuarioAcerto;

                    this.txtObra.EditValue = this.selObj.Obra;
                    this.txtObservacao.EditValue = this.selObj.Observacao;
                    this.chkAVista.IsChecked = this.selObj.AVista;
                    this.txtDesc_Valor.EditValue = this.selObj.Desconto;
                    this.txtOutrosTexto.EditValue = this.selObj.OutroTexto;
                    this.txtOutrosValor.EditValue = this.selObj.OutroValor;

                    // Default dates leave the editor empty instead of showing the default value.
                    if (this.selObj.DataVencimento.isNotDefaultDate())
                        this.txtSearch_DataVencimento.EditValue = this.selObj.DataVencimento;
                    else
                        this.txtSearch_DataVencimento.Clear();

                    if (this.selObj.DataEmissao.isNotDefaultDate())
                        this.txtSearch_DataEmissao.EditValue = this.selObj.DataEmissao;
                    else
                        this.txtSearch_DataEmissao.Clear();

                    this.ListProdutos = MovimentoEmprestimoBLL.ListMedicaoExistente(listMedição, this.selDateRange);
                }
                else
                {
                    this.selObj = new MovimentoEmprestimo();

                    this.txtSequencia.EditValue = string.Empty;
                    // The client is re-read from the code typed in the box.
                    this.selCliFor = Cli_ForBLL.get(this.txtCliente.getLongValue());
                    this.txtCliente.EditValue = this.selCliFor.Codigo.isZero() ? string.Empty : this.selCliFor.Codigo.ToString();
                    this.lblCliente__Nome.Label = this.selCliFor.Nome;

                    this.ListProdutos = MovimentoEmprestimoBLL.listMedicao(listMedição, this.selDateRange);
                }

                // The grid is bound before UpdateTotal, which returns early while ItemsSource is
                // null.
                this.gcProduto.ItemsSource = this.ListProdutos;
                UpdateTotal();
                this.gcProduto.RefreshData();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shared by both constructors. It checks the active user and builds the XAML controls,
        /// then runs the access checks for the measurement screen with insert rights, logs the
        /// access and fills the period shortcut list.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive();

            InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.MedicoesEmprestimo, Tipo.INSERIR);
            LogBLL.save(Tipo.INSERIR, Tela.MedicoesEmprestimo.logAcessou(), Tela.MedicoesEmprestimo);

            Entity.Extensions.fillShortcutData(this.cbShortcutData);
        }

        private void print()
        {
            try
            {
                // The report takes the sequence number shown on the form, which
                // callSaveTransaction sets after saving.
                new MedicoesEmprestimoNotaRelatorioPrint(this.txtSequencia.getIntValue()).Show();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Returns true when selObj is not marked NaoEfetivado, or when the user answers Yes to the
        /// warning; callClose and callClearForm act only on true.
        /// </summary>
        private bool resultMsgBox()
        {
            return (!this.selObj.NaoEfetivado ||
                   (this.selObj.NaoEfetivado && MessageBox.Show("O empréstimo atual ainda não foi efetivado. Deseja realmente fecha-lo?", string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Warning).Equals(MessageBoxResult.Yes)));
        }
        
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCliente(this.txtCliente.DisplayText);
        }

        /// <summary>
        /// This handler and the three grid handlers below recompute the total so the label follows
        /// value and grid edits.
        /// </summary>
        private void txtCalcular_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateTotal();
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.selCliFor = Cli_ForBLL.get(this.txtCliente.getLongValue());
                this.fillForm();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchCliente(this.txtCliente.DisplayText);
        }

        private void UpdateTotal()
        {
            if (gcProduto.ItemsSource == null) return;
            try
            {
                // A synchronous Invoke at Background priority returns only after queued dispatcher
                // work of higher priority has run; any error is ignored and the total is still
                // computed.
                Application.Current.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action(delegate() { 
                        
                    }));
            }
            catch { }

            // For example, item totals of 80.00 and 20.00 with other value 10 and discount 5 give
            // 100 + (10 - 5) = 105, written with two decimals.
            var sum = this.ListProdutos.Sum(i => i.MedicaoItem.ValorTotal);
            this.lblTotal_Final.Label = (sum + (this.txtOutrosValor.getDecimalValue() - this.txtDesc_Valor.getDecimalValue())).toStringOrZeroToEmpty(2);
        }

        private void tblViewProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateTotal();
        }

        private void tblViewProduto_RowUpdated(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            UpdateTotal();
        }

        private void tblViewProduto_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            UpdateTotal();
        }

        #endregion

    }
}
