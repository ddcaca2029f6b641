/*
 * Shows one line of a quick sale (v.selMov_Prod on the parent Venda_RapidaUI screen) in a WPF
 * panel with its header, action buttons and the additionals, combinations or kit items that can be
 * added to it. On creation the control merges the theme, fills the header and loads the tile
 * lists. Tile clicks then build a new Movimento_Produto through the BLL and hand it to the parent,
 * which includes it or opens an input dialog. The parent's v.selMov_Prod is the shared state:
 * opening a combination or kit sub-item swaps it for the sub-item, and closing swaps it back to
 * the item's related parent. Most handlers clear the parent's result area first and report any
 * exception there instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Util.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Venda_RapidaUI_SelectedItem.xaml
    /// </summary>
    public partial class Venda_RapidaUI_SelectedItem : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Parent sale screen. It supplies the selected item, the current sale object, the seller
        /// and the price table, and it does the actual inclusion, removal and navigation.
        /// </summary>
        private Venda_RapidaUI v;
        /// <summary>
        /// Step passed to every scrollUp and scrollDown call on the three scroll viewers.
        /// </summary>
        int rangeScroll = 120;
        /// <summary>
        /// Additional whose tile was clicked last. callIncluiAdicional reads it to build the new
        /// additional line.
        /// </summary>
        public Adicional selAdicional;
        public Produto selCombinado;
        /// <summary>
        /// Serves two purposes: it holds the tile highlighted in the launched list, and
        /// callIncluiAdicional overwrites it with the newly created additional line.
        /// btnEditarCombinacao_Click reads it as the sub-item to open.
        /// </summary>
        public Movimento_Produto selMovProdutoAdicional;
        /// <summary>
        /// Combination or kit line built from the last clicked tile in the combinations panel.
        /// </summary>
        public Movimento_Produto selMovProdutoCombinado;
        /// <summary>
        /// Related parent line when this panel shows a combination or kit sub-item. It is null for
        /// a top-level item, and btnClose_Click uses it to decide whether closing navigates back
        /// up.
        /// </summary>
        public Movimento_Produto selMovProdRelacionadoPai;
        /// <summary>
        /// Line passed as the related parent when a sub-item is opened from
        /// btnEditarCombinacao_Click.
        /// </summary>
        Movimento_Produto combinadoRelacionado;
        /// <summary>
        /// Background for the highlighted tile in the launched list. It is only assigned after
        /// configInicial, so it is read only by later clicks.
        /// </summary>
        System.Windows.Media.Brush frmMarcada;
        System.Windows.Media.Brush frmDesmarcada;
        List<Classificacao_Mercadologica> listClassMerc = new List<Classificacao_Mercadologica>();
        Classificacao_Mercadologica selClassMerc;
        /// <summary>
        /// When true, kit drill-down keeps listing classification contents at every level, not the
        /// kit's own entries. It stays set until the title label is clicked.
        /// </summary>
        bool ignoreVerMais = false;
        /// <summary>
        /// Value returned by App.resizeSimpleButtons, fed back into it on the next Loaded event.
        /// </summary>
        bool buttonResized = false;


        /// <summary>
        /// The parent line is stored before initializeWindow so that it is already set while the
        /// initial layout is built.
        /// </summary>
        public Venda_RapidaUI_SelectedItem(Venda_RapidaUI venda, Movimento_Produto mpCombinadoOuKitRelacionado = null)
        {
            this.selMovProdRelacionadoPai = mpCombinadoOuKitRelacionado;
            // Builds the layout, merges the theme resources and looks up the tile brushes.
            initializeWindow(venda);
        }
        private void initializeWindow(Venda_RapidaUI venda)
        {
            this.InitializeComponent();
            this.v = venda;
            // The theme is merged before the brush lookups below, so FindResource can resolve keys
            // that come from the merged dictionaries.
            this.changeTheme(Entity.Enumerators.Theme.Dark);

            configInicial();

           
            frmDesmarcada = (System.Windows.Media.Brush)FindResource("BackgroundColorDefaultAdicional");
            frmMarcada = (System.Windows.Media.Brush)FindResource("BackgroundColorDefaultAdicionalSelected");
        }
        /// <summary>
        /// Chooses which sections are shown from the item's type and product flags, then loads the
        /// lists.
        /// </summary>
        private void configInicial()
        {

            // A Combinado or KitItem line is a sub-item opened from a parent, so the item actions
            // and the launch date are hidden for it. callIncluiCombinado and callIncluiItemKit
            // reveal them again after an inclusion.
            if (v.selMov_Prod.Tipo.Equals(Entity.Movimento_Produto.TIPO.Combinado.toStringDescription()) || v.selMov_Prod.Tipo.Equals(Entity.Movimento_Produto.TIPO.KitItem.toStringDescription()))
            {
                layActions.Visibility = Visibility.Collapsed;
                lblDataLancamento.Visibility = Visibility.Collapsed;
            }
            v.txtTitulo.Visibility = Visibility.Collapsed;
            fillCabecalho();
            configButtons();
            // Couvert products take no additionals: the header is hidden and the list is unbound.
            // In that case the launched list is not filled either.
            if (v.selMov_Prod.Produto.Produto_Couvert)
            {
                setVisibilityHeaderAdicionais(Visibility.Collapsed);
                icAdicionais.ItemsSource = null;
            }
            else
            {
                setVisibilityHeaderAdicionais(Visibility.Visible);
                this.carregaAdicionais();
                fillListAdicionais();
            }

            // Combination and kit products open in combinations mode. All other products show only
            // additionals, with both mode-toggle buttons hidden.
            if (v.selMov_Prod.Produto.Combinado || v.selMov_Prod.Produto.UtilizaKit)
            {
                this.carregaCombinacoesOrKit();
                setupHeaderCombinacaoOrAdicionais();

            }
            else
                setupHeaderCombinacaoOrAdicionais(false, true);

        }
        /// <summary>
        /// Sets the print button caption from the item's last print. Impressao_Data with year 1900
        /// gets the plain "print item" caption. Any other date is shown as day/month hour:minute,
        /// followed by the user in Impressao_Por.
        /// </summary>
        private void configButtons()
        {
            var dateImp = this.v.selMov_Prod.Impressao_Data;
            if (dateImp.Year.Equals(1900))
                this.btnReimpressaoItem.Content = "Imprimir item";
            else
            {
                var strDataImp = dateImp.ToString("dd/MM HH:mm");
                this.btnReimpressaoItem.Content = $"Imprimir {strDataImp} Usr: {this.v.selMov_Prod.Impressao_Por}";
            }
        }
        /// <summary>
        /// Applies one visibility to the launched-additionals header, the remove button and the
        /// additionals header together.
        /// </summary>
        private void setVisibilityHeaderAdicionais(Visibility visibility)
        {
            layHeaderAdicionaisLancados.Visibility = btnRemoveAdicional.Visibility = layHeaderAdicionais.Visibility = visibility;
        }
        /// <summary>
        /// Public so the item header can be refreshed after the line changes.
        /// </summary>
        public void fillCabecalho()
        {
            this.lblTitleProduto.Text = this.v.selMov_Prod.getNomeAndComplemento;
            // A CombinadoPrincipal line always shows the fixed text "1 x 0,00 = 0,00". Any other
            // line shows quantity x unit value = final value, formatted with the product's masks.
            // With two-decimal masks, Qtde 2 and Valor_Unit 10 would show "2 x 10,00 = 20,00",
            // assuming Valor_Final holds 20.
            this.lblTitleTotal.Text = (this.v.selMov_Prod.Tipo.Equals(Entity.Movimento_Produto.TIPO.CombinadoPrincipal.toStringDescription()) ? "1 x 0,00 = 0,00" : this.v.selMov_Prod.Qtde.ToString(this.v.selMov_Prod.Produto.getMaskQtde) + " x " + this.v.selMov_Prod.Valor_Unit.ToString(this.v.selMov_Prod.Produto.getMaskValor) + " = " + this.v.selMov_Prod.Valor_Final.ToString(this.v.selMov_Prod.Produto.getMaskValor));
            this.lblDataLancamento.Text = this.v.selMov_Prod.Data_Lancamento.ToString();
            this.lblFuncionario.Text = v.selMov_Prod.Vendedor.getStrCodigoWithNome();
        }
        /// <summary>
        /// Replaces this control's merged dictionaries with the default PDV styles followed by the
        /// theme file, and then applies the same theme on the parent.
        /// </summary>
        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            var uri = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            var resourceDict = new ResourceDictionary() { Source = new Uri(uri, UriKind.RelativeOrAbsolute) };

            var uriNewTheme = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            var resourceDictNewTheme = new ResourceDictionary() { Source = new Uri(uriNewTheme, UriKind.RelativeOrAbsolute) };


            // Clearing first stops repeated calls from stacking dictionaries. The theme is added
            // after the default styles, so for duplicate keys WPF resolves the theme's value,
            // because later merged dictionaries take precedence.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDict);
            this.Resources.MergedDictionaries.Add(resourceDictNewTheme);

            this.v.changeTheme(theme);

        }

        #region Events

        /// <summary>
        /// Delegates the split of the item to the parent, and reports any error in the result area.
        /// </summary>
        private void btnDesmembraItem_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                this.v.desmembraItem();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }

        private void btnCancelaItem_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                this.v.callCancelamentoItem();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }
        /// <summary>
        /// For a combination or kit sub-item that has a parent, closing goes one level up instead
        /// of closing the panel.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {

            if ((v.selMov_Prod.Tipo.Equals(Movimento_Produto.TIPO.Combinado.toStringDescription()) || v.selMov_Prod.Tipo.Equals(Movimento_Produto.TIPO.KitItem.toStringDescription())) && selMovProdRelacionadoPai != null)
            {
                // The first parent is read before v.selMov_Prod changes, so the lookup is based on
                // the sub-item.
                var mpOriginal = BLL.Movimento_ProdutoBLL.getMovimentoProdutoPrimeiroPai(v.selObject, v.selMov_Prod);
                // The new selection is the line whose Ide equals the sub-item's Relacionado__Ide,
                // or an empty Movimento_Produto if none matches.
                this.v.selMov_Prod = v.selObject.Produtos.FirstOrDefault(i => i.Ide.Equals(v.selMov_Prod.Relacionado__Ide)) ?? new Movimento_Produto();
                // v.selMov_Prod was reassigned on the line before, so this lookup uses the
                // parent's Relacionado__Ide and finds the line one level further up, or an empty
                // line.
                selMovProdRelacionadoPai = v.selObject.Produtos.FirstOrDefault(i => i.Ide.Equals(v.selMov_Prod.Relacionado__Ide)) ?? new Movimento_Produto();
                v.marcaItemComoSelecionado(mpOriginal);
                v.showSelectedItem(selMovProdRelacionadoPai);
            }
            else
            {
                // A top-level item first goes through the print check for the sale and then the
                // panel is closed.
                BLL.MovimentoBLL.verificaNecessidadeDeImpressaoAposSelecaoDeItem(v.selObject, v.selMov_Prod);
                this.v.callCloseSelectedItem();
            }
        }

        private void btnCancelaComissaoItem_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                this.v.callCancelaComissaoItem();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }
        /// <summary>
        /// Prints the item again if the user holds the Reimpressao_Item permission. Otherwise it
        /// opens a user and password prompt to release the reprint.
        /// </summary>
        private void btnReimpressaoItem_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                // Throws if the product has no print area or the line is cancelled, so neither the
                // print nor the prompt runs.
                this.validReimprimirItem(v.selMov_Prod);

                if (BLL.CommonBLL.valPermissao(Tela.Reimpressao_Item, BLL.Tipo.Outros, Login.get.User))
                    BLL.MovimentoBLL.imprimeItemNasAreasDeImpressao(v.selObject, v.selMov_Prod, BLL.TIPO_IMPRESSAO_ITEM.REIMPRESSAO_ITEM_LANCADO, Login.get.Gourmet.AreasImpressao, false);
                else
                    v.principal.callInputUserAndPassword("Reimprimir item", Input_View.TIPO_INPUT.LIBERA_REIMPRIMIR_ITEM, Tela.Reimpressao_Item, BLL.Tipo.Outros);



                // Rebuilds the caption so it reflects whatever print date and user the line now
                // holds.
                this.configButtons();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }
        private void btnVerifTotais_Click(object sender, RoutedEventArgs e)
        {
            this.v.callTelaTotaisMovimentoProduto();
        }

        /// <summary>
        /// The tile's Content is the Adicional itself. callIncluiAdicional reports its own errors,
        /// so the catch here only rethrows.
        /// </summary>
        private void btnAdicional_Click(object sender, EventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                selAdicional = (Adicional)((Tile)sender).Content;
                callIncluiAdicional();
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// The viewer is chosen from the product flags alone: combination and kit products scroll
        /// the combinations panel, and every other product scrolls the additionals panel.
        /// </summary>
        private void btnAdicionaisUp_Click(object sender, RoutedEventArgs e)
        {

            if (!v.selMov_Prod.Produto.Combinado && !v.selMov_Prod.Produto.UtilizaKit)
                Extensions.scrollUp(this.srvAdicionais, this.rangeScroll);
            else
                Extensions.scrollUp(this.srvCombinacoes, this.rangeScroll);
        }

        private void btnAdicionaisDown_Click(object sender, RoutedEventArgs e)
        {
            if (!v.selMov_Prod.Produto.Combinado && !v.selMov_Prod.Produto.UtilizaKit)
                Extensions.scrollDown(this.srvAdicionais, this.rangeScroll);
            else
                Extensions.scrollDown(this.srvCombinacoes, this.rangeScroll);
        }

        private void btnAdicionaisLancadosUp_Click(object sender, RoutedEventArgs e)
        {
            Extensions.scrollUp(this.srvAdicionaisLancados, this.rangeScroll);
        }

        private void btnAdicionaisLancadosDown_Click(object sender, RoutedEventArgs e)
        {
            Extensions.scrollDown(this.srvAdicionaisLancados, this.rangeScroll);
        }

        private void btnRemoveAdicional_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                this.v.removeAdicionalKitOuCombinado();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }

        /// <summary>
        /// Toggles single selection in the launched list, comparing brushes by their string form.
        /// </summary>
        private void btnAdicionalLancado_Click(object sender, EventArgs e)
        {
            if (((Tile)sender).Background.ToString().Equals(this.frmMarcada.ToString()))
            {
                // Deselecting stores an empty line, not null.
                selMovProdutoAdicional = new Movimento_Produto();
                ((Tile)sender).Background = frmDesmarcada;
            }
            else
            {
                // Every other tile is cleared first, so at most one launched tile stays
                // highlighted.
                this.desmarcaAdicionaisLancados();
                selMovProdutoAdicional = (Movimento_Produto)((Tile)sender).Content;
                ((Tile)sender).Background = frmMarcada;
            }

        }

        /// <summary>
        /// Validates the line, recalculates its totals on the sale or split movement, then opens
        /// the discount/surcharge input.
        /// </summary>
        private void btnAplicarDescAcresc_Click(object sender, RoutedEventArgs e)
        {
            this.v.principal.clearResult();
            try
            {
                validAplicarDescAcresc(v.selMov_Prod);

                var mov = new BLL.Movimento_ProdutoBLL();
                mov.calcularTotais(v.movimentoOrDesmembrado, v.selMov_Prod, true, false, false);

                // A price change is offered only when the ProdAlteraPreco setting is on and the
                // line has no additionals.
                v.principal.callInputDescontoItem(v.selObject, v.selMov_Prod, Login.get.Gourmet.ProdAlteraPreco && !v.selMov_Prod.Adicionais.Any());
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }
        /// <summary>
        /// Both checks read v.selMov_Prod, not the argument. The sale check is called with false,
        /// and the item must not be cancelled.
        /// </summary>
        private void validAplicarDescAcresc(Movimento_Produto movProd)
        {
            BLL.MovimentoBLL.isEfetivado(v.selObject, false);
            BLL.Movimento_ProdutoBLL.validItemCancelado(v.selMov_Prod);
        }
        private void validReimprimirItem(Movimento_Produto movProd)
        {
            // A product without a print area (Guid.Empty) cannot be reprinted.
            if (v.selMov_Prod.Produto.Area_Impressao__Ide.Equals(Guid.Empty))
                throw new Exception("Não existe área de impressão cadastrada no produto");
            BLL.Movimento_ProdutoBLL.validItemCancelado(v.selMov_Prod);
        }
        #endregion

        #region Métodos de eventos


        /// <summary>
        /// Collects every descendant of type T, depth first, with each match added before its own
        /// descendants. For example, a panel holding Tile A that contains Tile B yields [A, B]. A
        /// null root gives an empty list.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            List<T> children = new List<T>();
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        children.Add((T)child);
                    }

                    // The recursion runs for every child, including those that are not T, so
                    // matches nested under other element types are still found.
                    List<T> childOfChildren = FindVisualChildren<T>(child);
                    if (childOfChildren != null && childOfChildren.Count() > 0)
                    {
                        foreach (var item in childOfChildren)
                        {
                            children.Add(item);
                        }
                    }
                }
            }
            return children;
        }

        /// <summary>
        /// Adds the product of a combination tile as a combination line of the selected item.
        /// </summary>
        private void callIncluiCombinado(Tile tile)
        {
            try
            {
                this.selCombinado = ((Classificacao_MercadologicaWrapper)tile.Content).Produto;

                selMovProdutoCombinado = BLL.Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(this.selCombinado, v.selMov_Prod, v.selObject, v.selVendedor, v.selTabela);
                // The line built on the previous statement is handed to the parent through
                // selMovProdutoCombinado.
                v.incluiAdicionalCombinadoOuKit(itemCombinado: true);

                // The actions hidden by configInicial are revealed after the first inclusion,
                // except when the current line is a KitItem.
                if (layActions.Visibility.Equals(Visibility.Collapsed) && !v.selMov_Prod.Tipo.Equals(Movimento_Produto.TIPO.KitItem.toStringDescription()))
                {
                    layActions.Visibility = Visibility.Visible;
                    lblDataLancamento.Text = this.v.selMov_Prod.Data_Lancamento.ToString();
                    lblDataLancamento.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }
        /// <summary>
        /// Kit products go through kit drill-down. All other products add a combination. Both
        /// callees report their own errors.
        /// </summary>
        private void btnCombinacao_Click(object sender, EventArgs e)
        {
            this.v.principal.clearResult();

            try
            {
                if (this.v.selMov_Prod.Produto.UtilizaKit)
                    this.callIncluiItemKit((Tile)sender);
                else
                    this.callIncluiCombinado((Tile)sender);

            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Combination products list the classifications of Combinado_Classificacao at the default
        /// price table. Kit products list their kit entries with no classification filter.
        /// </summary>
        private void carregaCombinacoesOrKit()
        {

            if (v.selMov_Prod.Produto.Combinado)
            {
                icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listByProduto(v.selMov_Prod.Produto.Combinado_Classificacao.Ide, Login.get.Gourmet.TabelaPadraoObj.Ide, true);
                // The counter group is shown only when the list has items and
                // Combinado_Qtde_Maxima is above zero. For example, 5 tiles with a maximum of 0
                // leave it hidden.
                grpNumCombinacoesLancadas.Visibility = (icCombinacoes.Items.Count <= 0 || v.selMov_Prod.Produto.Combinado_Qtde_Maxima <= 0) ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                icCombinacoes.ItemsSource = BLL.AdicionalBLL.fillKitForGourmet(BLL.AdicionalBLL.getByProdutoForKit(v.selMov_Prod.Produto.Codigo, null, true));
                grpNumCombinacoesLancadas.Visibility = (icCombinacoes.Items.Count <= 0 || v.selMov_Prod.Produto.Combinado_Qtde_Maxima <= 0) ? Visibility.Collapsed : Visibility.Visible;
            }



        }
        /// <summary>
        /// Switches the shared panel between combinations and additionals. showOnlyAdicionais hides
        /// the toggle and edit buttons and leaves the panels untouched.
        /// </summary>
        private void setupHeaderCombinacaoOrAdicionais(bool changeToAdicional = false, bool showOnlyAdicionais = false)
        {
            //changeToAdicional = false: por padrão mantém combinações 
            if (!showOnlyAdicionais)
            {

                // Combinations mode applies only when no switch was asked for and the product is a
                // combination or kit product. Every other case falls to additionals mode.
                if (!changeToAdicional && (v.selMov_Prod.Produto.Combinado || v.selMov_Prod.Produto.UtilizaKit))
                {
                    if (v.selMov_Prod.Produto.Combinado)
                        lblTitleAdicionais.Text = "+ Combinações";
                    else
                        lblTitleAdicionais.Text = "+ Composição do Kit";

                    srvCombinacoes.Visibility = Visibility.Visible;
                    srvAdicionais.Visibility = Visibility.Collapsed;

                    btnShowAdicionais.Visibility = Visibility.Visible;
                    btnShowCombinacoes.Visibility = Visibility.Collapsed;


                    // Only one counter group is visible at a time, the one that matches the panel
                    // shown.
                    grpNumAdicionaisLancados.Visibility = Visibility.Collapsed;
                    grpNumCombinacoesLancadas.Visibility = (icCombinacoes.Items.Count <= 0 || v.selMov_Prod.Produto.Combinado_Qtde_Maxima <= 0) ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {

                    lblTitleAdicionais.Text = "+ Adicionais";
                    srvCombinacoes.Visibility = Visibility.Collapsed;
                    srvAdicionais.Visibility = Visibility.Visible;

                    btnShowAdicionais.Visibility = Visibility.Collapsed;
                    btnShowCombinacoes.Visibility = Visibility.Visible;

                    grpNumCombinacoesLancadas.Visibility = Visibility.Collapsed;
                    grpNumAdicionaisLancados.Visibility = (icAdicionais.Items.Count <= 0 || v.selMov_Prod.Produto.Adicional_Max <= 0) ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            else
            {
                btnShowAdicionais.Visibility = Visibility.Collapsed;
                btnShowCombinacoes.Visibility = Visibility.Collapsed;
                btnEditarCombinacao.Visibility = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Binds the product's available additionals. Their counter is visible only when the list
        /// has items and Adicional_Max is above zero.
        /// </summary>
        private void carregaAdicionais()
        {

            icAdicionais.ItemsSource = BLL.AdicionalBLL.getListAdicionaisToGourmet(v.selMov_Prod.Produto);
            grpNumAdicionaisLancados.Visibility = (icAdicionais.Items.Count <= 0 || v.selMov_Prod.Produto.Adicional_Max <= 0) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Resets the background of every Tile under the launched list to the normal brush.
        /// </summary>
        private void desmarcaAdicionaisLancados()
        {
            Venda_RapidaUI_SelectedItem.FindVisualChildren<Tile>(icAdicionaisLancados).ForEach(i => i.Background = frmDesmarcada);
        }

        /// <summary>
        /// Builds the additional line for selAdicional, then either includes it or opens the first
        /// prompt that applies.
        /// </summary>
        public void callIncluiAdicional()
        {
            try
            {
                BLL.Movimento_ProdutoBLL.validItemCancelado(v.selMov_Prod);
                // Only additionals of Tipo 1 are checked against the limit on launched
                // additionals.
                if (this.selAdicional.Tipo.Equals(1))
                    BLL.Movimento_ProdutoBLL.validQtdeAdicionaisLancados(v.selMov_Prod);

                // The new line is kept in selMovProdutoAdicional, which replaces any tile
                // highlighted in the launched list.
                this.selMovProdutoAdicional = BLL.Movimento_MesaBLL.criaMovimentoProdutoAdicional(this.selAdicional.ProdutoAdicional, this.v.selMov_Prod.Ide, this.selAdicional.Tipo, v.selVendedor, v.selObject, v.selTabela, 1, 0, "", false, this.selAdicional.PermiteRemover);
                // Priority order: com/sem type, then quantity (starting at 1), then note. In these
                // three branches nothing is included here, and only the last branch includes the
                // line directly.
                if (selAdicional.isTipoComSem())
                {
                    v.principal.callInputSelecionaTipoAdicional();
                }
                else if (this.selAdicional.SolicitarQtde)
                    v.principal.callInputQtde(1, "Informar Qtde", "Informe a Qtde", Input_View.TIPO_INPUT.INFORMA_QTDE_ADICIONAL, this.selAdicional.ProdutoAdicional.getMaskQtde);
                else if (this.selAdicional.SolicitarObservacao)
                {
                    v.principal.callInputObsParaAdicionais();
                }
                else
                    this.v.incluiAdicionalCombinadoOuKit();
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }

        }

        /// <summary>
        /// Repeats the selected product. Scale products that are fractional go through weight
        /// input, and all others through quantity input.
        /// </summary>
        private void btnRepetirItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.v.selProduto = v.selMov_Prod.Produto;
                // Both flags are needed. A fractional product that is not exported to the scale
                // gets the quantity prompt, formatted with "f0".
                if (this.v.selProduto.Exportar_Balanca && this.v.selProduto.Fracionado)
                {
                    repetirProdutoBalanca();
                }
                else
                    v.principal.callInputQtde(v.selMov_Prod.getQtde, "Repetir item", "Informe a Qtde", Input_View.TIPO_INPUT.INFORMA_QTDE_REPETIR_PRODUTO, "f0");
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }

        /// <summary>
        /// Opens the weight prompt, pre-filled with the scale reading if a scale exists, or with
        /// the line's quantity otherwise.
        /// </summary>
        private void repetirProdutoBalanca()
        {
            
            try
            {
                decimal peso;
                if (v.balanca != null)
                    peso = v.balanca.Read();
                else
                    peso = v.selMov_Prod.getQtde;
                v.principal.callInput(peso, "Repetir item", "Informe o peso do produto",
                    Input_View.TIPO_INPUT.INFORMA_PESO_BALANCA_REPETIR_PRODUTO, v.selProduto.getMaskQtde);
            }
            catch (Exception e)
            {
                var peso = v.selMov_Prod.getQtde;
                v.principal.callInput(peso, "Repetir item", "Informe o peso do produto",
                    Input_View.TIPO_INPUT.INFORMA_PESO_BALANCA_REPETIR_PRODUTO, v.selProduto.getMaskQtde);
            }
        }

        /// <summary>
        /// Opens the highlighted launched line as the selected item, as long as it is a combination
        /// or kit sub-item.
        /// </summary>
        private void btnEditarCombinacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (selMovProdutoAdicional != null && (selMovProdutoAdicional.Tipo.Equals(Movimento_Produto.TIPO.Combinado.toStringDescription()) || selMovProdutoAdicional.Tipo.Equals(Movimento_Produto.TIPO.KitItem.toStringDescription())))
                {
                    // A split line is passed as a clone to serve as the related parent. Any other
                    // line passes the parent this panel already holds, which may be null.
                    if (this.v.selMov_Prod.Tipo.Equals(Movimento_Produto.TIPO.MovimentoDesmembrado.toStringDescription()))
                        combinadoRelacionado = (Movimento_Produto)this.v.selMov_Prod.NewClone();
                    else
                        combinadoRelacionado = selMovProdRelacionadoPai;

                    // v.selMov_Prod is switched to the sub-item before the parent is asked to mark
                    // and show it. btnClose_Click later walks back up from it.
                    this.v.selMov_Prod = selMovProdutoAdicional;
                    this.v.marcaItemComoSelecionado(combinadoRelacionado);
                    this.v.showSelectedItem(combinadoRelacionado);


                }
                else
                    throw new Exception("Selecione uma combinação ou kit");
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);

            }
        }

        private void btnShowAdicionais_Click(object sender, RoutedEventArgs e)
        {
            this.setupHeaderCombinacaoOrAdicionais(true);
        }

        private void btnShowCombinacoes_Click(object sender, RoutedEventArgs e)
        {
            this.setupHeaderCombinacaoOrAdicionais();
        }
        /// <summary>
        /// Public so the launched list and its counters can be refreshed after an inclusion or
        /// removal.
        /// </summary>
        public void fillListAdicionais()
        {
            icAdicionaisLancados.ItemsSource = v.selMov_Prod.AdicionaisKitECombinadosNaoCancelados;
            // Refresh re-reads the bound collection, so changes show even when the same collection
            // instance is bound again.
            icAdicionaisLancados.Items.Refresh();
            // The counter sums Qtde over non-cancelled additionals of the com type, shown with no
            // decimals. For example, quantities 1 and 2 show "3".
            txtNumAdicionaisLancados.Label = v.selMov_Prod.AdicionaisTipoComNaoCancelados.Sum(i => i.Qtde).ToString("f0");
            txtMaxAdicionais.Label = v.selMov_Prod.Produto.Adicional_Max.ToString("f0");
            // Combination counters are filled only for combination products.
            if (v.selMov_Prod.Produto.Combinado)
            {
                txtNumCombinacoesLancados.Label = v.selMov_Prod.CombinacoesNaoCanceladas.Sum(i => i.Qtde).ToString("f0");
                txtMaxCombinacoes.Label = this.v.selMov_Prod.Produto.Combinado_Qtde_Maxima.ToString("f0");
            }
        }
        /// <summary>
        /// Clicking the title marks the event handled. For kit products it clears the drill-down
        /// flag and reloads the top-level kit list, which works as a way back to the start.
        /// </summary>
        private void LblTitleAdicionais_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (v.selMov_Prod.Produto.UtilizaKit)
            {
                this.ignoreVerMais = false;
                this.carregaCombinacoesOrKit();
            }
        }

        /// <summary>
        /// Runs kit drill-down. A classification tile opens its next level, and a product tile adds
        /// a kit item.
        /// </summary>
        private void callIncluiItemKit(Tile tile)
        {
            try
            {
                Classificacao_MercadologicaWrapper content = ((Classificacao_MercadologicaWrapper)tile.Content);
                // At each level, a "Ver mais..." tile or a set ignoreVerMais flag lists the
                // classification's contents directly and keeps the flag set for deeper levels.
                if (content.Tipo.Equals(Classificacao_Mercadologica.TIPO.Subclasse))
                {
                    if (content.Classe.Nome.Equals("Ver mais...") || this.ignoreVerMais)
                    {
                        this.ignoreVerMais = true;
                        selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo, content.Familia.Codigo);
                        icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listBySubClasse(content.Classe.Codigo, content.ClassificacaoMercadologica.Ide);
                    }
                    else
                    {

                        List<Adicional> listAdc = BLL.AdicionalBLL.getByProdutoForKit(v.selMov_Prod.Produto.Codigo, content.ClassificacaoMercadologica, true);
                        // If the kit has exactly one entry for this classification and that entry
                        // has no product code, the classification is listed directly instead, as
                        // if "Ver mais..." had been chosen.
                        if (listAdc.Count.Equals(1) && String.IsNullOrEmpty(listAdc.FirstOrDefault().ProdutoAdicional.Codigo))
                        {
                            this.ignoreVerMais = true;
                            selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo, content.Familia.Codigo);
                            icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listBySubClasse(content.Classe.Codigo, content.ClassificacaoMercadologica.Ide);
                        }
                        else
                            icCombinacoes.ItemsSource = BLL.AdicionalBLL.fillKitForGourmet(listAdc, false, v.selMov_Prod.Produto.PermiteAlterarKit);
                    }
                }
                else if (content.Tipo.Equals(Classificacao_Mercadologica.TIPO.Grupo))
                {
                    if (content.Classe.Nome.Equals("Ver mais...") || this.ignoreVerMais)
                    {
                        this.ignoreVerMais = true;
                        // This branch looks up selClassMerc with only class and subclass codes.
                        // The single-empty-entry branch below passes all four codes.
                        selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo);
                        icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listByGrupo(content.Classe.Codigo, content.Subclasse.Codigo, selClassMerc.Ide);
                    }
                    else
                    {
                        List<Adicional> listAdc = BLL.AdicionalBLL.getByProdutoForKit(v.selMov_Prod.Produto.Codigo, content.ClassificacaoMercadologica, true);
                        if (listAdc.Count.Equals(1) && String.IsNullOrEmpty(listAdc.FirstOrDefault().ProdutoAdicional.Codigo))
                        {
                            this.ignoreVerMais = true;
                            selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo, content.Familia.Codigo);
                            icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listByGrupo(content.Classe.Codigo, content.Subclasse.Codigo, selClassMerc.Ide);
                        }
                        else
                            icCombinacoes.ItemsSource = BLL.AdicionalBLL.fillKitForGourmet(listAdc, false, v.selMov_Prod.Produto.PermiteAlterarKit);
                    }
                }
                else if (content.Tipo.Equals(Classificacao_Mercadologica.TIPO.Familia))
                {
                    if (content.Classe.Nome.Equals("Ver mais...") || this.ignoreVerMais)
                    {
                        this.ignoreVerMais = true;
                        selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo);
                        icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listByFamilia(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo, selClassMerc.Ide);
                    }
                    else
                        icCombinacoes.ItemsSource = BLL.AdicionalBLL.fillKitForGourmet(BLL.AdicionalBLL.getByProdutoForKit(v.selMov_Prod.Produto.Codigo, content.ClassificacaoMercadologica, true), false, v.selMov_Prod.Produto.PermiteAlterarKit);
                }
                else if (content.Tipo.Equals(Classificacao_Mercadologica.TIPO.Produto))
                {
                    if (content.Classe.Nome.Equals("Ver mais...") || this.ignoreVerMais)
                    {
                        this.ignoreVerMais = true;
                        selClassMerc = BLL.Classificacao_MercadologicaBLL.get(content.Classe.Codigo, content.Subclasse.Codigo, content.Grupo.Codigo, content.Familia.Codigo);
                        icCombinacoes.ItemsSource = BLL.Classificacao_MercadologicaBLL.listByProduto(selClassMerc.Ide, Login.get.Gourmet.TabelaPadraoObj.Ide);
                    }
                    else
                        icCombinacoes.ItemsSource = BLL.AdicionalBLL.fillKitForGourmet(BLL.AdicionalBLL.getByProdutoForKit(v.selMov_Prod.Produto.Codigo, content.ClassificacaoMercadologica, true), false, v.selMov_Prod.Produto.PermiteAlterarKit);
                }
                else
                {

                    // Fetches the kit configuration for this component, which decides whether a
                    // note must be asked for.
                    Adicional adicionalKit = BLL.AdicionalBLL.getItemKit(v.selMov_Prod.Produto.Codigo, content.Produto.Codigo);


                    selMovProdutoCombinado = BLL.Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(content.Produto, v.selMov_Prod, v.selObject, v.selVendedor, v.selTabela, "");
                    // With a note required, inclusion is left to the note prompt. Otherwise the
                    // line is included immediately.
                    if (adicionalKit.SolicitarObservacao)
                        this.v.principal.callInputObsParaItemKit();
                    else
                        v.incluiAdicionalCombinadoOuKit(false, true);

                    // Unlike combinations, the actions are revealed here even when the current
                    // line is a KitItem.
                    if (layActions.Visibility.Equals(Visibility.Collapsed))
                    {
                        layActions.Visibility = Visibility.Visible;
                        lblDataLancamento.Text = this.v.selMov_Prod.Data_Lancamento.ToString();
                        lblDataLancamento.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                this.v.principal.setResult(ex);
            }
        }

        
        /// <summary>
        /// Only constructs the complement input with the principal screen. No reference to it is
        /// kept.
        /// </summary>
        private void btnComplemento_Click(object sender, RoutedEventArgs e)
        {
            new Gourmet.InputView.ComplementoItemUI(v.principal);
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag is passed in and replaced by the helper's result. Loaded can fire again
            // when the control is re-attached, so the helper can tell whether it already ran.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }
    }
}
