/*
 * Handles the classification, brand, CEST, tax-class, minimum-stock and price-composition parts of
 * the product window. Most lookup fields share one pattern. The Down arrow or a search button
 * opens a modal search dialog whose chosen object replaces a sel* field. Losing focus resolves the
 * typed numeric code through a BLL get. A fill method then writes the code and name back to the
 * textbox and its label. Minimum stock per branch is validated, saved through Estoque_AtualBLL and
 * reloaded into a grid fed by a LinqInstantFeedbackSource. Switching tabs loads each tab's data
 * only when that tab is selected.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Estoque.SubclasseUIs;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque
{
	public partial class ProdutoUI : DXRibbonWindow
	{
		/// <summary>
		/// Only the Down arrow reacts: it opens the tax-class search seeded with the typed text,
		/// and other keys pass through untouched.
		/// </summary>
		private void txtClasse_Imposto_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchClasseImposto(txtClasse_Imposto.Text);
		}
		private void searchClasse_Imposto_Click(object sender, RoutedEventArgs e)
		{
			// The search button starts the dialog with an empty filter and ignores whatever is
			// typed in the field.
			callSearchClasseImposto(string.Empty);
		}
		private void btnNovaClasseImposto_Click(object sender, RoutedEventArgs e)
		{
			try {
				using (var ui = new ClasseImpostoUI()) {
					ui.ShowDialog();
					// The dialog's classeImposto is taken as the new selection however the dialog
					// was closed, then shown through fillClasseImposto.
					selClasseImposto = ui.classeImposto;
					fillClasseImposto();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void btnEditarClasseImposto_Click(object sender, RoutedEventArgs e)
		{
			try {
				// Editing hands the current selection to the dialog, and its result replaces the
				// selection afterwards.
				using (var ui = new ClasseImpostoUI(selClasseImposto)) {
					ui.ShowDialog();
					selClasseImposto = ui.classeImposto;
					fillClasseImposto();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void btnNovo_Click(object sender, RoutedEventArgs e)
		{
			clearForm();
		}
		private void DXWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// A code already present at load means an existing product is open, so focus goes
			// straight to the name field.
			if (txtCodigo.Text.Length > 0)
				txtNome.Focus();
			// inicializando is cleared only once the window has finished loading.
			inicializando = false;
		}
		private void btnEtiqueta_Click(object sender, RoutedEventArgs e)
		{
			callPrintEtiquetas();
		}
		private void callPrintEtiquetas()
		{
			try {
				// Inactive products and grid products are refused by throwing, and the catch below
				// turns the message into status-bar text.
				if (obj.Inativo)
					throw new Exception("Não é possível gerar etiqueta para um produto inativo.");
				if (obj.isGrade())
					throw new Exception("Só é possível imprimir etiquetas de produtos de grade pela tela de grade de produtos.");
				var ui = new EtiquetaUI_PrintFast(obj);
				ui.ShowDialog();
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void callSearchClasse(string start_filtro)
		{
			try {
				// The typed text seeds the search, and the object the dialog exposes as
				// selectedObject becomes selClasse.
				using (var ui = new ClasseSearchUI(start_filtro)) {
					ui.ShowDialog();
					selClasse = ui.selectedObject;
					fillClasse();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchClasse(txtClasse.Text);
		}
		private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
		{
			// The field must hold an integer to be looked up; empty or non-numeric text falls back
			// to a new Classe. For example, "12" loads ClasseBLL.get(12), while "abc" yields an
			// empty Classe and fillClasse then blanks the textbox.
			int result;
			if (!string.IsNullOrEmpty(txtClasse.Text) && int.TryParse(txtClasse.Text, out result))
				selClasse = ClasseBLL.get(int.Parse(txtClasse.Text));
			else
				selClasse = new Classe();
			fillClasse();
		}
		private void searchClasse_Click(object sender, RoutedEventArgs e)
		{
			callSearchClasse(txtClasse.Text);
		}
		private void fillClasse()
		{
			// A zero code is shown as an empty textbox rather than "0", so a cleared selection
			// leaves the field blank.
			txtClasse.Text = selClasse.Codigo.isZero() ? string.Empty : selClasse.Codigo.ToString();
			lblClasse__Nome.Label = selClasse.Nome;
		}
		private void callSearchSubclasse(string start_filtro)
		{
			try {
				using (var ui = new SubclasseSearchUI(start_filtro)) {
					ui.ShowDialog();
					selSubclasse = ui.selectedObject;
					fillSubclasse();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchSubclasse(txtSubclasse.Text);
		}
		private void searchSubClasse_Click(object sender, RoutedEventArgs e)
		{
			callSearchSubclasse(string.Empty);
		}
		private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
		{
			int result;
			// Same integer check as the Classe field: only a parsable code is looked up, otherwise
			// the selection resets to a new Subclasse.
			if (!string.IsNullOrEmpty(txtSubclasse.Text) && int.TryParse(txtSubclasse.Text, out result))
				selSubclasse = SubclasseBLL.get(int.Parse(txtSubclasse.Text));
			else
				selSubclasse = new Subclasse();
			fillSubclasse();
		}
		private void fillSubclasse()
		{
			txtSubclasse.Text = selSubclasse.Codigo.isZero() ? string.Empty : selSubclasse.Codigo.ToString();
			lblSubclasse__Nome.Label = selSubclasse.Nome;
		}
		private void callSearchGrupo(string start_filtro)
		{
			try {
				using (var ui = new GrupoSearchUI(start_filtro)) {
					ui.ShowDialog();
					selGrupo = ui.selectedObject;
					fillGrupo();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchGrupo(txtGrupo.Text);
		}
		private void searchGrupo_Click(object sender, RoutedEventArgs e)
		{
			callSearchGrupo(string.Empty);
		}
		private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
		{
			int result;
			// Empty or non-numeric text resets the group to a new Grupo, which fillGrupo then
			// shows as a blank code.
			if (!string.IsNullOrEmpty(txtGrupo.Text) && int.TryParse(txtGrupo.Text, out result))
				selGrupo = GrupoBLL.get(int.Parse(txtGrupo.Text));
			else
				selGrupo = new Grupo();
			fillGrupo();
		}
		private void fillGrupo()
		{
			txtGrupo.Text = selGrupo.Codigo.isZero() ? string.Empty : selGrupo.Codigo.ToString();
			lblGrupo__Nome.Label = selGrupo.Nome;
		}

		private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
		{
			int result;
			// Empty or non-numeric text resets the family to a new Familia, which fillFamilia then
			// shows as a blank code.
			if (!string.IsNullOrEmpty(txtFamilia.Text) && int.TryParse(txtFamilia.Text, out result))
				selFamilia = FamiliaBLL.get(int.Parse(txtFamilia.Text));
			else
				selFamilia = new Familia();
			fillFamilia();
		}
		private void fillFamilia()
		{
			txtFamilia.Text = selFamilia.Codigo.isZero() ? string.Empty : selFamilia.Codigo.ToString();
			lblFamilia__Nome.Label = selFamilia.Nome;
		}

		private void callSearchFamilia(string start_filtro)
		{
			try {
				using (var ui = new FamiliaSearchUI(start_filtro)) {
					ui.ShowDialog();
					selFamilia = ui.selectedObject;
					fillFamilia();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchFamilia(txtFamilia.Text);
		}
		private void searchFamilia_Click(object sender, RoutedEventArgs e)
		{
			callSearchFamilia(string.Empty);
		}
		private void newMarca_Click(object sender, RoutedEventArgs e)
		{
			try {
				using (var ui = new MarcaUIs.MarcaUI()) {
					ui.ShowDialog();
					// The brand returned by the new-brand dialog replaces the current brand
					// whether or not one was saved.
					marca = ui.marca;
					fillMarca();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void callSearchMarca(string start_filtro)
		{
			try {
				using (var ui = new MarcaUIs.MarcaUISearch(start_filtro)) {
					ui.ShowDialog();
					marca = ui.marcaSelected;
					fillMarca();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchMarca(txtMarca.getStringValue());
		}
		private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
		{
			// Unlike the other lookup fields, there is no numeric check here: the textbox's
			// integer value goes straight to MarcaBLL.get.
			marca = MarcaBLL.get(txtMarca.getIntValue());
			fillMarca();
		}
		private void fillMarca()
		{
			// emptyIfZero keeps a zero brand code from appearing in the field.
			txtMarca.Text = marca.Codigo.emptyIfZero();
			lblMarca__Nome.Label = marca.Nome;
		}
		private void searchMarca_Click(object sender, RoutedEventArgs e)
		{
			callSearchMarca(txtMarca.getStringValue());
		}
		private void validFormEstoqueMinimo()
		{
			// Checks run in order, and the first failure throws ExceptionFP, whose message
			// insertMinimo shows in the status bar. The branch must be non-zero and must exist.
			if (string.IsNullOrEmpty(txtEstoqueMin_Filial.DisplayText) || txtEstoqueMin_Filial.getIntValue().isZero())
				throw new ExceptionFP("Informe a filial no estoque mínimo");
			if (FilialBLL.get(int.Parse(txtEstoqueMin_Filial.DisplayText)).Codigo.isZero())
				throw new ExceptionFP("Filial informada não encontrada");
			// Minimum and ideal quantities must fit in the int range even though they are stored
			// as decimals.
			if (App.getDecimalTextBox(txtEstoqueMin_Min.DisplayText) > int.MaxValue)
				throw new ExceptionFP("Valor de estoque mínimo maior que o valor máximo");
			if (App.getDecimalTextBox(txtEstoqueMin_Ideal.DisplayText) > int.MaxValue)
				throw new ExceptionFP("Valor de estoque ideal maior que o valor máximo");
			// An enabled or empty code field means the product has not been saved yet, so there is
			// no record to attach stock limits to.
			if (txtCodigo.IsEnabled || txtCodigo.Text.isEmpty())
				throw new ExceptionFP("Salve o produto antes");
			// Only type "N" products accept minimum stock.
			if (!cbTipo.getStringValue().Equals("N"))
				throw new ExceptionFP("Estoque mínimo funciona apenas para produtos normais");
		}
		private void insertMinimo()
		{
			try {
				// The status is cleared first so that a message from an earlier attempt does not
				// survive a successful insert.
				bStatus.Content = string.Empty;
				validFormEstoqueMinimo();
				// The existing stock record for this branch and product is fetched and only its
				// minimum and ideal values are overwritten before saving.
				var v = Estoque_AtualBLL.get(txtEstoqueMin_Filial.getIntValue(), obj);
				v.Estoque_Minimo = decimal.Parse(txtEstoqueMin_Min.DisplayText);
				v.Estoque_Ideal = decimal.Parse(txtEstoqueMin_Ideal.DisplayText);
				Estoque_AtualBLL.saveEstoqueMinimo(v);
				// After saving, the form is reset, focus returns to the branch field for the next
				// entry, and the grid is rebound to show the new values.
				clearEstoqueMinimoForm();
				txtEstoqueMin_Filial.Focus();
				fillEstoqueMinimo();
			}
			catch (ExceptionFP ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void btnInserir_Click(object sender, RoutedEventArgs e)
		{
			insertMinimo();
		}
		private void clearEstoqueMinimoForm()
		{
			txtEstoqueMin_Filial.EditValue = 0;
			// Both branches of the condition set the field to a zero decimal.
			txtEstoqueMin_Ideal.EditValue = obj.Fracionado ? decimal.Parse("0,00") : decimal.Zero;
			txtEstoqueMin_Min.EditValue = obj.Fracionado ? decimal.Parse("0,00") : decimal.Zero;
		}
		private void tabMovimentar_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
		{
			try {
				// The selected tab's name is stored in currentTab, and each branch below loads
				// that tab's data only when it is opened.
				currentTab = (e.NewSelectedItem as DXTabItem).Name;
				if (currentTab.isEmpty())
					return;
				if (currentTab.Equals(tabComissoes.Name)) {
					// Commission data exists only for a saved product. For a new product the
					// commission type is reset to "0" and both commission groups are hidden.
					if (!string.IsNullOrEmpty(obj.Codigo)) {
						fillGridComissao();
						verificaTipoComissao();
						limpaCamposComissaoVariavel();
					}
					else {
						cbTipoComissao.selectIndexFromStringValue("0");
						grpComissaoFixa.Visibility = Visibility.Collapsed;
						grpComissaoVariavel.Visibility = Visibility.Collapsed;
					}
				}
				else if (currentTab.Equals(tabFotos.Name))
					fillOnlyImagemUrl();
				else if (currentTab.Equals(tabGrafico.Name))
					fillGraphics();
				else if (currentTab.Equals(tabEstoque.Name)) {
					bStatus.Content = "Aguarde carregando estoque...";
					// DoEvents lets the waiting message paint before the stock queries block the
					// UI thread.
					App.DoEvents();
					// loadEstoque is set here and not reset in this handler, so later visits to
					// the tab skip the queries.
					if (!string.IsNullOrEmpty(obj.Codigo) && !loadEstoque) {
						loadEstoque = true;
						setMaskQtde();
						// Branch stock covers every grid variation at the logged-in user's branch,
						// while the second total spans all branches.
						txtEstoqueFilial.EditValue = Estoque_AtualBLL.getEstoque__Qtde_AllGrade(Login.get.Filial.Codigo, obj);
						txtEstoqueTodas.EditValue = Estoque_AtualBLL.getEstoque__Qtde_TodasFiliais(obj.Codigo);
						fillEstoqueMinimo();
					}
					bStatus.Content = string.Empty;
				}
				else if (currentTab.Equals(tabRelacionados.Name)) {
					// Relacionados already holding items means the list was loaded, so the handler
					// returns before showing the waiting message.
					if (obj.Relacionados.Count() > 0)
						return;
					bStatus.Content = "Aguarde carregando produtos relacionados...";
					App.DoEvents();
					if (!string.IsNullOrEmpty(obj.Codigo))
						listProdRelacionados();
					bStatus.Content = string.Empty;
				}
				else if (currentTab.Equals(tabPromocao.Name))
					fillMaskAndCalcPricePromocao();
			}
			catch (ExceptionFP ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void fillEstoqueMinimo()
		{
			// Each call builds a new instant-feedback source keyed on ID. The grid asks for the
			// query through GetQueryable and releases it through DismissQueryable, and the loading
			// panel stays up until AsyncOperationCompleted.
			gridEstoqueMinimo.ShowLoadingPanel = true;
			var instanceFeedbackSource = new LinqInstantFeedbackSource {
				KeyExpression = "ID"
			};
			instanceFeedbackSource.GetQueryable += linq_GetQueryable;
			instanceFeedbackSource.DismissQueryable += linq_DismissQueryable;
			gridEstoqueMinimo.ItemsSource = instanceFeedbackSource;
		}
		private void selectedRowGrid()
		{
			try {
				// The display texts of the first three columns in the first selected row are
				// parsed into branch, minimum and ideal, so the row can be edited and inserted
				// again. For example, a row showing 3, 10 and 20 fills branch 3, minimum 10 and
				// ideal 20.
				var col0 = gridEstoqueMinimo.GetCellDisplayText(
					int.Parse(tableView2.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
					tableView2.Grid.Columns[0]).ToString();
				var col1 = gridEstoqueMinimo.GetCellDisplayText(
					int.Parse(tableView2.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
					tableView2.Grid.Columns[1]).ToString();
				var col2 = gridEstoqueMinimo.GetCellDisplayText(
					int.Parse(tableView2.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
					tableView2.Grid.Columns[2]).ToString();
				txtEstoqueMin_Filial.EditValue = int.Parse(col0);
				txtEstoqueMin_Min.EditValue = decimal.Parse(col1);
				txtEstoqueMin_Ideal.EditValue = decimal.Parse(col2);
			}
			catch (ExceptionFP ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
			catch (Exception ex) {
				// With no row selected, GetValue(0) fails with an index error. Its message is
				// matched in Portuguese or English so the user gets a status note instead of a
				// message box.
				if (ex.Message.StartsWith("O índice") || ex.Message.StartsWith("Index was"))
					bStatus.Content = "Nenhuma linha selecionada.";
				else
					System.Windows.MessageBox.Show(ex.getExceptionMessage());
			}
		}
		private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			selectedRowGrid();
		}
		private void txtEstoqueMin_Filial_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the branch field saves the minimum-stock entry at once, running the same
			// validation as the insert button.
			if (e.Key == Key.Return)
				insertMinimo();
		}
		private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Every key pressed in the grid, not only Enter, copies the selected row into the edit
			// fields.
			selectedRowGrid();
		}
		void linq_GetQueryable(object sender, GetQueryableEventArgs e)
		{
			var db = new ormDataContext();
			// The rows come from Estoque_AtualBLL.list for the current product code.
			e.QueryableSource = Estoque_AtualBLL.list(obj.Codigo);
			e.Tag = db;  // This property lets you keep a context of your choice. This context is accessible from DismissQueryable
		}
		void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
		{
			((ormDataContext)e.Tag).Dispose();
		}
		private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
		{
			// The loading panel is hidden when the grid's asynchronous load finishes and shown
			// again when a new one starts.
			gridEstoqueMinimo.ShowLoadingPanel = false;
		}
		private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
		{
			gridEstoqueMinimo.ShowLoadingPanel = true;
		}
		private void txtCEST_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchCEST(txtCEST.Text);
		}

		private void callSearchCEST(string start_filtro)
		{
			try {
				using (var ui = new CESTUI_Search(start_filtro, true)) {
					ui.ShowDialog();
					selCEST = ui.selectedObject;
					fillCEST();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtCEST_LostFocus(object sender, RoutedEventArgs e)
		{
			int result;
			// The text must parse as an integer, but the original text rather than the parsed
			// number is passed to CESTBLL.get.
			if (!string.IsNullOrEmpty(txtCEST.Text) && int.TryParse(txtCEST.Text, out result))
				selCEST = CESTBLL.get(txtCEST.Text, true);
			else
				selCEST = new CEST();
			fillCEST();
		}
		private void searchCEST_Click(object sender, RoutedEventArgs e)
		{
			callSearchCEST(txtCEST.Text);
		}
		private void newCEST_Click(object sender, RoutedEventArgs e)
		{
			try {
				using (var ui = new CESTUI(true)) {
					ui.ShowDialog();
					selCEST = ui.obj;
					fillCEST();
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void fillCEST()
		{
			if (selCEST.Ide.Equals(Guid.Empty))
				lblCEST__Nome.Label = string.Empty;

			txtCEST.Text = selCEST.Codigo.ToString();
			lblCEST__Nome.Label = selCEST.Nome;
		}
		private void callSearchClassificao_Mercadologica(string start_filtro,
			TIPO_CLASSIFICACAO busca = TIPO_CLASSIFICACAO.MERCADOLOGICA)
		{
			try {
				using (var ui = new Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI(start_filtro)) {
					ui.ShowDialog();
					if (busca.Equals(TIPO_CLASSIFICACAO.MERCADOLOGICA)) {
						selClassificacao_Mercadologica = ui.selectedObject;
						txtClassificacao_Mecadologica.Text = selClassificacao_Mercadologica.Ide.ToString();
						lbltxtClassificacao_Mecadologica_Nome.Label =
							montaNomeClassificacaoMercadologica(selClassificacao_Mercadologica);
					}
					else {
						selCombinado_Classificacao = ui.selectedObject;
						lbltxtClassificacaoCombinacao.Label = montaNomeClassificacaoMercadologica(selCombinado_Classificacao);
					}
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private string montaNomeClassificacaoMercadologica(Classificacao_Mercadologica obj)
		{
			// The path is built as Classe > Subclasse > Grupo > Familia and stops at the first
			// empty name, so deeper levels are dropped. For example, an empty Subclasse gives only
			// the Classe name even when Grupo has one. The obj parameter hides the window's obj
			// field inside this method.
			var v = obj.Classe.Nome;
			if (!string.IsNullOrEmpty(obj.Subclasse.Nome)) {
				v += " > " + obj.Subclasse.Nome;

				if (!string.IsNullOrEmpty(obj.Grupo.Nome)) {
					v += " > " + obj.Grupo.Nome;

					if (!string.IsNullOrEmpty(obj.Familia.Nome))
						v += " > " + obj.Familia.Nome;
				}
			}

			return v;
		}
		private void txtClassificacao_Mecadologica_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchClassificao_Mercadologica(txtClassificacao_Mecadologica.Text,
					TIPO_CLASSIFICACAO.MERCADOLOGICA);
		}
		private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
		{
			callSearchClassificao_Mercadologica(string.Empty, TIPO_CLASSIFICACAO.MERCADOLOGICA);
		}
		private void newClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
		{
			try {
				using (var ui = new Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI()) {
					ui.ShowDialog();
					selClassificacao_Mercadologica = ui.obj;
					txtClassificacao_Mecadologica.Text = selClassificacao_Mercadologica.Ide.ToString();
					lbltxtClassificacao_Mecadologica_Nome.Label =
						montaNomeClassificacaoMercadologica(selClassificacao_Mercadologica);
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}

		}
		private void removeClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
		{
			// Removing replaces the selection with a new, empty classification and clears its
			// label.
			selClassificacao_Mercadologica = new Classificacao_Mercadologica();
			lbltxtClassificacao_Mecadologica_Nome.Label = string.Empty;
		}

		private void openComposicaoPreco()
		{
			bStatus.Content = string.Empty;

			try {
				// The permission check and the selected-row check run before the dialog opens, and
				// any exception from them ends in the status bar.
				CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.IMPORT);
				gridPrecos.validSelectedRow();
				// The selected grid row is matched back to its price object by Ide, so the
				// collection entry rather than the grid row is edited.
				var ixRealProduto = precosProdutoObservableCollection.FirstOrDefault(i =>
					i.Ide.Equals(gridPrecos.getGuidValueFromSelectedItem("Ide")));
				using (var ui = new ProdutosUI_ComposicaoPreco(ixRealProduto, obj.PrecosOnlyAtivo)) {
					var v = ui.ShowDialog();
					// Only a true dialog result replaces the price; a null or false result leaves
					// the collection unchanged.
					if (v.HasValue && v.Value) {
						// FindIndex on a list copy finds the entry's position by Ide, and the
						// dialog's newProduto_Preco is stored at that position before the grid is
						// refreshed.
						precosProdutoObservableCollection[
								precosProdutoObservableCollection.ToList().FindIndex(i => i.Ide.Equals(ixRealProduto.Ide))] =
							ui.newProduto_Preco;
						gridPrecos.RefreshData();
					}
				}
			}
			catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void btnComposicaoPreco_Click(object sender, ItemClickEventArgs e)
		{
			openComposicaoPreco();
		}
	}
}
