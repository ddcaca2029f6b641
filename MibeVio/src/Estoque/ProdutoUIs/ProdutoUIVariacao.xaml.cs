/*
 * Edits the child products linked to a variant parent product. The constructor loads the parent's
 * three variation types, its existing ProdutoVariacao rows and the variation lists filtered for
 * each type, then binds the rows to the grid. Products come in three ways: through the search
 * dialog, by typing a code and pressing Enter or Add, or through the clone dialog, which only
 * fills the input. Changes stay in loProdutoVariacao until saveProdutoVariacao passes it to the
 * BLL. Closing the window also saves, and the close can be called off if that save fails.
 */
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Configs;
using Entity.Parameter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static Util.Enumerators.Registro;
using Util.Extensions;

namespace MibeVio.Estoque.ProdutoUIs {
    public partial class ProdutoUIVariacao : DevExpress.Xpf.Core.ThemedWindow {
        /// <summary>
        /// Each collection holds only the variations whose type id equals the parent's first,
        /// second or third type id. They are reached through the DataContext set in the
        /// constructor.
        /// </summary>
        public ObservableCollection<Variacao> listVariacoesCollection1 { get; set; }
        public ObservableCollection<Variacao> listVariacoesCollection2 { get; set; }
        public ObservableCollection<Variacao> listVariacoesCollection3 { get; set; }
        /// <summary>
        /// These are read from produtoPai on every access, so they show the types loaded in the
        /// constructor.
        /// </summary>
        public string tipoVariacao1 => produtoPai.getNomeTipoVariacao1;
        public string tipoVariacao2 => produtoPai.getNomeTipoVariacao2;
        public string tipoVariacao3 => produtoPai.getNomeTipoVariacao3;

        public Produto produto = new Produto();
        public List<Produto> listProdutoSelecionados = new List<Produto>();
        public Produto produtoPai = new Produto();
        public List<Variacao> listVariacoes = new List<Variacao>();
        /// <summary>
        /// Holds the rows being edited. Rows removed by btnRemover stay here with Excluido status
        /// until a save succeeds.
        /// </summary>
        private ObservableCollection<ProdutoVariacao> loProdutoVariacao = new ObservableCollection<ProdutoVariacao>();
        /// <summary>
        /// Set during the closing save when the user answers No, then copied into the Closing
        /// event's Cancel.
        /// </summary>
        public bool Cancel = false;
        public string searchstring = string.Empty;
        /// <summary>
        /// Passed to every product search dialog this window opens.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);
        public ProdutoUIVariacao(Produto obj) {
            InitializeComponent();
            DataContext = this;
            produtoPai = obj;
            // The check runs before anything is loaded, so a non-variant product stops
            // construction with an exception.
            if (obj.isNotVariante())
                throw new Util.Exceptions.ExceptionFP("Produto não é do tipo variante.");
            produtoPai.TipoVariacao1 = BLL.TipoVariacaoBLL.get(obj.TipoVariacao1__Ide);
            produtoPai.TipoVariacao2 = BLL.TipoVariacaoBLL.get(obj.TipoVariacao2__Ide);
            produtoPai.TipoVariacao3 = BLL.TipoVariacaoBLL.get(obj.TipoVariacao3__Ide);
            this.loProdutoVariacao = new ObservableCollection<ProdutoVariacao>(BLL.ProdutoVariacaoBLL.listByVariante(obj.Ide));
            // A variation column is shown only when the parent has an id for that type.
            colVar1.Visible = obj.TipoVariacao1__Ide.isNotEmpty();
            colVar2.Visible = obj.TipoVariacao2__Ide.isNotEmpty();
            colVar3.Visible = obj.TipoVariacao3__Ide.isNotEmpty();
            listVariacoes = BLL.VariacaoBLL.listAll();
            listVariacoesCollection1 = new ObservableCollection<Variacao>(listVariacoes.Where(i => i.TipoVariacao__Ide.Equals(obj.TipoVariacao1__Ide)).ToList());
            listVariacoesCollection2 = new ObservableCollection<Variacao>(listVariacoes.Where(i => i.TipoVariacao__Ide.Equals(obj.TipoVariacao2__Ide)).ToList());
            listVariacoesCollection3 = new ObservableCollection<Variacao>(listVariacoes.Where(i => i.TipoVariacao__Ide.Equals(obj.TipoVariacao3__Ide)).ToList());
            gridControl.ItemsSource = this.loProdutoVariacao;
            this.gridControl.RefreshData();
        }
        private void callProdutoSearch(string filtro) {
            try {
                using (ProdutoSearchUI j = new ProdutoSearchUI(filtro, superBuscaProdutoParameter)) {
                    j.ShowDialog();
                    List<Produto> lista = new List<Produto>();
                    // The list joins the highlighted product, if its Ide is not empty, with the
                    // multi-selected products. For example, one highlighted and two ticked gives
                    // three products to add.
                    if (j.selectedObject.Ide.isNotEmpty())
                        lista.Add(j.selectedObject);
                    lista.AddRange(j.produtosSelecionados);
                    App.setSplashScreen("Adicionando produto variação.");
                    // The collection returned by addProdutos replaces the field.
                    loProdutoVariacao = BLL.ProdutoVariacaoBLL.addProdutos(lista, loProdutoVariacao, produtoPai);
                }
                gridControl.RefreshData();
                this.tableView1.MoveLastRow();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            } finally {
                // Runs in finally, so the splash screen is hidden even when the search or the add
                // throws.
                App.hideSplashScreen();
            }
        }

        private void fillProdutoFilho() {
            txtProduto.EditValue = this.produto.Codigo;
            lblProduto__Nome.Label = this.produto.getNome;
        }

        private void txtProduto_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callProdutoSearch(txtProduto.getStringValue());
            else if (e.Key.Equals(Key.Return)) {
                // Enter reloads produto from the typed code first, so the add uses the current
                // text and not a product loaded earlier.
                montaProduto();
                adicionaProduto();
            }
        }

        /// <summary>
        /// Losing focus loads the product by its code and shows its code and name, but does not add
        /// it.
        /// </summary>
        private void txtProduto_LostFocus(object sender, RoutedEventArgs e) => montaProduto();

        private void montaProduto() {
            this.produto = BLL.ProdutoBLL.get(this.txtProduto.getStringValue());
            this.fillProdutoFilho();
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e) => callProdutoSearch(txtProduto.getStringValue());


        private void saveProdutoVariacao(bool continuar = false, bool hasError = false) {
            try {
                // Pushes any cell still being edited into its row before the collection is saved.
                this.tableView1.CommitEditing();
                BLL.ProdutoVariacaoBLL.saveProdutoVariacao(this.loProdutoVariacao, this.produtoPai);
                // Rows marked Excluido leave the local collection only once their deletion is
                // saved, so a failed save keeps them for the next attempt.
                this.loProdutoVariacao.Where(i => i.Status.Equals(Status.Excluido.toInt())).ToList().ForEach(i => this.loProdutoVariacao.Remove(i));
                bStatus.Content = "Gravado.";
            } catch (Exception ex) {
                // Only the closing path passes hasError as true. There, a failed save asks whether
                // to leave, and answering No sets Cancel so the window stays open.
                if (hasError) {
                    var resposta = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Window.GetWindow(this), "Deseja mesmo sair?", "Alguns itens não foram salvos.", MessageBoxButton.YesNo);
                    Cancel = resposta.Equals(MessageBoxResult.No);
                }
                bStatus.Content = ex.getExceptionMessage();
            } finally {
                gridControl.RefreshData();
                // With continuar false the window closes even after a failed save. Close raises
                // Closing, which runs saveProdutoVariacao again with continuar true.
                if (!continuar)
                    Close();
            }
        }

        private void btnSalvarEContinue_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveProdutoVariacao(true);

        private void biSalvarClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => saveProdutoVariacao();

        private void btnRemover_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                BLL.ProdutoVariacaoBLL.removeItem(this.loProdutoVariacao, gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                // The grid is rebound to a view without Excluido rows. The field keeps those rows
                // so the next save can send their deletion.
                gridControl.ItemsSource = this.loProdutoVariacao.Where(i => !i.Status.Equals(Status.Excluido.toInt()));
                gridControl.RefreshData();
                bStatus.Content = "Produto removido da lista";
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e) => adicionaProduto();

        private void adicionaProduto() {
            try {
                // addProduto takes the current rows and the product loaded from the input, and
                // returns the new row that is appended here. The input is cleared only if this
                // succeeds.
                this.loProdutoVariacao.Add(BLL.ProdutoVariacaoBLL.addProduto(this.loProdutoVariacao, produto, produtoPai));
                this.tableView1.MoveLastRow();
                txtProduto.EditValue = string.Empty;
                lblProduto__Nome.Label = string.Empty;
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ThemedWindow_Closing(object sender, CancelEventArgs e) {
            // Cancel is reset so an answer from an earlier close does not carry over. Passing
            // continuar as true keeps the save from calling Close again inside this handler.
            Cancel = false;
            saveProdutoVariacao(true, true);
            e.Cancel = Cancel;
        }
        private void callClonarProduto() {
            try {
                using (ProdutoUI_Clonar cren = new ProdutoUI_Clonar(produtoPai.Ide, null)) {
                    cren.ShowDialog();
                    // The chosen clone only fills the input and name label. The user still adds it
                    // with Enter or Add.
                    this.produto = cren.selProduto;
                    this.fillProdutoFilho();
                }
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnClonar_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callClonarProduto();
        /// <summary>
        /// Any key pressed in a combo box opens its popup.
        /// </summary>
        private void ComboBoxEdit_PreviewKeyDown(object sender, KeyEventArgs e) => (sender as ComboBoxEdit).IsPopupOpen = true;
    }
}
