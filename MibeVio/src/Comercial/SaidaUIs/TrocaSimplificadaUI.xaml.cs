/*
 * Runs a ribbon window that builds an exchange movement (selObjTroca) linked to an existing
 * movement (objOriginal). The constructor checks that an exchange may be opened and loads the
 * price tables. It then reloads the exchange that objOriginal already points to, or starts a new
 * one, and fills the search filters. Items reach the exchange in two ways: typed by product code
 * in the loose-exchange panel, or copied from an earlier sale that is found by sequence number or
 * by the filtered super search. Both paths end in MovimentoBLL.addTradeItem, followed by a grid
 * refresh and a total recalculation. Panels are switched by collapsing everything and then
 * revealing one group, and saving happens only while the loose-exchange panel is visible.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.CRM;
using MibeVio.Estoque;
using MibeVio.Estoque.ProdutoUIs;
using Entity;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using BLL;
using DAL;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Util.CustomClasses;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Entity.Parameter;
using DevExpress.Xpf.Editors;
using Entity.Configs;
using System.Windows.Threading;
using System.ComponentModel;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class TrocaSimplificadaUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Product currently in the entry fields. Every lookup replaces it, and after each add it
        /// is reset to an empty Produto so that fillItem clears the fields.
        /// </summary>
        private Produto selProduto;
        /// <summary>
        /// Price tables offered in cbxTabela. They are loaded once in the constructor, and fillForm
        /// and saveForm pick or read entries from this list.
        /// </summary>
        private List<TabelaPreco> selTabelaPreco;
        /// <summary>
        /// Composition of the current product: the stored one when the product is fabricated,
        /// otherwise an empty ProdutoComposicao. It is passed to addTradeItem and replaced when the
        /// composition dialog returns true.
        /// </summary>
        private ProdutoComposicao selComposicao;
        /// <summary>
        /// Delegate type used to queue TextEdit.SelectAll on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Stock quantity of the current product in the logged-in branch; fillItem sets it and
        /// shows it in the code label.
        /// </summary>
        private decimal dcmEstoqueAtual = 0;

        /// <summary>
        /// Exchange movement being built. fillForm either replaces it with the stored exchange or
        /// initialises it, and saveForm replaces it with the movement returned after saving.
        /// </summary>
        public Movimento selObjTroca = new Movimento();
        /// <summary>
        /// Movement this exchange belongs to. Its Efetivado flag blocks every add, disables confirm
        /// and hides the confirm and search buttons.
        /// </summary>
        public Movimento objOriginal = new Movimento();

        /// <summary>
        /// Set after the product search dialog fills the code field, so that the next LostFocus of
        /// txtCodigo skips its own lookup once and keeps the chosen product.
        /// </summary>
        private bool _handler = false;

        #region TradeVenda
        /// <summary>
        /// Default price table given by the caller; it may be null. fillForm uses it only when the
        /// client has no mandatory table.
        /// </summary>
        private TabelaPreco tabelaPadraoPDV = new TabelaPreco();
        #endregion

        /// <summary>
        /// Operation used to validate opening the exchange and to initialise a new one.
        /// </summary>
        private Operacao OperacaoPadraoDevolucao = new Operacao();
        /// <summary>
        /// When true, the manual item entry group is shown without the TrocaAvulsa permission; it
        /// is also passed to isValidOpenTroca.
        /// </summary>
        private bool skipValidPermissao = false;

        /// <summary>
        /// Result of the last super search, bound to the search grid by updateLinq.
        /// </summary>
        private List<Movimento> movs = new List<Movimento>();
        private Movimento selMovimento = new Movimento();
        /// <summary>
        /// Earlier movement whose items can be copied. It is set from the search grid or by
        /// sequence number, then read by the item filter and by addItemAndShowTrocaAvulsa.
        /// </summary>
        private Movimento selMovimentoToAdd = new Movimento();
        /// <summary>
        /// Super search filter for the client; it is changed only by the client search dialog and
        /// the LostFocus lookup.
        /// </summary>
        private Cli_For selCliente = new Cli_For();
        /// <summary>
        /// Replaced in the constructor by the logged-in branch, so searches start filtered to it.
        /// </summary>
        private Filial selFilial = new Filial();
        private Operacao selOperacao = new Operacao();
        /// <summary>
        /// Search period and sequence; updateLinq copies them from the filter fields before each
        /// query.
        /// </summary>
        private DateTime dataIN = Tool.getDefaultDateTime();
        private DateTime dataFN = Tool.getDefaultDateTime();
        private int sequencia = 0;

        /// <summary>
        /// Items of selMovimentoToAdd that match the name/code filter. The collection is rebuilt as
        /// a new instance on every filter keystroke and shown ordered by Linha.
        /// </summary>
        public virtual ObservableCollection<Movimento_Produto> itemsInSelectedMovimento { get; set; } = new ObservableCollection<Movimento_Produto>();

        /// <summary>
        /// Product search options passed to ProdutoSearchUI, built with all four flags false.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// Nothing here is wrapped in try, so an exception from isValidOpenTroca or any loader
        /// leaves the constructor and the window is never shown; the caller must handle it.
        /// </summary>
        public TrocaSimplificadaUI(Movimento obj,
                           Operacao operacaoPadraoDev,
                           TabelaPreco tabela = null,
                           bool mostrarCusto = false,
                           bool skipValidPermissao = false,
                           bool habilitarClienteComissionado1 = false,
                           bool habilitarClienteComissionado2 = false)
        {
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();

            // Collapses every panel, then reveals only the start panel.
            collapseLayoutControlInicio();
            lycInicio.Visibility = Visibility.Visible;
            objOriginal = obj;
            // Commission clients are copied from the original movement by Ide. If fillForm then
            // loads a stored exchange, selObjTroca is replaced and these two assignments go with
            // it.
            selObjTroca.ClienteComissionado1 = Cli_ForBLL.get(obj.ClienteComissionado1__Ide);
            selObjTroca.ClienteComissionado2 = Cli_ForBLL.get(obj.ClienteComissionado2__Ide);
            OperacaoPadraoDevolucao = operacaoPadraoDev;
            this.skipValidPermissao = skipValidPermissao;

            // Throws when an exchange cannot be opened for this movement with the given return
            // operation and permission flag.
            MovimentoBLL.isValidOpenTroca(objOriginal, OperacaoPadraoDevolucao, skipValidPermissao);

            selProduto = new Produto();

            tabelaPadraoPDV = tabela;

            // The first flag is true only when the caller asked to show cost and the
            // negative-permission check for cost viewing also returns true.
            selTabelaPreco = TabelaPrecoBLL.listAll((mostrarCusto && CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.WINDOWS)), false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();

            // Must run after cbxTabela has its items, because fillForm selects the default table
            // from selTabelaPreco.
            fillForm();

            // An exchange that already holds entry/exit items opens straight on the loose-exchange
            // panel instead of the start panel.
            if (objOriginal.Troca != null && objOriginal.Troca.ProdutosOnlyEntradaSaida.Any())
                showTrocaAvulsa();

            // Super search defaults to the logged-in branch, while the operation and client start
            // empty.
            selFilial = Login.get.Filial;
            fillOperacao();
            fillCliente();
            fillFilial();
            fillClienteComissao1();
            fillClienteComissao2();

            //By Default
            txtSearch_DataIN.EditValue = DateTime.Now.Date.AddMonths(-1);
            txtSearch_DataFN.EditValue = DateTime.Now.Date;

            // The commission client groups are shown only when the caller enables them, although
            // their fields are filled either way.
            lgpClientesComissao1.Visibility = habilitarClienteComissionado1 ? Visibility.Visible : Visibility.Collapsed;
            lgpClientesComissao2.Visibility = habilitarClienteComissionado2 ? Visibility.Visible : Visibility.Collapsed;

            // A class handler applies to every TextEdit in the application, not only in this
            // window. SelectAll is queued through the dispatcher so that it runs after the current
            // focus processing.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler(async (s, e) =>
            {
                var edit = (TextEdit)s;
                await edit.Dispatcher.BeginInvoke(new SimpleDelegate(edit.SelectAll));
            }));
        }

        public void Dispose()
        {
        }


        /// <summary>
        /// Any key pressed while this window has focus clears skipKeyUp, so the matching KeyUp is
        /// handled.
        /// </summary>
        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            skipKeyUp = false;
        }


        /// <summary>
        /// Starts true, so a KeyUp arriving before any PreviewKeyDown in this window is dropped
        /// once. For example, a key held down as the window opens and released afterwards does not
        /// fire a shortcut.
        /// </summary>
        private bool skipKeyUp = true;
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (skipKeyUp)
            {
                skipKeyUp = false;
                return;
            }

            // Shortcuts act on key release. F7 searches only while the super search group is
            // visible, and Alt+A and Alt+N act only while a movement's items are shown. With Alt
            // held, WPF reports the letter in SystemKey, which is why those two branches test
            // e.SystemKey.
            if (e.Key.Equals(Key.Escape))
                callClose();
            else if (e.Key.Equals(Key.F2))
                saveForm();
            else if (e.Key.Equals(Key.F3))
                showBuscaRapida();
            else if (e.Key.Equals(Key.F4))
                showSuperBusca();
            else if (e.Key.Equals(Key.F5))
                showInicio();
            else if (e.Key.Equals(Key.F7) && lygSuperBusca.Visibility.Equals(Visibility.Visible))
                buscarSuperBusca();
            else if (e.Key.Equals(Key.F8))
                showTrocaAvulsa();
            else if (e.SystemKey.Equals(Key.A) && Keyboard.Modifiers.Equals(ModifierKeys.Alt) && lygSelectedMovimento.Visibility.Equals(Visibility.Visible))
                selecionarTodos();
            else if (e.SystemKey.Equals(Key.N) && Keyboard.Modifiers.Equals(ModifierKeys.Alt) && lygSelectedMovimento.Visibility.Equals(Visibility.Visible))
                selecionarNenhum();
        }


        private void callClose()
        {
            // False tells the caller that nothing was saved.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Blank state shared by every panel switch: clears the status, collapses all four layouts
        /// and hides the context ribbon items. Each show method calls this first and then reveals
        /// only its own parts.
        /// </summary>
        private void collapseLayoutControlInicio()
        {
            bStatus.Content = string.Empty;

            gridTroca.Visibility = lycTrocaAvulsa.Visibility =
                                   lycBuscaMovimento.Visibility = lycInicio.Visibility = Visibility.Collapsed;
            hideButtons();
        }
        /// <summary>
        /// biInicio is not part of this list, so it keeps whatever visibility it had.
        /// </summary>
        private void hideButtons()
        {
            biSelecionarMovimento.IsVisible =
            biAdicionarItem.IsVisible =
            biSuperBusca.IsVisible =
            biBuscar.IsVisible =
            biBuscarMovimento.IsVisible =
            biConfirmar.IsVisible = rpgSelecionar.IsVisible = false;
        }
        /// <summary>
        /// Returns to the start panel; any failure goes to the status bar with the complete
        /// exception message.
        /// </summary>
        private void showInicio()
        {
            try
            {
                collapseLayoutControlInicio();
                lycInicio.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        private void biInicio_ItemClick(object sender, ItemClickEventArgs e) => showInicio();


        #region Vendedor
        /// <summary>
        /// Shows the salesperson's code and name, and a zero code is shown as an empty field
        /// instead of 0.
        /// </summary>
        private void fillVendedor()
        {
            txtVendedor.EditValue = selObjTroca.Vendedor.Codigo.ToString();
            lblVendedor__Nome.Label = selObjTroca.Vendedor.Nome;

            if (selObjTroca.Vendedor.Codigo.isZero())
                txtVendedor.EditValue = string.Empty;
        }

        /// <summary>
        /// The search starts pre-filtered with the typed text. selectedObject is assigned without
        /// checking the dialog result.
        /// </summary>
        private void callSearchFuncionario()
        {
            try
            {
                bStatus.Content = string.Empty;

                using (var form = new FuncionarioUI_Search(txtVendedor.DisplayText, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
                {
                    form.ShowDialog();

                    selObjTroca.Vendedor = form.selectedObject;

                    fillVendedor();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFuncionario();
        }
        /// <summary>
        /// Looks the salesperson up again from the typed code on every focus loss, so the name
        /// label follows manual edits.
        /// </summary>
        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            selObjTroca.Vendedor = FuncionarioBLL.get(txtVendedor.DisplayText.toInt());
            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e) => callSearchFuncionario();
        #endregion

        /// <summary>
        /// When objOriginal already references an exchange, that stored movement is loaded and its
        /// items shown. Otherwise a new exchange is initialised for the logged-in branch and user,
        /// with the return operation and the original client.
        /// </summary>
        private void fillForm()
        {
            if (objOriginal.Troca__Ide.isNotEmpty())
            {
                selObjTroca = MovimentoBLL.get(objOriginal.Troca__Ide);

                fillListProdutos();
            }
            else
                selObjTroca.initMovimentoForTroca(Login.get.copyFilial, OperacaoPadraoDevolucao, objOriginal.Cli_For, Login.get.copyUser);
            {
                // This block follows the whole if/else instead of belonging to the else, so the
                // table choice runs in both cases. A client with a mandatory table locks cbxTabela
                // to it; otherwise the caller's default table is selected when one was given.
                if (objOriginal.Cli_For.Tabela_Obrigatoria.Ide.isNotEmpty())
                {
                    cbxTabela.SelectedItem = selTabelaPreco.FirstOrDefault(i => i.Ide.Equals(objOriginal.Cli_For.Tabela_Obrigatoria.Ide));
                    cbxTabela.IsEnabled = false;
                }
                else if (tabelaPadraoPDV != null)
                    cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(tabelaPadraoPDV.Ide));
            }

            // Once the original movement is Efetivado, confirm stays disabled.
            biConfirmar.IsEnabled = !objOriginal.Efetivado;
            // Manual item entry needs the TrocaAvulsa permission unless skipValidPermissao was
            // set.
            lygItemAdd.Visibility = CommonBLL.valPermissaoBool(Tela.TrocaAvulsa, Tipo.WINDOWS) || skipValidPermissao ? Visibility.Visible : Visibility.Collapsed;
        }



        #region Produto
        /// <summary>
        /// After the dialog sets the product and fills the entry fields, _handler makes the
        /// following LostFocus skip a second lookup of the code.
        /// </summary>
        private void callSearchProduto()
        {
            try
            {
                bStatus.Content = string.Empty;

                using (ProdutoSearchUI form = new ProdutoSearchUI(txtCodigo.DisplayText, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA, false))
                {
                    form.ShowDialog();

                    selProduto = form.selectedObject;

                    txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial.ToString();
                    fillItem();
                    _handler = true;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Down opens the product search, Up opens the grade picker for the typed code, and Return
        /// adds the item.
        /// </summary>
        private void txtCodigo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchProduto();
            else if (e.Key.Equals(Key.Up))
                callGradeProduto();
            else if (e.Key.Equals(Key.Return))
                callAddItem();
        }

        /// <summary>
        /// A leading asterisk only loads the product and moves focus to quantity, so that quantity
        /// or price can be changed first. Without it the product is added at once with the values
        /// fillItem just wrote: quantity 1 and the table price. For example, "*123" loads code 123
        /// and waits, while "123" adds it immediately.
        /// </summary>
        private void callAddItem()
        {
            try
            {
                bStatus.Content = string.Empty;

                if (txtCodigo.DisplayText.isNotEmpty())
                {
                    var codigo = txtCodigo.DisplayText;

                    // DisplayText is non-empty here, so Substring(0, 1) always has a character to
                    // read.
                    if (codigo.Substring(0, 1).Equals("*"))
                    {
                        codigo = codigo.Substring(1);

                        selProduto = ProdutoBLL.getAllCodigoForMovimento(codigo);
                        fillItem();

                        txtCodigo.EditValue = codigo;
                        txtQtde.Focus();
                    }
                    else
                    {
                        selProduto = ProdutoBLL.getAllCodigoForMovimento(codigo);
                        fillItem();

                        addItem();
                    }

                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Needs a code already typed, and throws when it does not resolve. The grade dialog
        /// returns the product with its SelectedGrade, and the grade's code then replaces the field
        /// text before fillItem.
        /// </summary>
        private void callGradeProduto()
        {
            try
            {
                bStatus.Content = string.Empty;

                selProduto = ProdutoBLL.get(txtCodigo.DisplayText);

                if (selProduto.Codigo.isEmpty())
                    throw new ExceptionFP("Não foi possível identificar o produto selecionado.");

                using (var form = new ProdutosUI_SearchGrade(selProduto))
                {
                    form.ShowDialog();

                    selProduto = form.selProduto;
                    txtCodigo.Text = selProduto.SelectedGrade.Codigo.ToString();
                    fillItem();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                //Tratamento para chamar o evento KeyUp antes de chamar o LostFocus, mostrando a grade se houver.
                if (_handler)
                {
                    // Consumes the flag so that only the LostFocus right after a search dialog is
                    // skipped.
                    _handler = false;
                    return;
                }

                // Every other focus loss resolves the typed code again; an empty field resets to a
                // blank product, which makes fillItem clear the entry fields.
                if (txtCodigo.DisplayText.isNotEmpty())
                {
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodigo.DisplayText);
                    fillItem();
                }
                else
                {
                    selProduto = new Produto();
                    fillItem();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchCodigo_Click(object sender, RoutedEventArgs e) => callSearchProduto();

        /// <summary>
        /// With a product code, this checks the price table and grade, then sets quantity 1, the
        /// table price as unit price and an equal total, reads stock and checks the composition.
        /// Without a code it zeroes every field. Validation messages only reach the status bar, and
        /// fields set before the failing check keep their values.
        /// </summary>
        private void fillItem()
        {
            try
            {
                bStatus.Content = string.Empty;

                if (selProduto.Codigo.isNotEmpty())
                {
                    // The price depends on the table, so a missing selection stops the fill before
                    // any field changes.
                    if (cbxTabela.SelectedItem == null) throw new ExceptionFP("Selecione uma tabela de preço");

                    // A grade product must have a grade chosen, with the Up key, before it can be
                    // priced.
                    if (selProduto.Tipo.Equals(Produto.TIPO.COMERCIALGRADE.toStringDescription()) && selProduto.SelectedGrade.Codigo.isEmpty())
                        throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");


                    #region TradeVenda
                    txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial;

                    lblProduto__Nome.Label = selProduto.getNome;

                    TabelaPreco tabelaPreco = (TabelaPreco)cbxTabela.SelectedItem;

                    txtQtde.EditValue = "1";

                    #region TradeVenda
                    // The unit price comes from the selected table and is written in "n" format;
                    // for example, 12.5 shows as 12.50 under an en-US culture.
                    decimal val = selProduto.getPrecoTabela(tabelaPreco);

                    txtValor_Unit.EditValue = val.ToString("n");
                    #endregion

                    // Quantity was just reset to 1, so the total is taken from the displayed unit
                    // price.
                    txtValor_Total.EditValue = txtValor_Unit.DisplayText;
                    txtValor_Total.EditValue = txtValor_Total.DisplayText;

                    txtCodigo.SelectAll(); //Selecionar texto para o código não ser editado
                    #endregion

                    // Stock is read for the logged-in branch, not for the branch chosen in the
                    // super search.
                    dcmEstoqueAtual = Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, selProduto);

                    txtQtde.Mask = selProduto.getMaskQtde;
                    // Stock is shown with the product's own quantity mask, for example "Código
                    // [5]" for five units.
                    lblCodigo.Label = "Código [" + dcmEstoqueAtual.ToString(selProduto.getMaskQtde) + "]";

                    // Only a fabricated product whose composition does not deduct stock and allows
                    // changes offers the change-composition button.
                    if (selProduto.Fabricado)
                    {
                        selComposicao = ProdutoComposicaoBLL.getByProdutoToLight(selProduto.Codigo);
                        if (!selComposicao.BaixarEstoque && selComposicao.AlterarComposicao)
                            btnAlteraComposicao.Visibility = Visibility.Visible;
                        else
                            btnAlteraComposicao.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        selComposicao = new ProdutoComposicao();
                        btnAlteraComposicao.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    // The f0 mask shows quantity with no decimals while no product is loaded.
                    txtQtde.Mask = "f0";
                    txtQtde.EditValue = "0";
                    txtValor_Unit.EditValue = "0";
                    txtValor_Total.EditValue = "0";

                    lblProduto__Nome.Label = string.Empty;
                    txtCodigo.EditValue = string.Empty;
                    lblCodigo.Label = "Código";
                }

                // The unit price stays editable in both branches, and fillItemCalculate folds a
                // changed price into the total.
                txtValor_Unit.IsEnabled = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Total equals quantity times unit price, and it is recomputed only while a product code
        /// is present. For example, 3 × 12.50 gives 37.50.
        /// </summary>
        private void fillItemCalculate()
        {
            if (txtCodigo.DisplayText.isNotEmpty())
                txtValor_Total.Text = (txtQtde.getDecimalValue() * txtValor_Unit.getDecimalValue()).ToString("n");
        }


        private void txtQtde_LostFocus(object sender, RoutedEventArgs e) => fillItemCalculate();
        private void txtPreco_Unit_LostFocus(object sender, RoutedEventArgs e) => fillItemCalculate();

        /// <summary>
        /// Return adds the item with the current field values; any other key refreshes the total
        /// while typing.
        /// </summary>
        private void txtQtde_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                addItem();
            else
                fillItemCalculate();
        }

        /// <summary>
        /// Same handling as quantity: Return adds the item, and other keys recompute the total from
        /// the edited price.
        /// </summary>
        private void txtValor_Unit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                addItem();
            else
                fillItemCalculate();
        }



        /// <summary>
        /// A new empty product makes fillItem take its no-code branch and clear every field; the
        /// composition button is then hidden.
        /// </summary>
        private void clearProduto()
        {
            selProduto = new Produto();
            fillItem();

            bStatus.Content = string.Empty;

            btnAlteraComposicao.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Totals are computed by selObjTroca.calcTotais. The label text written here is what
        /// saveForm later parses back into Total_Final.
        /// </summary>
        private void calcTotalNota()
        {
            selObjTroca.calcTotais();

            lblTotal_Final.Label = selObjTroca.Total_Final.ToString("n");
        }

        /// <summary>
        /// Binds only the entry/exit items to the grid, then recalculates the total label, so every
        /// change to the items ends by calling this.
        /// </summary>
        private void fillListProdutos()
        {
            gridControl.DataContext = selObjTroca.ProdutosOnlyEntradaSaida;
            gridControl.RefreshData();

            calcTotalNota();
        }

        /// <summary>
        /// The selected row is matched by Ide against the full Produtos list, and First throws when
        /// nothing matches; that message goes to the status bar. The dialog opens non-modal with
        /// false as its second argument, whereas btnAlteraComposicao passes true and waits for the
        /// result.
        /// </summary>
        private void callConsultaInsumos()
        {
            try
            {
                bStatus.Content = string.Empty;

                // Throws when no row is selected, before the lookup below can run.
                gridControl.validSelectedRow();


                Movimento_Produto movProd = selObjTroca.Produtos.Where(e => e.Ide.Equals(gridControl.getStringValueFromSelectedItem("Ide").toGuid())).First();
                if (movProd.Composicao != null && movProd.Composicao.Ide.isNotEmpty())
                {
                    var form = new Venda_RapidaUI_AlteraComposicao(movProd.Composicao, false, selObjTroca);
                    form.Show();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Refuses once the original is Efetivado. It then hands product, salesperson, quantity,
        /// unit price, table and composition to addTradeItem. On success the grid and total
        /// refresh, the entry clears and focus returns to the code field; on failure the entry is
        /// kept for correction.
        /// </summary>
        private void addItem()
        {
            try
            {
                objOriginal.isEfetivadoThrow();

                bStatus.Content = string.Empty;

                var tabPreco = (TabelaPreco)cbxTabela.SelectedItem;

                MovimentoBLL.addTradeItem(selObjTroca, selProduto, selObjTroca.Vendedor, txtQtde.getDecimalValue(), txtValor_Unit.getDecimalValue(), tabPreco, selComposicao);

                fillListProdutos();

                clearProduto();

                txtCodigo.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e) => addItem();

        private void btnRemoveProduto_Click(object sender, RoutedEventArgs e) => callRemoveProduto();

        private void callRemoveProduto()
        {
            using (Popup_Remove fs = new Popup_Remove())
            {
                if (fs.ShowDialog().Value)
                {
                    if (fs.Linha.isZero())
                    {
                        foreach (var item in selObjTroca.ProdutosOnlyEntradaSaida)
                            MovimentoBLL.old_cancelaItem(selObjTroca, item, Login.get.copyUser, Tela.Saida, false);
                    }
                    else if (fs.Linha <= selObjTroca.Produtos.Count)
                    {
                        Movimento_Produto itemSelecionado = selObjTroca.ProdutosOnlyEntradaSaida.Where(i => i.Linha.Equals(fs.Linha)).FirstOrDefault() ?? new Movimento_Produto();
                        MovimentoBLL.old_cancelaItem(selObjTroca, itemSelecionado, Login.get.copyUser, Tela.Saida, false);
                    }

                    fillListProdutos();

                    txtCodigo.Focus();
                }
            }
        }
        #endregion


        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => saveForm();

        /// <summary>
        /// The composition is cloned before editing, so closing the dialog without confirming
        /// leaves selComposicao unchanged; only a true result replaces it.
        /// </summary>
        private void btnAlteraComposicao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                Venda_RapidaUI_AlteraComposicao form = new Venda_RapidaUI_AlteraComposicao((ProdutoComposicao)selComposicao.Clone(), true, selObjTroca);

                if (form.ShowDialog().Value)
                {
                    selComposicao = form.selObject;
                    txtQtde.Focus();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            callConsultaInsumos();
        }

        /// <summary>
        /// Runs only while the loose-exchange panel is visible; from any other panel, F2 and
        /// confirm do nothing.
        /// </summary>
        private void saveForm()
        {
            try
            {
                if (lycTrocaAvulsa.Visibility.Equals(Visibility.Visible))
                {
                    bStatus.Content = "Aguarde salvando...";

                    //Validar
                    MovimentoBLL.validSaveTroca(this.objOriginal, (TabelaPreco)cbxTabela.SelectedItem);

                    // The table is stored by name. With no table selected, a new TabelaPreco is
                    // used in place of null.
                    selObjTroca.Tabela_Preco = ((TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco()).Nome;
                    selObjTroca.Data = DateTime.Now;

                    // Total_Final is parsed back from the label written by calcTotalNota, so the
                    // label must be current at save time.
                    selObjTroca.Total_Final = lblTotal_Final.Label.ToString().toDecimal();

                    selObjTroca.Tipo_Operacao = selObjTroca.Operacao.Tipo;
                    // Gives a new exchange its identity before saving, and keeps an existing Ide
                    // unchanged.
                    selObjTroca.Ide = selObjTroca.Ide.genGuidIfEmpty();

                    #region TradeEntrada
                    selObjTroca = MovimentoBLL.saveTransaction(selObjTroca, true); //Valecreto criado no serve
                    #endregion

                    bStatus.Content = "Gravado com sucesso!";

                    // True tells the caller that the exchange was saved.
                    DialogResult = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #region SuperBusca
        /// <summary>
        /// Common setup for both search modes. It throws when the original is Efetivado, and the
        /// callers turn that into a status message. It then resets the panels, shows the search
        /// layout with the exchange grid and hides all four search groups, so each caller reveals
        /// only its own.
        /// </summary>
        private void showBuscaMovimento()
        {
            bStatus.Content = string.Empty;
            this.txtSequencia.EditValue = string.Empty;

            objOriginal.isEfetivadoThrow();

            collapseLayoutControlInicio();
            lycBuscaMovimento.Visibility =
            gridTroca.Visibility = Visibility.Visible;

            lygSuperBusca.Visibility =
            lygGridControlSuperBusca.Visibility =
            lygBuscaRapida.Visibility =
            lygSelectedMovimento.Visibility = Visibility.Collapsed;
        }
        private void showSuperBusca()
        {
            try
            {
                showBuscaMovimento();
                biBuscar.IsVisible =
                biSelecionarMovimento.IsVisible = true;
                lygSuperBusca.Visibility =
                lygGridControlSuperBusca.Visibility = Visibility.Visible;
                // Focus is queued at Background priority, so it is applied after the newly visible
                // group has been laid out.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => this.txtFilial_Codigo.Focus()));

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Quick search shows only the sequence field, with the super search button offered as the
        /// alternative.
        /// </summary>
        private void showBuscaRapida()
        {
            try
            {
                showBuscaMovimento();
                biSuperBusca.IsVisible = true;
                lygBuscaRapida.Visibility = Visibility.Visible;
                txtSequencia.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscarMovimento_Click(object sender, EventArgs e) => showBuscaRapida();
        #endregion

        /// <summary>
        /// Switches to the loose-exchange panel, except while the movement search is open with no
        /// movement selected; once a movement's items are shown, switching is allowed. Confirm and
        /// movement search appear only while the original is not Efetivado.
        /// </summary>
        private void showTrocaAvulsa()
        {
            try
            {
                bStatus.Content = string.Empty;

                if (lycBuscaMovimento.Visibility.Equals(Visibility.Collapsed) || lygSelectedMovimento.Visibility.Equals(Visibility.Visible))
                {
                    collapseLayoutControlInicio();
                    lycTrocaAvulsa.Visibility =
                    gridTroca.Visibility = Visibility.Visible;

                    biConfirmar.IsVisible =
                    biBuscarMovimento.IsVisible = !objOriginal.Efetivado;

                    txtVendedor.Focus();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnTrocaAvulsa_Click(object sender, EventArgs e) => showTrocaAvulsa();
        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                callClose();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }


        private void biBuscarMovimento_ItemClick(object sender, ItemClickEventArgs e) => showBuscaRapida();
        private void biConfirmar_ItemClick(object sender, ItemClickEventArgs e) => saveForm();


        #region SuperBusca


        /// <summary>
        /// Copies the filter fields into the search fields and queries movements with products.
        /// Status is fixed to the literal S and the search type to NORMAL. The first row is
        /// selected so that Return can pick it straight away.
        /// </summary>
        public void updateLinq()
        {
            String Status = 'S'.ToString();
            Movimento.TIPO_BUSCA_MOVIMENTO TIPO = Movimento.TIPO_BUSCA_MOVIMENTO.NORMAL;
            dataIN = txtSearch_DataIN.getDateTimeValue();
            dataFN = txtSearch_DataFN.getDateTimeValue();
            sequencia = txtSearch_Seq.getIntValue();

            movs = MovimentoBLL.listMovimentosComProdutos(dataIN, dataFN, Status, TIPO, selFilial.Codigo, selCliente.Ide, selOperacao.Codigo, true, sequencia);
            grid.ItemsSource = movs;
            grid.RefreshData();
            grid.selectFirstItem();
        }

        /// <summary>
        /// Dates are required only when no sequence is given. For example, sequence 0 with a start
        /// after the end throws, while sequence 150 skips all three checks.
        /// </summary>
        private void validForm()
        {
            if (txtSearch_Seq.getIntValue().isZero())
            {
                if (txtSearch_DataIN.getDateTimeValue().isDefaultDate())
                    throw new ExceptionFP("Data inicial é obrigatória.");
                if (txtSearch_DataFN.getDateTimeValue().isDefaultDate())
                    throw new ExceptionFP("Data final é obrigatória.");
                if (txtSearch_DataIN.getDateTimeValue() > txtSearch_DataFN.getDateTimeValue())
                    throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
            }
        }

        /// <summary>
        /// Validation messages go to the status bar; any other failure of the query is shown in a
        /// message box.
        /// </summary>
        private void buscarSuperBusca()
        {
            try
            {
                validForm();

                updateLinq();
            }
            catch (ExceptionFP exfp)
            {
                bStatus.Content = exfp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Up on the first row returns focus to the filters, and Return picks the focused movement.
        /// </summary>
        private void grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Up) && tableViewMovimento.FocusedRowHandle.isZero())
                    setFocusInSuperBusca();
                else if (e.Key.Equals(Key.Return))
                    selectMovimentoForTrocaInList();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion

        private void setFocusInSuperBusca() => txtFilial_Codigo.Focus();
        private void setFocusInSearchItem() => txtSearchNome.Focus();


        /// <summary>
        /// Loads the movement by the Ide of the selected row; a missing selection throws before the
        /// load.
        /// </summary>
        private void selectMovimentoForTrocaInList()
        {
            try
            {
                selMovimentoToAdd = MovimentoBLL.get(grid.getIdeFromSelectedItemAndValidateRow("Ide"));

                showSelectItemMovimento();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// A movement with no Ide or no entry/exit items is rejected. The item filter is cleared
        /// first, so the list starts unfiltered. showBuscaMovimento also throws here when the
        /// original is Efetivado.
        /// </summary>
        private void showSelectItemMovimento()
        {
            if (selMovimentoToAdd.Ide.isEmpty() || !selMovimentoToAdd.ProdutosOnlyEntradaSaida.Any())
                throw new ExceptionFP("Não foi possível identificar o movimento selecionado.");

            txtSearchNome.EditValue = string.Empty;

            showBuscaMovimento();
            lygSelectedMovimento.Visibility = Visibility.Visible;

            biInicio.IsVisible =
            biAdicionarItem.IsVisible = rpgSelecionar.IsVisible = true;



            filterItemAddItemSelectedMovimento();

            gridSelectedMovimento.selectFirstItem();
        }

        private void btnSelecionarMovimento_Click(object sender, RoutedEventArgs e) => selectMovimentoForTrocaInList();


        private void biBuscar_ItemClick(object sender, ItemClickEventArgs e) => buscarSuperBusca();
        private void biSeleconaMovimento_ItemClick(object sender, ItemClickEventArgs e) => selectMovimentoForTrocaInList();
        private void biSuperBusca_ItemClick(object sender, ItemClickEventArgs e) => showSuperBusca();

        private void biAdicionarItem_ItemClick(object sender, ItemClickEventArgs e) => addItemAndShowTrocaAvulsa();
        private void biSelecionarTodos_ItemClick(object sender, ItemClickEventArgs e) => selecionarTodos();
        private void biSelecionarNenhum_ItemClick(object sender, ItemClickEventArgs e) => selecionarNenhum();

        /// <summary>
        /// Selects every item of the shown movement, so that a following add copies them all.
        /// </summary>
        private void selecionarTodos()
        {
            try
            {
                bStatus.Content = string.Empty;

                gridSelectedMovimento.SelectAll();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        private void selecionarNenhum()
        {
            try
            {
                bStatus.Content = string.Empty;

                gridSelectedMovimento.UnselectAll();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// At least one item row must be selected before anything is copied.
        /// </summary>
        private void isValidAddItem()
        {
            if (this.tableViewSelectedMovimento.Grid.GetSelectedRowHandles().Length.isZero())
                throw new ExceptionFP("Selecione um registro.");
        }

        /// <summary>
        /// Copies an earlier item with its own product, salesperson, quantity and final unit price;
        /// that price is passed both as the unit price and as the last argument.
        /// </summary>
        private void addItemTrocaAvulsaByMovimento(Movimento_Produto obj, TabelaPreco tabela) => MovimentoBLL.addTradeItem(selObjTroca, obj.Produto, obj.Vendedor, obj.Qtde, obj.Valor_Final_Unitario, tabela, obj.Produto.ProdutosComposicao, obj.Valor_Final_Unitario);

        /// <summary>
        /// Uses the earlier sale's price table when it resolves to a record, otherwise the table in
        /// cbxTabela. The salesperson and both commission clients are taken from that sale and
        /// replace earlier choices. Each selected row is then added, the sale's document key is
        /// attached as a reference, and the window switches to the loose-exchange panel. If one add
        /// throws, the rows added before it stay added.
        /// </summary>
        private void addItemAndShowTrocaAvulsa()
        {
            try
            {
                isValidAddItem();

                objOriginal.isEfetivadoThrow();

                bStatus.Content = string.Empty;

                TabelaPreco tabPreco = TabelaPrecoBLL.get(selMovimentoToAdd.Tabela_Preco);

                if (tabPreco.Ide.isEmpty())
                    tabPreco = (TabelaPreco)cbxTabela.SelectedItem;

                selObjTroca.Vendedor = selMovimentoToAdd.Vendedor;

                selObjTroca.ClienteComissionado1 = selMovimentoToAdd.ClienteComissionado1;
                selObjTroca.ClienteComissionado2 = selMovimentoToAdd.ClienteComissionado2;

                fillClienteComissao1();
                fillClienteComissao2();

                foreach (int rowHandle in tableViewSelectedMovimento.Grid.GetSelectedRowHandles())
                {
                    var row = this.tableViewSelectedMovimento.Grid.GetRow(rowHandle);
                    addItemTrocaAvulsaByMovimento(row as Movimento_Produto, tabPreco);
                }

                MovimentoBLL.addChaveDfeReferenciaTroca(selObjTroca, selMovimentoToAdd);

                fillListProdutos();
                showTrocaAvulsa();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }




        /// <summary>
        /// Return loads the sale with that sequence in the logged-in branch;
        /// showSelectItemMovimento rejects it when it has no Ide or no entry/exit items.
        /// </summary>
        private void txtSequencia_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if (e.Key.Equals(Key.Return))
                {
                    selMovimentoToAdd = MovimentoBLL.getSaida(Login.get.Filial.Codigo, txtSequencia.getIntValue());
                    showSelectItemMovimento();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }




        /// <summary>
        /// ItemsSource receives an ordered query over the collection rather than the collection
        /// itself, so the grid shows the items sorted by Linha.
        /// </summary>
        private void fillProdutosInSelectedMovimento()
        {
            gridSelectedMovimento.ItemsSource = itemsInSelectedMovimento.OrderBy(i => i.Linha);
            gridSelectedMovimento.RefreshData();
        }

        /// <summary>
        /// A null filter is passed as an empty string. The result replaces itemsInSelectedMovimento
        /// with a new collection each time.
        /// </summary>
        private void filterItemAddItemSelectedMovimento()
        {
            try
            {
                bStatus.Content = string.Empty;

                itemsInSelectedMovimento = new ObservableCollection<Movimento_Produto>(Movimento_ProdutoBLL.searchItensMovimentoProdutoByCodigoNome(selMovimentoToAdd.ProdutosOnlyEntradaSaida, txtSearchNome.EditValue?.ToString() ?? string.Empty));
                fillProdutosInSelectedMovimento();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// The edited quantity must be above zero, must not exceed CellValue, and must be whole for
        /// products that are not Fracionado. For example, with CellValue 3: 2 passes, while 4 and 0
        /// fail, and 1.5 fails unless the product is Fracionado. Any failure cancels the row edit
        /// and shows the message.
        /// </summary>
        private void tableViewSelectedMovimento_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if ((e.Value?.ToString() ?? "0").toDecimal().isLessThanEqualToZero())
                    throw new ExceptionFP("Qtde inválido");

                if ((e.CellValue?.ToString() ?? "0").toDecimal() < e.Value.ToString().toDecimal())
                    throw new ExceptionFP("Qtde nova não pode ser maior que a do movimento.");

                // Rows that are not Movimento_Produto skip the whole-number check and the commit.
                if (e.Row == null || !(e.Row is Movimento_Produto))
                    return;

                var row = (e.Row as Movimento_Produto);

                if (!row.Produto.Fracionado && !e.Value.ToString().toDecimal().isInteger())
                    throw new ExceptionFP("Qtde inválido");

                tableViewSelectedMovimento.CommitEditing();
            }
            catch (Exception ex)
            {
                tableViewSelectedMovimento.CancelRowEdit();
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Down moves into the item grid; every other key re-filters, so the list follows each
        /// keystroke.
        /// </summary>
        private void txtSearchNome_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                gridSelectedMovimento.selectFirstItem();
            else
                filterItemAddItemSelectedMovimento();
        }

        /// <summary>
        /// Return adds the selected rows only when no cell is being edited, so Return inside a
        /// quantity editor does not trigger the add.
        /// </summary>
        private void gridSelecionaProdutos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Up) && tableViewSelectedMovimento.FocusedRowHandle.isZero())
                    setFocusInSearchItem();
                else if (e.Key.Equals(Key.Return) && !tableViewSelectedMovimento.IsEditing)
                    addItemAndShowTrocaAvulsa();

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }



        #region Operacao
        /// <summary>
        /// A zero operation code is shown as an empty field.
        /// </summary>
        private void fillOperacao()
        {
            txtOperacao.EditValue = selOperacao.Codigo.isNotZero() ? selOperacao.Codigo.ToString() : string.Empty;
            lblOperacao__Nome.Label = selOperacao.Nome;
        }

        /// <summary>
        /// The search is limited to exit operations and starts from the typed text.
        /// </summary>
        private void callSearchOperacao()
        {
            using (var form = new OperacaoSearchUI(txtOperacao.DisplayText, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), ""))
            {
                form.ShowDialog();

                selOperacao = form.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e) => callSearchOperacao();

        private void txtOperacao_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao();
        }

        private void callLostFocusOperacao()
        {
            try
            {
                // Resolves the typed code among exit operations only.
                selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
                fillOperacao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e) => callLostFocusOperacao();
        #endregion


        #region Cliente
        /// <summary>
        /// A zero client code is shown as an empty field.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : string.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }
        /// <summary>
        /// Searches commercial persons with the commercial search configuration, and takes the
        /// returned object as the client filter.
        /// </summary>
        private void callSearchCliente()
        {
            try
            {
                using (var form = new Cliente_SearchUI(txtCliente.DisplayText, Cli_For.TIPO.PESSOA_COMERCIAL,
                                                       Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.COMERCIAL))
                {
                    form.ShowDialog();
                    selCliente = form.selectedObject;
                    fillCliente();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCliente_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCliente();
        }
        private void callLostFocusCliente()
        {
            try
            {
                // Client codes are read as long, while the operation and branch codes are read as
                // int.
                selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
                fillCliente();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) => callLostFocusCliente();
        private void searchCliente_Click(object sender, RoutedEventArgs e) => callSearchCliente();
        #endregion

        #region Filial        
        /// <summary>
        /// The branch chosen here filters the super search only; stock in fillItem still uses the
        /// logged-in branch.
        /// </summary>
        private void callFilialSearch()
        {
            try
            {
                using (var form = new FilialUI_Search(txtFilial_Codigo.DisplayText))
                {
                    form.ShowDialog();
                    selFilial = form.filialSelected;
                    fillFilial();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFilial_Codigo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialSearch();
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) => callLostFocusFilial();

        private void searchFilial_Click(object sender, RoutedEventArgs e) => callFilialSearch();


        /// <summary>
        /// Closing through the window frame leaves DialogResult unset, so it is forced to false and
        /// the caller sees false rather than null.
        /// </summary>
        private void DXRibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.DialogResult == null)
                this.DialogResult = false;
        }


        /// <summary>
        /// Resolves the typed branch code on focus loss and refreshes the code and name.
        /// </summary>
        private void callLostFocusFilial()
        {
            try
            {
                selFilial = FilialBLL.get(txtFilial_Codigo.getIntValue());
                fillFilial();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Writes Text rather than EditValue; a zero code shows as an empty field.
        /// </summary>
        private void fillFilial()
        {
            txtFilial_Codigo.Text = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }

        #endregion

        #region Cliente Comissionado 1
        /// <summary>
        /// Any exception while filling only reaches the status bar.
        /// </summary>
        private void fillClienteComissao1()
        {
            try
            {
                this.txtClienteComissao1.EditValue = selObjTroca.ClienteComissionado1.Codigo.isNotZero() ? selObjTroca.ClienteComissionado1.Codigo.ToString() : string.Empty;
                this.lblClienteComissao1__Nome.Label = selObjTroca.ClienteComissionado1.Nome;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchClienteComissao1_Click(object sender, RoutedEventArgs e) => callSearchClienteComissao1(txtClienteComissao1.DisplayText);

        /// <summary>
        /// Searches CAIXA-type persons in a dialog owned by this window. The returned object
        /// replaces ClienteComissionado1 without a call to updateClienteComissao, which only the
        /// LostFocus path makes.
        /// </summary>
        private void callSearchClienteComissao1(string start_filtro)
        {
            try
            {
                using (var form = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CAIXA))
                {
                    form.Owner = this;
                    form.ShowDialog();

                    selObjTroca.ClienteComissionado1 = form.selectedObject;
                    fillClienteComissao1();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtClienteComissao1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchClienteComissao1(txtClienteComissao1.DisplayText);
        }
        private void txtClienteComissao1_LostFocus(object sender, RoutedEventArgs e) => clienteComissao1LostFocus();
        /// <summary>
        /// Resolves the typed code on every focus loss, passes the whole exchange to
        /// updateClienteComissao, and then refreshes the fields.
        /// </summary>
        private void clienteComissao1LostFocus()
        {
            try
            {
                selObjTroca.ClienteComissionado1 = Cli_ForBLL.get(txtClienteComissao1.getLongValue());
                MovimentoBLL.updateClienteComissao(selObjTroca);
                fillClienteComissao1();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Cliente Comissionado 2
        /// <summary>
        /// A zero code is shown as an empty field, and any exception only reaches the status bar.
        /// </summary>
        private void fillClienteComissao2()
        {
            try
            {
                this.txtClienteComissao2.EditValue = selObjTroca.ClienteComissionado2.Codigo.isNotZero() ? selObjTroca.ClienteComissionado2.Codigo.ToString() : string.Empty;
                this.lblClienteComissao2__Nome.Label = selObjTroca.ClienteComissionado2.Nome;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchClienteComissao2_Click(object sender, RoutedEventArgs e) => callSearchClienteComissao2(txtClienteComissao2.DisplayText);

        /// <summary>
        /// Same flow as the first commission client: a CAIXA-type search owned by this window,
        /// whose result replaces ClienteComissionado2 directly.
        /// </summary>
        private void callSearchClienteComissao2(string start_filtro)
        {
            try
            {
                using (var form = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CAIXA))
                {
                    form.Owner = this;
                    form.ShowDialog();

                    selObjTroca.ClienteComissionado2 = form.selectedObject;
                    fillClienteComissao2();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtClienteComissao2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchClienteComissao2(txtClienteComissao2.DisplayText);
        }
        private void txtClienteComissao2_LostFocus(object sender, RoutedEventArgs e) => clienteComissao2LostFocus();
        /// <summary>
        /// Like the first commission client, this resolves the code, passes the whole exchange to
        /// updateClienteComissao and then refreshes the fields.
        /// </summary>
        private void clienteComissao2LostFocus()
        {
            try
            {
                selObjTroca.ClienteComissionado2 = Cli_ForBLL.get(txtClienteComissao2.getLongValue());
                MovimentoBLL.updateClienteComissao(selObjTroca);
                fillClienteComissao2();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
