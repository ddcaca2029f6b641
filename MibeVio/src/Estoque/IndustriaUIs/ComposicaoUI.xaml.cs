/*
 * Edits one product composition in a window with two modes chosen by tipoComposicao. In
 * COMPOSICAO, a manufactured product lists its input products with quantities. In DESAGREGACAO, a
 * product is broken into final products and loss products, each given as a percentage of an
 * estimated quantity. The main product is picked by code, search or creation; selecionaPorCodigo
 * then loads its saved composition or starts a new one in selObject, and the line entry fields
 * add, update or remove lines in that object before fillListInsumos rebinds the grids. configTela
 * shows the controls of the current mode, and saveForm copies the header fields into selObject and
 * persists it through ProdutoComposicaoBLL, with most handlers catching errors and showing their
 * message in the status bar.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Entity.Parameter;
using MibeVio.Comercial;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static Entity.ProdutoInsumo;

namespace MibeVio.Estoque.IndustriaUIs
{
	/// <summary>
	/// Interaction logic for ComposicaoUIcs
	/// </summary>
	public partial class ComposicaoUI : ThemedWindow
	{
		#region campos
		Composicao_View formPai;
		/// <summary>
		/// The composition being edited. clearForm, clearInfoProdutos and selecionaPorCodigo
		/// replace it with a new object rather than emptying it, so lines held by the old instance
		/// are dropped.
		/// </summary>
		public ProdutoComposicao selObject;
		/// <summary>
		/// selProduto is the product the composition belongs to; selInsumo and selPerda hold the
		/// product currently in the input and loss entry fields and are reset to an empty Produto
		/// after each add.
		/// </summary>
		Produto selProduto, selInsumo, selPerda;
		/// <summary>
		/// Current mode. configTela, fillProduto, fillListInsumos and the add and validation
		/// methods all switch on it, so it must be set before any of them runs.
		/// </summary>
		ProdutoComposicao.TIPO tipoComposicao;
		/// <summary>
		/// Shared search settings. Each configBusca call mutates this one object before a search,
		/// and callSearchProduto reads its ProdutoFabricado and Desagregado flags afterwards to
		/// decide which field the picked product fills.
		/// </summary>
		Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);
		#endregion

		#region ctors & void inits
		/// <summary>
		/// Opens an empty form for a new composition of the given mode.
		/// </summary>
		public ComposicaoUI(Composicao_View pai, ProdutoComposicao.TIPO tipoComposicao)
		{
			// Must be set before initializeWindow, whose clearForm selects the combo entry and
			// binds the grids from this value.
			this.tipoComposicao = tipoComposicao;
			formPai = pai;
			initializeWindow();
			cbTipoComposicao.selectIndexFromIntValue(this.tipoComposicao.toInt());
			selObject = new ProdutoComposicao();
			configTela();
		}
		/// <summary>
		/// Opens an existing composition; the mode comes from its stored Tipo.
		/// </summary>
		public ComposicaoUI(ProdutoComposicao o, Composicao_View pai)
		{
			tipoComposicao = (ProdutoComposicao.TIPO)o.Tipo;
			initializeWindow();
			cbTipoComposicao.selectIndexFromIntValue(tipoComposicao.toInt());
			// Assigned after initializeWindow because its clearForm replaces selObject and
			// selProduto with empty instances.
			selObject = o;
			selProduto = o.Produto;
			fillForm(selObject);
			// The reports group is shown only for a composition that already exists, and its
			// visibility also gates F4 printing in DXRibbonWindow_KeyUp.
			grpRelatorios.IsVisible = true;
			formPai = pai;
			configTela();
		}
		/// <summary>
		/// Shared setup for both constructors: runs the user, serial, bridge-mode and permission
		/// checks and logs the access, then builds the window, fills both combos and clears the
		/// form.
		/// </summary>
		private void initializeWindow()
		{
			App.valCurrentUserActive(Keys.TIPO_SERIAL.PADRAO);
			// InitializeComponent creates the named controls, so every line below that touches a
			// control has to come after it.
			InitializeComponent();
			KeysBLL.validSerial(Keys.TIPO.INDUSTRIA, null);
			CommonBLL.verifBlockedByModoBridge();
			CommonBLL.valPermissao(Tela.Composicao, Tipo.ACESSO);
			LogBLL.save(Tipo.ACESSO, Tela.Composicao.logAcessou(), Tela.Composicao);
			// NONE only marks an unsaved composition, so the type selector leaves it out.
			cbTipoComposicao.Items.AddRange(Util.Enum<ProdutoComposicao.TIPO>.toItemCombobox.Where(i => i.Value != ((int)ProdutoComposicao.TIPO.NONE).ToString()).ToArray());
			cbModoQuantidade.Items.AddRange(Util.Enum<ProdutoComposicao.TIPO_BAIXA>.toItemCombobox.ToArray());
			clearForm();
			// A class handler applies to every TextEdit in the application, not only to this
			// window's. BeginInvoke queues SelectAll on the dispatcher so that it runs after the
			// focus change has been processed.
			EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
			{
				TextEdit textEdit = (TextEdit)s;
				textEdit.Dispatcher.BeginInvoke(new SimpleDelegate(textEdit.SelectAll));
			}));
		}
		#endregion

		#region buttons

		#region salvar
		/// <summary>
		/// Copies the header controls into selObject, attaches selProduto and saves the composition
		/// together with its lines in one call.
		/// </summary>
		private void saveForm()
		{
			try
			{
				selObject.BaixarEstoque = chkBaixarEstoque.IsChecked.Value;
				selObject.AlterarComposicao = chkAlterarComposicao.IsChecked.Value;
				selObject.TipoBaixaComposicao = cbModoQuantidade.getIntValue();
				selObject.Tipo = cbTipoComposicao.getIntValue();
				// In DESAGREGACAO the estimate always comes from its own field. In COMPOSICAO it
				// is taken only when stock deduction is checked; otherwise selObject keeps the
				// value it already had.
				if (tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO))
					selObject.QtdeEstimada = txtQtdeEstimadaDesagregacao.getDecimalValue();
				else if (selObject.BaixarEstoque)
					selObject.QtdeEstimada = txtQtdeEstimada.getDecimalValue();
				selObject.Produto = selProduto;
				// If the save throws, the status bar shows the error and the reports group and
				// type combo stay as they were.
				ProdutoComposicaoBLL.saveTransaction(selObject);
				grpRelatorios.IsVisible = true;
				// Once saved, the mode can no longer be switched from this window.
				cbTipoComposicao.IsEnabled = false;
				bStatus.Content = "Gravado com sucesso!";
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		#endregion

		#region imprimir
		/// <summary>
		/// rel de composicao, pode ser por comp.produto, perda ou insumos
		/// </summary>
		private void callImprimir()
		{
			try
			{
				if (selObject == null || selObject.Produto.Codigo.isEmpty())
					throw new ExceptionFP("Selecione uma composição para impressão");

				var rpt = new Industria_RelUI_Result(selObject);
				rpt.Show();
			}
			catch (Exception oEx)
			{
				bStatus.Content = oEx.getExceptionMessage();
			}
		}
		#endregion

		#endregion

		#region forms

		/// <summary>
		/// config que tela de acordo com os tipos
		/// </summary>
		private void configTela()
		{
			chkBaixarEstoque.Visibility = lblQtdeEstDesagregacao.Visibility = chkAlterarComposicao.Visibility = taiPerdas.Visibility = lblQtdeCalculadaInsumo.Visibility = llgTotalPercentual.Visibility = cbModoQuantidade.Visibility = Visibility.Collapsed;
			colQtde.Visible = colQtdeCalculada.Visible = colPerc.Visible = false;
			chkBaixarEstoque.IsChecked = chkAlterarComposicao.IsChecked = false;
			lblQtdeInsumo.AddColonToLabel = false;
			switch (tipoComposicao)
			{
				case ProdutoComposicao.TIPO.COMPOSICAO:
					Title = "Cadastro de Composições";
					lblCodigoProduto.Label = "Fabricar";
					taiProdutos.Header = "Insumos";
					lblQtdeInsumo.Label = "Qtde";
					lblQtdeInsumo.AddColonToLabel = true;
					lblQtdeEst.Label = "Estimativa de fabricação";
					chkBaixarEstoque.Visibility = chkAlterarComposicao.Visibility = Visibility.Visible;
					colQtde.Visible = true;
					break;
				// DESAGREGACAO enters lines as percentages, so it shows the loss tab, the running
				// percentage total and the calculated-quantity column.
				case ProdutoComposicao.TIPO.DESAGREGACAO:
					Title = "Cadastro de desagregações";
					lblCodigoProduto.Label = "Desagregar";
					taiProdutos.Header = "Produtos finais";
					lblQtdeInsumo.Label = "%";
					taiPerdas.Visibility = llgTotalPercentual.Visibility = lblQtdeEstDesagregacao.Visibility = lblQtdeCalculadaInsumo.Visibility = Visibility.Visible;
					colQtdeCalculada.Visible = colPerc.Visible = true;
					break;
			}
		}
		/// <summary>
		/// Reads from selObject, so callers assign selObject before calling.
		/// </summary>
		private void fillForm(ProdutoComposicao o)
		{
			// A saved composition (non-empty Ide) keeps its stored mode; an unsaved one takes the
			// mode currently chosen in the combo.
			tipoComposicao = (ProdutoComposicao.TIPO)(selObject.Ide.isNotEmpty() ? selObject.Tipo : cbTipoComposicao.getIntValue());
			fillProduto();
			fillListInsumos();
			switch (tipoComposicao)
			{
				case ProdutoComposicao.TIPO.COMPOSICAO:
					// The estimate is formatted with the product's quantity mask, so it shows that
					// product's number of decimals.
					txtQtdeEstimada.EditValue = selObject.QtdeEstimada.ToString(selObject.Produto.getMaskQtde);
					break;
				case ProdutoComposicao.TIPO.DESAGREGACAO:
					txtQtdeEstimadaDesagregacao.EditValue = selObject.QtdeEstimada.ToString(selObject.Produto.getMaskQtde);
					break;
			}
			chkBaixarEstoque.IsChecked = selObject.BaixarEstoque;
			chkAlterarComposicao.IsChecked = selObject.AlterarComposicao;
			cbModoQuantidade.selectIndexFromStringValue(selObject.TipoBaixaComposicao.ToString());
			// The mode combo stays editable only for compositions not yet saved.
			cbTipoComposicao.IsEnabled = selObject.Ide.isEmpty();
			if (selObject.Tipo.isNotZero())
				cbTipoComposicao.selectIndexFromIntValue(selObject.Tipo);
		}
		/// <summary>
		/// Resets the window to a blank composition of the current mode. tipoComposicao itself is
		/// kept, so BiNovo and F5 start over in the same mode.
		/// </summary>
		private void clearForm()
		{
			txtCodProduto.EditValue = txtCodInsumo.EditValue = string.Empty;
			txtCodProduto.IsEnabled = txtCodInsumo.IsEnabled = true;
			lblProduto__Nome.Label = string.Empty;
			txtQtdeInsumo.EditValue = txtQtdeEstimada.EditValue = txtQtdeEstimadaDesagregacao.EditValue = 0.00M;
			chkBaixarEstoque.IsChecked = false;
			lblQtdeEst.Visibility = Visibility.Collapsed;
			chkAlterarComposicao.IsChecked = false;
			chkAlterarComposicao.IsEnabled = true;
			cbModoQuantidade.Visibility = Visibility.Collapsed;
			grpRelatorios.IsVisible = false;
			cbTipoComposicao.IsEnabled = true;
			cbTipoComposicao.selectIndexFromIntValue(tipoComposicao.toInt());
			selObject = new ProdutoComposicao();
			selProduto = new Produto();
			ClearInsumo();
			fillListInsumos();
			// Focus returns to the product code field; leaving that field runs selecionaPorCodigo
			// again.
			txtCodProduto.Focus();
		}
		#endregion
		#region select código
		/// <summary>
		/// Prepares the shared search parameter for the main product: manufactured products for
		/// COMPOSICAO, disaggregable ones for DESAGREGACAO. NONE or any other mode throws before
		/// the search window opens.
		/// </summary>
		private void configurarTipoBuscaFabricadoDesagregado()
		{
			switch (tipoComposicao)
			{
				case ProdutoComposicao.TIPO.COMPOSICAO: superBuscaProdutoParameter.configBuscaFabricado(); break;
				case ProdutoComposicao.TIPO.DESAGREGACAO: superBuscaProdutoParameter.configBuscaDesagregado(); break;
				default: throw new Exception("Não foi possível identificar o tipo de busca para o produto.");
			}
			superBuscaProdutoParameter.Insumo = false;
		}
		/// <summary>
		/// Opens the product search modally. The result goes to the main product when the parameter
		/// is in a fabricated or disaggregated configuration; otherwise it goes to the loss line
		/// when perda is true, or to the input line. Picking a main product here only displays it,
		/// because loading its saved composition happens in selecionaPorCodigo.
		/// </summary>
		private void callSearchProduto(string start_filtro, bool perda = false)
		{
			bStatus.Content = string.Empty;
			using (ProdutoSearchUI form = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PRODUCAO))
			{
				form.ShowDialog();
				if (superBuscaProdutoParameter?.ProdutoFabricado == true || superBuscaProdutoParameter?.Desagregado == true)
				{
					Login.get.Last_Search_Prod = string.Empty;
					selProduto = form.selectedObject;
					fillProduto();
				}
				else
				{
					if (perda)
					{
						selPerda = form.selectedObject;
						fillPerda();
					}
					else
					{
						selInsumo = form.selectedObject;
						fillInsumo();
					}
				}
			}
		}
		/// <summary>
		/// Drops the product and all lines together; used when the typed main code is blank or
		/// rejected.
		/// </summary>
		private void clearInfoProdutos()
		{
			selProduto = new Produto();
			selObject = new ProdutoComposicao();
			fillProduto();
			fillListInsumos();
		}
		/// <summary>
		/// (Código - interno)
		/// </summary>
		private void selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto tipoProduto, bool perda = false)
		{
			bStatus.Content = string.Empty;
			if (tipoProduto.Equals(Entity.Enumerators.TipoBuscaProduto.Codigo))
			{
				if (this.txtCodProduto.DisplayText.isNotEmpty())
				{
					this.selProduto = ProdutoBLL.getAllCodigoForMovimento(this.txtCodProduto.DisplayText);
					// The saved composition is fetched before validation, but it is used only once
					// the product has passed the checks below.
					ProdutoComposicao c = ProdutoComposicaoBLL.getLightByProduto(this.selProduto);
					if (this.selProduto.Ide.isEmpty())
					{
						// Each rejection clears the product and its lines before throwing, so the
						// form does not keep a product that fails the mode's flag check.
						this.clearInfoProdutos();
						throw new Exception("Selecione um produto para fabricação.");
					}
					if (this.tipoComposicao.Equals(ProdutoComposicao.TIPO.COMPOSICAO) && !this.selProduto.Fabricado)
					{
						this.clearInfoProdutos();
						throw new Exception("O produto selecionado não está marcado para fabricação");
					}
					if (this.tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO) && !this.selProduto.Desagregado)
					{
						this.clearInfoProdutos();
						throw new Exception("O produto selecionado não está marcado para fabricação");
					}

					// Leaving the field on the product whose composition is already open keeps the
					// lines entered since it was loaded.
					if (this.selObject.Produto__Ide.Equals(this.selProduto.Ide))
					{
						this.fillProduto();
						return;
					}
					// A saved composition for this product replaces selObject, and fillForm takes
					// its stored Tipo when its Ide is set. Otherwise a new composition is started
					// for the product and the reports group is hidden.
					if (c.Produto__Ide.isNotEmpty())
					{
						this.selObject = c;
						this.fillForm(this.selObject);
						this.grpRelatorios.IsVisible = true;
					}
					else
					{
						this.selObject = new ProdutoComposicao { Produto = this.selProduto };
						this.fillForm(this.selObject);
						this.grpRelatorios.IsVisible = false;
					}
					this.fillProduto();
				}
				else
				{
					this.clearInfoProdutos();
				}
			}
			else if (tipoProduto.Equals(Entity.Enumerators.TipoBuscaProduto.Aux))
			{
				if (perda)
				{
					if (this.txtCodPerda.DisplayText.isNotEmpty())
					{
						this.selPerda = ProdutoBLL.getAllCodigoForMovimento(this.txtCodPerda.DisplayText);
						// An unknown loss code resets the field and throws; an unknown input code
						// below only resets the field.
						if (this.selPerda.Ide.isEmpty())
						{
							this.selPerda = new Produto();
							this.fillPerda();
							throw new Exception("Selecione um produto para perda");
						}

						this.fillPerda();
					}
					else
					{
						this.selPerda = new Produto();
						this.fillPerda();
					}
				}
				else
				{
					if (this.txtCodInsumo.DisplayText.isNotEmpty())
					{
						this.selInsumo = ProdutoBLL.getAllCodigoForMovimento(this.txtCodInsumo.DisplayText);
						if (this.selInsumo.Ide.isEmpty())
						{
							this.selInsumo = new Produto();
							this.fillInsumo();
						}
						this.fillInsumo();
					}
					else
					{
						this.selInsumo = new Produto();
						this.fillInsumo();
					}
				}
			}
		}
		/// <summary>
		/// The Down arrow in the product code field opens the search in main-product mode.
		/// </summary>
		private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key.Equals(Key.Down))
				{
					configurarTipoBuscaFabricadoDesagregado();
					callSearchProduto(txtCodProduto.getStringValue(), false);
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		#endregion
		#region fill info
		/// <summary>
		/// Shows the main product's code and name and gives the estimate field of the current mode
		/// that product's quantity mask.
		/// </summary>
		private void fillProduto()
		{
			txtCodProduto.EditValue = selProduto.getCodigo_PadraoFilial;
			lblProduto__Nome.Label = selProduto.getNome;
			switch (tipoComposicao)
			{
				case ProdutoComposicao.TIPO.COMPOSICAO:
					txtQtdeEstimada.Mask = selProduto.getMaskQtde;
					break;
				case ProdutoComposicao.TIPO.DESAGREGACAO:
					txtQtdeEstimadaDesagregacao.Mask = selProduto.getMaskQtde;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Leaving the field resolves the code. Pressing Enter and then tabbing away runs
		/// selecionaPorCodigo twice, and the second run meets the same product as selObject and
		/// keeps its lines.
		/// </summary>
		private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Codigo);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// select pressionar enter
		/// </summary>
		private void txtCodProduto_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				try
				{
					selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Codigo);
				}
				catch (Exception ex)
				{
					bStatus.Content = ex.getExceptionMessage();
				}
			}
		}
		/// <summary>
		/// Button form of the Down-arrow search on the product code.
		/// </summary>
		private void searchProduto_Click(object sender, RoutedEventArgs e)
		{
			configurarTipoBuscaFabricadoDesagregado();
			callSearchProduto(txtCodProduto.getStringValue());
		}
		/// <summary>
		/// Creates a product in ProdutoUI and accepts it only if it carries the flag of the current
		/// mode; a rejected product is replaced by an empty one before the error shows. An accepted
		/// product is only displayed here and becomes selObject.Produto when saveForm runs.
		/// </summary>
		private void newProduto_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (ProdutoUI form = new ProdutoUI())
				{
					if (form.ShowDialog().Value)
					{
						selProduto = form.obj;
						if (!selProduto.Fabricado && tipoComposicao.Equals(ProdutoComposicao.TIPO.COMPOSICAO))
						{
							selProduto = new Produto();
							throw new Exception("O produto selecionado não está marcado para fabricação");
						}
						if (!selProduto.Desagregado && tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO))
						{
							selProduto = new Produto();
							throw new Exception("O produto selecionado não está marcado para desagregação");
						}
						fillProduto();
					}
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		#region Insumos
		/// <summary>
		/// Adds a line for selInsumo or, when an active line for the same product already exists,
		/// overwrites its quantity. For an existing line the percentage check receives only the
		/// change: a line at 30 set to 50 is checked with 20. New lines take the next line number
		/// and the current DESAGREGACAO estimate, with type INSUMO in COMPOSICAO and PRODUTOFINAL
		/// otherwise.
		/// </summary>
		private void addInsumo()
		{
			try
			{
				validaAddInsumo();
				if (selObject.OnlyInsumosOrProdutoFinalAtivos.Exists(i => i.Produto.Ide.Equals(selInsumo.Ide)))
				{
					var oInsumo = selObject.OnlyInsumosOrProdutoFinalAtivos.Where(i => i.Produto.Ide.Equals(selInsumo.Ide)).FirstOrDefault();
					ProdutoComposicaoBLL.validTotalPercentualDesagregacao(selObject, txtQtdeInsumo.getDecimalValue() - oInsumo.Qtde);
					oInsumo.Qtde = txtQtdeInsumo.getDecimalValue();
				}
				else
				{
					ProdutoComposicaoBLL.validTotalPercentualDesagregacao(selObject, txtQtdeInsumo.getDecimalValue());
					ProdutoInsumo i = new ProdutoInsumo();
					i.Desagregacao__Qtde = this.txtQtdeEstimadaDesagregacao.getDecimalValue();
					i.Produto = this.selInsumo;
					i.Qtde = this.txtQtdeInsumo.getDecimalValue();
					i.Linha = this.selObject.getNextLinha();
					i.Tipo = tipoComposicao.Equals(ProdutoComposicao.TIPO.COMPOSICAO) ? TIPO.INSUMO.toInt() : TIPO.PRODUTOFINAL.toInt();
					selObject.AddInsumo(i);
				}
				// Only on success is the grid rebound and the entry fields cleared. After a
				// validation error they keep their values for correction.
				fillListInsumos();
				ClearInsumo();
				txtCodInsumo.Focus();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Throws on the first rule that fails: no input code, the input being the composition's
		/// own product, a manufactured input whose own composition does not deduct stock, or a
		/// blank or non-positive quantity. The quantity message names a quantity in COMPOSICAO and
		/// a percentage in DESAGREGACAO.
		/// </summary>
		private void validaAddInsumo()
		{
			if (this.selInsumo.Codigo.isEmpty())
				throw new ExceptionFP("Não é possível adicionar produtos fabricados como insumos");
			if (this.selProduto.Ide.Equals(this.selInsumo.Ide))
				throw new ExceptionFP("Não é possível lançar o produto da composição como insumo dele mesmo");
			if (this.selInsumo.Fabricado)
			{
				// Only manufactured inputs trigger a lookup of their own composition header.
				ProdutoComposicao c = ProdutoComposicaoBLL.getHeaderComposicao(selInsumo.Ide);
				if (!c.BaixarEstoque)
					throw new ExceptionFP("Só é possível incluir produtos fabricados que possuem baixa por ordem de produção");
			}
			if (this.txtQtdeInsumo.DisplayText.isEmpty() || this.txtQtdeInsumo.getDecimalValue() <= 0)
			{
				switch (tipoComposicao)
				{
					case ProdutoComposicao.TIPO.COMPOSICAO:
						throw new ExceptionFP("A quantidade é obrigatória");
					case ProdutoComposicao.TIPO.DESAGREGACAO:
						throw new ExceptionFP("O percentual é obrigatório");
				}
			}
		}
		/// <summary>
		/// Asks for a line number and removes that line only when the number does not exceed the
		/// count of active lines. The grid is rebound even when nothing was removed, and cancelling
		/// the popup changes nothing.
		/// </summary>
		private void callRemoveInsumo()
		{
			using (Popup_Remove w = new Popup_Remove())
			{
				if (w.ShowDialog().Value)
				{
					int itemCode = w.Linha;
					if (itemCode <= selObject.OnlyInsumosOrProdutoFinalAtivos.Count)
						selObject.RemoveInsumo(itemCode);
					fillListInsumos();
					txtCodInsumo.Focus();
				}
			}
		}
		/// <summary>
		/// Every call resets both quantity fields to 0, so selecting or looking up an input
		/// discards any quantity already typed. Callers that need a quantity set it afterwards.
		/// </summary>
		private void fillInsumo()
		{
			txtCodInsumo.EditValue = selInsumo.getCodigo_PadraoFilial;
			lblInsumo__Nome.Label = selInsumo.getNome;
			txtQtdeInsumo.Mask = txtQtdeCalculadaInsumo.Mask = selInsumo.getMaskQtde;
			txtQtdeInsumo.EditValue = txtQtdeCalculadaInsumo.EditValue = 0M;
		}
		private void ClearInsumo()
		{
			selInsumo = new Produto();
			fillInsumo();
			bStatus.Content = string.Empty;
		}
		/// <summary>
		/// Enter with a code is a quick add. The lookup zeroes the quantity through fillInsumo, so
		/// the quantity is set to 1 only after the lookup, and then the line is added. In
		/// DESAGREGACAO that 1 is a percentage.
		/// </summary>
		private void txtCodInsumo_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key.Equals(Key.Down))
				{
					superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
					callSearchProduto(txtCodInsumo.getStringValue());
				}
				else if (e.Key.Equals(Key.Return) && this.txtCodInsumo.DisplayText.isNotEmpty())
				{
					selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Aux);
					txtQtdeInsumo.EditValue = 1;
					addInsumo();
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void txtCodInsumo_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Aux);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// A double-click loads the row into the entry fields for editing.
		/// </summary>
		private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
		{
			callEditInsumo();
		}
		private void txtCodInsumo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				try
				{
					selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Aux);
				}
				catch (Exception ex)
				{
					bStatus.Content = ex.getExceptionMessage();
				}

			}
		}
		private void searchInsumo_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				superBuscaProdutoParameter.configBuscaComInsumoSemFabricadoDesagregado();
				callSearchProduto(txtCodInsumo.getStringValue());
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void newInsumo_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (ProdutoUI form = new ProdutoUI())
				{
					bool result = form.ShowDialog().Value;
					if (result)
					{
						this.selInsumo = form.obj;
						this.fillInsumo();
					}
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Sorts the lines by line number and rebinds the grid of the current mode. COMPOSICAO
		/// shows the inputs; DESAGREGACAO shows the final products, the loss grid and the
		/// percentage total. Called after every change to the lines.
		/// </summary>
		private void fillListInsumos()
		{
			this.selObject.Insumos = this.selObject.Insumos.OrderBy(i => i.Linha).ToList();

			switch (tipoComposicao)
			{
				case ProdutoComposicao.TIPO.COMPOSICAO:
					this.gridInsumos.ItemsSource = this.selObject.InsumosAtivos;
					break;
				case ProdutoComposicao.TIPO.DESAGREGACAO:
					this.gridInsumos.ItemsSource = this.selObject.ProdutosFinaisAtivos;
					this.gridPerdas.ItemsSource = this.selObject.PerdasAtivas;
					this.fillTotalPercentual();
					break;
			}

			this.gridInsumos.RefreshData();
		}

		/// <summary>
		/// Sums the quantities of the active disaggregation items and shows the total with two
		/// decimals in the current culture. For items of 60 and 25.5 it shows 85.50, or 85,50 under
		/// a comma-decimal culture.
		/// </summary>
		private void fillTotalPercentual()
		{
			lblTotalPercentual.Label = this.selObject.ItensDesagregacaoAtivos.Sum(i => i.Qtde).ToString("n2");
		}

		/// <summary>
		/// Editing needs exactly one selected row; none or several throw.
		/// </summary>
		private void validSelectedRow()
		{
			if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
				throw new Exception("Selecione um registro.");
		}

		private void btnRemoveInsumo_Click(object sender, RoutedEventArgs e)
		{
			callRemoveInsumo();
		}
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			addInsumo();
		}
		/// <summary>
		/// controle de qtde de insumos
		/// </summary>
		private void TxtQtdeInsumo_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				setCalculatedQtdeProdutoFinal();
				if (e.Key.Equals(Key.Return))
					addInsumo();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// seta o  valor percentual no campo calculado
		/// </summary>
		private void TxtQtdeCalculadaInsumo_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				setPercProdutoFinal();
				if (e.Key.Equals(Key.Return))
					addInsumo();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Only in DESAGREGACAO: derives the percentage field from the calculated quantity and the
		/// estimated quantity.
		/// </summary>
		private void setPercProdutoFinal()
		{
			if (tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO))
				txtQtdeInsumo.EditValue = DecimalExtensions.getPercentual_Do_Valor(txtQtdeEstimadaDesagregacao.getDecimalValue(), txtQtdeCalculadaInsumo.getDecimalValue());
		}
		/// <summary>
		/// Only in DESAGREGACAO: derives the quantity from the estimate and the percentage. It
		/// passes the input product's Qtde_Decimal and MidpointRounding.ToEven, under which a value
		/// exactly halfway goes to the even digit, as 0.125 to 0.12 at two places.
		/// </summary>
		private void setCalculatedQtdeProdutoFinal()
		{
			if (ProdutoComposicao.TIPO.DESAGREGACAO.Equals(tipoComposicao))
			{
				txtQtdeCalculadaInsumo.EditValue = DecimalExtensions.calcValorDesconto(
					txtQtdeEstimadaDesagregacao.getDecimalValue(),
					txtQtdeInsumo.getDecimalValue(),
					selInsumo.Qtde_Decimal,
					MidpointRounding.ToEven);
			}
		}
		/// <summary>
		/// Order matters here: the percentage is derived from the quantity that was recomputed a
		/// line earlier.
		/// </summary>
		private void TxtQtdeEstimadaDesagregacao_KeyUp(object sender, KeyEventArgs e)
		{
			setCalculatedQtdeProdutoFinal();
			setPercProdutoFinal();
		}
		#endregion

		#region eventos
		private void BiSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.saveForm();
		}
		private void BiNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.clearForm();
		}
		private void BiImprimir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			this.callImprimir();
		}
		private void BiFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			Close();
		}
		/// <summary>
		/// F4 prints only while the reports group is visible, which is after a save or once a saved
		/// composition is loaded.
		/// </summary>
		private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.F2))
				this.saveForm();
			else if (e.Key.Equals(Key.F4) && this.grpRelatorios.IsVisible)
				this.callImprimir();
			else if (e.Key.Equals(Key.F5))
				this.clearForm();
			else if (e.Key.Equals(Key.Escape))
				this.Close();
		}
		/// <summary>
		/// Loads the selected row back into the entry fields. fillInsumo zeroes the quantity, so
		/// the line's quantity is written afterwards. First throws when no active line matches the
		/// code, and that message goes to the status bar. Adding again then overwrites the line in
		/// addInsumo.
		/// </summary>
		private void callEditInsumo()
		{
			bStatus.Content = string.Empty;
			try
			{
				validSelectedRow();
				var code = Entity.Extensions.getStringValueFromSelectedItem(gridInsumos, "Produto.getCodigo_PadraoFilial");
				this.selInsumo = ProdutoBLL.getAllCodigoForMovimento(code);
				this.fillInsumo();
				this.txtQtdeInsumo.EditValue = this.selObject.OnlyInsumosOrProdutoFinalAtivos.Where(i => i.ProdutoInsumo__Codigo.Equals(selInsumo.Codigo)).First().Qtde;
				if (tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO))
					this.setCalculatedQtdeProdutoFinal();
				txtQtdeInsumo.Focus();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		/// <summary>
		/// Stock deduction and composition change exclude each other: checking this box unchecks
		/// the other and locks it.
		/// </summary>
		private void chkBaixarEstoque_Checked(object sender, RoutedEventArgs e)
		{
			lblQtdeEst.Visibility = Visibility.Visible;
			chkAlterarComposicao.IsChecked = chkAlterarComposicao.IsEnabled = false;
		}

		private void chkBaixarEstoque_Unchecked(object sender, RoutedEventArgs e)
		{
			lblQtdeEst.Visibility = Visibility.Collapsed;
			chkAlterarComposicao.IsEnabled = true;
		}

		/// <summary>
		/// Checking this box unchecks stock deduction and shows the quantity mode combo that
		/// saveForm reads.
		/// </summary>
		private void chkAlterarComposicao_Checked(object sender, RoutedEventArgs e)
		{
			chkBaixarEstoque.IsChecked = false;
			cbModoQuantidade.Visibility = Visibility.Visible;
		}

		private void chkAlterarComposicao_Unchecked(object sender, RoutedEventArgs e)
		{
			cbModoQuantidade.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Switching the mode only updates tipoComposicao and the layout through configTela.
		/// </summary>
		private void CbTipoComposicao_SelectedIndexChanged(object sender, RoutedEventArgs e)
		{
			tipoComposicao = (ProdutoComposicao.TIPO)cbTipoComposicao.getIntValue();
			configTela();
		}

		private void validSelectedRowPerda()
		{
			if (this.tableViewPerda.Grid.GetSelectedRowHandles().Length != 1)
				throw new Exception("Selecione um registro.");
		}
		/// <summary>
		/// Loss counterpart of callEditInsumo. It loads the selected loss row, writes the stored
		/// percentage after fillPerda has zeroed it, then recomputes the calculated quantity.
		/// </summary>
		private void callEditPerda()
		{
			bStatus.Content = string.Empty;
			try
			{
				validSelectedRowPerda();
				var code = gridPerdas.getStringValueFromSelectedItem("Produto.getCodigo_PadraoFilial").ToString();
				this.selPerda = ProdutoBLL.get(code);
				this.fillPerda();
				this.txtQtdePerda.EditValue = this.selObject.PerdasAtivas.Where(e => e.ProdutoInsumo__Codigo.Equals(selPerda.Codigo)).First().Qtde;
				this.setCalculatedQtdePerda();
				txtQtdePerda.Focus();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void ClearPerda()
		{
			this.selPerda = new Produto();
			this.fillPerda();
			bStatus.Content = string.Empty;
		}
		#endregion

		#region insumos
		private void BtnOKPerda_Click(object sender, RoutedEventArgs e)
		{
			addPerda();
		}

		/// <summary>
		/// Down opens the search configured for losses, with perda set. Enter with a code
		/// quick-adds a loss of 1 after the lookup.
		/// </summary>
		private void TxtCodPerda_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key.Equals(Key.Down))
				{
					superBuscaProdutoParameter.configBuscaInlcuirInsumo();
					callSearchProduto(txtCodPerda.getStringValue(), true);
				}
				else if (e.Key.Equals(Key.Return) && txtCodPerda.getStringValue().isNotEmpty())
				{
					selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Aux, true);
					txtQtdePerda.EditValue = 1;
					addPerda();
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void fillPerda()
		{
			txtCodPerda.EditValue = selPerda.getCodigo_PadraoFilial;
			lblPerda__Nome.Label = selPerda.getNome;
			txtQtdePerda.Mask = txtQtdeCalculadaPerda.Mask = selPerda.getMaskQtde;
			txtQtdePerda.EditValue = txtQtdeCalculadaPerda.EditValue = 0M;
		}
		/// <summary>
		/// Same add-or-update flow as addInsumo, applied to the active loss lines. An existing line
		/// is checked on the difference only, and new lines are typed PERDA and numbered with
		/// getNextLinhaPerda.
		/// </summary>
		private void addPerda()
		{
			try
			{
				validaAddPerda();
				if (selObject.PerdasAtivas.Exists(i => i.Produto.Ide.Equals(selPerda.Ide)))
				{
					var oPerda = selObject.PerdasAtivas.Where(i => i.Produto.Ide.Equals(selPerda.Ide)).FirstOrDefault();
					ProdutoComposicaoBLL.validTotalPercentualDesagregacao(selObject, txtQtdePerda.getDecimalValue() - oPerda.Qtde);
					// An existing line is marked PERDA again whenever its quantity is updated.
					oPerda.Tipo = (int)TIPO.PERDA;
					oPerda.Qtde = txtQtdePerda.getDecimalValue();
				}
				else
				{
					ProdutoComposicaoBLL.validTotalPercentualDesagregacao(selObject, txtQtdePerda.getDecimalValue());
					ProdutoInsumo i = new ProdutoInsumo();
					i.Desagregacao__Qtde = this.txtQtdeEstimadaDesagregacao.getDecimalValue();
					i.Produto = this.selPerda;
					i.Qtde = this.txtQtdePerda.getDecimalValue();
					i.Linha = this.selObject.getNextLinhaPerda();
					i.Tipo = (int)TIPO.PERDA;
					this.selObject.AddInsumo(i);
				}
				this.fillListInsumos();
				ClearPerda();
				txtCodPerda.Focus();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Throws when no loss product is chosen, when it is the disaggregated product itself, when
		/// it is manufactured (using the exception's default message), or when its quantity is
		/// blank or not positive.
		/// </summary>
		private void validaAddPerda()
		{
			if (selPerda.Ide.isEmpty())
				throw new ExceptionFP("O produto de perda é obrigatório");
			if (this.selProduto.Ide.Equals(this.selPerda.Ide))
				throw new ExceptionFP("Não é possível lançar o produto da desagregação como perda dele mesmo.");
			if (this.selPerda.Fabricado)
				throw new ExceptionFP();
			if (txtQtdePerda.DisplayText.isEmpty() || txtQtdePerda.getDecimalValue() <= 0)
				throw new ExceptionFP("A quantidade é obrigatória");
		}
		private void TxtCodPerda_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				selecionaPorCodigo(Entity.Enumerators.TipoBuscaProduto.Aux, true);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void SearchPerda_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				superBuscaProdutoParameter.configBuscaInlcuirInsumo();
				callSearchProduto(txtCodPerda.getStringValue(), true);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void NewPerda_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (ProdutoUI form = new ProdutoUI())
				{
					if (form.ShowDialog().Value)
					{
						this.selPerda = form.obj;
						this.fillPerda();
					}
				}
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Loss counterparts of the percentage and quantity conversions, also active only in
		/// DESAGREGACAO.
		/// </summary>
		private void setPercPerda()
		{
			if (tipoComposicao.Equals(ProdutoComposicao.TIPO.DESAGREGACAO))
				txtQtdePerda.EditValue = DecimalExtensions.getPercentual_Do_Valor(txtQtdeEstimadaDesagregacao.getDecimalValue(), txtQtdeCalculadaPerda.getDecimalValue());
		}
		private void setCalculatedQtdePerda()
		{
			if (ProdutoComposicao.TIPO.DESAGREGACAO.Equals(tipoComposicao))
			{
				txtQtdeCalculadaPerda.EditValue = DecimalExtensions.calcValorDesconto(
					txtQtdeEstimadaDesagregacao.getDecimalValue(),
					txtQtdePerda.getDecimalValue(),
					selPerda.Qtde_Decimal,
					MidpointRounding.ToEven);
			}
		}
		private void TxtQtdePerda_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				setCalculatedQtdePerda();
				if (e.Key.Equals(Key.Return))
					addPerda();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		private void TxtQtdeCalculadaPerda_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				setPercPerda();
				if (e.Key.Equals(Key.Return))
					addPerda();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		/// <summary>
		/// Same flow as callRemoveInsumo, bounded by the count of active losses.
		/// </summary>
		private void callRemovePerda()
		{
			using (Popup_Remove w = new Popup_Remove())
			{
				if (w.ShowDialog().Value)
				{
					int itemCode = w.Linha;
					if (itemCode <= this.selObject.PerdasAtivas.Count)
						this.selObject.RemovePerda(itemCode);
					this.fillListInsumos();
					this.txtCodPerda.Focus();
				}
			}
		}
		private void BtnRemovePerda_Click(object sender, RoutedEventArgs e)
		{
			callRemovePerda();
		}
		private void TableViewPerda_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
		{
			callEditPerda();
		}
		#endregion

		/// <summary>
		/// Leaving the estimate field pushes the new estimate into the composition's lines through
		/// the BLL and rebinds the grids.
		/// </summary>
		private void TxtQtdeEstimadaDesagregacao_LostFocus(object sender, RoutedEventArgs e)
		{
			ProdutoComposicaoBLL.updateQtdeDesagregacao(selObject, txtQtdeEstimadaDesagregacao.getDecimalValue());
			fillListInsumos();
		}

		/// <summary>
		/// A negative estimate marks the edit invalid; zero is accepted.
		/// </summary>
		private void txtQtdeEstimadaDesagregacao_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
		{
			if (DecimalExtensions.isLessThanZero(e.Value.toDecimal(",", "."))) e.IsValid = false;
		}

		/// <summary>
		/// Parameterless delegate used to queue TextEdit.SelectAll through Dispatcher.BeginInvoke.
		/// </summary>
		private delegate void SimpleDelegate();
	}
}
