using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Ribbon;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace MibeVio.Estoque
{
	/// <summary>
	/// Lógica interna para ProdutoUI.xaml
	/// </summary>
	public partial class ProdutoUI : DXRibbonWindow, IDisposable, IComponentConnector, IStyleConnector
	{
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					((ProdutoUI)target).KeyUp += new KeyEventHandler(DXWindow_KeyUp);
					((ProdutoUI)target).PreviewKeyDown += new KeyEventHandler(DXRibbonWindow_PreviewKeyDown);
					((ProdutoUI)target).Loaded += new RoutedEventHandler(DXWindow_Loaded);
					break;
				case 2:
					this.barManager = (BarManager)target;
					break;
				case 3:
					this.bStatus = (BarStaticItem)target;
					break;
				case 4:
					this.biSalvar = (BarButtonItem)target;
					((BarItem)this.biSalvar).ItemClick += new ItemClickEventHandler(this.btnSalvar_Click);
					break;
				case 5:
					this.biSalvarContinue = (BarButtonItem)target;
					((BarItem)this.biSalvarContinue).ItemClick += new ItemClickEventHandler(this.btnSalvarContinue_Click);
					break;
				case 6:
					this.biNovo = (BarButtonItem)target;
					((BarItem)this.biNovo).ItemClick += new ItemClickEventHandler(this.btnNovo_Click);
					break;
				case 7:
					this.biCloneNew = (BarButtonItem)target;
					((BarItem)this.biCloneNew).ItemClick += new ItemClickEventHandler(this.biCloneNew_ItemClick);
					break;
				case 8:
					this.biEtiqueta = (BarButtonItem)target;
					((BarItem)this.biEtiqueta).ItemClick += new ItemClickEventHandler(this.btnEtiqueta_Click);
					break;
				case 9:
					this.biGrade = (BarButtonItem)target;
					((BarItem)this.biGrade).ItemClick += new ItemClickEventHandler(this.btnGrade_Click);
					break;
				case 10:
					this.biRemarcaPrecoByCustoPadrao = (BarButtonItem)target;
					((BarItem)this.biRemarcaPrecoByCustoPadrao).ItemClick += new ItemClickEventHandler(this.BiRemarcaPrecoByCustoPadrao_ItemClick);
					break;
				case 11:
					this.biComposicaoPreco = (BarButtonItem)target;
					((BarItem)this.biComposicaoPreco).ItemClick += new ItemClickEventHandler(this.btnComposicaoPreco_Click);
					break;
				case 12:
					this.biRecalculaMargemPorPreco = (BarButtonItem)target;
					((BarItem)this.biRecalculaMargemPorPreco).ItemClick += new ItemClickEventHandler(this.BiRecalculaMargemPorPreco_ItemClick);
					break;
				case 13:
					this.biRecalculaPrecoPorMargem = (BarButtonItem)target;
					((BarItem)this.biRecalculaPrecoPorMargem).ItemClick += new ItemClickEventHandler(this.BiRecalculaPrecoPorMargem_ItemClick);
					break;
				case 14:
					this.biHistoricoPreco = (BarButtonItem)target;
					((BarItem)this.biHistoricoPreco).ItemClick += new ItemClickEventHandler(this.BiHistoricoPreco_ItemClick);
					break;
				case 15:
					this.biConfigurar = (BarButtonItem)target;
					((BarItem)this.biConfigurar).ItemClick += new ItemClickEventHandler(this.btnConfigurar_Click);
					break;
				case 16:
					this.biClonePromocao = (BarButtonItem)target;
					((BarItem)this.biClonePromocao).ItemClick += new ItemClickEventHandler(this.biClonePromocao_ItemClick);
					break;
				case 17:
					this.biClonePromocaoRelacionados = (BarButtonItem)target;
					((BarItem)this.biClonePromocaoRelacionados).ItemClick += new ItemClickEventHandler(this.biClonePromocaoRelacionados_ItemClick);
					break;
				case 18:
					this.biVariavel = (BarButtonItem)target;
					((BarItem)this.biVariavel).ItemClick += new ItemClickEventHandler(this.biVariavel_Click);
					break;
				case 19:
					this.statusBar = (RibbonStatusBarControl)target;
					break;
				case 20:
					this.rpgOutrasOpcoes = (RibbonPageGroup)target;
					break;
				case 21:
					this.bbilEtiqueta = (BarButtonItemLink)target;
					break;
				case 22:
					this.bbilGrade = (BarButtonItemLink)target;
					break;
				case 23:
					this.bbilVariavel = (BarButtonItemLink)target;
					break;
				case 24:
					this.rpgPromocoes = (RibbonPageGroup)target;
					break;
				case 25:
					this.bbilClonePromocao = (BarButtonItemLink)target;
					break;
				case 26:
					this.bbilClonePromocaoRelacionado = (BarButtonItemLink)target;
					break;
				case 27:
					this.txtNome = (TextEdit)target;
					break;
				case 28:
					this.cbTipo = (ComboBoxEdit)target;
					break;
				case 29:
					this.tabMovimentar = (DXTabControl)target;
					this.tabMovimentar.SelectionChanged += new TabControlSelectionChangedEventHandler(this.tabMovimentar_SelectionChanged);
					break;
				case 30:
					this.tabBasico = (DXTabItem)target;
					break;
				case 31:
					this.txtCodigo = (ButtonEdit)target;
					((UIElement)this.txtCodigo).LostFocus += new RoutedEventHandler(this.txtCodigo_LostFocus);
					break;
				case 32:
					this.newCodigo = (ButtonInfo)target;
					((CommandButtonInfo)this.newCodigo).Click += new RoutedEventHandler(this.newCodigo_Click);
					break;
				case 33:
					this.txtCodigo_Fabricante1 = (ButtonEdit)target;
					break;
				case 34:
					this.newCodigo_Fabricante1 = (ButtonInfo)target;
					((CommandButtonInfo)this.newCodigo_Fabricante1).Click += new RoutedEventHandler(this.newCodigo_Fabricante1_Click);
					break;
				case 35:
					this.txtCodigo_Fabricante2 = (ButtonEdit)target;
					break;
				case 36:
					this.newCodigo_Fabricante2 = (ButtonInfo)target;
					((CommandButtonInfo)this.newCodigo_Fabricante2).Click += new RoutedEventHandler(this.newCodigo_Fabricante2_Click);
					break;
				case 37:
					this.txtCodigo_EAN = (ButtonEdit)target;
					((UIElement)this.txtCodigo_EAN).LostFocus += new RoutedEventHandler(this.txtCodigo_EAN_LostFocus);
					break;
				case 38:
					this.newCodigo_EAN = (ButtonInfo)target;
					((CommandButtonInfo)this.newCodigo_EAN).Click += new RoutedEventHandler(this.newCodigo_EAN_Click);
					break;
				case 39:
					this.gridCodigoAdicional = (GridControl)target;
					((UIElement)this.gridCodigoAdicional).PreviewKeyDown += new KeyEventHandler(this.gridCodigoAdicional_PreviewKeyDown);
					break;
				case 40:
					this.tableViewCodigoAdicional = (TableView)target;
					this.tableViewCodigoAdicional.InitNewRow += new InitNewRowEventHandler(this.tableViewCodigoAdicional_InitNewRow);
					((DataViewBase)this.tableViewCodigoAdicional).FocusedRowHandleChanged += new FocusedRowHandleChangedEventHandler(this.tableViewCodigoAdicional_FocusedRowHandleChanged);
					((GridViewBase)this.tableViewCodigoAdicional).ValidateCell += new GridCellValidationEventHandler(this.tableViewCodigoAdicional_ValidateCell);
					break;
				case 41:
					this.colIdeCodigoAdicional = (GridColumn)target;
					break;
				case 42:
					this.colProduto__IdeCodigoAdicional = (GridColumn)target;
					break;
				case 43:
					this.colCodigoAdicional = (GridColumn)target;
					break;
				case 44:
					this.txtUnidade = (ButtonEdit)target;
					((UIElement)this.txtUnidade).LostFocus += new RoutedEventHandler(this.txtUnidade_LostFocus);
					((UIElement)this.txtUnidade).PreviewKeyDown += new KeyEventHandler(this.txtUnidade_PreviewKeyDown);
					break;
				case 45:
					this.searchUnidade = (ButtonInfo)target;
					((CommandButtonInfo)this.searchUnidade).Click += new RoutedEventHandler(this.searchUnidade_Click);
					break;
				case 46:
					this.newUnidade = (ButtonInfo)target;
					((CommandButtonInfo)this.newUnidade).Click += new RoutedEventHandler(this.newUnidade_Click);
					break;
				case 47:
					this.lblUnidade = (LayoutItem)target;
					break;
				case 48:
					this.txtClasse_Imposto = (ButtonEdit)target;
					((UIElement)this.txtClasse_Imposto).LostFocus += new RoutedEventHandler(this.txtClasse_Imposto_LostFocus);
					((UIElement)this.txtClasse_Imposto).PreviewKeyDown += new KeyEventHandler(this.txtClasse_Imposto_PreviewKeyDown);
					break;
				case 49:
					this.searchCalsse_Imposto = (ButtonInfo)target;
					((CommandButtonInfo)this.searchCalsse_Imposto).Click += new RoutedEventHandler(this.searchClasse_Imposto_Click);
					break;
				case 50:
					this.btnEditarClasseImposto = (ButtonInfo)target;
					((CommandButtonInfo)this.btnEditarClasseImposto).Click += new RoutedEventHandler(this.btnEditarClasseImposto_Click);
					break;
				case 51:
					this.btnNovaClasseImposto = (ButtonInfo)target;
					((CommandButtonInfo)this.btnNovaClasseImposto).Click += new RoutedEventHandler(this.btnNovaClasseImposto_Click);
					break;
				case 52:
					this.lblClasse_Imposto__Nome = (LayoutItem)target;
					break;
				case 53:
					this.txtNCM = (ButtonEdit)target;
					((UIElement)this.txtNCM).LostFocus += new RoutedEventHandler(this.txtNCM_LostFocus);
					break;
				case 54:
					this.updateNCM = (ButtonInfo)target;
					((CommandButtonInfo)this.updateNCM).Click += new RoutedEventHandler(this.updateNCM_Click);
					break;
				case 55:
					this.lblCargaTrib = (Label)target;
					break;
				case 56:
					this.txtCEST = (ButtonEdit)target;
					((UIElement)this.txtCEST).LostFocus += new RoutedEventHandler(this.txtCEST_LostFocus);
					((UIElement)this.txtCEST).PreviewKeyDown += new KeyEventHandler(this.txtCEST_PreviewKeyDown);
					break;
				case 57:
					this.searchCEST = (ButtonInfo)target;
					((CommandButtonInfo)this.searchCEST).Click += new RoutedEventHandler(this.searchCEST_Click);
					break;
				case 58:
					this.newCEST = (ButtonInfo)target;
					((CommandButtonInfo)this.newCEST).Click += new RoutedEventHandler(this.newCEST_Click);
					break;
				case 59:
					this.lblCEST__Nome = (LayoutItem)target;
					break;
				case 60:
					this.gridPrecos = (GridControl)target;
					this.gridPrecos.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.GridPrecos_CustomColumnDisplayText);
					break;
				case 61:
					this.tableView1 = (TableView)target;
					((GridViewBase)this.tableView1).CellValueChanged += new CellValueChangedEventHandler(this.TableView1_CellValueChanged);
					((GridViewBase)this.tableView1).ShowingEditor += new ShowingEditorEventHandler(this.TableView1_ShowingEditor);
					((GridViewBase)this.tableView1).ValidateCell += new GridCellValidationEventHandler(this.TableView1_ValidateCell);
					break;
				case 62:
					this.gcIde = (GridColumn)target;
					break;
				case 63:
					this.gcTabelaIde = (GridColumn)target;
					break;
				case 64:
					this.gcPreco = (GridColumn)target;
					break;
				case 65:
					this.txtColPreco = (CalcEditSettings)target;
					break;
				case 66:
					this.tableColumnMargem = (GridControlBand)target;
					break;
				case 67:
					this.gcMargem = (GridColumn)target;
					break;
				case 68:
					this.gcMargemAtual = (GridColumn)target;
					break;
				case 69:
					this.gcMargemAtualDifValor = (GridColumn)target;
					break;
				case 70:
					this.tabObs = (DXTabItem)target;
					break;
				case 71:
					this.txtObs = (TextEdit)target;
					break;
				case 72:
					this.chkAlertaNoItem = (CheckEdit)target;
					break;
				case 73:
					this.tabAdicionais = (DXTabItem)target;
					break;
				case 74:
					this.grpMed = (LayoutGroup)target;
					break;
				case 75:
					this.txtMedAbc = (TextEdit)target;
					break;
				case 76:
					this.txtMedReg = (TextEdit)target;
					break;
				case 77:
					this.txtMedCodigoAnvisa = (TextEdit)target;
					break;
				case 78:
					this.txtMedPrincipioAtivo = (TextEdit)target;
					break;
				case 79:
					this.txtMedPMC = (SpinEdit)target;
					break;
				case 80:
					this.txtPeso_Liquido = (SpinEdit)target;
					break;
				case 81:
					this.txtPeso_Bruto = (SpinEdit)target;
					break;
				case 82:
					this.txtComprimento = (SpinEdit)target;
					break;
				case 83:
					this.txtLargura = (SpinEdit)target;
					break;
				case 84:
					this.txtAltura = (SpinEdit)target;
					break;
				case 85:
					this.txtNomeApelido = (TextEdit)target;
					break;
				case 86:
					this.chkControla_Estoque = (CheckEdit)target;
					break;
				case 87:
					this.chkFracionado = (CheckEdit)target;
					this.chkFracionado.Checked += new RoutedEventHandler(this.chkFracionado_Checked);
					((BaseEdit)this.chkFracionado).EditValueChanged += new EditValueChangedEventHandler(this.chkFracionado_EditValueChanged);
					this.chkFracionado.Unchecked += new RoutedEventHandler(this.chkFracionado_Unchecked);
					break;
				case 88:
					this.txtQtdDecimais = (SpinEdit)target;
					((BaseEdit)this.txtQtdDecimais).EditValueChanged += new EditValueChangedEventHandler(this.txtQtdDecimais_EditValueChanged);
					break;
				case 89:
					this.chkCasasDecimais = (CheckEdit)target;
					this.chkCasasDecimais.Checked += new RoutedEventHandler(this.chkCasasDecimais_Checked);
					((BaseEdit)this.chkCasasDecimais).EditValueChanged += new EditValueChangedEventHandler(this.chkCasasDecimais_EditValueChanged);
					this.chkCasasDecimais.Unchecked += new RoutedEventHandler(this.chkCasasDecimais_Unchecked);
					break;
				case 90:
					this.txtPrecoDecimais = (SpinEdit)target;
					((BaseEdit)this.txtPrecoDecimais).EditValueChanged += new EditValueChangedEventHandler(this.txtPrecoDecimais_EditValueChanged);
					break;
				case 91:
					this.chkVendaPreco = (CheckEdit)target;
					break;
				case 92:
					this.chkCompraPreco = (CheckEdit)target;
					break;
				case 93:
					this.chkBloqueado = (CheckEdit)target;
					break;
				case 94:
					this.chkBloqueadoParaVenda = (CheckEdit)target;
					break;
				case 95:
					this.chkInativo = (CheckEdit)target;
					break;
				case 96:
					this.chkComplemento = (CheckEdit)target;
					break;
				case 97:
					this.chkPreCadastro = (CheckEdit)target;
					break;
				case 98:
					this.cbVendaPorDimensao = (ComboBoxEdit)target;
					break;
				case 99:
					this.txtDesconto_Maximo_Perc = (SpinEdit)target;
					break;
				case 100:
					this.txtLocalizacao = (TextEdit)target;
					break;
				case 101:
					this.txtDataCadastro = (TextEdit)target;
					break;
				case 102:
					this.txtDataEdit = (TextEdit)target;
					break;
				case 103:
					this.txtAlteradoPor = (TextEdit)target;
					break;
				case 104:
					this.txtIde = (TextEdit)target;
					break;
				case 105:
					this.tabBalanca = (DXTabItem)target;
					break;
				case 106:
					this.grpBalanca = (LayoutControl)target;
					break;
				case 107:
					this.chkExportarBalanca = (CheckEdit)target;
					break;
				case 108:
					this.chkImprimirDataEmbalagem = (CheckEdit)target;
					break;
				case 109:
					this.chkConfirmarPeso = (CheckEdit)target;
					break;
				case 110:
					this.txtDepartamento = (TextEdit)target;
					break;
				case 111:
					this.txtValidade_Dias = (TextEdit)target;
					break;
				case 112:
					this.cbMedidaCaseira = (ComboBoxEdit)target;
					break;
				case 113:
					this.txtPorcao = (SpinEdit)target;
					break;
				case 114:
					this.txtMedidaCaseira = (SpinEdit)target;
					break;
				case 115:
					this.txtValorCalorico = (SpinEdit)target;
					break;
				case 116:
					this.txtCarboidratos = (SpinEdit)target;
					break;
				case 117:
					this.txtProteinas = (SpinEdit)target;
					break;
				case 118:
					this.txtGordurasTotais = (SpinEdit)target;
					break;
				case 119:
					this.txtGordurasSaturadas = (SpinEdit)target;
					break;
				case 120:
					this.txtGordurasTrans = (SpinEdit)target;
					break;
				case 121:
					this.txtColesterol = (SpinEdit)target;
					break;
				case 122:
					this.txtFibra = (SpinEdit)target;
					break;
				case 123:
					this.txtCalcio = (SpinEdit)target;
					break;
				case 124:
					this.txtFerro = (SpinEdit)target;
					break;
				case 125:
					this.txtSodio = (SpinEdit)target;
					break;
				case 126:
					this.cbUnidadePorcao = (ComboBoxEdit)target;
					break;
				case 127:
					this.cbMedidaCaseiraDecimal = (ComboBoxEdit)target;
					break;
				case 128:
					this.txtValorCaloricoVd = (SpinEdit)target;
					break;
				case 129:
					this.txtCarboidratosVd = (SpinEdit)target;
					break;
				case 130:
					this.txtProteinasVd = (SpinEdit)target;
					break;
				case 131:
					this.txtGordurasTotaisVd = (SpinEdit)target;
					break;
				case 132:
					this.txtGordurasSaturadasVd = (SpinEdit)target;
					break;
				case 133:
					this.txtGordurasTransVd = (SpinEdit)target;
					break;
				case 134:
					this.txtColesterolVd = (SpinEdit)target;
					break;
				case 135:
					this.txtFibraVd = (SpinEdit)target;
					break;
				case 136:
					this.txtCalcioVd = (SpinEdit)target;
					break;
				case 137:
					this.txtFerroVd = (SpinEdit)target;
					break;
				case 138:
					this.txtSodioVd = (SpinEdit)target;
					break;
				case 139:
					this.tabClassificacoes = (DXTabItem)target;
					break;
				case 140:
					this.txtClasse = (ButtonEdit)target;
					((UIElement)this.txtClasse).LostFocus += new RoutedEventHandler(this.txtClasse_LostFocus);
					((UIElement)this.txtClasse).PreviewKeyDown += new KeyEventHandler(this.txtClasse_PreviewKeyDown);
					break;
				case 141:
					this.searchClasse = (ButtonInfo)target;
					((CommandButtonInfo)this.searchClasse).Click += new RoutedEventHandler(this.searchClasse_Click);
					break;
				case 142:
					this.newClasse = (ButtonInfo)target;
					((CommandButtonInfo)this.newClasse).Click += new RoutedEventHandler(this.newClasse_Click);
					break;
				case 143:
					this.lblClasse__Nome = (LayoutItem)target;
					break;
				case 144:
					this.txtSubclasse = (ButtonEdit)target;
					((UIElement)this.txtSubclasse).LostFocus += new RoutedEventHandler(this.txtSubclasse_LostFocus);
					((UIElement)this.txtSubclasse).PreviewKeyDown += new KeyEventHandler(this.txtSubclasse_PreviewKeyDown);
					break;
				case 145:
					this.searchSubClasse = (ButtonInfo)target;
					((CommandButtonInfo)this.searchSubClasse).Click += new RoutedEventHandler(this.searchSubClasse_Click);
					break;
				case 146:
					this.newSubClasse = (ButtonInfo)target;
					((CommandButtonInfo)this.newSubClasse).Click += new RoutedEventHandler(this.newSubClasse_Click);
					break;
				case 147:
					this.lblSubclasse__Nome = (LayoutItem)target;
					break;
				case 148:
					this.txtGrupo = (ButtonEdit)target;
					((UIElement)this.txtGrupo).LostFocus += new RoutedEventHandler(this.txtGrupo_LostFocus);
					((UIElement)this.txtGrupo).PreviewKeyDown += new KeyEventHandler(this.txtGrupo_PreviewKeyDown);
					break;
				case 149:
					this.searchGrupo = (ButtonInfo)target;
					((CommandButtonInfo)this.searchGrupo).Click += new RoutedEventHandler(this.searchGrupo_Click);
					break;
				case 150:
					this.newGrupo = (ButtonInfo)target;
					((CommandButtonInfo)this.newGrupo).Click += new RoutedEventHandler(this.newGrupo_Click);
					break;
				case 151:
					this.lblGrupo__Nome = (LayoutItem)target;
					break;
				case 152:
					this.txtFamilia = (ButtonEdit)target;
					((UIElement)this.txtFamilia).LostFocus += new RoutedEventHandler(this.txtFamilia_LostFocus);
					((UIElement)this.txtFamilia).PreviewKeyDown += new KeyEventHandler(this.txtFamilia_PreviewKeyDown);
					break;
				case 153:
					this.searchFamilia = (ButtonInfo)target;
					((CommandButtonInfo)this.searchFamilia).Click += new RoutedEventHandler(this.searchFamilia_Click);
					break;
				case 154:
					this.newFamilia = (ButtonInfo)target;
					((CommandButtonInfo)this.newFamilia).Click += new RoutedEventHandler(this.newFamilia_Click);
					break;
				case 155:
					this.lblFamilia__Nome = (LayoutItem)target;
					break;
				case 156:
					this.txtMarca = (ButtonEdit)target;
					((UIElement)this.txtMarca).LostFocus += new RoutedEventHandler(this.txtMarca_LostFocus);
					((UIElement)this.txtMarca).PreviewKeyDown += new KeyEventHandler(this.txtMarca_PreviewKeyDown);
					break;
				case 157:
					this.searchMarca = (ButtonInfo)target;
					((CommandButtonInfo)this.searchMarca).Click += new RoutedEventHandler(this.searchMarca_Click);
					break;
				case 158:
					this.newMarca = (ButtonInfo)target;
					((CommandButtonInfo)this.newMarca).Click += new RoutedEventHandler(this.newMarca_Click);
					break;
				case 159:
					this.lblMarca__Nome = (LayoutItem)target;
					break;
				case 160:
					this.txtArea_Impressao = (ButtonEdit)target;
					((UIElement)this.txtArea_Impressao).LostFocus += new RoutedEventHandler(this.txtAreaImpressao_LostFocus);
					((UIElement)this.txtArea_Impressao).PreviewKeyDown += new KeyEventHandler(this.txtAreaImpressao_PreviewKeyDown);
					break;
				case 161:
					this.searchAreaImpressao = (ButtonInfo)target;
					((CommandButtonInfo)this.searchAreaImpressao).Click += new RoutedEventHandler(this.searchAreaImpressao_Click);
					break;
				case 162:
					this.newAreaImpressao = (ButtonInfo)target;
					((CommandButtonInfo)this.newAreaImpressao).Click += new RoutedEventHandler(this.newAreaImpressao_Click);
					break;
				case 163:
					this.lblArea_Impressao__Nome = (LayoutItem)target;
					break;
				case 164:
					this.txtClassificacao_Mecadologica = (ButtonEdit)target;
					((UIElement)this.txtClassificacao_Mecadologica).PreviewKeyDown += new KeyEventHandler(this.txtClassificacao_Mecadologica_PreviewKeyDown);
					break;
				case 165:
					this.searchClassificacao_Mecadologica = (ButtonInfo)target;
					((CommandButtonInfo)this.searchClassificacao_Mecadologica).Click += new RoutedEventHandler(this.searchtxtClassificacao_Mecadologica_Click);
					break;
				case 166:
					this.newClassificacao_Mecadologica = (ButtonInfo)target;
					((CommandButtonInfo)this.newClassificacao_Mecadologica).Click += new RoutedEventHandler(this.newClassificacao_Mecadologica_Click);
					break;
				case 167:
					this.removeClassificacao_Mecadologica = (ButtonInfo)target;
					((CommandButtonInfo)this.removeClassificacao_Mecadologica).Click += new RoutedEventHandler(this.removeClassificacao_Mecadologica_Click);
					break;
				case 168:
					this.lbltxtClassificacao_Mecadologica_Nome = (LayoutItem)target;
					break;
				case 169:
					this.tabComissoes = (DXTabItem)target;
					break;
				case 170:
					this.cbTipoComissao = (ComboBoxEdit)target;
					((LookUpEditBase)this.cbTipoComissao).SelectedIndexChanged += new RoutedEventHandler(this.cbTipoComissao_SelectedIndexChanged);
					break;
				case 171:
					this.grpComissaoFixa = (LayoutGroup)target;
					break;
				case 172:
					this.txtComissao_Perc = (SpinEdit)target;
					break;
				case 173:
					this.txtComissao_Valor = (SpinEdit)target;
					break;
				case 174:
					this.grpComissaoVariavel = (LayoutGroup)target;
					break;
				case 175:
					this.txtCusto = (TextEdit)target;
					break;
				case 176:
					this.txtValorInicial = (TextEdit)target;
					break;
				case 177:
					this.txtValorFinal = (TextEdit)target;
					break;
				case 178:
					this.txtMargemInicial = (SpinEdit)target;
					((UIElement)this.txtMargemInicial).LostFocus += new RoutedEventHandler(this.txtMargemInicial_LostFocus);
					break;
				case 179:
					this.txtMargemFinal = (SpinEdit)target;
					((UIElement)this.txtMargemFinal).LostFocus += new RoutedEventHandler(this.txtMargemFinal_LostFocus);
					break;
				case 180:
					this.txtComissaoVar_Perc = (SpinEdit)target;
					break;
				case 181:
					this.txtComissaoVar_Valor = (SpinEdit)target;
					break;
				case 182:
					this.btnAddComissaoVariavel = (Button)target;
					this.btnAddComissaoVariavel.Click += new RoutedEventHandler(this.btnAddComissaoVariavel_Click);
					break;
				case 183:
					this.txtIdeComissao = (TextEdit)target;
					break;
				case 184:
					this.gridComissao = (GridControl)target;
					((Control)this.gridComissao).MouseDoubleClick += new MouseButtonEventHandler(this.gridComissao_MouseDoubleClick);
					((UIElement)this.gridComissao).MouseUp += new MouseButtonEventHandler(this.gridComissao_MouseUp);
					((UIElement)this.gridComissao).PreviewKeyDown += new KeyEventHandler(this.gridComissao_PreviewKeyDown);
					break;
				case 185:
					this.tblComissao = (TableView)target;
					break;
				case 186:
					this.colIdeComissao = (GridColumn)target;
					break;
				case 187:
					this.colMargemInicial = (GridColumn)target;
					break;
				case 188:
					this.colMargemFinal = (GridColumn)target;
					break;
				case 189:
					this.colValorInicial = (GridColumn)target;
					break;
				case 190:
					this.txtColValorInicial = (TextEditSettings)target;
					break;
				case 191:
					this.colValorFinal = (GridColumn)target;
					break;
				case 192:
					this.txtColValorFinal = (TextEditSettings)target;
					break;
				case 193:
					this.colComissaoPerc = (GridColumn)target;
					break;
				case 194:
					this.colComissaoValor = (GridColumn)target;
					break;
				case 195:
					this.txtColComissaoValor = (TextEditSettings)target;
					break;
				case 196:
					this.tabEstoque = (DXTabItem)target;
					break;
				case 197:
					this.txtEstoqueMin_Filial = (TextEdit)target;
					((UIElement)this.txtEstoqueMin_Filial).PreviewKeyDown += new KeyEventHandler(this.txtEstoqueMin_Filial_PreviewKeyDown);
					break;
				case 198:
					this.txtEstoqueMin_Min = (SpinEdit)target;
					((UIElement)this.txtEstoqueMin_Min).PreviewKeyDown += new KeyEventHandler(this.txtEstoqueMin_Filial_PreviewKeyDown);
					break;
				case 199:
					this.txtEstoqueMin_Ideal = (SpinEdit)target;
					((UIElement)this.txtEstoqueMin_Ideal).PreviewKeyDown += new KeyEventHandler(this.txtEstoqueMin_Filial_PreviewKeyDown);
					break;
				case 200:
					this.btnInserir = (Button)target;
					this.btnInserir.Click += new RoutedEventHandler(this.btnInserir_Click);
					break;
				case 201:
					this.gridEstoqueMinimo = (GridControl)target;
					this.gridEstoqueMinimo.AsyncOperationCompleted += new RoutedEventHandler(this.gridControl_AsyncOperationCompleted);
					this.gridEstoqueMinimo.AsyncOperationStarted += new RoutedEventHandler(this.gridControl_AsyncOperationStarted);
					((Control)this.gridEstoqueMinimo).MouseDoubleClick += new MouseButtonEventHandler(this.gridControl_MouseDoubleClick);
					((UIElement)this.gridEstoqueMinimo).PreviewKeyDown += new KeyEventHandler(this.gridControl_PreviewKeyDown);
					break;
				case 202:
					this.tableView2 = (TableView)target;
					break;
				case 203:
					this.colFilial = (GridColumn)target;
					break;
				case 204:
					this.colEstoque_Minimo = (GridColumn)target;
					break;
				case 205:
					this.colEstoque_Ideal = (GridColumn)target;
					break;
				case 206:
					this.gcValidade = (GridControl)target;
					((UIElement)this.gcValidade).PreviewKeyDown += new KeyEventHandler(this.gcValidade_PreviewKeyDown);
					break;
				case 207:
					this.tableValidade = (TableView)target;
					((DataViewBase)this.tableValidade).FocusedRowHandleChanged += new FocusedRowHandleChangedEventHandler(this.tableValidade_FocusedRowHandleChanged);
					this.tableValidade.InitNewRow += new InitNewRowEventHandler(this.tableValidade_InitNewRow);
					((GridViewBase)this.tableValidade).RowUpdated += new RowEventHandler(this.tableValidade_RowUpdated);
					((GridViewBase)this.tableValidade).ValidateRow += new GridRowValidationEventHandler(this.tableValidade_ValidateRow);
					((GridViewBase)this.tableValidade).ValidateCell += new GridCellValidationEventHandler(this.tableValidade_ValidateCell);
					break;
				case 208:
					this.colIde = (GridColumn)target;
					break;
				case 209:
					this.colDataValidade = (GridColumn)target;
					break;
				case 210:
					this.txtEstoqueFilial = (TextEdit)target;
					break;
				case 211:
					this.txtEstoqueTodas = (TextEdit)target;
					break;
				case 212:
					this.grbFatorConversao = (LayoutGroup)target;
					break;
				case 213:
					this.txtFator = (SpinEdit)target;
					break;
				case 214:
					this.chkEditarFator = (CheckEdit)target;
					break;
				case 215:
					this.txtUnidadeFator = (ButtonEdit)target;
					((UIElement)this.txtUnidadeFator).LostFocus += new RoutedEventHandler(this.txtUnidadeFator_LostFocus);
					((UIElement)this.txtUnidadeFator).PreviewKeyDown += new KeyEventHandler(this.txtUnidadeFator_PreviewKeyDown);
					break;
				case 216:
					this.searchUnidadeFator = (ButtonInfo)target;
					((CommandButtonInfo)this.searchUnidadeFator).Click += new RoutedEventHandler(this.searchUnidadeFator_Click);
					break;
				case 217:
					this.newUnidadeFator = (ButtonInfo)target;
					((CommandButtonInfo)this.newUnidadeFator).Click += new RoutedEventHandler(this.newUnidadeFator_Click);
					break;
				case 218:
					this.lblUnidadeFator = (LayoutItem)target;
					break;
				case 219:
					this.tabFornecedores = (DXTabItem)target;
					break;
				case 220:
					this.txtFornecedor = (ButtonEdit)target;
					((UIElement)this.txtFornecedor).LostFocus += new RoutedEventHandler(this.txtFornecedor_LostFocus);
					((UIElement)this.txtFornecedor).PreviewKeyDown += new KeyEventHandler(this.txtFornecedor_PreviewKeyDown);
					break;
				case 221:
					this.searchFornecedor = (ButtonInfo)target;
					((CommandButtonInfo)this.searchFornecedor).Click += new RoutedEventHandler(this.searchFornecedor_Click);
					break;
				case 222:
					this.newFornecedor = (ButtonInfo)target;
					((CommandButtonInfo)this.newFornecedor).Click += new RoutedEventHandler(this.newFornecedor_Click);
					break;
				case 223:
					this.lblFornecedor__Nome = (LayoutItem)target;
					break;
				case 224:
					this.txtNomeFornecedor = (TextEdit)target;
					break;
				case 225:
					this.txtCodigoProduto = (TextEdit)target;
					break;
				case 226:
					this.btnInserirFornecedor = (Button)target;
					this.btnInserirFornecedor.Click += new RoutedEventHandler(this.btnInserirFornecedor_Click);
					break;
				case 227:
					this.gridFornecedores = (GridControl)target;
					((UIElement)this.gridFornecedores).PreviewKeyDown += new KeyEventHandler(this.gridFornecedores_PreviewKeyDown);
					break;
				case 228:
					this.tableviewFornecedor = (TableView)target;
					this.tableviewFornecedor.RowDoubleClick += new RowDoubleClickEventHandler(this.tableviewFornecedor_RowDoubleClick);
					break;
				case 229:
					this.colIdeFornecedor = (GridColumn)target;
					break;
				case 230:
					this.colFornecedorCodigo = (GridColumn)target;
					break;
				case 231:
					this.colFornecedor = (GridColumn)target;
					break;
				case 232:
					this.colNomeFornecedor = (GridColumn)target;
					break;
				case 233:
					this.colCodigoFornecedor = (GridColumn)target;
					break;
				case 234:
					this.txtColNome = (TextEditSettings)target;
					break;
				case 235:
					this.colGrade = (GridColumn)target;
					break;
				case 236:
					this.colTamanho = (GridColumn)target;
					break;
				case 237:
					this.colCor = (GridColumn)target;
					break;
				case 238:
					this.tabFotos = (DXTabItem)target;
					break;
				case 239:
					this.imgProduto = (ImageEdit)target;
					((BaseEdit)this.imgProduto).EditValueChanging += new EditValueChangingEventHandler(this.imgProduto_EditValueChanging);
					break;
				case 241:
					this.llyTxtUrl = (LayoutGroup)target;
					break;
				case 242:
					this.txtUrl = (ButtonEdit)target;
					break;
				case 243:
					this.btnRemoverImagemUrl = (ButtonInfo)target;
					((CommandButtonInfo)this.btnRemoverImagemUrl).Click += new RoutedEventHandler(this.btnRemoverImagemUrl_Click);
					break;
				case 244:
					this.btnDownloadImagemUrl = (ButtonInfo)target;
					((CommandButtonInfo)this.btnDownloadImagemUrl).Click += new RoutedEventHandler(this.btnDownloadImagemUrl_Click);
					break;
				case 245:
					this.chkFotoPrincipal = (CheckEdit)target;
					break;
				case 246:
					this.rbtFotoImagem = (RadioButton)target;
					this.rbtFotoImagem.Click += new RoutedEventHandler(this.rbtTipoFoto_Click);
					break;
				case 247:
					this.rbtFotoUrl = (RadioButton)target;
					this.rbtFotoUrl.Click += new RoutedEventHandler(this.rbtTipoFoto_Click);
					break;
				case 248:
					this.btnFotoNovo = (SimpleButton)target;
					((System.Windows.Controls.Primitives.ButtonBase)this.btnFotoNovo).Click += new RoutedEventHandler(this.btnFotoNovo_Click);
					break;
				case 249:
					this.btnFotoOk = (SimpleButton)target;
					((System.Windows.Controls.Primitives.ButtonBase)this.btnFotoOk).Click += new RoutedEventHandler(this.btnFotoOk_Click);
					break;
				case 250:
					this.flcImagemLista = (FlowLayoutControl)target;
					this.flcImagemLista.ItemsSizeChanged += new ValueChangedEventHandler<Size>(this.layoutImagesItemsSizeChanged);
					break;
				case 253:
					this.tabGrafico = (DXTabItem)target;
					break;
				case 254:
					this.btn90DiasEvolucaoDiaria = (Button)target;
					this.btn90DiasEvolucaoDiaria.Click += new RoutedEventHandler(this.btn90DiasEvolucaoDiaria_Click);
					break;
				case 255:
					this.btnUmAnoEvolucaoDiaria = (Button)target;
					this.btnUmAnoEvolucaoDiaria.Click += new RoutedEventHandler(this.btnUmAnoEvolucaoDiaria_Click);
					break;
				case 256:
					this.btnTodoPeriodoEvolucaoDiaria = (Button)target;
					this.btnTodoPeriodoEvolucaoDiaria.Click += new RoutedEventHandler(this.btnTodoPeriodoEvolucaoDiaria_Click);
					break;
				case 257:
					this.txtDataINGraficoDiario = (DateEdit)target;
					break;
				case 258:
					this.txtDataFNGraficoDiario = (DateEdit)target;
					break;
				case 259:
					this.btnOkEvolucaoDiaria = (Button)target;
					this.btnOkEvolucaoDiaria.Click += new RoutedEventHandler(this.btnOkEvolucaoDiaria_Click);
					break;
				case 260:
					this.chkExibirLabel = (CheckEdit)target;
					break;
				case 261:
					this.tabGraficos = (DXTabControl)target;
					break;
				case 262:
					this.chartEvolucaoDiaria = (ChartControl)target;
					break;
				case 263:
					this.chartDiaSemana = (ChartControl)target;
					break;
				case 264:
					this.chartHora = (ChartControl)target;
					break;
				case 265:
					this.chartAno = (ChartControl)target;
					break;
				case 266:
					this.gridTilesGrafico = (GridControl)target;
					break;
				case 267:
					this.view = (CardView)target;
					break;
				case 268:
					this.tabHistorico = (DXTabItem)target;
					break;
				case 269:
					this.llgSelecionaGradeHistorico = (LayoutGroup)target;
					break;
				case 270:
					this.btnSelecionaGrade = (Button)target;
					this.btnSelecionaGrade.Click += new RoutedEventHandler(this.btnSelecionaGrade_Click);
					break;
				case 271:
					this.lblGrade__Nome = (LayoutItem)target;
					break;
				case 272:
					this.txtFilial = (ButtonEdit)target;
					((UIElement)this.txtFilial).LostFocus += new RoutedEventHandler(this.txtFilial_LostFocus);
					((UIElement)this.txtFilial).PreviewKeyDown += new KeyEventHandler(this.txtFilial_PreviewKeyDown);
					break;
				case 273:
					this.searchFilial = (ButtonInfo)target;
					((CommandButtonInfo)this.searchFilial).Click += new RoutedEventHandler(this.searchFilial_Click);
					break;
				case 274:
					this.lblFilial__Nome = (LayoutItem)target;
					break;
				case 275:
					this.txtDataINMovimento = (DateEdit)target;
					break;
				case 276:
					this.txtDataFNMovimento = (DateEdit)target;
					break;
				case 277:
					this.btnVisualizarMovimento = (Button)target;
					this.btnVisualizarMovimento.Click += new RoutedEventHandler(this.btnVisualizarMovimento_Click);
					break;
				case 278:
					this.gcMovimento = (GridControl)target;
					this.gcMovimento.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.GcMovimento_CustomColumnDisplayText);
					break;
				case 279:
					this.tableViewMovimento = (TableView)target;
					this.tableViewMovimento.RowDoubleClick += new RowDoubleClickEventHandler(this.tableViewMovimento_RowDoubleClick);
					break;
				case 280:
					this.colIdeMovimentoProduto = (GridColumn)target;
					break;
				case 281:
					this.colTipoMovProduto = (GridColumn)target;
					break;
				case 282:
					this.colIdeMovimento = (GridColumn)target;
					break;
				case 283:
					this.colTransfMovimentoIde = (GridColumn)target;
					break;
				case 284:
					this.colData = (GridColumn)target;
					break;
				case 285:
					this.colLinha = (GridColumn)target;
					break;
				case 286:
					this.colTipo_OperacaoMovimento = (GridColumn)target;
					break;
				case 287:
					this.colSequencia = (GridColumn)target;
					break;
				case 288:
					this.colSaldoAnteriorMovimento = (GridColumn)target;
					break;
				case 289:
					this.colQtdeMovimento = (GridColumn)target;
					break;
				case 290:
					this.colSaldoFinalMovimento = (GridColumn)target;
					break;
				case 291:
					this.colValor_Unit = (GridColumn)target;
					break;
				case 292:
					this.colValor_Final = (GridColumn)target;
					break;
				case 293:
					this.tabImposto = (DXTabItem)target;
					break;
				case 294:
					this.chkAlterarImpostos = (CheckEdit)target;
					break;
				case 295:
					this.grbUnidadeTributavel = (LayoutGroup)target;
					break;
				case 296:
					this.txtFatorTributavel = (SpinEdit)target;
					break;
				case 297:
					this.txtUnidadeTributavel = (ButtonEdit)target;
					((UIElement)this.txtUnidadeTributavel).LostFocus += new RoutedEventHandler(this.TxtUnidadeTributabel_LostFocus);
					((UIElement)this.txtUnidadeTributavel).KeyUp += new KeyEventHandler(this.TxtUnidadeTributabel_KeyUp);
					break;
				case 298:
					this.searchUnidadeTributavel = (ButtonInfo)target;
					((CommandButtonInfo)this.searchUnidadeTributavel).Click += new RoutedEventHandler(this.SearchUnidadeTributavel_Click);
					break;
				case 299:
					this.newUnidadeTributavel = (ButtonInfo)target;
					((CommandButtonInfo)this.newUnidadeTributavel).Click += new RoutedEventHandler(this.NewUnidadeTributavel_Click);
					break;
				case 300:
					this.lblUnidadeTributavel = (LayoutItem)target;
					break;
				case 301:
					this.grpProdEsp = (LayoutGroup)target;
					break;
				case 302:
					this.cbProdEspecifico = (ComboBoxEdit)target;
					((LookUpEditBase)this.cbProdEspecifico).SelectedIndexChanged += new RoutedEventHandler(this.cbProdEspecifico_SelectedIndexChanged);
					break;
				case 303:
					this.cbUF = (ComboBoxEdit)target;
					break;
				case 304:
					this.llyComb = (LayoutGroup)target;
					break;
				case 305:
					this.txtCodAnp = (TextEdit)target;
					break;
				case 306:
					this.txtDesc_ANP = (TextEdit)target;
					break;
				case 307:
					this.txtGLP = (SpinEdit)target;
					break;
				case 308:
					this.txtValor_Partida = (SpinEdit)target;
					break;
				case 309:
					this.txtGNn = (SpinEdit)target;
					break;
				case 310:
					this.txtGNi = (SpinEdit)target;
					break;
				case 311:
					this.grpOrigem = (LayoutGroup)target;
					break;
				case 312:
					this.cbOrigem = (ComboBoxEdit)target;
					break;
				case 313:
					this.grpOsrigem = (LayoutGroup)target;
					break;
				case 314:
					this.txtNomeNF = (TextEdit)target;
					break;
				case 315:
					this.cbIndicador_Escala = (ComboBoxEdit)target;
					break;
				case 316:
					this.txtCNPJ_Fabricante = (TextEdit)target;
					break;
				case 317:
					this.txtCodigo_Beneficio_UF = (TextEdit)target;
					break;
				case 318:
					this.txtxPed = (TextEdit)target;
					break;
				case 319:
					this.txtnItemPed = (TextEdit)target;
					break;
				case 320:
					this.txtNatRecPisCofins = (TextEdit)target;
					break;
				case 321:
					this.txtCodigoServico = (TextEdit)target;
					break;
				case 322:
					this.txtCodTributacaoServico = (TextEdit)target;
					break;
				case 323:
					this.txtNomeServico = (TextEdit)target;
					break;
				case 324:
					this.txtCnaeServico = (TextEdit)target;
					break;
				case 325:
					this.cbAnexoSimplesNacional = (ComboBoxEdit)target;
					break;
				case 326:
					this.tabPromocao = (DXTabItem)target;
					break;
				case 327:
					this.cbTipoPromocao = (ComboBoxEdit)target;
					((LookUpEditBase)this.cbTipoPromocao).SelectedIndexChanged += new RoutedEventHandler(this.cbTipoPromocao_SelectedIndexChanged);
					break;
				case 328:
					this.grpPromocao = (LayoutGroup)target;
					break;
				case 329:
					this.cbTabelaPromocao = (ComboBoxEdit)target;
					((LookUpEditBase)this.cbTabelaPromocao).SelectedIndexChanged += new RoutedEventHandler(this.cbTabelaPromocao_SelectedIndexChanged);
					break;
				case 330:
					this.lygData = (LayoutGroup)target;
					break;
				case 331:
					this.txtDataINPromo = (DateEdit)target;
					break;
				case 332:
					this.txtDataFNPromo = (DateEdit)target;
					break;
				case 333:
					this.lygDiasEHora = (LayoutGroup)target;
					break;
				case 334:
					this.chkTodos = (CheckEdit)target;
					((BaseEdit)this.chkTodos).EditValueChanged += new EditValueChangedEventHandler(this.chkTodos_EditValueChanged);
					break;
				case 335:
					this.chkSegunda = (CheckEdit)target;
					break;
				case 336:
					this.chkTerca = (CheckEdit)target;
					break;
				case 337:
					this.chkQuarta = (CheckEdit)target;
					break;
				case 338:
					this.chkQuinta = (CheckEdit)target;
					break;
				case 339:
					this.chkSexta = (CheckEdit)target;
					break;
				case 340:
					this.chkSabado = (CheckEdit)target;
					break;
				case 341:
					this.chkDomingo = (CheckEdit)target;
					break;
				case 342:
					this.txtHoraINPromo = (TextEdit)target;
					break;
				case 343:
					this.txtHoraFNPromo = (TextEdit)target;
					break;
				case 344:
					this.btnHelpHoraPromo = (Button)target;
					break;
				case 345:
					this.litQtdePromocao = (LayoutItem)target;
					break;
				case 346:
					this.txtPromocaoQtde = (SpinEdit)target;
					((UIElement)this.txtPromocaoQtde).LostFocus += new RoutedEventHandler(this.txtMargemInicial_LostFocus);
					((UIElement)this.txtPromocaoQtde).PreviewKeyDown += new KeyEventHandler(this.txtPromocaoQtde_PreviewKeyDown);
					break;
				case 347:
					this.litQtdeAPagar = (LayoutItem)target;
					break;
				case 348:
					this.txtPromocaoQtdeAPagar = (SpinEdit)target;
					((UIElement)this.txtPromocaoQtdeAPagar).LostFocus += new RoutedEventHandler(this.txtMargemInicial_LostFocus);
					((UIElement)this.txtPromocaoQtdeAPagar).PreviewKeyDown += new KeyEventHandler(this.txtPromocaoQtde_PreviewKeyDown);
					break;
				case 349:
					this.litPromocaoDescontoPerc = (LayoutItem)target;
					break;
				case 350:
					this.txtPromocaoDescontoPerc = (SpinEdit)target;
					((UIElement)this.txtPromocaoDescontoPerc).KeyUp += new KeyEventHandler(this.txtPromocaoDescontoValor_KeyUp);
					((UIElement)this.txtPromocaoDescontoPerc).PreviewKeyDown += new KeyEventHandler(this.txtPromocaoQtde_PreviewKeyDown);
					break;
				case 351:
					this.litPromocaoDescontoValor = (LayoutItem)target;
					break;
				case 352:
					this.txtPromocaoDescontoValor = (SpinEdit)target;
					((UIElement)this.txtPromocaoDescontoValor).KeyUp += new KeyEventHandler(this.txtPromocaoDescontoValor_KeyUp);
					((UIElement)this.txtPromocaoDescontoValor).PreviewKeyDown += new KeyEventHandler(this.txtPromocaoQtde_PreviewKeyDown);
					break;
				case 353:
					this.txtPromocaoQtdeMaxima = (SpinEdit)target;
					((UIElement)this.txtPromocaoQtdeMaxima).KeyUp += new KeyEventHandler(this.txtPromocaoDescontoValor_KeyUp);
					((UIElement)this.txtPromocaoQtdeMaxima).PreviewKeyDown += new KeyEventHandler(this.txtPromocaoQtde_PreviewKeyDown);
					break;
				case 354:
					this.txtPromoPrecoCalculado = (SpinEdit)target;
					break;
				case 355:
					this.btnAddPromocao = (Button)target;
					this.btnAddPromocao.Click += new RoutedEventHandler(this.btnAddPromocao_Click);
					break;
				case 356:
					this.gridPromocao = (GridControl)target;
					((UIElement)this.gridPromocao).PreviewKeyDown += new KeyEventHandler(this.gridPromocao_PreviewKeyDown);
					break;
				case 357:
					this.tblPromocao = (TableView)target;
					break;
				case 358:
					this.colIdePromocao = (GridColumn)target;
					break;
				case 359:
					this.colTabelaPrecoPromocao = (GridColumn)target;
					break;
				case 360:
					this.colPromocaoDataIN = (GridColumn)target;
					break;
				case 361:
					this.colPromocaoDataFN = (GridColumn)target;
					break;
				case 362:
					this.colPromocaoHoraIN = (GridColumn)target;
					break;
				case 363:
					this.colPromocaoHoraFN = (GridColumn)target;
					break;
				case 364:
					this.colPromocaoDia_Semana = (GridColumn)target;
					break;
				case 365:
					this.colPromocaoQtde = (GridColumn)target;
					break;
				case 366:
					this.colPromocaoQtdeAPagar = (GridColumn)target;
					break;
				case 367:
					this.colPromocaoQtdeMaxima = (GridColumn)target;
					break;
				case 368:
					this.colPromocaoPerc = (GridColumn)target;
					break;
				case 369:
					this.colPromocaoValor = (GridColumn)target;
					break;
				case 370:
					this.tabRelacionados = (DXTabItem)target;
					break;
				case 371:
					this.txtProduto_Relacionado = (ButtonEdit)target;
					((UIElement)this.txtProduto_Relacionado).LostFocus += new RoutedEventHandler(this.txtProduto_Relacionado_LostFocus);
					((UIElement)this.txtProduto_Relacionado).PreviewKeyDown += new KeyEventHandler(this.txtProduto_Relacionado_PreviewKeyDown);
					break;
				case 372:
					this.searchProduto_Relacionado = (ButtonInfo)target;
					((CommandButtonInfo)this.searchProduto_Relacionado).Click += new RoutedEventHandler(this.searchProduto_Relacionado_Click);
					break;
				case 373:
					this.lblProduto_RelacionadoNome = (LayoutItem)target;
					break;
				case 374:
					this.btnRelacionar_Produto = (Button)target;
					this.btnRelacionar_Produto.Click += new RoutedEventHandler(this.btnRelacionar_Produto_Click);
					break;
				case 375:
					this.btnRemover_Relacao = (Button)target;
					this.btnRemover_Relacao.Click += new RoutedEventHandler(this.btnRemover_Relacao_Click);
					break;
				case 376:
					this.gridProdutos_Relacionados = (GridControl)target;
					((UIElement)this.gridProdutos_Relacionados).PreviewKeyDown += new KeyEventHandler(this.gridProdutos_Relacionados_PreviewKeyDown);
					break;
				case 377:
					this.tableViewProduto_Relacionado = (TableView)target;
					break;
				case 378:
					this.colIdeProduto_Relacionado = (GridColumn)target;
					break;
				case 379:
					this.colCodigoProduto_Relacionado = (GridColumn)target;
					break;
				case 380:
					this.colCodigoPadrao_Relacionado = (GridColumn)target;
					break;
				case 381:
					this.colNomeProduto_Relacionado = (GridColumn)target;
					break;
				case 382:
					this.btnHelpRelacionado = (Button)target;
					this.btnHelpRelacionado.Click += new RoutedEventHandler(this.btnHelpRelacionado_Click);
					break;
				case 383:
					this.tabIntegracoes = (DXTabItem)target;
					break;
				case 384:
					this.chkSincronizaWeb = (CheckEdit)target;
					break;
				case 385:
					this.chkVariavel = (CheckEdit)target;
					break;
				case 386:
					((Control)(LayoutItem)target).MouseDoubleClick += new MouseButtonEventHandler(this.txtIdMercos_MouseDoubleClick);
					break;
				case 387:
					this.txtIdMercos = (SpinEdit)target;
					break;
				case 388:
					this.chkSincronizarNuvemShop = (CheckEdit)target;
					break;
				case 389:
					this.llyNuvemShop = (LayoutItem)target;
					((Control)this.llyNuvemShop).MouseDoubleClick += new MouseButtonEventHandler(this.llyNuvemShop_MouseDoubleClick);
					break;
				case 390:
					this.txtIdNuvemShop = (SpinEdit)target;
					((UIElement)this.txtIdNuvemShop).KeyUp += new KeyEventHandler(this.txtIdNuvemShop_KeyUp);
					break;
				case 391:
					this.chkFabricado = (CheckEdit)target;
					break;
				case 392:
					this.chkDesagregado = (CheckEdit)target;
					break;
				case 393:
					this.chkInsumo = (CheckEdit)target;
					break;
				case 394:
					this.chkProdutoCouvert = (CheckEdit)target;
					break;
				case 395:
					this.cbSincronizarIfood = (ComboBoxEdit)target;
					break;
				case 396:
					this.chkImpressaoIndividual = (CheckEdit)target;
					break;
				case 397:
					this.chkKit = (CheckEdit)target;
					((BaseEdit)this.chkKit).EditValueChanged += new EditValueChangedEventHandler(this.chkKit_EditValueChanged);
					break;
				case 398:
					this.chkAlterarKit = (CheckEdit)target;
					break;
				case 399:
					this.chkAdicional = (CheckEdit)target;
					((BaseEdit)this.chkAdicional).EditValueChanged += new EditValueChangedEventHandler(this.chkAdicional_EditValueChanged);
					break;
				case 400:
					this.txtMaxAdicionais = (SpinEdit)target;
					break;
				case 401:
					this.chkCombinado = (CheckEdit)target;
					((BaseEdit)this.chkCombinado).EditValueChanged += new EditValueChangedEventHandler(this.chkCombinado_EditValueChanged);
					break;
				case 402:
					this.txtMaxCombinacoes = (SpinEdit)target;
					break;
				case 403:
					this.grpClassCombinado = (LayoutGroup)target;
					break;
				case 404:
					this.txtClassificacaoCombinacao = (ButtonEdit)target;
					break;
				case 405:
					this.searchClassificacaoCombinacao = (ButtonInfo)target;
					((CommandButtonInfo)this.searchClassificacaoCombinacao).Click += new RoutedEventHandler(this.searchClassificacaoCombinado_Click);
					break;
				case 406:
					this.newClassificacaoCombinacao = (ButtonInfo)target;
					((CommandButtonInfo)this.newClassificacaoCombinacao).Click += new RoutedEventHandler(this.newClassificacaoCombinado_Click);
					break;
				case 407:
					this.removeClassificacaoCombinacao = (ButtonInfo)target;
					((CommandButtonInfo)this.removeClassificacaoCombinacao).Click += new RoutedEventHandler(this.removeClassificacaoCombinado_Click);
					break;
				case 408:
					this.lbltxtClassificacaoCombinacao = (LayoutItem)target;
					break;
				case 409:
					this.chkTipoRefeicaoImendes = (CheckEdit)target;
					break;
				case 410:
					this.txtSincronizadoImendes = (TextEdit)target;
					break;
				case 411:
					this.txtIdImendes = (SpinEdit)target;
					break;
				case 412:
					this.txtDataEnvio = (TextEdit)target;
					break;
				case 413:
					this.txtDataInclusao = (TextEdit)target;
					break;
				case 414:
					this.txtDataDevolucao = (TextEdit)target;
					break;
				case 415:
					this.txtMotivoDevolucao = (TextEdit)target;
					break;
				case 416:
					this.tabVariante = (DXTabItem)target;
					break;
				case 417:
					this.grpVariacao = (LayoutGroup)target;
					break;
				case 418:
					this.cbTipoVariacao1 = (ComboBoxEdit)target;
					break;
				case 419:
					this.cbTipoVariacao2 = (ComboBoxEdit)target;
					break;
				case 420:
					this.cbTipoVariacao3 = (ComboBoxEdit)target;
					break;
				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
