/*
 * Builds an entry-type exchange movement tied to the movement passed in, letting the user pick a
 * seller, key in products with quantity and unit price, and save. The constructor runs the open
 * checks, loads the price tables and calls fillForm. fillForm reloads an exchange already linked
 * to the original, or starts a new one, and locks or frees the price-table box. Product lookups
 * from the code box or the search dialogs fill selProduto, selComposicao and the entry fields
 * through fillItem; addItem hands them to MovimentoBLL.addTradeItem and resets the entry. saveForm
 * validates, persists the movement through MovimentoBLL.saveTransaction and closes the window.
 */
using DevExpress.Xpf.Grid;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Estoque;
using MibeVio.Estoque.ProdutoUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BLL;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using Entity;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Lógica interna para SaidaUI_Troca.xaml
    /// </summary>
    public partial class SaidaUI_Troca : DXWindow, IDisposable
    {
        /// <summary>
        /// Used both as the Tipo given to the exchange movement and as the filter for which items
        /// the grid shows.
        /// </summary>
        public const string ENTRADA = "E";
        /// <summary>
        /// Stock of the selected product at the logged-in branch, set by fillItem and used only to
        /// build the code label.
        /// </summary>
        private decimal dcmEstoqueAtual = 0;

        /// <summary>
        /// The movement being built; fillForm swaps it for the stored exchange when one exists, and
        /// saveForm swaps it for the object returned by the save.
        /// </summary>
        public Entity.Movimento selObjTroca = new Entity.Movimento();
        /// <summary>
        /// The movement the exchange belongs to; it supplies the customer, the linked exchange id
        /// and the effectuated/editable flags.
        /// </summary>
        public Entity.Movimento objOriginal = new Entity.Movimento();
        private Entity.Produto selProduto;
        private List<Entity.TabelaPreco> selTabelaPreco;

        /// <summary>
        /// One-shot flag: while true, the next txtCodigo_LostFocus resets it and returns without a
        /// lookup.
        /// </summary>
        private bool _handler = false;
        /// <summary>
        /// May be null; when set and the customer has no mandatory table, fillForm selects it and
        /// locks the table box.
        /// </summary>
        private Entity.TabelaPreco tabelaPadraoPDV = new Entity.TabelaPreco();
        /// <summary>
        /// Composition handed to addTradeItem with each item; fillItem loads it for fabricated
        /// products and sets an empty one otherwise.
        /// </summary>
        private Entity.ProdutoComposicao selComposicao;
        /// <summary>
        /// Shared by every product search dialog this window opens.
        /// </summary>
        private readonly Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter =
            new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// objOriginal must be set before isValidOpenWindow, and selTabelaPreco loaded before
        /// fillForm, which looks tables up in that list. Nothing here catches, so a failed check
        /// throws out of the constructor.
        /// </summary>
        public SaidaUI_Troca(Entity.Movimento obj, Entity.TabelaPreco tabela = null, bool mostrarCusto = false)
        {
            InitializeComponent();

            objOriginal = obj;
            isValidOpenWindow();

            selProduto = new Entity.Produto();

            tabelaPadraoPDV = tabela;

            selTabelaPreco = TabelaPrecoBLL.listAll(mostrarCusto, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();

            fillForm();

            txtVendedor.Focus();
        }

        /// <summary>
        /// Checks the original movement with MovimentoBLL and the user's permission for the
        /// exchange screen.
        /// </summary>
        private void isValidOpenWindow()
        {
            MovimentoBLL.isValidOperacoesBridge(objOriginal);
            CommonBLL.valPermissao(Entity.Tela.Troca_Simplificada);
        }

        #region VENDEDOR

        /// <summary>
        /// A seller code of 0 means no seller, so the code box is left empty instead of showing
        /// "0".
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.Text = selObjTroca.Vendedor.Codigo.ToString();
            lblVendedor__Nome.Label = selObjTroca.Vendedor.Nome;
            if (selObjTroca.Vendedor.Codigo == 0)
                txtVendedor.Text = string.Empty;
        }

        /// <summary>
        /// The dialog's result is ignored: whatever selectedObject holds afterwards becomes the
        /// seller.
        /// </summary>
        private void callSearchFuncionario(string start_filtro)
        {
            using (var formBusca = new FuncionarioUI_Search(start_filtro))
            {
                bool? result = formBusca.ShowDialog();
                selObjTroca.Vendedor = formBusca.selectedObject;
                fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down)
            {
                callSearchFuncionario(txtVendedor.Text);
            }
        }

        /// <summary>
        /// An empty or non-numeric code gives a blank Funcionario; a number is looked up with
        /// FuncionarioBLL.get.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtVendedor.Text))
            {
                int result;
                if (int.TryParse(txtVendedor.Text, out result))
                    selObjTroca.Vendedor = FuncionarioBLL.get(result);
                else
                    selObjTroca.Vendedor = new Entity.Funcionario();
            }
            else
                selObjTroca.Vendedor = new Entity.Funcionario();
            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario(txtVendedor.Text);
        }
        #endregion

        #region MOVIMENTO

        /// <summary>
        /// A non-empty Troca__Ide means an exchange was already stored, so it is loaded and its
        /// items shown. The lines after that run in both cases and overwrite operation, type,
        /// customer and branch.
        /// </summary>
        private void fillForm()
        {
            if (!objOriginal.Troca__Ide.Equals(Guid.Empty))
            {
                selObjTroca = MovimentoBLL.get(objOriginal.Troca__Ide);
                fillListProdutos();
            }
            selObjTroca.Operacao = OperacaoBLL.get(60);
            selObjTroca.Tipo = ENTRADA;
            selObjTroca.Cli_For = objOriginal.Cli_For;
            selObjTroca.Filial = Entity.Login.get.copyFilial;
            // Table choice goes by priority: the customer's mandatory table, then the PDV table,
            // both locking the box; otherwise the user picks. List.Find returns null when the
            // table is not in the list, leaving no selection, and fillItem then reports a missing
            // table.
            if (!objOriginal.Cli_For.Tabela_Obrigatoria.Ide.Equals(Guid.Empty))
            {
                cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(objOriginal.Cli_For.Tabela_Obrigatoria.Ide));
                cbxTabela.IsEnabled = false;
            }
            else
            {
                if (tabelaPadraoPDV != null)
                {
                    cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(tabelaPadraoPDV.Ide));
                    cbxTabela.IsEnabled = false;
                }
                else
                    cbxTabela.IsEnabled = true;
            }

            // An effectuated original movement opens the window with confirmation disabled.
            btnConfirmar.IsEnabled = !objOriginal.Efetivado;
            btnAlteraComposicao.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region PRODUTO

        /// <summary>
        /// Opens the product search and fills the entry fields with the chosen product.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            using (ProdutoSearchUI formBusca = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                // Set while the dialog is open so a LostFocus raised meanwhile keeps the chosen
                // product. See txtCodigo_LostFocus.
                _handler = true;
                formBusca.ShowDialog();
                this.selProduto = formBusca.selectedObject;
                txtCodigo.Text = selProduto.getCodigo_PadraoFilial.ToString();
                fillItem();

                // Cleared after fillItem so the user's next edit of the code box is looked up.
                _handler = false;
            }
        }

        /// <summary>
        /// Down opens the product search. Up looks the typed code up and, if it is found, opens the
        /// grade chooser; otherwise the message goes to the status bar.
        /// </summary>
        private void txtCodigo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Down)
                    callSearchProduto(txtCodigo.Text);

                else if (e.Key == System.Windows.Input.Key.Up)
                {
                    this.selProduto = ProdutoBLL.get(txtCodigo.Text);
                    if (!string.IsNullOrEmpty(selProduto.Codigo))
                    {
                        callGradeProduto(txtCodigo.Text);
                    }
                    else
                        throw new Util.Exceptions.ExceptionFP("Não foi possível encontrar um produto com esse código digitado");
                }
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

        /// <summary>
        /// Shows the grade dialog for selProduto and puts the chosen grade's code in the code box.
        /// </summary>
        private void callGradeProduto(string codigo)
        {
            using (ProdutosUI_SearchGrade formGrade = new ProdutosUI_SearchGrade(selProduto))
            {
                bool? result = formGrade.ShowDialog();
                this.selProduto = formGrade.selProduto;
                txtCodigo.Text = selProduto.SelectedGrade.Codigo.ToString();
                fillItem();
            }
        }

        /// <summary>
        /// Unless _handler asks to skip once, a typed code is looked up with
        /// getAllCodigoForMovimento and an empty box clears the entry fields.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_handler)
                {
                    _handler = false;
                    return;
                }

                if (!string.IsNullOrEmpty(txtCodigo.Text))
                {
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodigo.Text);
                    fillItem();
                }
                else
                {
                    selProduto = new Entity.Produto();
                    fillItem();
                }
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

        private void searchCodigo_Click(object sender, RoutedEventArgs e)
        {
            callSearchProduto(txtCodigo.Text);
        }

        /// <summary>
        /// With a product code, a price table must be selected, and a grade product must have a
        /// grade chosen, or an ExceptionFP goes to the status bar with the fields unchanged. Any
        /// other failure is shown in a message box.
        /// </summary>
        private void fillItem()
        {
            try
            {
                if (!string.IsNullOrEmpty(selProduto.Codigo))
                {
                    if (cbxTabela.SelectedItem == null) throw new Util.Exceptions.ExceptionFP("Tabela de preço não selecionada");
                    if (selProduto.isGrade())
                    {
                        if (string.IsNullOrEmpty(selProduto.SelectedGrade.Codigo)) throw new Util.Exceptions.ExceptionFP("Produto de grade pressione seta para cima para escolher a grade");
                    }
                    txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial;
                    lblProduto__Nome.Label = selProduto.getNome;
                    Entity.TabelaPreco tabelaPreco = (Entity.TabelaPreco)cbxTabela.SelectedItem;
                    // Quantity starts at 1, so the total starts equal to the unit price.
                    this.txtQtde.Text = "1";
                    decimal preco = selProduto.getPrecoTabela(tabelaPreco);
                    txtValor_Unit.Text = preco.ToString("n");
                    this.txtValor_Total.Text = this.txtValor_Unit.DisplayText;
                    // Reassigns the total from its own display text, so the box holds the
                    // formatted value.
                    this.txtValor_Total.Text = this.txtValor_Total.DisplayText;
                    txtCodigo.SelectAll();

                    {
                        dcmEstoqueAtual = Estoque_AtualBLL.getEstoque__Qtde(Entity.Login.get.Filial.Codigo, selProduto);
                        txtQtde.Mask = selProduto.getMaskQtde;
                        // Fractional products show stock with two decimals ("n"); others show it
                        // rounded to a whole number ("0").
                        if (selProduto.Fracionado)
                        {
                            lblCodigo.Label = "Código [" + dcmEstoqueAtual.ToString("n") + "]";
                        }
                        else
                        {
                            lblCodigo.Label = "Código [" + dcmEstoqueAtual.ToString("0") + "]";
                        }
                    }
                    // Composition editing is offered only for fabricated products whose
                    // composition does not lower stock and allows changes.
                    if (selProduto.Fabricado)
                    {
                        selComposicao = ProdutoComposicaoBLL.getByProdutoToLight(selProduto.Codigo);
                        if (!selComposicao.BaixarEstoque && selComposicao.AlterarComposicao)
                            btnAlteraComposicao.Visibility = System.Windows.Visibility.Visible;
                        else
                            btnAlteraComposicao.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        selComposicao = new Entity.ProdutoComposicao();
                        btnAlteraComposicao.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                else
                {
                    // No product: quantity mask goes back to whole numbers and every entry field
                    // is reset.
                    txtQtde.Mask = "f0";
                    txtQtde.Text = "0";
                    txtValor_Unit.Text = "0";
                    txtValor_Total.Text = "0";
                    lblProduto__Nome.Label = string.Empty;
                    txtCodigo.Text = string.Empty;
                    lblCodigo.Label = "Código";
                }
                // The unit price stays editable after both branches.
                txtValor_Unit.IsEnabled = true;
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

        /// <summary>
        /// Total = quantity × unit price, both read from display text; e.g. 3 × 2.50 gives 7.50.
        /// Nothing happens while the code box is empty.
        /// </summary>
        private void fillItemCalculate()
        {
            if (!string.IsNullOrEmpty(txtCodigo.Text))
            {
                decimal qtde = App.getDecimalTextBox(this.txtQtde.DisplayText);
                decimal preco_unit = App.getDecimalTextBox(this.txtValor_Unit.DisplayText);
                decimal preco_total = qtde * preco_unit;
                txtValor_Total.Text = preco_total.ToString("n");
            }
        }
        #endregion

        #region TEXTBOXS

        private void txtQtde_LostFocus(object sender, RoutedEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtPreco_Unit_LostFocus(object sender, RoutedEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtQtde_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            txtQtde.SelectAll();
        }

        private void txtPreco_Unit_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.txtValor_Unit.SelectAll();
        }

        /// <summary>
        /// A code starting with "*" is looked up without the "*" and focus moves to quantity, so
        /// the user can change it before Enter adds the item; e.g. "*123" looks up "123". Any other
        /// code is added at once with quantity 1.
        /// </summary>
        private void txtCodigo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!string.IsNullOrEmpty(txtCodigo.Text))
                {
                    string codigoAux = txtCodigo.Text;
                    // Safe to take the first character because the empty case is excluded above.
                    if (codigoAux.Substring(0, 1).Equals("*"))
                    {
                        codigoAux = codigoAux.Substring(1);
                        selProduto = ProdutoBLL.getAllCodigoForMovimento(codigoAux);
                        fillItem();
                        txtCodigo.Text = codigoAux;
                        txtQtde.Focus();
                    }
                    else
                    {
                        selProduto = ProdutoBLL.getAllCodigoForMovimento(codigoAux);
                        fillItem();
                        addItem();
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the quantity, price or discount boxes adds the current item.
        /// </summary>
        private void txtQtde_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                addItem();
        }

        private void txtValor_Unit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                addItem();
        }

        private void txtDesc_Perc_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                addItem();
        }

        private void txtDesc_Valor_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                addItem();
        }

        /// <summary>
        /// Key-up in any of these boxes recalculates the total after each keystroke.
        /// </summary>
        private void txtQtde_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtValor_Unit_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtDesc_Perc_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtDesc_Valor_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            fillItemCalculate();
        }
        #endregion

        #region ACTIONS

        /// <summary>
        /// Resets selProduto and the entry fields and clears the status bar after an item is added.
        /// </summary>
        private void clearProduto()
        {
            this.selProduto = new Entity.Produto();
            fillItem();
            bStatus.Content = string.Empty;
            btnAlteraComposicao.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Recomputes the movement totals and shows Total_Final, which saveForm later parses back
        /// from this label.
        /// </summary>
        private void calcTotalNota()
        {
            selObjTroca.calcTotais();
            lblTotal_Final.Label = selObjTroca.Total_Final.ToString("n");
        }

        /// <summary>
        /// The grid shows only items of type ENTRADA; the footer total is refreshed each time.
        /// </summary>
        private void fillListProdutos()
        {
            gridControl.DataContext = selObjTroca.Produtos.Where(e => e.Tipo.Equals(ENTRADA));
            gridControl.RefreshData();
            calcTotalNota();
        }

        /// <summary>
        /// Grid actions need exactly one selected row.
        /// </summary>
        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// The first column's text of the selected row is parsed as the item Ide; First throws when
        /// no item matches, which lands in the catch. The composition window opens non-modally,
        /// only when the item has a composition with a non-empty Ide.
        /// </summary>
        private void callConsultaInsumos()
        {
            try
            {
                validSelectedRow();
                string cellSelected = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                Entity.Movimento_Produto det = selObjTroca.Produtos.Where(e => e.Ide.Equals(Guid.Parse(cellSelected))).First();
                if ((det.Composicao != null) && det.Composicao.Ide != Guid.Empty)
                {
                    Venda_RapidaUI_AlteraComposicao e = new Venda_RapidaUI_AlteraComposicao(det.Composicao, false, selObjTroca);
                    e.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Reads the current table, quantity and price and adds the item with the chosen seller and
        /// composition. On success the grid is refreshed and the entry cleared; on failure the
        /// entered product stays in the form.
        /// </summary>
        private void addItem()
        {
            try
            {
                Entity.TabelaPreco selTabelaPreco = (Entity.TabelaPreco)cbxTabela.SelectedItem;
                decimal qtde = txtQtde.getDecimalValue();
                decimal preco_unit = txtValor_Unit.getDecimalValue();

                MovimentoBLL.addTradeItem(selObjTroca, selProduto, selObjTroca.Vendedor, qtde, preco_unit, selTabelaPreco, selComposicao);

                fillListProdutos();
                clearProduto();
                txtCodigo.Focus();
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

        #endregion

        #region BUTTONS
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addItem();
        }

        private void callRemoveProduto()
        {
            using (Popup_Remove form = new Popup_Remove())
            {
                if (form.ShowDialog().Value)
                {
                    if (form.Linha == 0)
                    {
                        foreach (Entity.Movimento_Produto item in selObjTroca.ProdutosOnlyEntradaSaida)
                        {
                            MovimentoBLL.old_cancelaItem(selObjTroca, item, Entity.Login.get.copyUser, Entity.Tela.Saida, tipo: Entity.Movimento_Produto.TIPO.OTHERS);
                        }
                    }
                    else if (form.Linha <= selObjTroca.Produtos.Count)
                    {
                        Entity.Movimento_Produto prod = selObjTroca.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Linha.Equals(form.Linha)) ?? new Entity.Movimento_Produto();
                        MovimentoBLL.old_cancelaItem(selObjTroca, prod, Entity.Login.get.copyUser, Entity.Tela.Saida, tipo: Entity.Movimento_Produto.TIPO.OTHERS);
                    }
                    fillListProdutos();
                    txtCodigo.Focus();
                }
            }
        }

        private void btnRemoveProduto_Click(object sender, RoutedEventArgs e)
        {
            callRemoveProduto();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm();
        }

        /// <summary>
        /// F2 saves and Escape closes, from anywhere in the window.
        /// </summary>
        private void DXWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F2) saveForm();
            else if (e.Key == System.Windows.Input.Key.Escape) Close();
        }
        #endregion

        /// <summary>
        /// The dialog edits a clone, and selComposicao is replaced only when the dialog returns
        /// true, so a cancel leaves it unchanged.
        /// </summary>
        private void btnAlteraComposicao_Click(object sender, RoutedEventArgs e)
        {
            Venda_RapidaUI_AlteraComposicao frmAltComp = new Venda_RapidaUI_AlteraComposicao((Entity.ProdutoComposicao)selComposicao.Clone(), true, selObjTroca);
            if (frmAltComp.ShowDialog().Value)
            {
                selComposicao = frmAltComp.selObject;
                txtQtde.Focus();
            }
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callConsultaInsumos();
        }

        #region GRAVAR

        /// <summary>
        /// Faz a validação dos campos, e exibe dizendo o que está faltando definir
        /// </summary>
        private void validForm()
        {
            // Saving is refused when the original movement is no longer editable, or when no price
            // table is selected.
            if (objOriginal.isNotEditable) throw new Util.Exceptions.ExceptionFP("Movimento já efetivado.");
            if (cbxTabela.SelectedItem == null) throw new Util.Exceptions.ExceptionFP("Defina uma tabela de preço");
        }

        /// <summary>
        /// Faz a gravação do objeto na base de dados
        /// </summary>
        private void saveForm()
        {
            try
            {
                validForm();

                // DoEvents lets the "saving" status repaint before the save runs.
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();

                // The table name is stored on the movement, with a blank TabelaPreco used if the
                // box is empty.
                selObjTroca.Tabela_Preco = ((Entity.TabelaPreco)cbxTabela.SelectedItem ?? new Entity.TabelaPreco()).Nome;
                selObjTroca.Data = DateTime.Now.Date;

                // The total comes from the label's "n"-formatted text; e.g. "1,234.50" parses back
                // to 1234.50 in a culture that uses those separators.
                selObjTroca.Total_Final = decimal.Parse(lblTotal_Final.Label.ToString());
                selObjTroca.Tipo_Operacao = selObjTroca.Operacao.Tipo;
                // A new Ide is made only for a movement that has none, so a reloaded exchange
                // keeps its id.
                if (selObjTroca.Ide.Equals(Guid.Empty)) selObjTroca.Ide = Guid.NewGuid();

                // The saved movement returned replaces selObjTroca; the window closes only after
                // this succeeds and stays open showing the error otherwise.
                selObjTroca = MovimentoBLL.saveTransaction(selObjTroca, true, false, true, default(Entity.Movimento.LIBERAR_MOVIMENTO), true, false);

                bStatus.Content = "Gravado com sucesso!";
                this.Close();
            }
            catch (Util.Exceptions.ExceptionFP exFP)
            {
                bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        /// <summary>
        /// Does nothing; implementing IDisposable only lets the window be placed in a using block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
