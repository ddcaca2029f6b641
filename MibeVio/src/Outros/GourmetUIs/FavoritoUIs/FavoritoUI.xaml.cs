/*
 * Maintains a list of favourite products for a chosen sector (Setor): the user picks or types a
 * sector, adds products with an order number, and removes or edits entries in a grid. The current
 * sector in selSetor is shared by every handler and carries its favourites in Lst_F_Produto. Most
 * changes go first through a BLL save or delete. The list is then reloaded or re-sorted, and
 * fillListProduto_Item rebinds it to the grid. Errors from the business layer are caught in the
 * handlers and shown as text in bStatus rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Util.Exceptions;
using MibeVio.Comercial;
using Util;
using MibeVio.Outros.GourmetUIs.SetorUIs;
using Setor = Entity.Setor;
using BLL.Configs;
using BLL;
using MibeVio.Estoque;

namespace MibeVio.Outros.GourmetUIs.FavoritoUIs
{
    public partial class FavoritoUI : IDisposable
    {
        #region Attributes

        /// <summary>
        /// Current sector; its Lst_F_Produto list is the data behind the grid, and its Ide links
        /// each saved favourite to the sector.
        /// </summary>
        public Entity.Setor selSetor;
        /// <summary>
        /// Product currently shown in the entry fields; addProduto only accepts it when its Codigo
        /// matches the typed code.
        /// </summary>
        Produto selProduto;
        /// <summary>
        /// Favourite built by addProduto and passed by ref to the save call, so the save may update
        /// it.
        /// </summary>
        Favorito_Produto selObj;
        /// <summary>
        /// Search options passed to every product search dialog opened from this window.
        /// </summary>
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// Matches TextEdit.SelectAll so it can be queued on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        #endregion

        #region Construtor / Destrutor

        public FavoritoUI()
        {
            // initializeWindow already resets selSetor through clearForm, so this assignment
            // repeats that reset.
            initializeWindow();
            selSetor = new Setor();
        }

        #endregion

        #region Methods

        private void fillForm(Entity.Setor obj)
        {
            fillSetor();
            fillListProduto_Item();
        }

        public void Dispose()
        { }

        /// <summary>
        /// The user check runs before the controls are built. clearForm must come after
        /// InitializeComponent because it writes to the named controls. The view permission is
        /// checked before the access is logged.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(default(Entity.Keys.TIPO_SERIAL));
            InitializeComponent();
            clearForm();
            CommonBLL.valPermissao(Tela.Favorito, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Tela.Favorito.logAcessou(), Tela.Favorito);

            // The class handler applies to every TextEdit in the application, not only this
            // window. SelectAll is deferred through BeginInvoke so it runs after the focus change
            // has been processed, which leaves the whole text selected.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent,
                    new RoutedEventHandler((sender, e) => { ((TextEdit)sender).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)sender).SelectAll)); }));
        }

        /// <summary>
        /// Resets to an empty sector, whose null list leaves the grid empty, and restores the
        /// configured default ordering in the combo.
        /// </summary>
        public void clearForm()
        {
            selSetor = new Setor();

            fillListProduto_Item();

            txtCodigoProduto.Text = txtCodSetor.Text
             = string.Empty;
            lblSetor.Label = lblProduto_Item.Label = string.Empty;
            cbOrdenacao.selectIndexFromStringValue(Gourmet_ConfigBLL.getOrdemPadrao());

            bStatus.Content = string.Empty;
            txtCodSetor.Focus();
        }

        private void callSearchProduto_Item(string start_filtro, TipoBuscaProduto tipoBusca)
        {
            try
            {
                bStatus.Content = string.Empty;

                // The dialog is opened with the typed text as its starting filter. Whatever it
                // returns becomes the current product and is shown in the entry fields.
                using (ProdutoSearchUI ui = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, default(Produto_Search_Config.WINDOWS_PROD_SEARCH), false))
                {
                    ui.ShowDialog();
                    selProduto = ui.selectedObject;

                    fillProduto_Item();
                }
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void fillProduto_Item()
        {
            txtCodigoProduto.Text = selProduto.Codigo;
            lblProduto_Item.Label = selProduto.Nome;
        }

        private void fillSetor()
        {
            // An unsaved sector (empty Ide) shows a blank code instead of its numeric Codigo.
            if (selSetor.Ide == Guid.Empty)
                txtCodSetor.Text = string.Empty;
            else
                txtCodSetor.Text = selSetor.Codigo.ToString();

            lblSetor.Label = selSetor.Nome;
        }

        private void txtSetor_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validaCampo();

                // An empty or unparseable code leaves cod at 0, and 0 still passes the check
                // below, so SetorBLL.get(0) is called. Only a negative code skips the lookup and
                // keeps the previous sector.
                int cod = 0;
                if (txtCodSetor.Text != string.Empty)
                    int.TryParse(txtCodSetor.Text, out cod);
                if (cod >= 0)
                {
                    selSetor = SetorBLL.get(cod);
                    selSetor.Lst_F_Produto = Favorito_ProdutoBLL.listProduto_Favorito(selSetor.Ide);
                }

                // Code 0 stands for no real sector, so the global default ordering from
                // Gourmet_Config is used instead of the sector's own Ordem.
                if (selSetor.Codigo.Equals(0))
                    cbOrdenacao.selectIndexFromStringValue(Gourmet_ConfigBLL.getOrdemPadrao());
                else
                    cbOrdenacao.selectIndexFromStringValue(selSetor.Ordem);

                // Writes the combo value back to the sector; saveFormSetor skips sectors with no
                // Ide.
                saveFormSetor();

                fillSetor();
                fillListProduto_Item();

                txtCodigoProduto.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            atualizaProduto_Item();
        }

        private void atualizaProduto_Item()
        {
            try
            {
                validaCampo();

                // An empty code resets to a blank Produto, whose empty Codigo makes addProduto
                // reject it with "Informe o produto.".
                if (!String.IsNullOrEmpty(txtCodigoProduto.Text))
                {
                    selProduto = ProdutoBLL.get(txtCodigoProduto.Text);
                    fillProduto_Item();
                }
                else
                    selProduto = new Produto();
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validaCampo();
                callSearchProduto_Item(txtCodigoProduto.Text, TipoBuscaProduto.ProdutoFornecedor);
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        /// <summary>
        /// A numeric sector code above int.MaxValue throws: for example "3000000000" parses as a
        /// decimal and exceeds 2147483647.
        /// </summary>
        private void validaCampo(bool validaCodigo = false)
        {
            if (!string.IsNullOrEmpty(txtCodSetor.Text))
            {
                decimal temp;
                if (decimal.TryParse(txtCodSetor.Text, out temp))
                    if (App.getDecimalTextBox(txtCodSetor.Text) > int.MaxValue)
                        throw new ExceptionFP("O setor excedeu o limite máximo.");
            }

            if (validaCodigo)
            {
                int cod;
                if (int.TryParse(txtCodSetor.Text, out cod))
                    throw new ExceptionFP("Informe o setor");
            }
        }

        private void newProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The new product is used only when the dialog returns true.
                using (ProdutoUI ui = new ProdutoUI())
                {
                    var result = ui.ShowDialog().Value;
                    if (result)
                    {
                        selProduto = ui.obj;
                        fillProduto_Item();
                    }
                }
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addProduto();
        }

        private void addProduto()
        {
            try
            {

                // The order text is read before the validation and the product lookup run.
                string ordemTemporaria = txtOrdem.Text;
                //valida o campo ordem
                valida();
                atualizaProduto_Item();
                // The lookup result must match the code still in the text box. A missing or
                // different product is rejected with ExceptionFP, which also sends focus back to
                // the product field.
                if (selProduto == null || string.IsNullOrEmpty(selProduto.Codigo) || selProduto.Codigo != txtCodigoProduto.Text)
                    throw new ExceptionFP("Informe o produto.");

                selObj = new Favorito_Produto();

                // A blank order appends at the end: with an empty list it is 1, and with orders 1,
                // 3 and 7 it is 8. Typed text that passed valida but is not an integer, such as
                // "2.5", makes int.Parse throw; the general catch then shows the message.
                if (ordemTemporaria == String.Empty)
                    selObj.Ordem = selSetor.Lst_F_Produto.Count == 0 ? 1 : selSetor.Lst_F_Produto.Max(i => i.Ordem) + 1;
                else
                    selObj.Ordem = int.Parse(ordemTemporaria);

                selObj.Produto = selProduto;
                selObj.Produto__Codigo = selProduto.Codigo;
                selObj.Produto__Ide = selProduto.Ide;
                saveFormProduto();

                // The list is reloaded from storage so the grid shows what was actually saved, not
                // a local copy.
                selSetor.Lst_F_Produto = Favorito_ProdutoBLL.listProduto_Favorito(selSetor.Ide);

                fillListProduto_Item();
                clearProduto_Item();

                txtCodigoProduto.Focus();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                txtCodigoProduto.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void valida()
        {
            //verifica ordem
            if (!string.IsNullOrEmpty(txtOrdem.Text))
            {
                // Text that is not numeric makes Double.Parse throw a FormatException, which
                // reaches addProduto's general catch rather than the ExceptionFP branch.
                if (Double.Parse(txtOrdem.Text) > Int32.MaxValue)
                    throw new ExceptionFP("O campo Ordem excedeu o seu limite");
            }
        }

        private void clearProduto_Item()
        {
            txtOrdem.Text = txtCodigoProduto.Text = string.Empty;
            lblProduto_Item.Label = string.Empty;
        }

        /// <summary>
        /// The sorted list replaces selSetor.Lst_F_Produto itself. The index-based removal in
        /// removeLinha and the FindIndex on Delete therefore work on this sorted order. An ordering
        /// value other than C, N or M leaves the list unsorted.
        /// </summary>
        private void fillListProduto_Item()
        {
            if (selSetor.Lst_F_Produto != null)
            {
                // Ordena a lista dependendo do tipo de ordenacao
                string ordenacao = selSetor.Codigo.Equals(0) ? Gourmet_ConfigBLL.getOrdemPadrao() : selSetor.Ordem;

                if (ordenacao.Equals('C'.ToString()))
                {
                    selSetor.Lst_F_Produto = montaListaPorCodigo(selSetor.Lst_F_Produto);
                }
                else if (ordenacao.Equals('N'.ToString()))
                {
                    selSetor.Lst_F_Produto = selSetor.Lst_F_Produto.OrderBy(i => i.Produto.Nome).ToList();
                }
                else if (ordenacao.Equals('M'.ToString()))
                {
                    selSetor.Lst_F_Produto = selSetor.Lst_F_Produto.OrderBy(i => i.Ordem).ToList();
                }
            }

            gridFavorito.DataContext = selSetor.Lst_F_Produto;
            gridFavorito.RefreshData();
        }

        /// <summary>
        /// Monta a lista com os codigos numericos ordenados primeiro e os demais codigos em seguida
        /// </summary>
        private List<Favorito_Produto> montaListaPorCodigo(List<Favorito_Produto> lst)
        {
            // An item goes into the text group when its code is not a non-zero int: "0", "A12", or
            // a value too large for int. Negative codes such as "-5" count as numeric and sort
            // first. Example: codes "10", "2", "B", "0" give "2", "10", "0", "B".
            List<Favorito_Produto> lstAlfa = new List<Favorito_Produto>();
            List<Favorito_Produto> lstInt = new List<Favorito_Produto>();
            int value = 0;

            // filtra registros em lista com elementos não numericos e outra lista com números            
            foreach (Favorito_Produto item in lst)
            {
                int.TryParse(item.Produto__Codigo, out value);

                if (value == 0)
                    lstAlfa.Add(item);
                else
                    lstInt.Add(item);
            }

            // ordena as lista separadamente
            lstAlfa = lstAlfa.OrderBy(i => i.Produto__Codigo).ToList();
            // Safe to parse here because only codes that already parsed go into lstInt.
            lstInt = lstInt.OrderBy(i => int.Parse(i.Produto__Codigo)).ToList();
            lst = lstInt.Concat(lstAlfa).ToList();
            return lst;
        }


        /// <summary>
        /// Runs only for a persisted sector: it copies the combo value into Ordem and saves after
        /// an edit permission check. Failures only appear in bStatus, so callers carry on.
        /// </summary>
        private void saveFormSetor()
        {
            try
            {
                if (!selSetor.Ide.Equals(Guid.Empty))
                {
                    selSetor.Ordem = cbOrdenacao.EditValue.ToString();
                    CommonBLL.valPermissao(Tela.Favorito, Tipo.Editar);
                    SetorBLL.save(selSetor);
                }
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        /// <summary>
        /// The permission check runs first, so a user without edit rights throws before anything is
        /// saved. The exception propagates to addProduto's catch.
        /// </summary>
        private void saveFormProduto()
        {
            CommonBLL.valPermissao(Tela.Favorito, Tipo.Editar);
            selObj.Setor__Ide = selSetor.Ide;
            Favorito_ProdutoBLL.save(ref selObj);
            LogBLL.save(Tipo.Editar, Tela.Favorito.logGravou("Ide: " + selSetor.Ide + ", Setor__Ide: " + selSetor.Ide + ", Ordem: " + selSetor.Ordem), Tela.Favorito);
        }

        #endregion

        #region Grid

        private void gridAdicional_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEditlProduto_Item();
        }

        private void callEditlProduto_Item()
        {
            try
            {
                validSelectedRow();
                // Reads the display text of column 1 in the first selected row and uses it as the
                // product code to find the favourite in the list.
                var cellSelected = gridFavorito.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                var uso = selSetor.Lst_F_Produto.Find(i => i.Produto__Codigo == cellSelected);
                // Puts the found favourite's product and order back into the entry fields, so
                // pressing OK goes through addProduto again with these values.
                if (uso != null)
                {
                    selProduto = uso.Produto;
                    txtOrdem.Text = uso.Ordem.ToString();
                    fillProduto_Item();
                    txtCodigoProduto.Focus();
                }
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void btnRemoveLinha_Click(object sender, RoutedEventArgs e)
        {
            Popup_Remove ui = new Popup_Remove();
            var result = ui.ShowDialog().Value;
            if (result)
            {
                // The popup's Linha is 1-based: 3 becomes index 2, and 0 becomes -1, which
                // removeLinha treats as the whole sector.
                removeLinha(ui.Linha - 1);
            }
        }

        private void removeLinha(int linha)
        {
            // For -1 the delete is called with the sector's Ide instead of a single favourite. An
            // index past the end skips the delete call, but removeLst_F_Produto is still called
            // with it.
            if (linha == -1)
                Favorito_ProdutoBLL.del(selSetor.Ide);
            else if (linha > -1)
            {
                if (linha <= (selSetor.Lst_F_Produto.Count - 1))
                    Favorito_ProdutoBLL.del(selSetor.Lst_F_Produto[linha]);
            }

            selSetor.removeLst_F_Produto(linha);


            fillListProduto_Item();
        }

        private void gridAdicional_KeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Delete == e.Key)
            {
                try
                {
                    // Delete finds the row by the code in column 1 rather than by the grid's row
                    // handle, so it removes the same entry whatever the grid's sort order.
                    if (selSetor.Lst_F_Produto.Count > 0)
                    {
                        var cellSelected = gridFavorito.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                        var uso = selSetor.Lst_F_Produto.FindIndex(i => i.Produto__Codigo == cellSelected);
                        if (uso >= 0)
                            removeLinha(uso);
                    }
                }
                catch (Exception exc)
                {
                    bStatus.Content = exc.getExceptionMessage();
                }
            }
        }

        #endregion

        #region Buttons Events

        private void searchSetor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validaCampo();
                callSearchSetor(txtCodSetor.Text);
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void newSetor_Click(object sender, RoutedEventArgs e)
        {
            SetorUI ui = new SetorUI(null);
            var result = ui.ShowDialog().Value;
            // The dialog's obj is taken as the current sector whatever ShowDialog returned.
            selSetor = ui.obj;

            fillSetor();
        }

        #endregion

        #region ComboBoxes

        private void callSearchSetor(string start_filtro)
        {


            SetorSearch ui = new SetorSearch(start_filtro);

            var result = ui.ShowDialog().Value;
            if (ui != null)
            {
                // The sector is reloaded by code from storage. If SetorBLL.get returns null, the
                // object chosen in the dialog is used as it is.
                selSetor = SetorBLL.get(ui.selObj.Codigo);
                if (selSetor == null)
                {
                    selSetor = new Setor();
                    selSetor = ui.selObj;
                }

                fillForm(selSetor);
            }
        }

        /// <summary>
        /// A real sector stores its ordering on itself. Code 0 instead saves the branch-wide
        /// default through ConfiguracaoBLL, under the key that Util.Tool.GETNAME gives for the
        /// OrdemPadrao member. Either way the grid is re-sorted afterwards.
        /// </summary>
        private void cbOrdenacao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!selSetor.Codigo.Equals(0))
            {
                selSetor.Ordem = cbOrdenacao.EditValue.ToString();
                saveFormSetor();
            }
            else
            {
                try
                {
                    CommonBLL.valPermissao(Tela.Favorito, Tipo.Editar);
                    BLL.ConfiguracaoBLL.save(new Entity.Configuracao
                    {
                        Filial = Entity.Login.get.Filial.Codigo,
                        Tela = Gourmet_Config.TELA,
                        Config = Util.Tool.GETNAME((string x) => new Gourmet_Config().OrdemPadrao),
                        Valor = cbOrdenacao.EditValue.ToString()
                    }, true);
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }

            fillListProduto_Item();
        }

        #endregion

        #region KeyDown's

        /// <summary>
        /// The Down arrow opens the matching search dialog with the typed text as the filter;
        /// Return in the order box adds the product.
        /// </summary>
        private void txtCodSetor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Down == e.Key) callSearchSetor(txtCodSetor.Text);
        }

        private void txtCodigoProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Down == e.Key) callSearchProduto_Item(txtCodigoProduto.Text, TipoBuscaProduto.ProdutoFornecedor);
        }



        private void txtOrdem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key) addProduto();
        }

        #endregion
    }
}
