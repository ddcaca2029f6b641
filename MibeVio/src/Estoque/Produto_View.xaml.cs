/*
 * Lists products in a DevExpress grid that loads rows page by page, and serves as the hub of the
 * stock module through its toolbar buttons. A search runs on Enter, on the search button or after
 * the advanced search dialog closes. Before each search, updateGrid reads the typed text, the
 * fields checked in cbFields and the shared advanced-search parameter, then gives the grid a new
 * InfiniteSource whose FetchRows handler asks ProdutoBLL for one page at a time. Fetched products
 * are also kept in issuesHistory, which the display-text handler reads under the same lock. Other
 * handlers open editors, reports and utility windows, or swap the parent's documentFrame to
 * another view, and show errors in the parent's status bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
//chamadores das telas
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.MarcaUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.TabelaPrecoUIs;
using MibeVio.Estoque.Contagem_EstoqueUIs;
using MibeVio.Estoque.Carga_TributariaUIs;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using Entity;
using Entity.Configs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Estoque.Relatorios.ProdutoUIs;
using MibeVio.Estoque.Relatorios.PrecosUIs;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Util;
using BLL.GridConfig;
using BLL;
using Util.Extensions;
using Util.Enumerators;
using Util.Exceptions;
using Util.CustomClasses;
using MibeVio.Estoque.ProdutoUIs;
using DevExpress.Xpf.Grid;
using System.Linq.Expressions;
using DevExpress.Data.Linq;
using MibeVio.Estoque.VarianteUIs;
using Entity.Parameter;
using DevExpress.Xpf.Data;

namespace MibeVio.Estoque
{
	/// <summary>
	/// Interação lógica para Produto_View.xaml
	/// </summary>
	public partial class Produto_View : UserControl
	{
		/// <summary>
		/// Parent window; every catch block writes its message to winPai.bResult, so this must be
		/// set before anything can fail.
		/// </summary>
		private Principal winPai;
		public Produto_View(Principal p)
		{
			initializeWindow(p);
		}

		LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

		/// <summary>
		/// Search configuration loaded once at construction; FetchRows passes its Fields to
		/// ProdutoBLL.list on every page.
		/// </summary>
		Entity.Configs.Produto_Search_Config configTela;
		string strFiltro = string.Empty;
		/// <summary>
		/// Products fetched so far, with at most one entry per Codigo because FetchRows replaces
		/// older copies. It is always accessed under a lock on itself.
		/// </summary>
		System.Collections.Generic.HashSet<Produto> issuesHistory = new System.Collections.Generic.HashSet<Produto>();
		/// <summary>
		/// Search fields chosen in cbFields, refreshed by getFieldsForSearch before each search and
		/// when the combo popup closes.
		/// </summary>
		List<FieldsForSearch> listFields = new List<FieldsForSearch>();
		public BuscaProdutosConfig buscaProdutosConfig = new BuscaProdutosConfig();
		public Classificacao_Mercadologica selClassificacaoMercadologica = new Classificacao_Mercadologica();
		/// <summary>
		/// Passed by ref to GridProdutoConfigBLL.configureGrid, which may set it while building the
		/// columns.
		/// </summary>
		bool estoqueComposicao = false;
		/// <summary>
		/// The same instance is passed to the advanced search dialog and to every ProdutoBLL.list
		/// call, so whatever the dialog leaves in it applies to all later searches.
		/// </summary>
		SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(null, false, false, null);

		

		private void initializeWindow(Principal p)
		{
			this.winPai = p;

			// Runs before InitializeComponent, so if the active-user check throws, the control is
			// never built.
			App.valCurrentUserActive(Login.get.TipoSerial);

			InitializeComponent();
			
			// Loaded before configureGrid and before the first search, because FetchRows reads
			// configTela.Fields.
			this.configTela = BLL.Configs.Produto_Search_ConfigBLL.get(Produto_Search_Config.WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO);

			configureGrid();

			// The grid stays empty until updateGrid runs; focusing the search box lets the user
			// type and press Enter.
			txtSearch_Nome.Focus();

			gridControl.ShowLoadingPanel = false;

			// Must be loaded before fillCbFields, which uses its FieldsForSearch list to choose
			// the checked items.
			buscaProdutosConfig = BLL.Configs.BuscaProdutoConfigBLL.get(Login.get.Filial.Codigo, Produto_Search_Config.WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO);
			fillCbFields();
		}

		//configura grid
		void configureGrid()
		{
			try
			{
				// Loads the search configuration again rather than using configTela, then builds
				// the grid columns from it.
				BLL.GridConfig.GridProdutoConfigBLL.configureGrid(BLL.Configs.Produto_Search_ConfigBLL.get(Produto_Search_Config.WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO), ref estoqueComposicao, gridControl);
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		//dispara uma vez a função para cada coluna, cada vez que uma linha é adicionada
		private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			try
			{
				// Locks the set that FetchRows also locks, so display text is never computed while
				// a page is being merged into the set.
				lock (issuesHistory)
					GridProdutoConfigBLL.customColumnDisplayText(e, gridControl, issuesHistory);
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		public void updateGrid()
		{
			try
			{
				// Throws if the user is denied product viewing; the catch then leaves the grid's
				// current source in place.
				BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarProdutos, Tipo.Estoque);

				// Captured in a field so FetchRows works on this value rather than on whatever the
				// user types while pages are still loading.
				strFiltro = txtSearch_Nome.Text;
				// Catches its own errors, so with no field checked it only writes a message, and
				// the search goes on with the previous listFields.
				getFieldsForSearch();

				// A new source per search resets paging, so the first FetchRows call gets Skip 0.
				InfiniteSource source = new InfiniteSource() { ElementType = typeof(Entity.Produto), AreSourceRowsThreadSafe = true};

				// Each source created here is disposed when the control unloads.
				this.Unloaded += (o, e) => source.Dispose();
				source.FetchRows += (o, e) =>
				{
					var result = FetchRows(e);
					e.Result = result.Rows;
					e.HasMoreRows = result.HasMoreRows;
				};

				// Assigning the source makes the grid begin requesting pages through FetchRows.
				gridControl.ItemsSource = source;
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		/// <summary>
		/// Fetches one page: Skip comes from the grid, the page size is the user's Linhas setting,
		/// and the sort order is translated from the grid's current sort.
		/// </summary>
		FetchRowsResult FetchRows(FetchRowsEventArgs e)
		{
			List<Produto> items = BLL.ProdutoBLL.list(strFiltro, GridProdutoConfigBLL.customOrderBy(e), e.Skip, Login.get.User.Linhas, configTela.Fields, listFields, superBuscaProdutoParameter);
			foreach (var issue in items)
			{
				// Drops any stored product with the same Codigo before adding, so the set holds
				// the newest copy of each row.
				lock (issuesHistory)
				{
					issuesHistory.RemoveWhere(i => i.Codigo.Equals(issue.Codigo));
					issuesHistory.Add(issue);
				}
			}
			object[] rows = items.ToArray();
			// A full page means there may be more rows. With Linhas = 50, a page of 50 asks for
			// another fetch at Skip 50, while a page of 37 ends loading.
			FetchRowsResult result = new FetchRowsResult(rows, hasMoreRows: items.Count == Login.get.User.Linhas);
			return result;
		}

		private void validSelectedRow()
		{
			// Rejects both no selection and multiple selection; editing works on exactly one
			// product.
			if (gridControl.GetSelectedRowHandles().Length != 1)
				throw new Exception("Selecione um registro.");
		}

		private void getFieldsForSearch()
		{
			try
			{
				// With no field checked, the search would have no column to match.
				if (cbFields.EditValue == null)
					throw new ExceptionFP("Informe o campo");

				// Combo values are the enum's integer values as strings, converted back to
				// FieldsForSearch here.
				listFields = cbFields.getIntValues().Cast<FieldsForSearch>().ToList();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		//abre a janela de configuração da busca
		private void callOpenConfiguracao()
		{
			try
			{
				// The local variable hides the configTela field, and this dialog does not reassign
				// that field.
				ProdutoSearchUIConfig configTela = new ProdutoSearchUIConfig(Produto_Search_Config.WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO);
				configTela.ShowDialog();
			}
			catch (ExceptionFP ex)
			{
				//se for um aviso, exibe somente a mensagem
				winPai.bResult.Content = ex.getExceptionMessage();
			}
			catch (Exception ex)
			{
				//se for um erro, exibe em uma janela
				MessageBox.Show(ex.getExceptionMessage());
			}
		}

		private void callOpenEditarLote()
		{
			try
			{
				// Throws when bridge mode blocks editing, before the batch editor opens.
				CommonBLL.verifBlockedByModoBridge();

				// Passes every selected row, unlike edit and delete, which require a single row.
				ProdutoUI_EditarSequencia configTela = new ProdutoUI_EditarSequencia(this, tableView1.GetSelectedRows().Select(i => (Entity.Produto)i.Row).ToList());

				configTela.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void callAjusteIdMercos()
		{
			try
			{
				AjusteIdMercosUI tela = new ProdutoUIs.AjusteIdMercosUI();
				tela.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				// With closeOnDialog false, the new-product window is shown without a modal
				// dialog.
				ProdutoUI produtoNovo = new ProdutoUI() { closeOnDialog = false};
				produtoNovo.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void callEdit()
		{
			try
			{
				validSelectedRow();

				// Loads the full product by the Ide column of the single selected row, with its
				// prices marked as unchanged, so opening the editor does not by itself count as a
				// price change.
				ProdutoUI telaProd = new ProdutoUI(ProdutoBLL.getFullProdutoAndMarcarPrecosComoNaoAlterados(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
				telaProd.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}
		private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callEdit();
		}

		private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				// Checks run in order: bridge-mode block, delete permission, then the relationship
				// rule. The confirmation box appears only if all of them pass.
				CommonBLL.verifBlockedByModoBridge();

				CommonBLL.valPermissao(Tela.Produto, Tipo.Delecao);

				Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");

				// Reloads the product from the business layer rather than using the grid row, so
				// the relationship check sees current data.
				Entity.Produto produto = BLL.ProdutoBLL.get(ide);

				this.validProd_Relacionamento(produto);

				MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), produto.Codigo + " - " + produto.Nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

				if (result == MessageBoxResult.OK)
				{
					// The grid is refreshed only after a confirmed deletion; Cancel leaves
					// everything unchanged.
					BLL.ProdutoBLL.delTransaction(produto);
					this.updateGrid();
				}
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}
		private void biClone_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				CommonBLL.verifBlockedByModoBridge();

				// The clone window receives this view, so it can call back into it.
				ProdutoUI_Clonar telaProdClone = new ProdutoUI_Clonar(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"), this);
				telaProdClone.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void validProd_Relacionamento(Produto produto)
		{
			// Any non-empty Relacionado_Ide means the product belongs to a relationship group, and
			// deletion is refused with a message.
			if (!produto.Relacionado_Ide.Equals(Guid.Empty))
				throw new Exception("Não é possível apagar produtos contidos em grupos de relacionamentos.");
		}

		private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the search box runs the same search as the search button.
			if (e.Key == Key.Return)
				this.updateGrid();
		}

		#region linhas com ״



		private void btnBuscar_Click(object sender, RoutedEventArgs e)
		{
			this.updateGrid();
		}

		private void biExportarBalanca_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				ExportarBalancaUI tela = new ExportarBalancaUI();
				tela.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biRelEstoque_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{

				EstoqueRelUI telaEstoqueRelUI = new EstoqueRelUI();
				telaEstoqueRelUI.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biClasse_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				// Navigation replaces this view in the parent's frame; the new view gets the same
				// parent so its errors reach the same status bar.
				winPai.documentFrame.Navigate(new ClasseView(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biSubclasse_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new SubclasseView(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biGrupo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new GrupoView(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biFamilia_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new FamiliaView(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biMarca_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new MarcaView(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biCor_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new Cor_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void Tamanho_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new Tamanho_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biCFOP_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			// These navigation handlers have no try/catch, so a failure while building the view is
			// not sent to the status bar.
			winPai.documentFrame.Navigate(new CfopView(winPai));
		}

		private void biClasseImposto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			winPai.documentFrame.Navigate(new ClasseImpostoView(winPai));
		}

		private void biCEST_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			winPai.documentFrame.Navigate(new CEST_View(winPai));
		}

		private void biTabela_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			winPai.documentFrame.Navigate(new TabelaPrecoView(winPai));
		}

		private void biClassificacao_Mercadologica_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new Classificacao_Mercadologica_View(winPai, true));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biCargaTributaria_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new CargaTributaria_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}


		private void biReajusteSchedule_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				ProdutoUI_ReajusteSchedule telaRej = new ProdutoUI_ReajusteSchedule();
				telaRej.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biEtiqueta_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				GerenciarEtiquetasUI tela = new GerenciarEtiquetasUI();
				tela.Show();

			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biContagemEstoque_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				Contagem_EstoqueUI telaContagemEstoque = new Contagem_EstoqueUI();
				telaContagemEstoque.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}
		private void biReajuste_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{

				// The price adjustment window receives this view, so it can call back into it.
				ProdutoUI_Reajuste telaRej = new ProdutoUI_Reajuste(this);
				telaRej.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}
		#endregion

		private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
		{
			this.callEdit();
		}

		private void biConfigurar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callOpenConfiguracao();
		}

		private void BiReajusteCustoMedio_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				// Asks for confirmation first because the average cost adjustment can take
				// minutes; the dialog opens modally only on Yes.
				if (MessageBox.Show("O processo de reajuste de custo médio pode demorar alguns minutos. Deseja continuar?", "", MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.Yes))
				{
					CustoMedioReajusteUI t = new TabelaPrecoUIs.CustoMedioReajusteUI();
					t.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biAjusteIdMercos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callAjusteIdMercos();
		}

		private void biRelProdutos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				ProdutoRelUI tela = new ProdutoRelUI();
				tela.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		/// <summary>
		/// Caso o enter tenha sido pressionado no combobox, atualiza o grid
		/// </summary>
		private void CbFields_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
				this.updateGrid();
		}

		/// <summary>
		/// Fills the field selector with one item per FieldsForSearch value, using its description
		/// as text and its integer as the value.
		/// </summary>
		private void fillCbFields()
		{
			try
			{
				var items = cbFields.Items;
				var arrItemsCB = Enum.GetValues(typeof(FieldsForSearch)).OfType<FieldsForSearch>().ToList()
					.Select(i => new ItemCombobox()
					{
						Text = i.toStringDescription(),
						Value = i.toInt().ToString()
					}).ToArray();

				items.AddRange(arrItemsCB);

				// All fields are checked by default, so a user with no saved preference searches
				// every field.
				cbFields.SelectAllItems();

				// A saved preference replaces the default: the selection is cleared and only the
				// saved fields are checked, matched by their string values.
				if (buscaProdutosConfig.FieldsForSearch.Any())
				{
					cbFields.SelectedItems.Clear();
					cbFields.selectIndexFromStringValues(buscaProdutosConfig.FieldsForSearch.ConvertAll(i => i.ToString()));
				}
			}
			catch (Exception ex)
			{
				// Uses the complete exception message, unlike the other handlers.
				winPai.bResult.Content = ex.getCompleteExceptionMessage();
			}
		}

		private void cbFields_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
		{
			try
			{
				// Updates listFields as soon as the popup closes, so the next search uses the new
				// choice even before updateGrid reads it again.
				this.getFieldsForSearch();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}

		}

		private void biTipoVariacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new TipoVariacao_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biVariacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new Variacao_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biSelecionarCarregados_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callSelecionarVisiveis();
		}

		private void biEditarLote_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callOpenEditarLote();
		}

		private void BiNcm_ItemClick_1(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new NcmUIs.Ncm_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biRelatorioPreco_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				ProdutoPrecoRelatorioUI tela = new ProdutoPrecoRelatorioUI();
				tela.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biBuscaAvancada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				// The dialog edits superBuscaProdutoParameter in place; disposing it at the end of
				// the block does not undo those changes.
				using (ProdutoSearchUISuperBusca tela = new ProdutoSearchUISuperBusca(superBuscaProdutoParameter))
				{
					tela.ShowDialog();
					// Runs the search whatever the dialog's result, so the criteria left in the
					// shared parameter take effect right away.
					this.updateGrid();
				}
			}
			catch (Exception ex)
			{
				this.winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biUnidade_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				winPai.documentFrame.Navigate(new UnidadesUI.Unidade_View(winPai));
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void callSelecionarVisiveis()
		{
			// Selects only the rows the grid has already loaded, since the source pages data in as
			// the user scrolls.
			this.gridControl.SelectRange(0, this.gridControl.VisibleRowCount - 1);
		}
	}
}
