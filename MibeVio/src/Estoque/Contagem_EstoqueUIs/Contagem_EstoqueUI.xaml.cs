/*
 * Drives a stock count window: the user opens a new count movement or loads an existing one, then
 * adds counted products by typed code, by a collector file or in bulk by catalogue filters,
 * removes lines, saves, applies the count to stock, zeroes the branch stock and prints count and
 * difference reports. All of these act on one shared movement, selMov, and most of the work is
 * delegated to MovimentoBLL and Movimento_ProdutoBLL. The editors stay disabled after clearForm
 * until newContagem or fillForm enables them, so a movement is in place before items can be
 * entered. The autoRefreshList flag picks how the grid is fed. When it is off, rows are paged from
 * the database through an InfiniteSource. When it is on, the grid is bound to the in-memory
 * listMP, which each operation updates or reloads itself.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.WindowsUI;
using MibeVio.Comercial;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.MarcaUIs;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using Entity;
using Entity.Configs;
using Entity.Parameter;
using static Entity.Reports.RelEntradas;
using Util.Collections;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using DevExpress.Xpf.Editors;
using Util.Extensions;
using Entity.Parameters.Reports.Estoque;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Core;
using Entity.Parameters.Reports;

namespace MibeVio.Estoque.Contagem_EstoqueUIs
{
    /// <summary>
    /// Lógica interna para Contagem_EstoqueUI.xaml
    /// </summary>
    public partial class Contagem_EstoqueUI : ThemedWindow
    {
        #region Variáveis
        /// <summary>
        /// Product currently shown in the entry fields. fillItem, addItem and validAddItem read it.
        /// clearForm, run from every constructor, replaces the initial null with an empty Produto
        /// before any handler can use it.
        /// </summary>
        private Produto selProduto = null;
        /// <summary>
        /// The count movement that every save, add, remove, apply, zero and print acts on. An empty
        /// Ide means no movement has been opened or found yet, and callNovo, callImprimir,
        /// validZerar and validContagem branch on that.
        /// </summary>
        private Movimento selMov = new Movimento();
        /// <summary>
        /// Holds the line most recently returned by addInventoryItem, which addItem then merges
        /// into listMP.
        /// </summary>
        private Movimento_Produto selMP = new Movimento_Produto();
        /// <summary>
        /// In-memory copy of the movement lines. In paged mode each FetchRows call overwrites it
        /// with only the latest page. In auto-refresh mode it is the grid's ItemsSource, and
        /// removals, renumbering and reloads are made on it directly.
        /// </summary>
        private List<Movimento_Produto> listMP = new List<Movimento_Produto>();
        /// <summary>
        /// Sale settings loaded once at startup; only MostrarTabelaCusto is read, to decide which
        /// price tables the report combo lists.
        /// </summary>
        private Saida_Config configTela = new Saida_Config();
        /// <summary>
        /// Price tables bound to cbxTabela; the selected one is passed to the count and difference
        /// reports.
        /// </summary>
        private List<TabelaPreco> selTabelaPreco;
        /// <summary>
        /// Filter selections for the bulk add on the Seleção tab. An empty instance is what
        /// clearSelecao and the LostFocus handlers store when the field is empty or not numeric,
        /// and all six are handed to adiconarItensContagemLote.
        /// </summary>
        private Classe selClasse = new Classe();
        private Subclasse selSubclasse = new Subclasse();
        private Grupo selGrupo = new Grupo();
        private Familia selFamilia = new Familia();
        private Marca selMarca = new Marca();
        private Classificacao_Mercadologica selClassificacao_Mercadologica = new Classificacao_Mercadologica();
        /// <summary>
        /// When true, pressing Enter on a product code only fills the product and moves to the
        /// quantity field instead of adding one unit at once; it is toggled by chkQtdManual.
        /// </summary>
        private bool qtdeManual = false;
        /// <summary>
        /// Chooses how the grid is fed. When false, a paged InfiniteSource reads from the database.
        /// When true, the grid binds listMP and the handlers reload or patch that list after each
        /// change.
        /// </summary>
        private bool autoRefreshList = false;
        /// <summary>
        /// Same search parameter object reused for every product search dialog opened from this
        /// window.
        /// </summary>
        SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(null, false, false, false);
        #endregion

        #region Construtores e Inicialização
        /// <summary>
        /// Opens the window with no movement; every editor stays disabled until Novo or Buscar.
        /// </summary>
        public Contagem_EstoqueUI()
        {
            initializeWindow();
        }
        /// <summary>
        /// initializeWindow ends in clearForm, which resets selMov, so the given movement must be
        /// assigned after it and only then loaded by fillForm.
        /// </summary>
        public Contagem_EstoqueUI(Movimento obj)
        {
            initializeWindow();
            selMov = obj;
            fillForm();
        }

        /// <summary>
        /// Shared setup for both constructors. The active-user check runs before the XAML is built,
        /// and the access permission check runs before the access is logged. The price tables are
        /// bound before clearForm, because clearForm selects index 0 of cbxTabela.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive();
            this.InitializeComponent();
            // The return value is ignored here, so this call can only stop the window by throwing,
            // and that exception leaves the constructor.
            CommonBLL.valPermissao(Tela.Contagem_Estoque, Tipo.Acesso);
            LogBLL.save(Tipo.Acesso, Tela.Contagem_Estoque.logAcessou(), Tela.Contagem_Estoque);
            configTela = Saida_ConfigBLL.get();
            selTabelaPreco = TabelaPrecoBLL.listAll(configTela.MostrarTabelaCusto);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            this.clearForm();
            // A class handler fires for every TextEdit in the process, not only this window's.
            // Queuing SelectAll through the dispatcher runs it after the focus change has been
            // processed, so the whole text ends up selected when the field is entered.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit t = (TextEdit)s;
                t.Dispatcher.BeginInvoke(new SimpleDelegate(t.SelectAll));
            }));
        }

        /// <summary>
        /// Delegate type needed to hand the parameterless SelectAll method to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        delegate void SimpleDelegate();
        #endregion

        #region Métodos Normais

        #region Locais

        #region Clear & New

        /// <summary>
        /// Returns the window to its no-movement state. It disables the header editors, replaces
        /// selMov and listMP with empty ones, and preselects the effectuation type that was last
        /// used. It then empties the product and filter fields and rebinds the grid, which in paged
        /// mode now queries by the empty Ide of the new movement.
        /// </summary>
        private void clearForm()
        {
            txtSequencia.IsEnabled = false;
            txtObservacao.IsEnabled = false;
            txtData.IsEnabled = false;
            cbTipoAtualizacao.IsEnabled = false;
            cbTipoEfetivacao.IsEnabled = false;
            llgProduto.IsEnabled = false;
            llcFiltroProduto.IsEnabled = false;
            selMov = new Movimento();
            listMP = new List<Movimento_Produto>();
            txtSequencia.EditValue = 0;
            txtObservacao.EditValue = string.Empty;
            txtData.EditValue = string.Empty;
            // Preselects the effectuation type saved by callEfetivarContagem, so a new count
            // starts with the behaviour of the last applied one.
            Entity.Extensions.selectIndexFromStringValue(cbTipoEfetivacao, Contagem_ConfigBLL.getUltimaEfetivacao());
            cbxTabela.SelectedIndex = 0;
            clearProd();
            fillListProdutos();
            clearSelecao();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// The result of isEfetivado is discarded, so this check blocks callSalvar and
        /// callEfetivarContagem only when it throws.
        /// </summary>
        private void validForm()
        {
            MovimentoBLL.isEfetivado(selMov);
        }

        /// <summary>
        /// Starts a fresh count. clearForm runs first, so the behaviour read from cbTipoEfetivacao
        /// is the last-used one that clearForm restored. The new movement from MovimentoBLL gives
        /// the sequence and date. Unlike fillForm, the effectuation type stays editable until the
        /// first save. The opened-by and applied-by labels are hidden because a new count has
        /// neither.
        /// </summary>
        private void newContagem()
        {
            this.clearForm();
            selMov = MovimentoBLL.newContagem(Entity.Extensions.getStringValue(cbTipoEfetivacao));
            fillSequencia();
            txtData.EditValue = selMov.Data;
            cbTipoAtualizacao.IsEnabled = true;
            cbTipoEfetivacao.IsEnabled = true;
            llgProduto.IsEnabled = true;
            llcFiltroProduto.IsEnabled = true;
            TabControl.SelectedIndex = 0;
            txtObservacao.IsEnabled = true;
            llyAberto.Visibility = Visibility.Collapsed;
            llyEfetivado.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Loads selMov into the header fields and enables entry. cbTipoEfetivacao is locked
        /// because an existing movement's behaviour is fixed, while newContagem leaves it open.
        /// </summary>
        private void fillForm()
        {
            txtData.EditValue = selMov.Data;
            txtObservacao.EditValue = selMov.Observacao;
            fillSequencia();
            llgProduto.IsEnabled = true;
            llcFiltroProduto.IsEnabled = true;
            cbTipoAtualizacao.IsEnabled = true;
            // Selecting the index raises cbTipoEfetivacao_EditValueChanged, which writes the same
            // value back into selMov.Contagem_Comportamento.
            Entity.Extensions.selectIndexFromStringValue(cbTipoEfetivacao, selMov.Contagem_Comportamento);
            cbTipoEfetivacao.IsEnabled = false;
            txtObservacao.IsEnabled = true;
            fillListProdutos();
        }
        private void fillSequencia()
        {
            txtSequencia.EditValue = selMov.Sequencia;
        }
        #endregion

        /// <summary>
        /// Tab 1 is the product entry tab, so selecting it puts the cursor in the code field; any
        /// other tab focuses the sequence field.
        /// </summary>
        private void DXTabControl_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {
            if (e.NewSelectedIndex.Equals(1))
            {
                txtCodigo.Focus();
            }
            else
            {
                txtSequencia.Focus();
            }
        }

        /// <summary>
        /// Checks run before a count is applied: at least one line must be posted, and the current
        /// user needs the Alterar permission on the apply screen. Without it, a password dialog
        /// lets another user authorise the action, and that user is stored as selMov.Vendedor. A
        /// refused dialog aborts with ExceptionFP.
        /// </summary>
        private void validEfetivar()
        {
            if (Movimento_ProdutoBLL.getTotalLinhas(selMov, false).isZero())
                throw new ExceptionFP("Não existe nenhum produto lançado para esta contagem.");
            if (!CommonBLL.valPermissao(Tela.Contagem_Estoque_Efetivar, Tipo.Alterar, Login.get.User))
            {
                Venda_RapidaUI_ExigeSenhaUser tela = new Venda_RapidaUI_ExigeSenhaUser(Tela.Contagem_Estoque_Efetivar, Tipo.Alterar, false);
                tela.ShowDialog();
                if (!tela.blnValidado) throw new ExceptionFP("Usuário sem permissao para efetivar ajuste de estoque.");
                selMov.Vendedor = tela.userLiberou;
            }
        }

        /// <summary>
        /// Zeroing needs a movement that has been opened or loaded and has not yet been applied.
        /// validContagem repeats the same two checks for the collector import.
        /// </summary>
        private void validZerar()
        {
            if (selMov.Ide.isEmpty())
                throw new ExceptionFP("Abra um novo movimento para zerar o estoque.");
            if (selMov.Efetivado)
                throw new ExceptionFP("Operação já efetivada, não é possível alterar");
        }

        /// <summary>
        /// Keeps selMov in step with the combo. This also happens when clearForm or fillForm set
        /// the index, not only when the user edits it.
        /// </summary>
        private void cbTipoEfetivacao_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            selMov.Contagem_Comportamento = Entity.Extensions.getStringValue(cbTipoEfetivacao);
        }

        #endregion

        #region Botões
        /// <summary>
        /// Keyboard shortcuts for the ribbon actions: F3 save, F5 new, F6 apply, F8 print. They are
        /// handled on KeyUp for the whole window.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F3)) //Salvar
            {
                callSalvar();
            }
            else if (e.Key.Equals(Key.F5)) //Novo
            {
                callNovo();
            }
            else if (e.Key.Equals(Key.F6)) //Efetivar
            {
                callEfetivarContagem();
            }
            else if (e.Key.Equals(Key.F8)) //Imprimir
            {
                callImprimir();
            }
        }

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callSalvar();
        }
        /// <summary>
        /// Saves only the movement header. It copies the notes and behaviour into selMov and stores
        /// it with a generated sequence, then locks the behaviour combo. addItem and the collector
        /// import also call it when the first item lands on a movement whose sequence is still
        /// zero. Both error kinds are written to the status bar.
        /// </summary>
        private void callSalvar()
        {
            try
            {
                bStatus.Content = string.Empty;
                validForm();
                selMov.Observacao = Entity.Extensions.getStringValue(txtObservacao);
                selMov.Contagem_Comportamento = Entity.Extensions.getStringValue(cbTipoEfetivacao);
                // The returned movement replaces selMov so the sequence assigned by the save is
                // kept and shown by fillSequencia.
                selMov = MovimentoBLL.saveOnlyMovimentoWithGenSeq(selMov, false, false);
                fillSequencia();
                cbTipoEfetivacao.IsEnabled = false;
                bStatus.Content = "Gravado com sucesso!";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callNovo();
        }
        /// <summary>
        /// Asks for confirmation only when a movement is already open (Ide not empty); Cancel
        /// leaves the current count untouched. With no movement open, a new one is created
        /// directly.
        /// </summary>
        private void callNovo()
        {
            try
            {
                if (selMov.Ide.isNotEmpty())
                {
                    MessageBoxResult msg = WinUIMessageBox.Show(
                        Window.GetWindow(this),
                        "Deseja fechar a contagem atual e abrir uma nova contagem?",
                        "Nova contagem",
                        MessageBoxButton.OKCancel);
                    if (msg != MessageBoxResult.OK)
                        return;
                }
                newContagem();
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

        private void biEfetivar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEfetivarContagem();
        }
        /// <summary>
        /// Applies the count to stock after an OK confirmation. The checks run inside the splash
        /// screen and any failure is reported without applying. On success, the chosen effectuation
        /// type is saved as the last one, so the next clearForm preselects it. The splash is hidden
        /// in the catch blocks before the message appears, and hidden again in finally for the
        /// success and cancel paths.
        /// </summary>
        private void callEfetivarContagem()
        {
            try
            {
                bStatus.Content = string.Empty;
                MessageBoxResult msg = WinUIMessageBox.Show(
                    Window.GetWindow(this),
                    "Esta operação irá atualizar o estoque dos produtos.",
                    "Efetivar a contagem: " + selMov.Sequencia.ToString(),
                    MessageBoxButton.OKCancel);
                if (msg.Equals(MessageBoxResult.OK))
                {
                    App.setSplashScreen("Aguarde efetivando...");
                    validForm();
                    validEfetivar();
                    MovimentoBLL.efetivarContagem(selMov);
                    fillSequencia();
                    // Each successful apply rewrites the count settings, and UltimoCaminhoSalvo is
                    // set to an empty string every time.
                    Contagem_ConfigBLL.saveConfiguracoes(new Contagem_Config()
                    {
                        UltimaEfetivacao = Entity.Extensions.getStringValue(cbTipoEfetivacao),
                        UltimoCaminhoSalvo = string.Empty
                    });
                    bStatus.Content = "Contagem efetivada!";
                }
            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                bStatus.Content = ex.getExceptionMessage();
                txtCodigo.Focus();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.getExceptionMessage());
                txtCodigo.Focus();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        private void biBuscar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callBuscar();
        }
        /// <summary>
        /// Loads an existing movement chosen in the search dialog. The full line list is read
        /// first, then the opened-by user is shown. The applied-by label appears only when
        /// Efetivado_Por__Ide is filled. fillForm then enables the fields and binds the grid.
        /// </summary>
        private void callBuscar()
        {
            try
            {
                bStatus.Content = string.Empty;
                Contagem_EstoqueUI_Search busca = new Contagem_EstoqueUI_Search();
                if (busca.ShowDialog().GetValueOrDefault())
                {
                    selMov = busca.selObj;
                    // The full list is loaded in both modes. In paged mode, fillForm's call to
                    // fillListProdutos binds a paging source instead, and its first fetch replaces
                    // this list.
                    listMP = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide);
                    llyAberto.Visibility = Visibility.Visible;
                    llyEfetivado.Visibility = Visibility.Visible;
                    lblAberto__Nome.Label = selMov.Vendedor.getStrCodigoWithNome();
                    if (selMov.Efetivado_Por__Ide.isNotEmpty())
                        lblEfetivado__Nome.Label = selMov.Funcionario_Efetivacao_Estoque.getStrCodigoWithNome();
                    else
                        llyEfetivado.Visibility = Visibility.Collapsed;
                    this.fillForm();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biZerar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callZerarEstoque();
        }
        /// <summary>
        /// Zeroes the stock of the logged branch through the current movement. validZerar runs
        /// before the confirmation, so a missing or applied movement is rejected without asking.
        /// After zeroing, listMP is reloaded only in auto-refresh mode, the grid is rebound, and
        /// the product tab opens with the code field focused.
        /// </summary>
        private void callZerarEstoque()
        {
            try
            {
                validZerar();
                if (WinUIMessageBox.Show(Window.GetWindow(this),
                    "Zerar o estoque da filial " + Login.get.Filial.getFormatNome,
                    "Essa operação de zerar estoque não pode ser desfeita" + Environment.NewLine + "Tem certeza que deseja prosseguir?",
                    MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    App.setSplashScreen("Aguarde, carregando lista de estoque...");
                    MovimentoBLL.zerarEstoque(selMov);
                    App.setSplashScreen("Atualizando movimento.", false);
                    if (autoRefreshList)
                        listMP = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide);
                    fillListProdutos();
                    clearProd();
                    cbTipoEfetivacao.IsEnabled = false;
                    TabControl.SelectedIndex = 1;
                    txtCodigo.Focus();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        private void biImprimir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImprimir();
        }
        /// <summary>
        /// Opens the stock count report for the current movement with the selected price table. The
        /// report window is shown modelessly, so this window stays usable.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                if (selMov.Ide.isEmpty())
                    throw new ExceptionFP("Nenhuma contagem selecionada para impressão.");

                TabelaPreco tabelaPreco = (TabelaPreco)cbxTabela.SelectedItem;
                EstoqueRelUIResult win = new EstoqueRelUIResult(selMov, tabelaPreco);
                win.Show();                
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Produtos
        /// <summary>
        /// Handles Enter in the code field. A leading asterisk asks for the quantity. For example,
        /// "*7891" looks up "7891", fills the product and moves to the quantity field, and the same
        /// happens for any code while qtdeManual is on. Otherwise the product is filled and added
        /// straight away with the quantity fillItem has just put in txtQtde.
        /// </summary>
        private void txtCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    if (txtCodigo.DisplayText.isNotEmpty())
                    {
                        string todosCodigos = txtCodigo.DisplayText;
                        // DisplayText is known to be non-empty here, so taking its first character
                        // cannot go out of range.
                        if (todosCodigos.Substring(0, 1).Equals("*"))
                            todosCodigos = todosCodigos.Substring(1);

                        this.selProduto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(todosCodigos);                     
                        if (txtCodigo.DisplayText.Substring(0, 1).Equals("*") || qtdeManual)
                        {
                            fillItem();
                            txtQtde.Focus();
                        }
                        else
                        {
                            fillItem();
                            // For a product that was found, fillItem has just set txtQtde to "1",
                            // so scanning codes one after another adds one unit per Enter.
                            addItem(this.selProduto, txtQtde.getDecimalValue(), cbTipoAtualizacao.getStringValue());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Códigos & Busca
        /// <summary>
        /// When focus leaves the code field, the typed code is resolved again and shown. An empty
        /// field yields an empty Produto, which fillItem treats as "no product" and uses to reset
        /// the quantity field.
        /// </summary>
        private void TxtCodigo_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue.Equals(false))
                {
                    if (txtCodigo.DisplayText.isNotEmpty())
                        this.selProduto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(txtCodigo.DisplayText);
                    else if (txtCodigo.DisplayText.isEmpty())
                        selProduto = new Produto();
                    fillItem();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Down arrow opens the product search seeded with the typed text. Up arrow looks the code
        /// up with ProdutoBLL.get and opens the grade picker, and it reports an error when no
        /// product has that code.
        /// </summary>
        private void txtCodigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) //PESQUISAR
                {
                    this.callSearchProduto(txtCodigo.DisplayText);
                }
                else if (e.Key.Equals(Key.Up)) //GRADE
                {
                    this.selProduto = ProdutoBLL.get(txtCodigo.DisplayText);
                    if (this.selProduto.Codigo.isNotEmpty())
                        this.callGradeProduto(txtCodigo.DisplayText);
                    else
                        throw new ExceptionFP("Não foi possível encontrar um produto com esse código digitado");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Whatever product the grade dialog holds when it closes becomes selProduto, whatever
        /// ShowDialog returned, and fillItem then shows it.
        /// </summary>
        private void callGradeProduto(string text)
        {
            using (ProdutosUI_SearchGrade grade = new ProdutosUI_SearchGrade(this.selProduto))
            {
                bool? gradeBool = grade.ShowDialog();
                this.selProduto = grade.selProduto;
                this.txtCodigo.EditValue = this.selProduto.getCodigo_PadraoFilial;
                this.fillItem();
            }
        }

        private void searchCodigo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchProduto(txtCodigo.DisplayText);
        }
        #endregion

        #region Qtde
        /// <summary>
        /// Selecting the whole quantity on mouse capture lets a click followed by typing replace
        /// the value instead of inserting into it.
        /// </summary>
        private void txtQtde_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtQtde.SelectAll();
        }

        /// <summary>
        /// Enter in the quantity field posts the current product with the typed quantity and the
        /// selected update type.
        /// </summary>
        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    addItem(selProduto, txtQtde.getDecimalValue(), cbTipoAtualizacao.getStringValue());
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
        #endregion

        #region Buttons
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addItem(selProduto, txtQtde.getDecimalValue(), cbTipoAtualizacao.getStringValue());
        }
        /// <summary>
        /// Rejects suspicious quantity text before posting. &amp;&amp; binds tighter than ||, so
        /// the test is (not fractional and 10 or more characters) or (10 or more characters
        /// starting with "789"). For example, "1234567890" fails only for a non-fractional product,
        /// while "7891234567" fails for any product.
        /// </summary>
        private void validAddItem()
        {
            string qtde = txtQtde.DisplayText;
            if (!selProduto.Fracionado && qtde.Length >= 10 || qtde.Length >= 10 && qtde.StartsWith("789"))
                throw new ExceptionFP("A quantidade informada não é válida.");
        }
        /// <summary>
        /// Posts one counted item: validate the quantity, add it to the movement through
        /// MovimentoBLL, merge the returned line into listMP, and save the header if it has no
        /// sequence yet. The entry fields are then cleared for the next code. Every failure goes to
        /// a message box instead of the status bar.
        /// </summary>
        private void addItem(Produto Produto, decimal Quantidade, string TipoAtualizacao)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                this.validAddItem();
                // Only the first character of the update type string is converted to
                // TIPO_ATUALIZACAO_ITEM. An empty string throws here and is handled by the catch
                // below.
                selMP = MovimentoBLL.addInventoryItem(selMov, Produto, Quantidade, (Movimento.TIPO_ATUALIZACAO_ITEM)TipoAtualizacao[0]);
                // The quantity is passed again so the list helper can fold it into the matching
                // line returned in selMP.
                listMP = Estoque_AtualBLL.addMovimentoProdutoToList(listMP, selMP, Quantidade);
                if (selMov.Sequencia.isZero())
                    this.callSalvar();
                clearProd();
                txtCodigo.Focus();
                bStatus.Content = "Adicionado item:  " + Produto.getCodigo_PadraoFilial;
                // In auto-refresh mode, the grid is rebound to the updated list and scrolled to
                // the last row. In paged mode, nothing changes until the grid is refreshed.
                this.refreshProdutoList();
            }
            catch (Exception ex)
            {  
                MessageBoxResult msg = WinUIMessageBox.Show(
                    Window.GetWindow(this),
                    "Erro ao adicionar item",
                    ex.getExceptionMessage(),
                    MessageBoxButton.OK);
                // The error is routed by its message text. An invalid quantity keeps the product
                // and returns to the quantity field; any other failure drops the product and
                // returns to the code field.
                if(ex.Message.Contains("A quantidade informada não é válida."))
                {
                    txtQtde.Focus();
                }
                else
                {
                    selProduto = new Produto();
                    txtCodigo.Focus();
                }
            }
        }
        #endregion

        #region Clear, Fill, Call 

        /// <summary>
        /// Limpa os campos relacionados ao produto: código, nome e quantidade.
        /// </summary>
        private void clearProd()
        {
            selProduto = new Produto();
            txtCodigo.EditValue = string.Empty;
            txtQtde.EditValue = string.Empty;
            lblProduto__Nome.Label = string.Empty;
        }

        /// <summary>
        /// Limpa os campos relacionados ao produto da aba Seleção
        /// </summary>
        private void clearSelecao()
        {
            selClasse = new Classe();
            selSubclasse = new Subclasse();
            selGrupo = new Grupo();
            selFamilia = new Familia();
            selMarca = new Marca();
            selClassificacao_Mercadologica = new Classificacao_Mercadologica();

            txtClasse.EditValue = string.Empty;
            txtSubclasse.EditValue = string.Empty;
            txtGrupo.EditValue = string.Empty;
            txtFamilia.EditValue = string.Empty;
            txtMarca.EditValue = string.Empty;
            txtClassificacao_Mecadologica.EditValue = string.Empty;

            lblClasse__Nome.Label = string.Empty;
            lblSubclasse__Nome.Label = string.Empty;
            lblGrupo__Nome.Label = string.Empty;
            lblFamilia__Nome.Label = string.Empty;
            lblMarca__Nome.Label = string.Empty;
            lbltxtClassificacao_Mecadologica_Nome.Label = string.Empty;
        }

        /// <summary>
        /// Reports any failure from the removal flow in the status bar, since callRemoveProduto
        /// rethrows what it catches.
        /// </summary>
        private void btnRemoveProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callRemoveProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The search dialog's selectedObject is taken as selProduto without checking the dialog
        /// result, and its code and name are then filled in.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            using (ProdutoSearchUI telaBusca = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter))
            {
                telaBusca.ShowDialog();                
                selProduto = telaBusca.selectedObject;
                txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial;
                fillItem();
            }
        }
        /// <summary>
        /// Shows selProduto in the entry fields and sets the quantity mask. A fractional product
        /// allows up to ten integer digits and three decimals; any other product allows up to
        /// thirteen digits and no decimals. A found product gets a default quantity of 1 and focus
        /// on the quantity field. An empty code resets the quantity to 0 and clears the code and
        /// name.
        /// </summary>
        private void fillItem()
        {
            try
            {
                if (selProduto.Codigo.isNotEmpty())
                {
                    // A grade product with no grade chosen stops here. The message tells the user
                    // to press Up, which opens callGradeProduto, and the exception is caught below
                    // so only the status bar changes.
                    if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty())
                        throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");

                    txtCodigo.EditValue = selProduto.getCodigo_PadraoFilial;
                    lblProduto__Nome.Label = selProduto.getNome;
                    if (selProduto.Fracionado)
                    {
                        txtQtde.Mask = "##########.###";
                    }
                    else
                    {
                        txtQtde.Mask = "#############";
                    }

                    txtQtde.EditValue = "1";
                    txtCodigo.SelectAll();
                    txtQtde.Focus();
                    txtQtde.SelectAll();
                }
                else
                {
                    txtQtde.Mask = "#############";
                    txtQtde.EditValue = "0";
                    lblProduto__Nome.Label = string.Empty;
                    txtCodigo.EditValue = string.Empty;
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

        /// <summary>
        /// Removes one line or all lines, after checking that the movement is still open and that
        /// the user may take items out of a count. A line number of 0 from the popup means every
        /// line. Lines already marked as excluded are not cancelled again, but each removed line
        /// leaves listMP either way.
        /// </summary>
        private void callRemoveProduto()
        {
            try
            {
                validExcluirProduto();
                CommonBLL.valPermissao(Tela.Permite_Retirar_Item_Contagem, Tipo.Alterar);
                // The grid is rebound before the popup so the line numbers the user picks from
                // match the stored lines.
                fillListProdutos();

                using (Popup_Remove popR = new Popup_Remove())
                {
                    if (popR.ShowDialog().Value)
                    {
                        int linha = popR.Linha;
                        bStatus.Content = string.Empty;
                        if (linha.isZero())
                        {
                            List<Movimento_Produto> removeItens = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide);
                            foreach (Movimento_Produto item in removeItens)
                            {
                                // Lines of type "C" are skipped by cancelaItemContagem, so
                                // cancelling all lines does not cancel an excluded line a second
                                // time.
                                if (item.Tipo != 'C'.ToString())
                                {
                                    MovimentoBLL.cancelaItemContagem(selMov, item, Login.get.copyUser, Tela.Contagem_Estoque);
                                }
                                removeProdutoFromGrid(item.Ide);
                            }
                        }
                        else
                        {
                            Movimento_Produto removeItem = Movimento_ProdutoBLL.getByMovimentoOnlyMovimento_Produto(selMov, linha);
                            if (!removeItem.Ide.isEmpty() && removeItem.Tipo != Movimento_Produto.TIPO.COD_EXCLU_PRODUTO.toStringDescription())
                            {
                                MovimentoBLL.cancelaItemContagem(selMov, removeItem, Login.get.copyUser, Tela.Contagem_Estoque);
                            }
                            removeProdutoFromGrid(removeItem.Ide);
                            // Only the in-memory list is renumbered, because the paged grid
                            // reloads its numbering from the database. See atualizaLinhasGrid for
                            // the shift.
                            if (autoRefreshList)
                            {
                                atualizaLinhasGrid(linha);
                            }
                        }
                        fillListProdutos();
                        txtCodigo.Focus();
                    }
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Drops every cached line with that Ide. An id that is not in the list, including an empty
        /// one from a failed lookup, leaves the list unchanged.
        /// </summary>
        private void removeProdutoFromGrid(Guid movProdutoIde)
        {
            listMP.RemoveAll(i => i.Ide.Equals(movProdutoIde));
        }

        private void validExcluirProduto()
        {
            MovimentoBLL.isEfetivado(selMov);
        }

        #endregion
        #endregion

        #region Coletor
        /// <summary>
        /// Imports a collector file into the open, unapplied movement. readArquivoColetor returns
        /// the products it matched, each with its collected quantity, and lists the codes it could
        /// not match through the out parameter. Each product is posted with the grid-inventory
        /// update type. The header is saved if it has no sequence yet, and the list is reloaded in
        /// auto-refresh mode.
        /// </summary>
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<string> produtosCodigos = new List<string>();
                validContagem();
                App.setSplashScreen("Aguarde, carregando arquivo de contagem...");
                List<Produto> produtos = MovimentoBLL.readArquivoColetor(selMov, txtArquivo.DisplayText, out produtosCodigos);
                foreach (Produto produto in produtos)
                {
                    MovimentoBLL.addInventoryItem(selMov, produto, produto.QtdeColetada, Movimento.TIPO_ATUALIZACAO_ITEM.COD_NO_GRID_INVENTARIO);
                }
                if (selMov.Sequencia.isZero())
                    this.callSalvar();
                if (autoRefreshList)
                {
                    listMP = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide);
                    fillListProdutos();
                }
                App.setSplashScreen("Aguarde, atualizando itens na contagem...", false);
                clearProd();
                txtArquivo.EditValue = string.Empty;
                txtCodigo.Focus();
                // The splash is hidden before the modal list of unmatched codes opens, so it does
                // not stay over the dialog; finally hides it again.
                if (produtosCodigos.Count().isNotZero())
                {
                    bStatus.Content = string.Format("{0} {1}", produtosCodigos.Count, @"produtos não encontrados.");
                    App.hideSplashScreen();
                    using (ProdutosNaoEncontradosUI produtosNaoEncontradosUI = new ProdutosNaoEncontradosUI(produtosCodigos))
                    {
                        produtosNaoEncontradosUI.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Lets the user pick the collector file, with .txt and .csv files offered first; the
        /// chosen path goes into txtArquivo for btnImportar.
        /// </summary>
        private void btnLocalizarArquivoColetor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Arquivo de Contagem (*.txt,*.csv)|*.txt; *.csv|Todos Arquivos (*.*)|*.*";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtArquivo.EditValue = openFileDialog.FileName;
            }
        }

        private void validContagem()
        {
            if (selMov.Ide.isEmpty())
                throw new ExceptionFP("Abra um novo movimento para zerar o estoque.");
            if (selMov.Efetivado)
                throw new ExceptionFP("Operação já efetivada, não é possível alterar");
        }

        #endregion

        #region Filtros

        #region Classe
        /// <summary>
        /// Shows the class picker seeded with the typed text and copies the chosen class's code and
        /// name into the filter fields. The dialog result is not checked.
        /// </summary>
        private void callSearchClasse(string start_filtro)
        {
            using (ClasseSearchUI telaBusca = new ClasseSearchUI(start_filtro))
            {
                telaBusca.ShowDialog();
                selClasse = telaBusca.selectedObject;
                txtClasse.EditValue = selClasse.Codigo.ToString();
                lblClasse__Nome.Label = selClasse.Nome;
            }
        }
        private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                this.callSearchClasse(txtClasse.DisplayText);
            }
        }
        /// <summary>
        /// Resolves the typed class code when the field loses focus. Numeric text loads the class
        /// and its name. Empty or non-numeric text falls back to an empty Classe and a blank label,
        /// and the typed text itself is left as it is.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtClasse.DisplayText.isNotEmpty())
            {
                int result;
                if (int.TryParse(txtClasse.DisplayText, out result))
                {
                    this.selClasse = ClasseBLL.get(int.Parse(txtClasse.DisplayText));
                    lblClasse__Nome.Label = selClasse.Nome;
                }
                else
                {
                    this.selClasse = new Classe();
                    lblClasse__Nome.Label = string.Empty;
                }
            }
            else
            {
                this.selClasse = new Classe();
                lblClasse__Nome.Label = string.Empty;
            }
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClasse(txtClasse.DisplayText);
        }
        #endregion

        #region Subclasse
        private void callSearchSubclasse(string start_filtro)
        {
            using (SubclasseSearchUI telaBusca = new SubclasseSearchUI(start_filtro))
            {
                telaBusca.ShowDialog();
                selSubclasse = telaBusca.selectedObject;
                txtSubclasse.EditValue = selSubclasse.Codigo.ToString();
                lblSubclasse__Nome.Label = selSubclasse.Nome;
            }
        }

        private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                this.callSearchSubclasse(txtSubclasse.DisplayText);
            }
        }

        /// <summary>
        /// Unlike the Classe button, this button opens the picker with an empty filter instead of
        /// the typed text.
        /// </summary>
        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchSubclasse(string.Empty);
        }
        /// <summary>
        /// Same resolution rule as the class field: a numeric code is loaded, anything else gives
        /// an empty Subclasse.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtSubclasse.DisplayText.isNotEmpty())
            {
                int result;
                if (int.TryParse(txtSubclasse.DisplayText, out result))
                {
                    this.selSubclasse = SubclasseBLL.get(result);
                    lblSubclasse__Nome.Label = selSubclasse.Nome;
                }
                else
                {
                    this.selSubclasse = new Subclasse();
                    lblSubclasse__Nome.Label = string.Empty;
                }
            }
            else
            {
                this.selSubclasse = new Subclasse();
                lblSubclasse__Nome.Label = string.Empty;
            }
        }
        #endregion

        #region Grupo
        private void callSearchGrupo(string start_filtro)
        {
            using (GrupoSearchUI telaBusca = new GrupoSearchUI(start_filtro))
            {
                telaBusca.ShowDialog();
                selGrupo = telaBusca.selectedObject;
                txtGrupo.EditValue = selGrupo.Codigo.ToString();
                lblGrupo__Nome.Label = selGrupo.Nome;
            }
        }

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                this.callSearchGrupo(txtGrupo.DisplayText);
            }
        }
        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(string.Empty);
        }
        /// <summary>
        /// Same resolution rule as the class field, applied to the group filter.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtGrupo.DisplayText.isNotEmpty())
            {
                int result;
                if (int.TryParse(txtGrupo.DisplayText, out result))
                {
                    this.selGrupo = GrupoBLL.get(result);
                    lblGrupo__Nome.Label = selGrupo.Nome;
                }
                else
                {
                    this.selGrupo = new Grupo();
                    lblGrupo__Nome.Label = string.Empty;
                }
            }
            else
            {
                this.selGrupo = new Grupo();
                lblGrupo__Nome.Label = string.Empty;
            }
        }
        #endregion

        #region Familia
        /// <summary>
        /// Same resolution rule as the class field, applied to the family filter.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtFamilia.DisplayText.isNotEmpty())
            {
                int result;
                if (int.TryParse(txtFamilia.DisplayText, out result))
                {
                    this.selFamilia = FamiliaBLL.get(result);
                    lblFamilia__Nome.Label = selFamilia.Nome;
                }
                else
                {
                    this.selFamilia = new Familia();
                    lblFamilia__Nome.Label = string.Empty;
                }
            }
            else
            {
                this.selFamilia = new Familia();
                lblFamilia__Nome.Label = string.Empty;
            }
        }

        private void callSearchFamilia(string start_filtro)
        {
            using (FamiliaSearchUI telaBusca = new FamiliaSearchUI(start_filtro))
            {
                telaBusca.ShowDialog();
                selFamilia = telaBusca.selectedObject;
                txtFamilia.EditValue = selFamilia.Codigo.ToString();
                lblFamilia__Nome.Label = selFamilia.Nome;
            }
        }

        private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
            {
                this.callSearchFamilia(txtFamilia.DisplayText);
            }
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFamilia(string.Empty);
        }
        #endregion

        #region Marca
        private void callSearchMarca(string start_filtro)
        {
            using (MarcaUISearch telaBusca = new MarcaUISearch(start_filtro))
            {
                telaBusca.ShowDialog();
                selMarca = telaBusca.marcaSelected;
                fillMarca();
            }
        }
        private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchMarca(txtMarca.DisplayText);
        }
        /// <summary>
        /// Resolves the brand like the other filters. fillMarca then rewrites the text box from the
        /// result, so a brand whose Codigo is zero leaves the field blank instead of keeping the
        /// typed text.
        /// </summary>
        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            if (this.txtMarca.DisplayText.isNotEmpty() && int.TryParse(this.txtMarca.DisplayText, out result))
                this.selMarca = MarcaBLL.get(result);
            else
                this.selMarca = new Marca();
            this.fillMarca();
        }
        /// <summary>
        /// Shared by the picker and LostFocus. A zero code is shown as an empty field, and any
        /// other code as its number.
        /// </summary>
        private void fillMarca()
        {
            this.txtMarca.EditValue = selMarca.Codigo.isZero() ? string.Empty : selMarca.Codigo.ToString();
            this.lblMarca__Nome.Label = this.selMarca.Nome;
        }
        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchMarca(this.txtMarca.DisplayText);
        }
        #endregion

        #region Classificacao Mercadologica
        private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClassificao_Mercadologica(string.Empty);
        }
        /// <summary>
        /// The Mercadológica picker fills the field with the selected object's Ide instead of a
        /// numeric code, and takes the name from getNome.
        /// </summary>
        private void callSearchClassificao_Mercadologica(string start_filtro)
        {
            using (Classificacao_Mercadologica_SearchUI telaBusca = new Classificacao_Mercadologica_SearchUI(start_filtro))
            {
                telaBusca.ShowDialog();
                selClassificacao_Mercadologica = telaBusca.selectedObject;
                txtClassificacao_Mecadologica.EditValue = selClassificacao_Mercadologica.Ide.ToString();
                lbltxtClassificacao_Mecadologica_Nome.Label = selClassificacao_Mercadologica.getNome;
            }
        }

        #endregion
        #endregion

        #region Grid

        /// <summary>
        /// Binds the grid in the mode chosen by autoRefreshList. In paged mode, each call builds a
        /// new InfiniteSource whose FetchRows handler loads pages through FetchRows, and hooks
        /// another Unloaded handler to dispose that source. In auto-refresh mode, the grid shows
        /// listMP as it stands.
        /// </summary>
        public void fillListProdutos()
        {            
            try
            {
                if (!autoRefreshList)
                {
                    InfiniteSource source = new InfiniteSource
                    {
                        ElementType = typeof(Movimento_Produto),
                    };
                    Unloaded += (o, e) => source.Dispose();
                    source.FetchRows += (o, e) => {
                        var result = FetchRows(e);
                        e.Result = result.Rows;
                        e.HasMoreRows = result.HasMoreRows;
                    };

                    gridProdutos.ItemsSource = source;
                }
                else
                    gridProdutos.ItemsSource = listMP;

                gridProdutos.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Loads one page of the current movement's lines, starting at e.Skip, with the user's
        /// Linhas setting as the page size. A full page reports more rows. For example, with Linhas
        /// 50 and 70 lines, the first fetch returns 50 rows and asks for more, and the second
        /// returns 20 and stops. listMP keeps only the last page fetched.
        /// </summary>
        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            List<Movimento_Produto> lista = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide, e.Skip, Login.get.User.Linhas);
            listMP = lista;
            return new FetchRowsResult(lista.ToArray(), (lista.Count.Equals(Login.get.User.Linhas)), null);
        }
        /// <summary>
        /// Double-clicking a row reloads that row's product by its branch code into the entry
        /// fields, so its quantity can be posted again.
        /// </summary>
        private void tableProdutos_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            string codigoN = gridProdutos.getValueFromRow<string>(tableProdutos, "getCodigo_PadraoFilial");
            this.selProduto = ProdutoBLL.getAllCodigoForMovimento_OnlyProduto(codigoN);
            this.fillItem();
        }

        private void atualizaLinhasGrid(int linha)
        {
            foreach (Movimento_Produto mp in listMP.Where(i => i.Linha >= linha))
            {
                if (mp.Linha >= linha)
                    mp.Linha -=1;
            }
        }

        /// <summary>
        /// Tracks the manual-quantity check box that txtCodigo_KeyDown reads.
        /// </summary>
        private void chkQtdManual_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.Xpf.Bars.BarEditItem chk = sender as DevExpress.Xpf.Bars.BarEditItem;
            qtdeManual = Convert.ToBoolean(chk.EditValue);
        }

        #endregion

        #region Relatorio

        private void biImprimirDiferenca_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImprimirDifereca(TipoDiferencaContagem.Total);
        }

        private void biImprimirDiferencaPositiva_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImprimirDifereca(TipoDiferencaContagem.DiferencaPositiva);
        }

        private void biImprimirDiferencaNegativa_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImprimirDifereca(TipoDiferencaContagem.DiferencaNegativa);
        }

        /// <summary>
        /// Opens the count report restricted by the chosen difference type (total, positive or
        /// negative) for the current movement and price table. Unlike callImprimir, it does not
        /// first check that a movement is open.
        /// </summary>
        private void callImprimirDifereca(TipoDiferencaContagem tipoDiferencaContagem)
        {
            try
            {
                EstoqueContagemRelatorioParameters estoqueContagemRelatorioParameters = new EstoqueContagemRelatorioParameters
                {
                    mov = selMov,
                    tabelaPreco = (TabelaPreco)cbxTabela.SelectedItem,
                    tipoDiferencaContagem = tipoDiferencaContagem
                };

                EstoqueRelUIResult win = new EstoqueRelUIResult(estoqueContagemRelatorioParameters);
                win.Show();               

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Tracks the auto-refresh check box. The new mode takes effect the next time the grid is
        /// bound, for example by Atualizar.
        /// </summary>
        private void chkAutoRefreshList_EditValueChanged(object sender, RoutedEventArgs e)
        {
            DevExpress.Xpf.Bars.BarEditItem chk = sender as DevExpress.Xpf.Bars.BarEditItem;
            autoRefreshList = Convert.ToBoolean(chk.EditValue);
        }

        #endregion

        #region Outros

        /// <summary>
        /// Used after posting an item. It redraws only in auto-refresh mode and jumps to the last
        /// row, which shows the newest line.
        /// </summary>
        private void refreshProdutoList()
        {
            if (autoRefreshList)
            {
                this.gridProdutos.ItemsSource = listMP;
                this.gridProdutos.RefreshData();
                this.gridProdutos.View.MoveLastRow();
            }
        }

        /// <summary>
        /// Rebinds the grid in the current mode and switches to the product tab so the user sees
        /// the result.
        /// </summary>
        private void biAtualizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            fillListProdutos();
            TabControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Adds items in bulk by the selected class, subclass, group, family, brand and
        /// Mercadológica filters within the date range. chkZerarProdutos is passed through to
        /// MovimentoBLL. The date range is validated before the splash appears. Afterwards, the
        /// full line list is reloaded, the sequence is shown again from selMov, and the behaviour
        /// combo is locked as after other changes.
        /// </summary>
        private void btnAdicionarItens_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                DateRange range = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
                range.isValid();
                App.setSplashScreen("Aguarde, carregando lista de produtos...");
                MovimentoBLL.adiconarItensContagemLote(
                        selMov,
                        selClasse,
                        selSubclasse,
                        selGrupo,
                        selFamilia,
                        selMarca,
                        selClassificacao_Mercadologica,
                        chkZerarProdutos.IsChecked.Value,
                        range);
                listMP = Movimento_ProdutoBLL.listByMovimentoForContagem(selMov.Ide);
                App.setSplashScreen("Atualizando movimento.", false);
                fillSequencia();
                fillListProdutos();
                clearProd();
                cbTipoEfetivacao.IsEnabled = false;
                TabControl.SelectedIndex = 1;
                txtCodigo.Focus();
            }
            catch (Exception ex)
            {                
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }


        #endregion

        #endregion

    }
}
