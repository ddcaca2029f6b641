/*
 * A window for checking the products of an entry movement (a Movimento) against counted
 * quantities. The movement is either loaded by id through MovimentoBLL or passed in by the parent
 * EntradaUI, and fillForm then enables start, redo or finish depending on its situation. Products
 * are added by typing a code, by picking from the search or grade dialogs, or by importing a
 * collector file. Every addition or deletion goes through ConferenciaBLL and is followed by
 * updateQtdeConferencia and a grid refresh. The handlers share and replace selMov and selProduto.
 * When the window closes, the movement and the screen configuration are saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Estoque.ProdutoUIs;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.EntradaUIs {
    public partial class EntradaUIConferencia : ThemedWindow {
        #region Properties
        /// <summary>
        /// Replaced in InitializeWindow by the stored configuration. QtdeManualEntrada follows the
        /// checkbox, and the config is saved in the Closed handler.
        /// </summary>
        Entity.Configs.ConferenciaConfig configTela = new Entity.Configs.ConferenciaConfig();
        /// <summary>
        /// Reassigned from the result of each ConferenciaBLL start or finish call, so later steps
        /// work on the movement those calls return.
        /// </summary>
        Movimento selMov = new Movimento();
        /// <summary>
        /// The product currently chosen for entry. It is reset to an empty Produto when the entry
        /// fields are cleared or the code box is emptied.
        /// </summary>
        Produto selProduto = new Produto();
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter();
        string maskValor, maskQtde;
        Principal winPaiPrincipal;
        EntradaUI winPaiEntradaUI;
        /// <summary>
        /// When true, the next LostFocus of the code box is skipped once and the flag is reset.
        /// </summary>
        bool _handler = false;
        #endregion

        #region Construct
        /// <summary>
        /// Used when opening from the main window. The movement is fetched by id, and
        /// winPaiPrincipal is set so that errors raised on close are shown in its bResult.
        /// </summary>
        public EntradaUIConferencia(Principal winPai, Guid movIde) {
            InitializeComponent();
            winPaiPrincipal = winPai;

            CommonBLL.valPermissao(Tela.ConferenciaEntrada, Tipo.Abrir);

            selMov = MovimentoBLL.getAndValidMovimento(movIde, true);

            InitializeWindow();
        }

        /// <summary>
        /// Used when opening from EntradaUI with a movement it already holds. winPaiPrincipal stays
        /// null, which is how the Closed handler knows to report errors to winPaiEntradaUI.
        /// </summary>
        public EntradaUIConferencia(EntradaUI winPai, Movimento mov) {
            InitializeComponent();
            winPaiEntradaUI = winPai;

            CommonBLL.valPermissao(Tela.ConferenciaEntrada, Tipo.Abrir);

            selMov = mov;

            InitializeWindow();
        }
        #endregion

        #region Button
        private void btnAdicinonar_ProdutoConf_Click(object sender, RoutedEventArgs e) {
            getItemToAddConf();
        }
        #endregion

        #region Event
        /// <summary>
        /// The window closes only if finishing succeeds. Otherwise it stays open and the message
        /// goes to the status bar.
        /// </summary>
        private void biFinalizar_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                selMov = ConferenciaBLL.finalizarConferencia(selMov);
                this.Close();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Starts the check with the flag false. The redo handler below passes true instead.
        /// </summary>
        private void biIniciar_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                selMov = ConferenciaBLL.iniciarConferencia(selMov, false);
                fillForm();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biRefazer_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                if (MessageBox.Show("Quer refazer a conferência?", "ATENÇÃO!", MessageBoxButton.YesNo, MessageBoxImage.Warning).Equals(MessageBoxResult.Yes)) {
                    // Restarts only after the user confirms. Quantities are then recalculated
                    // before the form is refilled, so the grid shows the reset values.
                    selMov = ConferenciaBLL.iniciarConferencia(selMov, true);
                    ConferenciaBLL.updateQtdeConferencia(selMov);

                    fillForm();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void chkQtdManual_EditValueChanged(object sender, RoutedEventArgs e) {
            configTela.QtdeManualEntrada = (bool)chkQtdManual.EditValue;
        }

        /// <summary>
        /// Delete removes the selected row. Up on the first row (handle zero) sends focus back to
        /// the code box, so the arrow keys move between grid and entry field.
        /// </summary>
        private void gridConferenciaProduto_ProdutoConf_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Delete))
                delProdutoGridConf();
            else if (e.Key.Equals(Key.Up)) {
                if (tableViewProdutosConf.FocusedRowHandle.isZero())
                    txtCodProdutoConf.Focus();
            }
        }

        /// <summary>
        /// Runs however the window closes, including right after finishing. Errors go to the parent
        /// window because this window's status bar is no longer visible.
        /// </summary>
        private void ThemedWindow_Closed(object sender, EventArgs e) {
            try {
                MovimentoBLL.saveTransaction(selMov, true, false, true);
                BLL.Configs.ConferenciaConfigBLL.saveTransaction(configTela);
            } catch (Exception ex) {
                if (winPaiPrincipal == null)
                    winPaiEntradaUI.bStatus.Content = ex.getExceptionMessage();
                else
                    winPaiPrincipal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProdutoConf_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                getItemToAddConf();
        }

        private void txtCodProdutoConf_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (_handler) { _handler = false; return; }

                // An empty code yields a blank product, so fillItemConf clears the name label
                // instead of keeping the previous product.
                if (txtCodProdutoConf.getStringValue().isNotEmpty())
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodProdutoConf.getStringValue());
                else
                    selProduto = new Produto();
         
                fillItemConf();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProdutoConf_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                // Down opens the product search. Up looks up the typed code and opens the grade
                // picker, and reports a status message if no product has that code.
                if (e.Key.Equals(Key.Down))
                    callSearchProdutoConf();
                else if (e.Key.Equals(Key.Up)) {
                    selProduto = ProdutoBLL.get(txtCodProdutoConf.getStringValue());
                    if (selProduto.Codigo.isNotEmpty()) {
                        callGradeProdutoConf(txtCodProdutoConf.getStringValue());
                    } else {
                        throw new Exception("Não foi possível encontrar um produto com esse código digitado");
                    }
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtQtdeConf_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                getItemToAddConf();
        }

        private void txtSearchProdutoConf_Click(object sender, RoutedEventArgs e) {
            callSearchProdutoConf();
        }
        #endregion

        #region Method
        private void addItemConf() {
            // Adds the chosen product with the typed quantity, or increments it if already
            // present. Totals are then recomputed and the grid refreshed, and the status bar is
            // cleared of any earlier error.
            ConferenciaBLL.addOrIncrementaItemConferencia(selMov, selProduto, txtQtdeConf.getDecimalValue());

            ConferenciaBLL.updateQtdeConferencia(selMov);
            fillGridProdutoConf();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Imports a collector file. It checks that the movement may still be changed, adds or
        /// increments each product read from the file by its collected quantity, and then
        /// recomputes totals and clears the entry fields.
        /// </summary>
        private void btnImportar_Click(object sender, RoutedEventArgs e) {
            try {
                int itensNaoEncontrados = 0;

                validConferencia();
                App.setSplashScreen("Aguarde, carregando arquivo no coletor...");

                List<Produto> ListProdutoFromArquivo = MovimentoBLL.readArquivoColetor(selMov, txtArquivo.getStringValue(), out List<string> codigoNaoEncontrados);
                // A null list of missing codes counts as zero.
                itensNaoEncontrados = codigoNaoEncontrados?.Count ?? 0;
                foreach (Produto prod in ListProdutoFromArquivo)
                    ConferenciaBLL.addOrIncrementaItemConferencia(selMov, prod, prod.QtdeColetada);
                
                App.setSplashScreen("Aguarde, atualizando itens no coletor...", false);
                ConferenciaBLL.updateQtdeConferencia(selMov);

                fillGridProdutoConf();
                clearBuscaConf();
                txtArquivo.EditValue = string.Empty;
                txtCodProdutoConf.Focus();

                // The exception is thrown only after the found items have been applied, so it just
                // reports the count. For example, 3 missing codes show "3 produtos não
                // encontrados." and the Produtos tab is not selected. The splash screen is hidden
                // in every path by finally.
                if (itensNaoEncontrados.isGreaterThanZero())
                    throw new ExceptionFP($"{itensNaoEncontrados} produtos não encontrados.");

                tabProdutos.IsSelected = true;
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            } finally { App.hideSplashScreen(); }
        }

        private void btnLocalizarArquivoColetor_Click(object sender, RoutedEventArgs e) {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // Filter index 1 preselects the txt/csv collector filter.
            openFileDialog.Filter = "Arquivo de coletor (*.txt,*.csv)|*.txt; *.csv|Todos Arquivos (*.*)|*.*";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
                txtArquivo.EditValue = openFileDialog.FileName;
        }

        private void callGradeProdutoConf(string codigo) {
            try {
                // The product returned by the grade dialog replaces selProduto, and the code box
                // is set to the chosen grade's code before the entry fields are filled.
                using (ProdutosUI_SearchGrade wind = new ProdutosUI_SearchGrade(selProduto)) {
                    wind.ShowDialog();

                    selProduto = wind.selProduto;
                    txtCodProdutoConf.EditValue = selProduto.SelectedGrade.Codigo.ToString();
                    fillItemConf();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callSearchProdutoConf() {
            try {
                superBuscaProdutoParameter.configBuscaInlcuirInsumo();
                using (ProdutoSearchUI wind = new ProdutoSearchUI(txtCodProdutoConf.getStringValue(), superBuscaProdutoParameter)) {
                    wind.Owner = this;
                    wind.ShowDialog();
                    selProduto = wind.selectedObject;
                    // If the search closes without a selection (empty Ide), focus goes back to the
                    // code box. fillItemConf still runs with that empty product.
                    if (selProduto.Ide.isEmpty()) txtCodProdutoConf.focusAndSelectAll();
                    fillItemConf();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void clearBuscaConf() {
            selProduto = new Produto();
            lblProduto_NomeConf.Label = string.Empty;
            txtQtdeConf.EditValue = string.Empty;
            txtCodProdutoConf.EditValue = string.Empty;
            txtCodProdutoConf.focusAndSelectAll();
        }

        private void delProdutoGridConf() {
            try {
                // Deletes the item whose Ide comes from the selected grid row, then recomputes
                // totals and refreshes the grid.
                ConferenciaBLL.delProdutoConferenciaEntrada(selMov, gridConferenciaProduto.getIdeFromSelectedItemAndValidateRow("Ide"));
                ConferenciaBLL.updateQtdeConferencia(selMov);
                fillGridProdutoConf();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Loads a grid row back into the entry fields, with the row's checked quantity and the
        /// product's quantity mask. The movement itself is not changed until the item is added
        /// again.
        /// </summary>
        private void editProdutoConferencia(string codigoProduto) {
            Produto p = ProdutoBLL.get(codigoProduto);
            if (p.Ide.isNotEmpty()) {
                txtCodProdutoConf.EditValue = p.Codigo;
                lblProduto_NomeConf.Label = p.Nome;
                txtQtdeConf.EditValue = gridConferenciaProduto.getDecimalValueFromSelectedItem("getStrQtdeConferencia");
                txtQtdeConf.Mask = p.getMaskQtde;
                    txtQtdeConf.focusAndSelectAll();
            }
        }

        private void fillForm() {
            tabColetor.Visibility = Visibility.Collapsed;
            txtFornecedor.EditValue = selMov.Cli_For__Codigo;
            lblFornecedor_NomeConf.Label = selMov.CliFor__Nome;
            txtNumeroNota.EditValue = selMov.Nota_Entrada;
            txtData.EditValue = selMov.Data.ToShortDateString();
            txtSituacao.EditValue = selMov.getSituacaoMovimento;

            // All three actions are disabled first, then exactly one is re-enabled by situation:
            // AGUARDANDO_SEPARACAO enables finish (plus the grid and collector tab), SEPARADO
            // enables redo, and any other situation enables start.
            biFinalizar.IsEnabled = false;
            biIniciar.IsEnabled = false;
            biRefazer.IsEnabled = false;

            if (selMov.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.AGUARDANDO_SEPARACAO.toInt())) {
                gridConferenciaProduto.IsEnabled = true;

                tabColetor.Visibility = Visibility.Visible;
                biFinalizar.IsEnabled = true;
            } else if (selMov.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.SEPARADO.toInt()))
                biRefazer.IsEnabled = true;
            else biIniciar.IsEnabled = true;

            fillGridProdutoConf();
        }

        private void fillGridProdutoConf() {
            // Items of Tipo "K" are always hidden. All other items are shown if the user lacks the
            // restricting permission, is a superuser, or the movement is SEPARADO. Otherwise only
            // items with a checked quantity above zero appear, so a restricted user checking an
            // item cannot see items not yet counted.
            if (!(CommonBLL.valPermissaoBool(Tela.NaoPermiteVerItensNaConferenciaDaEntrada, Tipo.ConsultaSem) && !Login.get.User.Permissao_Grupo.Superusuario) || selMov.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.SEPARADO.toInt()))
                gridConferenciaProduto.ItemsSource = new ObservableCollection<Movimento_Produto>(selMov.Produtos.Where(i => !i.Tipo.Equals('K'.ToString())));
            else {
                gridConferenciaProduto.ItemsSource = new ObservableCollection<Movimento_Produto>(selMov.Produtos.Where(i => !i.Tipo.Equals('K'.ToString()) && i.QtdeConferencia.isGreaterThanZero()));
            }

            gridConferenciaProduto.UpdateLayout();
            gridConferenciaProduto.RefreshData();
        }

        private void fillItemConf() {
            bool isSelectNextAddQtde = txtCodProdutoConf.getStringValue().isNotEmpty() ? txtCodProdutoConf.getStringValue().First().ToString().Equals("*") || configTela.QtdeManualEntrada : false;
                  
            // A grade product with no grade chosen keeps its base code and throws. This stops
            // callers such as getItemToAddConf before anything is added.
            if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty()) {
                txtCodProdutoConf.EditValue = selProduto.Codigo;
                throw new Exception("Produto de grade. Pressione seta para cima para escolher a grade.");
            }

            maskValor = selProduto.getMaskValor;
            maskQtde = selProduto.getMaskQtde;
            // A blank or zero quantity defaults to 1, so a plain scan adds one unit.
            txtQtdeConf.EditValue = txtQtdeConf.getDecimalValue().isZero() ? 1 : txtQtdeConf.EditValue;
            txtQtdeConf.Mask = maskQtde;
            txtCodProdutoConf.EditValue = selProduto.getCodigo_PadraoFilial;
            lblProduto_NomeConf.Label = selProduto.getNome;

            if (isSelectNextAddQtde) txtQtdeConf.focusAndSelectAll();
        }

        /// <summary>
        /// A leading "*" is stripped before lookup, so "*123" searches for "123". Fill, add and
        /// clear then run in order, and any exception stops the chain with the message in the
        /// status bar.
        /// </summary>
        private void getItemToAddConf() {
            try {
                if (txtCodProdutoConf.getStringValue().isNotEmpty()) {
                    string codigo = txtCodProdutoConf.getStringValue();
                    if (codigo.First().ToString().Equals("*"))
                        codigo = codigo.Substring(1);
                    selProduto = txtCodProdutoConf.getStringValue().isNotEmpty() ? ProdutoBLL.getAllCodigoForMovimento(codigo) : new Produto();
                    fillItemConf();
                    addItemConf();
                    clearBuscaConf();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void InitializeWindow() {
            configTela = BLL.Configs.ConferenciaConfigBLL.get();

            // Shows the quantity column under the same permission rule that makes
            // fillGridProdutoConf show every item.
            colQtdeConf.Visible = Login.get.User.Permissao_Grupo.Superusuario || !CommonBLL.valPermissaoBool(Tela.NaoPermiteVerItensNaConferenciaDaEntrada, Tipo.ConsultaSem);

            fillForm();
        }

        private void tableViewProdutosConf_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e) {
            // Each cell takes the value produced by conditional formatting directly.
            e.Result = e.ConditionalValue;
            e.Handled = true;
        }

        private void tableViewProdutosConf_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            editProdutoConferencia(gridConferenciaProduto.getStringValueFromSelectedItem("Produto.Codigo"));
        }

        private void validConferencia() {
            // An effective movement can only be changed with the
            // PermiteFazerConferenciaDeMovimentoEfetivado permission. Here this is checked before
            // a collector import.
            if (selMov.isEfetivado() && !CommonBLL.valPermissaoBool(Tela.PermiteFazerConferenciaDeMovimentoEfetivado, Tipo.ConsultaSem))
                throw new ExceptionFP("Operação já efetivada não é permitido alterar");
        }
        #endregion
    }
}
