/*
 * Dialog for viewing or editing the inputs (insumos) that make up a product composition inside a
 * sale movement. Each constructor resets the form, then fills it from the caller's composition. It
 * chooses edit or read-only mode from the edicao flag and the movement's state. The user picks an
 * input by typing a code or by opening the product search with the Down key, enters a quantity,
 * and adds it through ProdutoComposicaoBLL. Removal goes through RemoveInsumo with a line number
 * taken from Popup_Remove. Confirm validates the composition and closes with DialogResult true,
 * leaving the edited object in the public selObject.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using MibeVio.Estoque;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Venda_RapidaUI_AlteraComposicao : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// The composition being edited. It is public so the caller can read the changed inputs
        /// after the dialog returns true.
        /// </summary>
        public ProdutoComposicao selObject;
        Produto selProduto;
        /// <summary>
        /// Input product currently chosen in the code box. It is reset to an empty Produto after
        /// each successful add and after each failed or empty lookup.
        /// </summary>
        private Produto selInsumo;
        /// <summary>
        /// Movement that owns the composition. Its Efetivado, isNotEditable and ModoRecebimento
        /// flags decide whether editing and confirming are allowed.
        /// </summary>
        public Movimento selMov = new Movimento();
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        private delegate void SimpleDelegate();

        public void Dispose() { }

        #region Metodos de Inicializacoes da Tela

        /// <summary>
        /// Order matters: initializeWindow calls clearForm, which replaces selObject and selProduto
        /// with empty objects. The real composition and movement must therefore be assigned after
        /// it and before fillForm reads them.
        /// </summary>
        public Venda_RapidaUI_AlteraComposicao(ProdutoComposicao o, bool edicao, Movimento selObj)
        {
            initializeWindow();
            this.selObject = o;
            this.selMov = selObj;
            selProduto = selObject.Produto;
            fillForm(selObject);
            ProdutoComposicaoBLL.isValidToOpenComposicaoSaida(selObject);
            habilitaComponentes(edicao);
            App.valCurrentUserActive((TIPO_SERIAL)0);
        }

        /// <summary>
        /// Same sequence as the other constructor. Only the user-activity check differs, since it
        /// receives the caller's TIPO.
        /// </summary>
        public Venda_RapidaUI_AlteraComposicao(ProdutoComposicao o, bool edicao, Entity.Keys.TIPO tipo, Movimento selObj)
        {
            initializeWindow();
            this.selObject = o;
            this.selMov = selObj;
            selProduto = selObject.Produto;
            fillForm(selObject);
            ProdutoComposicaoBLL.isValidToOpenComposicaoSaida(selObject);
            habilitaComponentes(edicao);
            App.valCurrentUserActive(tipo, (TIPO_SERIAL)0);
        }

        private void initializeWindow()
        {
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Composicao, Tipo.ALTERAR);
            LogBLL.save(Tipo.ALTERAR, Tela.Composicao.logAcessou(), Tela.Composicao);
            clearForm();

            // Class-wide handler: any DevExpress TextEdit that gains focus gets its text selected.
            // SelectAll is queued with BeginInvoke so it runs after the focus change completes.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
                System.Windows.Controls.Control.GotFocusEvent, new RoutedEventHandler(delegate (object s, RoutedEventArgs e)
                {
                    DevExpress.Xpf.Editors.TextEdit t = s as DevExpress.Xpf.Editors.TextEdit;
                    t.Dispatcher.BeginInvoke(new SimpleDelegate(t.SelectAll));
                }));
        }

        private void clearForm()
        {
            lblProduto__Nome.Label = string.Empty;
            this.txtCodInsumo.Text = string.Empty;
            this.txtCodInsumo.IsEnabled = true;
            this.txtQtde.Text = string.Empty;
            // Placeholders until the constructor assigns the caller's composition and product.
            this.selObject = new ProdutoComposicao();
            this.selProduto = new Produto();
            this.ClearInsumo();
            this.fillListInsumos();
            this.txtCodInsumo.Focus();
        }
        #endregion

        #region Metodos de Interface da Tela

        private void habilitaComponentes(bool habilita)
        {
            // The movement's state overrides the caller: a non-editable movement or one in
            // receiving mode opens read-only even when edicao is true.
            if (selMov.isNotEditable || selMov.ModoRecebimento)
                habilita = false;
            if (habilita)
            {
                this.btnConfirmar.Visibility = this.btnCancelar.Visibility = this.grpInsumos.Visibility = Visibility.Visible;
                this.btnVoltar.Visibility = Visibility.Collapsed;
                this.Title = "Alterar composição";
            }
            else
            {
                this.btnConfirmar.Visibility = this.btnCancelar.Visibility = this.grpInsumos.Visibility = Visibility.Collapsed;
                this.btnVoltar.Visibility = Visibility.Visible;
                this.Title = "Consultar composição";
                this.txtTitulo.Text = "Consultar composição";
            }
        }

        private void fillForm(ProdutoComposicao o)
        {
            // When the product's name is empty, the name is fetched by code through
            // ProdutoBLL.getLightToInsumos, only for the label.
            if (o.Produto.Nome.Equals(string.Empty))
                lblProduto__Nome.Label = ProdutoBLL.getLightToInsumos(o.Produto__Codigo).Nome;
            else
                lblProduto__Nome.Label = o.Produto.Nome;
            // An effectuated movement keeps the confirm button disabled, even in edit mode.
            this.btnConfirmar.IsEnabled = !this.selMov.Efetivado;

            fillListInsumos();
        }

        void ClearInsumo()
        {
            this.selInsumo = new Produto();
            this.fillInsumo();
            this.bStatus.Content = string.Empty;
            this.txtCodInsumo.Focus();
        }

        void fillInsumo()
        {
            this.txtCodInsumo.Text = this.selInsumo.Codigo.ToString();
            this.lblInsumo__Nome.Label = this.selInsumo.Nome;
            // The quantity mask follows the chosen input's own quantity format, and the value
            // restarts at 0.
            this.txtQtde.Mask = this.selInsumo.getMaskQtde;
            this.txtQtde.Text = "0";
        }

        void fillListInsumos()
        {
            // Sorted by Linha and stored back, so the list itself stays in line order and not only
            // the grid's view of it.
            this.selObject.Insumos = this.selObject.Insumos.OrderBy(i => i.Linha).ToList();
            // Inativo marks a removed input. It stays in the list but is hidden from the grid.
            this.gridInsumos.DataContext = this.selObject.Insumos.Where(i => !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo));
            this.gridInsumos.RefreshData();
        }
        #endregion

        #region Eventos da Tela

        /// <summary>
        /// Business-rule errors (ExceptionFP) go to the status bar and keep the entry so it can be
        /// corrected. Other errors show in a message box. The list is refreshed and the entry
        /// cleared only on success.
        /// </summary>
        void addInsumo()
        {
            try
            {
                ProdutoComposicaoBLL.addItemInsumo(this.selObject, this.selInsumo, this.txtQtde.getDecimalValue());
                fillListInsumos();
                ClearInsumo();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtCodInsumo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Down opens the search seeded with the typed text. Return resolves the code,
                // forces quantity 1 and adds at once, so entering a code adds one unit without
                // touching the quantity box.
                if (e.Key == Key.Down)
                {
                    callSearchProduto(this.txtCodInsumo.Text);
                }
                else if (e.Key == Key.Return)
                {
                    selecionaPorCodigo();
                    this.txtQtde.EditValue = 1;
                    addInsumo();
                }
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        void callSearchProduto(string start_filtro)
        {
            this.bStatus.Content = string.Empty;
            using (Estoque.ProdutoSearchUI screen = new Estoque.ProdutoSearchUI(start_filtro, this.superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO, false))
            {
                screen.ShowDialog();
                this.selInsumo = screen.selectedObject;
                this.fillInsumo();
            }
        }
        /// <summary>
        /// An empty box clears the choice without error. A code that ProdutoBLL.get returns with an
        /// empty Codigo clears the choice and throws, and callers show that message in the status
        /// bar.
        /// </summary>
        private void selecionaPorCodigo()
        {
            if (!string.IsNullOrEmpty(this.txtCodInsumo.Text))
            {
                this.selInsumo = ProdutoBLL.get(this.txtCodInsumo.Text);
                if (string.IsNullOrEmpty(this.selInsumo.Codigo))
                {
                    this.selInsumo = new Produto();
                    this.fillInsumo();
                    throw new Exception("Selecione um produto para insumo");
                }
                this.fillInsumo();
            }
            else
            {
                this.selInsumo = new Produto();
                this.fillInsumo();
            }
        }

        /// <summary>
        /// Checks stop at the first failure. They require a product to make, at least one input
        /// that is not inactive, not both stock-lowering and composition-changing, and a movement
        /// not yet effectuated. A list holding only removed inputs fails the second check.
        /// </summary>
        private void validaGravacao()
        {
            if (this.selProduto == null || string.IsNullOrEmpty(selProduto.Codigo))
                throw new ExceptionFP("O código do produto a fabricar é obrigatório");

            if (!this.selObject.Insumos.Any(i => !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)))
                throw new ExceptionFP("É necessário informar ao menos um insumo");

            if (this.selObject.BaixarEstoque && this.selObject.AlterarComposicao)
                throw new ExceptionFP("Só é possível alterar composições que não baixam estoque via ordem de produção");
            if (this.selMov.Efetivado)
                throw new ExceptionFP("Movimento já efetivado");
        }


        void validRemoveInsumo()
        {
            if (this.selMov.Efetivado)
                throw new ExceptionFP("Movimento já efetivado");
        }

        private void callRemoveInsumo()
        {
            try
            {
                validRemoveInsumo();

                using (Popup_Remove p = new Popup_Remove())
                {
                    // ShowDialog returns a nullable bool, and only a true result removes a line. A
                    // line number above the list count is ignored but the list is still refreshed.
                    if (p.ShowDialog().Value)
                    {
                        int linha = p.Linha;
                        //Verifica qual linha será apagada da composição
                        if (linha <= this.selObject.Insumos.Count)
                            this.selObject.RemoveInsumo(linha);//Muda o status da composição
                        this.fillListInsumos();
                        this.txtCodInsumo.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.Message;
            }
        }
        #endregion

        #region Eventos Com Controles da Tela

        /// <summary>
        /// Leaving the code box resolves the code, so the name and quantity mask show before a
        /// quantity is typed.
        /// </summary>
        private void txtCodInsumo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selecionaPorCodigo();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodInsumo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    selecionaPorCodigo();
                }
                catch (Exception ex)
                {
                    this.bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addInsumo();
        }

        private void btnRemoveInsumo_Click(object sender, RoutedEventArgs e)
        {
            callRemoveInsumo();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.validaGravacao();
                // DialogResult true tells the caller to take the changes held in selObject. Cancel
                // closes without setting it.
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                addInsumo();
        }
        #endregion
    }
}
