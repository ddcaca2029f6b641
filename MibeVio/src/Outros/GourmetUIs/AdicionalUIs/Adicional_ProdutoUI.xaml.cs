/*
 * Lets the user attach additional products either to a single product or to a mercadological
 * classification. The owner's list of Adicional entries is edited in memory and written only on
 * save. Each constructor calls initializeWindow, which checks the user and permissions, builds the
 * controls, fixes the mode and then lets clearForm reset both owner objects; the overloads that
 * take an object then assign the owner and refill. Every action switches on the mode to pick the
 * owner and its list. Entries are staged through produto_Item, merged into the list by
 * addProduto_Adicional, identified in the grid by their Ordem and persisted by saveForm, and
 * closing the window refreshes the parent view.
 */
using BLL;
using DevExpress.XtraPrinting;
using Entity;
using Entity.Enumerators;
using MibeVio.Comercial;
using MibeVio.Estoque;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Outros.GourmetUIs.AdicionalUIs {
    /// <summary>
    /// Interação lógica para Adicional_ProdutoUI.xaml
    /// </summary>
    public partial class Adicional_ProdutoUI {

        #region comportamento

        /// <summary>
        /// Selects which owner the window edits. It is fixed at construction, and every switch in
        /// the class uses it to pick the owner object, its list and the visible controls.
        /// </summary>
        private enum COMPORTAMENTO {
            PRODUTO = 1,
            CLASS_MERCAD = 2
        }

        #endregion

        #region objects

        /// <summary>
        /// Only the parent that matches the mode is assigned, so win_Closed refreshes just that
        /// one.
        /// </summary>
        private Adicional_Produto_View formPai_Produto;
        private Adicional_C_Mercadologica_View formPai_ClassMercad;

        /// <summary>
        /// Product staged in the entry panel as the next additional. addProduto_Adicional reads it,
        /// and double-clicking a grid row loads an existing entry's additional product back into
        /// it.
        /// </summary>
        private Produto produto_Item = new Produto();
        /// <summary>
        /// Owner in product mode. Its Adicionais list is the in-memory working set that the grid
        /// shows and that ProdutoBLL.saveAdicionais persists.
        /// </summary>
        private Produto selObject_Produto = new Produto();
        private Classificacao_Mercadologica selObject_ClassMercad = new Classificacao_Mercadologica();
        /// <summary>
        /// Shared by both product search dialogs, the one for the owner and the one for the
        /// additional.
        /// </summary>
        private Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        #endregion

        #region sets

        private COMPORTAMENTO comportamento;

        #endregion
        #region contructor

        /// <summary>
        /// Construtor chamado pela Tela de produto
        /// </summary>
        /// <param name="pai"></param>
        public Adicional_ProdutoUI(Adicional_Produto_View pai) {
            initializeWindow(pai, COMPORTAMENTO.PRODUTO);
        }

        /// <summary>
        /// Construtor chamado pela Tela de produto
        /// </summary>
        /// <param name="pai"></param>
        public Adicional_ProdutoUI(Produto o, Adicional_Produto_View pai) {
            // initializeWindow ends in clearForm, so the given product must be assigned after it,
            // or it would be replaced by an empty one. The code field is then locked so the owner
            // cannot be changed.
            initializeWindow(pai, COMPORTAMENTO.PRODUTO);
            selObject_Produto = o;
            fillForm();
            txtCodProduto.IsEnabled = false;
        }

        /// <summary>
        /// Construtor chamado pela Tela de Classificação Mercadológica
        /// </summary>
        /// <param name="pai"></param>
        public Adicional_ProdutoUI(Adicional_C_Mercadologica_View pai) {
            initializeWindow(pai, COMPORTAMENTO.CLASS_MERCAD);
        }

        /// <summary>
        /// Construtor chamado pela Tela de Classificação Mercadológica
        /// </summary>
        /// <param name="pai"></param>
        public Adicional_ProdutoUI(Classificacao_Mercadologica o, Adicional_C_Mercadologica_View pai) {
            // Same order as the product overload: the classification is assigned only after
            // initializeWindow has cleared the form, and then the form is filled.
            initializeWindow(pai, COMPORTAMENTO.CLASS_MERCAD);
            selObject_ClassMercad = o;
            fillForm();
            txtCodProduto.IsEnabled = false;
        }

        #endregion

        #region controls methods

        /// <summary>
        /// Hides both owner groups and titles, then shows only those of the chosen mode and casts
        /// the parent to the matching view type. A parent of the other type fails the cast.
        /// </summary>
        private void setaComportamento(COMPORTAMENTO comportamento, System.Windows.Controls.UserControl pai) {
            this.comportamento = comportamento;
            grpClassMercad.Visibility = Visibility.Collapsed;
            grpProduto.Visibility = Visibility.Collapsed;
            txtTitutoClassMercad.Visibility = Visibility.Collapsed;
            txtTitutoProduto.Visibility = Visibility.Collapsed;

            switch (this.comportamento) {
                case COMPORTAMENTO.PRODUTO:
                    selObject_Produto = new Produto();
                    formPai_Produto = (Adicional_Produto_View)pai;
                    grpProduto.Visibility = Visibility.Visible;
                    txtTitutoProduto.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO.CLASS_MERCAD:
                    formPai_ClassMercad = (Adicional_C_Mercadologica_View)pai;
                    grpClassMercad.Visibility = Visibility.Visible;
                    txtTitutoClassMercad.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Edit permission is checked before anything is written, so a denied user sees the message
        /// in the status bar and nothing is saved. With close false the window stays open with the
        /// same owner loaded; the F3 key and the save-and-continue button use this.
        /// </summary>
        private void saveForm(bool close) {
            try {
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();
                CommonBLL.valPermissao(Tela.Adicional_Produto, Tipo.EDITAR);

                switch (comportamento) {
                    case COMPORTAMENTO.PRODUTO:
                        ProdutoBLL.saveAdicionais(selObject_Produto);
                        break;
                    case COMPORTAMENTO.CLASS_MERCAD:
                        Classificacao_MercadologicaBLL.saveAdicionais(selObject_ClassMercad);
                        break;
                    default:
                        break;
                }


                bStatus.Content = "Gravado com sucesso!";

                if (close) {
                    this.Close();
                }
            }
            catch (Exception ex) {
                // Any failure, including a denied permission, leaves the window open with the
                // in-memory list intact, so the user can retry.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Loads the owner's stored additionals and shows its identity, then rebinds the grid. It
        /// is called after every change of owner.
        /// </summary>
        private void fillForm() {
            switch (comportamento) {
                case COMPORTAMENTO.PRODUTO:
                    fillProduto();
                    break;
                case COMPORTAMENTO.CLASS_MERCAD:
                    fillClasseMercad();
                    break;
                default:
                    break;
            }

            fillListAdicionais();
        }
        #endregion

        #region methods
        /// <summary>
        /// Initializes the window.
        /// </summary>
        /// <param name="pai">The pai.</param>
        /// <param name="comportamento">The comportamento.</param>
        private void initializeWindow(System.Windows.Controls.UserControl pai, COMPORTAMENTO comportamento) {
            // Order matters: the user check runs before any control exists, setaComportamento
            // needs the controls from InitializeComponent, and clearForm needs both the controls
            // and the mode.
            App.valCurrentUserActive();

            CommonBLL.verifBlockedByModoBridge();

            InitializeComponent();

            setaComportamento(comportamento, pai);

            // Access permission is checked after the mode is set. A denial throws out of the
            // constructor, so no window instance reaches the caller.
            CommonBLL.valPermissao(Tela.Adicional_Produto, Tipo.ACESSAR);
            LogBLL.save(Tipo.ACESSAR, Tela.Adicional_Produto.logAcessou(), Tela.Adicional_Produto);

            cbTipo.fillFrom_TIPO_ADICIONAL();

            clearForm();
        }

        /// <summary>
        /// Limpa os objetos associados a este UI
        /// </summary>
        public void clearForm() {
            // Replaces both owners with empty objects and refills, so the grid ends empty. Both
            // code fields are then unlocked again, even if fillListAdicionais had locked them.
            selObject_Produto = new Produto();
            selObject_ClassMercad = new Classificacao_Mercadologica();
            fillForm();
            txtCodProduto.Text = string.Empty;
            lblC_Mercadologica.Label = string.Empty;
            lblProduto_Nome.Label = string.Empty;

            txtCodProduto.IsEnabled = true;
            txtCodC_Mercadologica.IsEnabled = true;
            txtCodProduto.Focus();
        }

        /// <summary>
        /// Runs only while the code field is editable, so leaving the field never replaces a locked
        /// owner.
        /// </summary>
        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtCodProduto.Text) && txtCodProduto.IsEnabled) {
                    selObject_Produto = ProdutoBLL.get(txtCodProduto.DisplayText);
                    // Couvert products are rejected. The selection and the form are reset first,
                    // then the thrown message reaches the status bar through the catch below.
                    if (selObject_Produto.Produto_Couvert) {
                        selObject_Produto = new Produto();
                        fillForm();
                        throw new ExceptionFP("Produtos marcados para couvert não podem ter adicionais");
                    }
                    fillForm();

                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e) {
            callSearchProduto(txtCodProduto.Text, TipoBuscaProduto.CODIGO_BARRAS);
        }

        /// <summary>
        /// Whatever the search dialog returns becomes the owner. fillForm then loads its
        /// additionals and may lock the code field.
        /// </summary>
        private void callSearchProduto(string start_filtro, TipoBuscaProduto tipoBusca) {
            bStatus.Content = string.Empty;
            try {
                ProdutoSearchUI win_search = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter);
                win_search.ShowDialog();
                selObject_Produto = win_search.selectedObject;
                fillForm();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Only a dialog result of true makes the newly created product the owner.
        /// </summary>
        private void newProduto_Click(object sender, RoutedEventArgs e) {
            try {
                using (ProdutoUI produtoUI = new ProdutoUI()) {
                    bool? showDialog = produtoUI.ShowDialog();
                    if (showDialog.Value) {
                        selObject_Produto = produtoUI.obj;
                        fillForm();
                    }
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A product without a code skips the lookup and keeps its list. Otherwise the list is
        /// replaced by the stored additionals of model OUTROS, so in-memory edits held in the old
        /// list are dropped.
        /// </summary>
        private void fillProduto() {
            if (!string.IsNullOrEmpty(selObject_Produto.Codigo))
                selObject_Produto.Adicionais = AdicionalBLL.listJoinByProdutoCodigo(selObject_Produto.Codigo, Adicional.MODELO_ADICIONAL.OUTROS);

            txtCodProduto.Text = selObject_Produto.Codigo.ToString();
            lblProduto_Nome.Label = selObject_Produto.Nome;
        }

        /// <summary>
        /// Guid.Empty marks a classification that has not been chosen yet, and then no lookup is
        /// made.
        /// </summary>
        private void fillClasseMercad() {
            if (!selObject_ClassMercad.Ide.Equals(Guid.Empty))
                selObject_ClassMercad.Adicionais = AdicionalBLL.listJoinByClassMercadIde(selObject_ClassMercad.Ide);
            lblC_Mercadologica.Label = montaNomeC_Mercadologica(selObject_ClassMercad);
        }

        /// <summary>
        /// Joins the hierarchy levels with " &gt; " and stops at the first empty name below the
        /// class. For example, Classe "Bebidas", Subclasse "Sucos", Grupo "" and Familia "Natural"
        /// gives "Bebidas &gt; Sucos"; Familia is skipped because Grupo is empty.
        /// </summary>
        private string montaNomeC_Mercadologica(Classificacao_Mercadologica obj) {
            string resul = obj.Classe.Nome;
            if (!string.IsNullOrEmpty(obj.Subclasse.Nome)) {
                resul += " > " + obj.Subclasse.Nome;
                if (!string.IsNullOrEmpty(obj.Grupo.Nome)) {
                    resul += " > " + obj.Grupo.Nome;
                    if (!string.IsNullOrEmpty(obj.Familia.Nome))
                        resul += " > " + obj.Familia.Nome;
                }
            }
            return resul;
        }

        /// <summary>
        /// Makes the chosen classification the owner and refills the form. Exceptions are rethrown
        /// to the caller.
        /// </summary>
        private void callSearchClassMercad() {
            try {
                Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI win_search = new Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI(string.Empty);
                win_search.ShowDialog();
                selObject_ClassMercad = win_search.selectedObject;
                fillForm();
            }
            catch (Exception) {
                throw;
            }
        }


        /// <summary>
        /// Maps the single selected grid row back to its entry by comparing the row's Ordem display
        /// text with each entry's Ordem.ToString(), so both must format the number the same way.
        /// </summary>
        private void callEditProduto_Adicional() {
            try {
                validSelectedRow();

                string cellSelected = gridAdicional.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                                                    tableView1.Grid.Columns["Ordem"]).ToString();


                Adicional obj = new Adicional();
                switch (comportamento) {
                    case COMPORTAMENTO.PRODUTO:
                        obj = selObject_Produto.Adicionais.Find(i => i.Ordem.ToString() == cellSelected);
                        break;
                    case COMPORTAMENTO.CLASS_MERCAD:
                        obj = selObject_ClassMercad.Adicionais.Find(i => i.Ordem.ToString() == cellSelected);
                        break;
                    default:
                        break;
                }

                // When no entry matches, the panel is left untouched. A match loads its product
                // and options into the panel; pressing OK afterwards updates that entry in place,
                // because addProduto_Adicional matches on the product code.
                if (obj != null) {
                    produto_Item = obj.ProdutoAdicional;
                    fillProduto_Adicional();
                    cbTipo.selectIndexFromStringValue(obj.Tipo.ToString());
                    chkSolicitar_Observacao.IsChecked = obj.SolicitarObservacao;
                    chkSolicitar_Quantidade.IsChecked = obj.SolicitarQtde;
                    chkAutoIncluir.IsChecked = obj.AutoIncluir;
                    chkPermiteRemover.IsChecked = obj.PermiteRemover;
                    cbTipo.Focus();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Rejects an empty staged product. In product mode it also rejects a staged product that
        /// is the owner itself, as the thrown messages state.
        /// </summary>
        private void validaAddProduto_Adicional() {
            bStatus.Content = string.Empty;
            if (string.IsNullOrEmpty(produto_Item.Codigo))
                throw new ExceptionFP("Informe o produto adicional");

            if (comportamento.Equals(COMPORTAMENTO.PRODUTO) && produto_Item.Codigo == selObject_Produto.Codigo)
                throw new ExceptionFP("Não é possível incluir um produto adicional que já foi inserido como produto");
        }

        /// <summary>
        /// Business-layer validation runs first and throws on failure, which skips every list
        /// change. The list is a reference to the owner's own Adicionais, so adding or editing
        /// through it changes the owner directly.
        /// </summary>
        private void addProduto_Adicional() {
            try {
                AdicionalBLL.isValidProdutoParaIncluirNovoAdicional(produto_Item, selObject_Produto, convertComportamentoInTela(),
                                                                cbTipo.getIntValue(), chkAutoIncluir.IsChecked.Value,
                                                                chkSolicitar_Observacao.IsChecked.Value, chkSolicitar_Quantidade.IsChecked.Value);

                List<Adicional> list = new List<Adicional>();

                switch (comportamento) {
                    case COMPORTAMENTO.PRODUTO:
                        list = selObject_Produto.Adicionais;
                        break;
                    case COMPORTAMENTO.CLASS_MERCAD:
                        list = selObject_ClassMercad.Adicionais;
                        break;
                    default:
                        break;
                }

                // An active entry (status not INATIVO) with the same product code is updated in
                // place rather than duplicated. An inactive one does not count, so adding a
                // previously deactivated product again creates a new entry.
                if (list.Any(i => i.Adicional__Codigo.Equals(produto_Item.Codigo) && !i.Status.Equals(Registro.Status.INATIVO.toInt()))) {
                    Adicional adicional = list.Where(i => i.Adicional__Codigo.Equals(produto_Item.Codigo) && !i.Status.Equals(Registro.Status.INATIVO.toInt())).FirstOrDefault();
                    adicional.Tipo = cbTipo.getIntValue();
                    adicional.SolicitarObservacao = chkSolicitar_Observacao.IsChecked == true ? true : false;
                    adicional.SolicitarQtde = chkSolicitar_Quantidade.IsChecked == true ? true : false;
                    adicional.AutoIncluir = chkAutoIncluir.IsChecked == true ? true : false;
                    adicional.PermiteRemover = chkPermiteRemover.IsChecked == true ? true : false;
                }
                else {
                    // A new entry gets the owner's next order number, which is the key that
                    // editing and removal use. For example, if the owner returns 4, the grid row
                    // shows Ordem 4, and deleting that row passes 4 to removeAdicionais.
                    int ordem = 0;
                    switch (comportamento) {
                        case COMPORTAMENTO.PRODUTO:
                            ordem = selObject_Produto.getNextOrdemParaAdicional();
                            break;
                        case COMPORTAMENTO.CLASS_MERCAD:
                            ordem = selObject_ClassMercad.getNextOrdemParaAdicional();
                            break;
                        default:
                            break;
                    }

                    // Both owner references are set whatever the mode. The one not in use is the
                    // empty object left by clearForm.
                    Adicional novoAdicional = new Adicional() {
                        Ordem = ordem,
                        Tipo = cbTipo.getIntValue(),
                        SolicitarObservacao = chkSolicitar_Observacao.IsChecked == true ? true : false,
                        SolicitarQtde = chkSolicitar_Quantidade.IsChecked == true ? true : false,
                        ProdutoAdicional = produto_Item,
                        Produto = selObject_Produto,
                        ClassificacaoMercadologica = selObject_ClassMercad,
                        AutoIncluir = chkAutoIncluir.IsChecked == true ? true : false,
                        PermiteRemover = chkPermiteRemover.IsChecked == true ? true : false
                    };
                    list.Add(novoAdicional);
                }
                // After the change the grid is rebound and moves to its last row. The panel is
                // then reset, with Tipo at index 0 and PermiteRemover checked, ready for the next
                // entry.
                fillListAdicionais();
                tableView1.MoveLastRow();
                clearCadastroProduto_Adicional();
                txtCodigoAdicionalProduto_Item.Focus();

            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Maps the mode to the screen identifier that the business-layer validation receives.
        /// </summary>
        private Tela convertComportamentoInTela() {
            return comportamento.Equals(COMPORTAMENTO.PRODUTO) ? Tela.Adicional_Produto : Tela.Adicional_C_Mercadologica;
        }
        private void clearCadastroProduto_Adicional() {
            txtCodigoAdicionalProduto_Item.Text = string.Empty;
            lblAdicional_Produto_Item.Label = string.Empty;
            chkSolicitar_Observacao.IsChecked = chkSolicitar_Quantidade.IsChecked = chkAutoIncluir.IsChecked = false;
            chkPermiteRemover.IsChecked = true;
            cbTipo.SelectedIndex = 0;
        }

        /// <summary>
        /// The grid shows a filtered view (AdicionaisAtivos or AdicionaisNaoApagados), but the lock
        /// checks the full Adicionais list. An owner with any entry at all therefore can no longer
        /// be changed through its code field.
        /// </summary>
        public void fillListAdicionais() {
            try {
                switch (comportamento) {
                    case COMPORTAMENTO.PRODUTO:
                        gridAdicional.ItemsSource = selObject_Produto.AdicionaisAtivos;
                        if (selObject_Produto.Adicionais.Any())
                            txtCodProduto.IsEnabled = false;
                        break;
                    case COMPORTAMENTO.CLASS_MERCAD:
                        gridAdicional.ItemsSource = selObject_ClassMercad.AdicionaisNaoApagados;
                        if (selObject_ClassMercad.Adicionais.Any())
                            txtCodC_Mercadologica.IsEnabled = false;
                        break;
                    default:
                        break;
                }
                gridAdicional.RefreshData();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Places the search result in produto_Item only; nothing is added to the list until OK is
        /// pressed.
        /// </summary>
        private void callSearchProduto_Adicional(string start_filtro, TipoBuscaProduto tipoBusca) {
            bStatus.Content = string.Empty;
            ProdutoSearchUI win_search = new ProdutoSearchUI(start_filtro,superBuscaProdutoParameter);
            win_search.ShowDialog();

            produto_Item = win_search.selectedObject;
            fillProduto_Adicional();
        }

        private void fillProduto_Adicional() {
            txtCodigoAdicionalProduto_Item.Text = produto_Item.Codigo;
            lblAdicional_Produto_Item.Label = produto_Item.Nome;
        }

        /// <summary>
        /// Typing a code and leaving the field stages that product. An empty field keeps the
        /// product already staged.
        /// </summary>
        private void txtAdicionalProduto_Item_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtCodigoAdicionalProduto_Item.Text)) {
                    produto_Item = ProdutoBLL.get(txtCodigoAdicionalProduto_Item.Text);
                    fillProduto_Adicional();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.Message;
            }
        }

        private void searchAdicionalProduto_Item_Click(object sender, RoutedEventArgs e) {
            callSearchProduto_Adicional(txtCodigoAdicionalProduto_Item.Text, TipoBuscaProduto.CODIGO_BARRAS);
        }

        /// <summary>
        /// The cast unwraps the dialog result, and only true stages the new product.
        /// </summary>
        private void newAdicionalProduto_Item_Click(object sender, RoutedEventArgs e) {
            try {
                using (ProdutoUI produtoUI = new ProdutoUI()) {
                    bool? showDialog = produtoUI.ShowDialog();
                    if ((bool)showDialog) {
                        produto_Item = produtoUI.obj;
                        fillProduto_Adicional();
                    }
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region events

        private void btnOK_Click(object sender, RoutedEventArgs e) {
            addProduto_Adicional();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e) {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) {
            saveForm(false);
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e) {
            clearForm();
            txtCodProduto.IsEnabled = true;
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Asks for an order number in a popup and removes that entry only when the popup returns
        /// true.
        /// </summary>
        private void btnRemoveLinha_Click(object sender, RoutedEventArgs e) {
            Popup_Remove win = new Popup_Remove();
            bool? showDialog = win.ShowDialog();
            if (showDialog.Value) {
                removeLinha(win.Linha);
            }
        }

        private void searchC_Mercadologica_Click(object sender, RoutedEventArgs e) {
            callSearchClassMercad();
        }

        /// <summary>
        /// The dialog result is not consulted; the form is refilled from whatever obj the window
        /// holds once it closes.
        /// </summary>
        private void newC_Mercadologica_Click(object sender, RoutedEventArgs e) {
            try {
                Estoque.Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI window = new Estoque.Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI();
                bool? showDialog = window.ShowDialog();
                selObject_ClassMercad = window.obj;
                fillForm();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        /// <summary>
        /// F2 saves and closes, F3 saves and keeps the window open, and F5 clears both owners and
        /// the grid.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) {
            callEditProduto_Adicional();
        }
        /// <summary>
        /// Editing and deleting need exactly one selected row. Zero or several selected rows throw,
        /// and the callers show the message.
        /// </summary>
        private void validSelectedRow() {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) {
                throw new Exception("Selecione um registro.");
            }
        }
        /// <summary>
        /// Removal is delegated to the owner entity by order number, and then the grid is rebound.
        /// Nothing reaches storage until saveForm.
        /// </summary>
        private void removeLinha(int ordem) {
            switch (comportamento) {
                case COMPORTAMENTO.PRODUTO:
                    selObject_Produto.removeAdicionais(ordem);
                    break;
                case COMPORTAMENTO.CLASS_MERCAD:
                    selObject_ClassMercad.removeAdicionais(ordem);
                    break;
                default:
                    break;
            }
            fillListAdicionais();
        }

        /// <summary>
        /// Delete removes the selected row's entry, using its Ordem cell in the same way as
        /// callEditProduto_Adicional. An empty list skips the lookup.
        /// </summary>
        private void gridAdicional_KeyDown(object sender, KeyEventArgs e) {
            if (Key.Delete == e.Key) {
                try {
                    validSelectedRow();
                    switch (comportamento) {
                        case COMPORTAMENTO.PRODUTO:
                            if (selObject_Produto.Adicionais.Count > 0) {
                                string ordem = gridAdicional.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                                                tableView1.Grid.Columns["Ordem"]).ToString();
                                removeLinha(Int32.Parse(ordem));
                            }
                            break;
                        case COMPORTAMENTO.CLASS_MERCAD:
                            if (selObject_ClassMercad.Adicionais.Count > 0) {
                                string ordem = gridAdicional.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                                                                                tableView1.Grid.Columns["Ordem"]).ToString();
                                removeLinha(Int32.Parse(ordem));
                            }
                            break;
                    }
                }
                catch (Exception ex) {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        /// <summary>
        /// Refreshes the parent list so it reflects what was saved. Only the parent for the
        /// window's mode is set.
        /// </summary>
        private void win_Closed(object sender, EventArgs e) {
            if (formPai_Produto != null) {
                formPai_Produto.updateGrid();
            }
            else if (formPai_ClassMercad != null) {
                formPai_ClassMercad.updateGrid();
            }
        }

        /// <summary>
        /// The Down arrow opens the product search, seeded with the typed text, and stages the
        /// result as the additional.
        /// </summary>
        private void txtCodigoAdicionalProduto_Item_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (Key.Down == e.Key) {
                callSearchProduto_Adicional(txtCodigoAdicionalProduto_Item.Text, TipoBuscaProduto.CODIGO_BARRAS);
            }
        }

        /// <summary>
        /// Same shortcut for choosing the owner product.
        /// </summary>
        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (Key.Down == e.Key) {
                callSearchProduto(txtCodProduto.Text, TipoBuscaProduto.CODIGO_BARRAS);
            }
        }
    }
}
