/*
 * Builds the movement-history grid columns from a saved field layout, opens the detail window that
 * matches a selected movement, and handles the branch, print-area and supplier lookups by typed
 * code, search dialog or new-record dialog. The product's supplier links live in the in-memory
 * listFornecedores. Adding updates an active entry for the same supplier or appends a new one with
 * a fresh Guid. Deleting only sets Status to -1, and the grid is rebound to the entries whose
 * Status is not -1. Most handlers catch exceptions and show the message in bStatus, though some
 * send non-ExceptionFP errors to a message box.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using MibeVio.Comercial;
using MibeVio.Configuracoes;
using MibeVio.CRM;
using MibeVio.Estoque.EntradaUIs;
using MibeVio.Estoque.IndustriaUIs;
using MibeVio.Estoque.TransferenciaUIs;
using MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using Entity;
using MibeVio.Estoque.Contagem_EstoqueUIs;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Entity.Configs;

namespace MibeVio.Estoque {
  /// <summary>
  /// Interação lógica para Produto.xam
  /// </summary>
  public partial class ProdutoUI : DXRibbonWindow {

    /// <summary>
    /// Columns are rebuilt only when configHistorico has fields; with none, the current columns
    /// stay. Any error is shown in bStatus instead of being thrown.
    /// </summary>
    private void configureGridHistorico() {

      try {
        if (configHistorico.Fields.Any()) {
          gcMovimento.Columns.Clear();

          // When no configured field is Predefinido, three hidden, sortable columns (Ide,
          // Movimento.Tipo and Movimento.Ide) are added before the configured ones.
          if (!configHistorico.Fields.Any(w => w.Predefinido)) {
            GridColumn gc;

            gc = new GridColumn() {
              FieldName = Tool.GETNAME((Movimento j) => j.Ide),
              Tag = Tool.GETNAME((Movimento j) => j.Ide),
              Width = 50,
              HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
              AllowSorting = DevExpress.Utils.DefaultBoolean.True,
              Visible = false
            };
            gcMovimento.Columns.Add(gc);

            gc = new GridColumn() {
              FieldName = "Movimento." + Tool.GETNAME((Movimento j) => j.Tipo),
              Tag = "Movimento." + Tool.GETNAME((Movimento j) => j.Tipo),
              Width = 50,
              HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
              AllowSorting = DevExpress.Utils.DefaultBoolean.True,
              Visible = false
            };
            gcMovimento.Columns.Add(gc);

            gc = new GridColumn() {
              FieldName = "Movimento." + Tool.GETNAME((Movimento j) => j.Ide),
              Tag = "Movimento." + Tool.GETNAME((Movimento j) => j.Ide),
              Width = 50,
              HorizontalHeaderContentAlignment = HorizontalAlignment.Left,
              AllowSorting = DevExpress.Utils.DefaultBoolean.True,
              Visible = false
            };
            gcMovimento.Columns.Add(gc);
          }

          foreach (var el in configHistorico.Fields) {
            // One column per configured field, in configuration order. Width goes through
            // Tamanho's string form, so a Tamanho of 120 becomes a width of 120. An Alinhamento
            // equal to the Left code aligns the header left; any other value aligns it right.
            GridColumn gc = new GridColumn() {
              Header = el.getHeaderTextMovimentoProdutoWrapper(),
              FieldName = el.getFieldNameMovimentoProdutoWrapper(),
              Tag = el.Nome,
              Width = (GridColumnWidth)double.Parse(el.Tamanho.ToString()),
              HorizontalHeaderContentAlignment = el.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.Left.toInt()) ? HorizontalAlignment.Left : HorizontalAlignment.Right,
              AllowSorting = el.getAllowSort()
            };
            gcMovimento.Columns.Add(gc);
            // Cell alignment is set through ActualEditSettings after the column is added, using
            // the same Left-or-else-Right rule as the header.
            gc.ActualEditSettings.HorizontalContentAlignment = el.Alinhamento.Equals(LayoutImpressaoField.ALINHAMENTO.Left.toInt()) ? EditSettingsHorizontalAlignment.Left : EditSettingsHorizontalAlignment.Right;
          }
        }
      }
      catch (Exception e) {
        bStatus.Content = e.getExceptionMessage();
      }

    }

    /// <summary>
    /// Throws unless exactly one row is selected in the grid named by the key. "MOV" throws a plain
    /// Exception, while "FND" and "REL" throw ExceptionFP. This matters where callers treat the two
    /// types differently, as callEdit does. An unknown key does nothing.
    /// </summary>
    private void validSelectedRow(string grid) {
      switch (grid) {
        case "MOV":
          if (!(tableViewMovimento.Grid.GetSelectedRowHandles().Length == 1)) throw new Exception("Selecione um registro.");
          break;
        case "FND":
          if (!(tableviewFornecedor.Grid.GetSelectedRowHandles().Length == 1)) throw new ExceptionFP("Selecione um registro.");
          break;
        case "REL":
          if (!(tableViewProduto_Relacionado.Grid.GetSelectedRowHandles().Length == 1)) throw new ExceptionFP("Selecione um registro.");
          break;
        default: break;
      }
    }

    /// <summary>
    /// Picks the detail window by Movimento.Tipo: 'T' opens the transfer loaded by
    /// Transferencia__Ide, 'C' the stock count for the movement, and 'I' the production order found
    /// by the movement id. Any other type reloads the movement and opens the exit or entry window.
    /// Windows open non-modally, and every error, including "no detail", goes to bStatus.
    /// </summary>
    private void callDetailHistorico() {
      try {
        validSelectedRow("MOV");
        var movw = gcMovimento.getSelectedItem<Movimento_ProdutoWrapper>();

        // Tipo is a string, so it is compared with one-character strings.
        if (movw.Movimento.Tipo.Equals('T'.ToString())) {
          var w = new TransferenciaUI(TransferenciaBLL.get(movw.Movimento.Transferencia__Ide));
          w.Show();
        }
        else if (movw.Movimento.Tipo.Equals('C'.ToString())) {
          var w = new Contagem_EstoqueUI(MovimentoBLL.get(movw.Movimento.Ide));
          w.Show();
        }
        else if (movw.Movimento.Tipo.Equals('I'.ToString())) {
          var w = new Ordem_ProducaoUI(ProducaoBLL.getByMovimento(movw.Movimento.Ide), null);
          w.Show();
        }
        else {
          var mov = MovimentoBLL.get(movw.Movimento.Ide);
          if (mov.isSaida()) {
            var w = new SaidaUI(mov);
            w.Show();
          }
          else if (mov.isEntrada()) {
            var w = new EntradaUI(mov);
            w.Show();
          }
          else throw new ExceptionFP("Movimento não possui detalhamento");
        }
      }
      catch (Exception e) {
        bStatus.Content = e.getExceptionMessage();
      }
    }

    #region Events Filial

    /// <summary>
    /// The dialog's filialSelected is taken whatever ShowDialog returns, and fillFilial then shows
    /// it.
    /// </summary>
    private void callFilialSearch(string start_filtro) {
      try {
        using (FilialUI_Search w = new FilialUI_Search(start_filtro)) {
          var result = w.ShowDialog();
          selFilial = w.filialSelected;
          fillFilial();
        }
      }
      catch (Exception e) {
        bStatus.Content = e.getExceptionMessage();
      }
    }

    private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial.Text);
    }

    private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
      bStatus.Content = string.Empty;
      // Only text that parses as an int is looked up. For example, "abc" or an empty box gives a
      // new Filial, and fillFilial then clears the box.
      if (!string.IsNullOrEmpty(txtFilial.Text) && int.TryParse(txtFilial.Text, out int i)) selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
      else selFilial = new Filial();
      fillFilial();
    }

    private void searchFilial_Click(object sender, RoutedEventArgs e) {
      callFilialSearch(txtFilial.Text);
    }

    private void fillFilial() {
      // A zero code is shown as an empty box instead of "0".
      txtFilial.Text = selFilial.Codigo.isZero() ? string.Empty : selFilial.Codigo.ToString();
      lblFilial__Nome.Label = selFilial.Nome;
    }

    #endregion

    #region Events AreaImpressao

    private void txtAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Down) callSearchAreaImpressao(txtArea_Impressao.Text);
    }

    private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e) {
      // Same rule as the branch field: a parsable code loads the print area, anything else resets
      // it to a new Area_Impressao with empty text and label.
      if (!string.IsNullOrEmpty(txtArea_Impressao.Text) && int.TryParse(txtArea_Impressao.Text, out int i)) {
        selArea_Impressao = Area_ImpressaoBLL.get(int.Parse(txtArea_Impressao.Text));
        txtArea_Impressao.Text = selArea_Impressao.Codigo == 0 ? string.Empty : selArea_Impressao.Codigo.ToString();
        lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
      }
      else {
        selArea_Impressao = new Area_Impressao();
        txtArea_Impressao.Text = string.Empty;
        lblArea_Impressao__Nome.Label = string.Empty;
      }
    }

    private void searchAreaImpressao_Click(object sender, RoutedEventArgs e) {
      // The button opens the search unfiltered, while the Down key passes the typed text as the
      // starting filter.
      callSearchAreaImpressao(string.Empty);
    }

    private void newAreaImpressao_Click(object sender, RoutedEventArgs e) {
      try {
        using (var w = new Area_ImpressaoUI(true)) {
          var result = w.ShowDialog();
          selArea_Impressao = w.selObject;
          txtArea_Impressao.Text = selArea_Impressao.Codigo.ToString();
          lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
        }
      }
      catch (Exception ex) {
        bStatus.Content = ex.getExceptionMessage();
      }
    }

    private void callSearchAreaImpressao(string start_filtro) {
      try {
        using (Area_Impressao_SearchUI w = new Area_Impressao_SearchUI(start_filtro)) {
          var result = w.ShowDialog();
          selArea_Impressao = w.selectedObject;
          txtArea_Impressao.Text = selArea_Impressao.Codigo.ToString();
          lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
        }
      }
      catch (Exception ex) {
        bStatus.Content = ex.getExceptionMessage();
      }
    }

    #endregion

    #region fornecedores

    #region insert

    /// <summary>
    /// The product must already be saved, meaning txtCodigo is disabled and filled. The product
    /// code and the supplier Guid must also be non-empty.
    /// </summary>
    private void validProdutoFornecedor(Produto_Fornecedores o) {
      if (txtCodigo.IsEnabled || txtCodigo.Text.isEmpty())
        throw new ExceptionFP("Salve o produto antes.");

      if (o.Produto__Codigo == string.Empty)
        throw new ExceptionFP("Código do produto obrigatório.");

      if (o.Cli_For.Ide.Equals(Guid.Empty))
        throw new ExceptionFP("Fornecedor obrigatório.");
    }

    /// <summary>
    /// Refuses grade items after reading the supplier from the text box. It fills either the
    /// existing active entry for that supplier or a new entry, then validates. Only a new entry,
    /// whose Ide is empty, gets a Guid and is appended. The grid is then refreshed from the list
    /// without reloading from the database.
    /// </summary>
    private void addProdutoFornecedor() {
      getFornecedor();
      if (obj.isGrade()) throw new ExceptionFP("Não é possível alterar itens de grade, apenas removê-los");

      // SingleOrDefault throws if two active entries share the supplier, and the insert click
      // handler shows that in a message box.
      Produto_Fornecedores objf = listFornecedores.SingleOrDefault(i => i.Cli_For.Ide.Equals(selFornecedor.Ide) && i.isAtivo()) ?? new Produto_Fornecedores();
      objf.Produto = obj;
      objf.Cli_For = selFornecedor;
      objf.Codigo_Fornecedor = txtCodigoProduto.DisplayText;
      objf.NomeProdutoNoFornecedor = txtNomeFornecedor.DisplayText;
      // Status 0 is set here; -1 is the removal marker used by delProdutoFornecedor and the grid
      // filter.
      objf.Status = 0;

      validProdutoFornecedor(objf);
      bStatus.Content = string.Empty;

      if (objf.Ide.Equals(Guid.Empty)) {
        objf.Ide = Guid.NewGuid();
        listFornecedores.Add(objf);
      }

      clearFornecedoresForm();
      updateGridFornecedores(false);
    }

    #endregion


    /// <summary>
    /// The permission check runs before any change. The entry is found by the Ide in the selected
    /// row and gets Status -1. It stays in listFornecedores, and only the grid filter hides it.
    /// </summary>
    private void delProdutoFornecedor() {
      validSelectedRow("FND");
      bStatus.Content = string.Empty;
      CommonBLL.valPermissao(Tela.Produto, Tipo.Alterar);
      Guid ide = gridFornecedores.getValueFromRow<Guid>(tableviewFornecedor, "Ide");

      var obj = listFornecedores.Single(i => i.Ide.Equals(ide));

      if (obj != null) {
        obj.Status = -1;
        bStatus.Content = "Fornecedor excluído.";
      }

      updateGridFornecedores(false);
    }

    #region edit

    /// <summary>
    /// Loads the selected entry into the form and keeps it in objFornecedor. The supplier field is
    /// locked, so pressing insert afterwards updates the same supplier's entry through
    /// addProdutoFornecedor's match on supplier Ide. Permission and selection errors (ExceptionFP)
    /// go to bStatus; other errors open a message box.
    /// </summary>
    private void callEdit() {
      try {
        validSelectedRow("FND");
        bStatus.Content = string.Empty;
        CommonBLL.valPermissao(Tela.Produto, Tipo.Alterar);
        Guid ide = gridFornecedores.getValueFromRow<Guid>(tableviewFornecedor, "Ide");
        fillFormFornecedores(ide);
        objFornecedor = listFornecedores.FirstOrDefault(i => i.Ide.Equals(ide));
        txtFornecedor.IsEnabled = false;
        updateGridFornecedores(false);
        txtCodigoProduto.Focus();
      }
      catch (ExceptionFP ex) {
        bStatus.Content = ex.getExceptionMessage();
      }
      catch (Exception e) {
        MessageBox.Show(e.getExceptionMessage());
      }
    }

    #endregion

    #region fornecedor

    /// <summary>
    /// The text must parse as a long before Cli_ForBLL is queried; otherwise selFornecedor becomes
    /// an empty Cli_For.
    /// </summary>
    private void getFornecedor() {
      if (!string.IsNullOrEmpty(txtFornecedor.Text)) {
        if (long.TryParse(txtFornecedor.Text, out long i)) selFornecedor = Cli_ForBLL.get(txtFornecedor.getLongValue());
        else selFornecedor = new Cli_For();
      }
      else selFornecedor = new Cli_For();
    }

    /// <summary>
    /// With search set to true, selFornecedor was just chosen in a dialog, so the text is not
    /// parsed again.
    /// </summary>
    private void fillFornecedor(bool search = false) {
      if (!search) getFornecedor();
      txtFornecedor.Text = selFornecedor.Codigo.ToString();
      lblFornecedor__Nome.Label = selFornecedor.Nome;

      if (selFornecedor.Codigo == 0) txtFornecedor.Text = string.Empty;
      Produto_Fornecedores fnd;
      // If the supplier already has an entry in the list, its codes are loaded and the supplier
      // field is locked. This match does not check Status, so a removed entry also matches.
      if ((fnd = listFornecedores.FirstOrDefault(i => i.Cli_For.Ide.Equals(selFornecedor.Ide))) != null) {
        txtFornecedor.IsEnabled = false;
        txtCodigoProduto.Text = fnd.Codigo_Fornecedor;
        txtNomeFornecedor.Text = fnd.NomeProdutoNoFornecedor;
      }
    }

    private void callSearchFornecedor(string start_filtro) {
      try {
        // The search is limited to suppliers and uses the configuration kept for this product
        // window.
        using (Cliente_SearchUI w = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.FORNECEDOR, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PRODUTOUI)) {
          var result = w.ShowDialog();
          selFornecedor = w.selectedObject;
          fillFornecedor(true);
        }
      }
      catch (Exception e) {
        bStatus.Content = e.getExceptionMessage();
      }
    }

    private void newFornecedor_Click(object sender, RoutedEventArgs e) {
      try {
        using (ClienteUI w = new ClienteUI(true)) {
          var result = w.ShowDialog();
          selFornecedor = w.selectedObject;
          fillFornecedor(true);
        }
      }
      catch (Exception ex) {
        bStatus.Content = ex.getExceptionMessage();
      }
    }

    private void searchFornecedor_Click(object sender, RoutedEventArgs e) {
      callSearchFornecedor(txtFornecedor.Text);
    }

    private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e) {
      fillFornecedor();
    }

    private void txtFornecedor_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key.Equals(Key.Down)) callSearchFornecedor(txtFornecedor.Text);
    }

    #endregion

    #region others

    /// <summary>
    /// Resets objFornecedor and re-enables the supplier field that callEdit and fillFornecedor
    /// lock.
    /// </summary>
    private void clearFornecedoresForm() {
      objFornecedor = new Produto_Fornecedores();
      txtFornecedor.IsEnabled = true;
      txtCodigoProduto.Text = string.Empty;
      txtNomeFornecedor.Text = string.Empty;
      txtFornecedor.Text = string.Empty;
      lblFornecedor__Nome.Label = string.Empty;
    }

    /// <summary>
    /// Single throws if the Ide is not in the list. The supplier is reloaded from its code so the
    /// name label can be filled.
    /// </summary>
    private void fillFormFornecedores(Guid ide) {
      var f = listFornecedores.Single(i => i.Ide == ide);
      txtFornecedor.Text = f.Cli_For__Codigo.ToString();
      txtCodigoProduto.Text = f.Codigo_Fornecedor;
      txtNomeFornecedor.Text = f.NomeProdutoNoFornecedor;
      getFornecedor();
      lblFornecedor__Nome.Label = selFornecedor.Nome;
    }

    #endregion

    /// <summary>
    /// ExceptionFP messages go to the status bar, and any other exception opens a message box.
    /// </summary>
    private void btnInserirFornecedor_Click(object sender, RoutedEventArgs e) {
      try {
        txtFornecedor.Focus();
        addProdutoFornecedor();
      }
      catch (ExceptionFP ex) {
        bStatus.Content = ex.Message;
      }
      catch (Exception ex) {
        MessageBox.Show(ex.Message);
      }
    }

    private void tableviewFornecedor_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
      callEdit();
    }

    #endregion

    #region fornecedor

    /// <summary>
    /// With insert set to true, the list is reloaded from Produto_FornecedoresBLL for obj, which
    /// replaces unsaved in-memory changes. With false, the current list is just filtered again.
    /// ItemsSource is a lazy Where over listFornecedores.
    /// </summary>
    private void getGridFornecedoresSource(bool insert) {
      if (insert) listFornecedores = Produto_FornecedoresBLL.list(obj);

      gridFornecedores.ItemsSource = listFornecedores.Where(i => i.Status != -1);
      gridFornecedores.RefreshData();
      gridFornecedores.ShowLoadingPanel = false;
    }

    /// <summary>
    /// The default, true, reloads from the database; add, delete and edit pass false to keep
    /// in-memory changes.
    /// </summary>
    private void updateGridFornecedores(bool insert = true) {
      try {
        gridFornecedores.ShowLoadingPanel = true;
        getGridFornecedoresSource(insert);
      }
      catch (ExceptionFP ex) {
        bStatus.Content = ex.getExceptionMessage();
      }
      catch (Exception ex) {
        MessageBox.Show(ex.getExceptionMessage());
      }
    }

    #endregion

    private void gridFornecedores_PreviewKeyDown(object sender, KeyEventArgs e) {
      // The Delete key removes the selected supplier entry through the soft delete above.
      if (e.Key == Key.Delete) {
        try {
          delProdutoFornecedor();
        }
        catch (ExceptionFP ex) {
          bStatus.Content = ex.Message;
        }
        catch (Exception ex) {
          MessageBox.Show(ex.getExceptionMessage(), "Erro");
        }
      }
    }

    private void searchProduto_Relacionado_Click(object sender, RoutedEventArgs e) {
      callSearchProdutoRelacionado(txtProduto_Relacionado.Text);
    }

    private void txtProduto_Relacionado_PreviewKeyDown(object sender, KeyEventArgs e) {
      // Down opens the related-product search, and Return confirms the related product.
      if (e.Key == Key.Down) callSearchProdutoRelacionado(txtProduto_Relacionado.Text);
      else if (e.Key == Key.Return) confirmOKRelacionado();
    }
  }
}
