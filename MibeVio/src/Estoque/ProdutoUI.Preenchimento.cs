/*
 * Product editing window: every constructor first calls initializeWindow, which checks the session
 * and permissions, logs the access, loads the product and movement configs and fills the
 * enum-based comboboxes. Constructors that receive a Produto then assign it to obj, load its
 * details with ProdutoBLL.fillForEdit and copy every field into the controls with fillForm. Many
 * lookups are kept both in sel* fields and in their text boxes and labels. fillForm depends on the
 * comboboxes and config being ready, so initializeWindow must run before it. The parameterless
 * constructor assigns obj before initializeWindow, while the others assign it afterwards.
 */
using BLL;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using Util.Collections;
using Util.Extensions;
using Entity.Configs;
using DevExpress.Xpf.Core;
using Util;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors.Settings;

namespace MibeVio.Estoque
{
    public partial class ProdutoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Cleared together with loadFotosUrl by fillForm each time a product is copied into the
        /// form.
        /// </summary>
        private bool loadEstoque = false;
        private bool loadFotosUrl = false;

        /// <summary>
        /// Set to true only by the parameterless constructor, which opens the window for a new
        /// product.
        /// </summary>
        public bool closeOnDialog = false;

        List<Produto_Comissao> selComissao = new List<Produto_Comissao>();
        ObservableCollection<ProdutoPreco> precosProdutoObservableCollection = new ObservableCollection<ProdutoPreco>();
        /// <summary>
        /// Set by the (Produto, bool) constructor. When true, fillForm populates the controls even
        /// though the product has no code yet.
        /// </summary>
        bool addExterno = false;
        /// <summary>
        /// Holds the product's own Fornecedores list. The grid shows only entries whose Status is
        /// not -1, so those entries stay in the list but are hidden.
        /// </summary>
        List<Produto_Fornecedores> listFornecedores = new List<Produto_Fornecedores>();
        Produto_Fornecedores objFornecedor = new Produto_Fornecedores();

        /// <summary>
        /// Starts as tabBasico's name, set in initializeWindow.
        /// </summary>
        string currentTab = string.Empty;
        public ProdutoValidade newItemValidade = new ProdutoValidade();
        public ObservableCollection<ProdutoValidade> itemsValidade = new ObservableCollection<ProdutoValidade>();
        public ObservableCollection<ProdutoCodigoAdicional> itemsCodigoAdicional = new ObservableCollection<ProdutoCodigoAdicional>();

        public bool isLocked = false;


        #region List
        Foto selFoto = new Foto();
        Foto fotoToDelete = new Foto();        
        /// <summary>
        /// Loaded once, when the window is created, and shared as the ItemsSource of all three
        /// variation comboboxes. loadCbTipoVariacao may insert a blank entry at index 0.
        /// </summary>
        public List<TipoVariacao> listTipoVariacao = TipoVariacaoBLL.listAll();
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        #endregion

        bool inicializando = true;
        private static bool textEditSelectAllRegistrado = false;

        #region | Não Maximizar Imagem |
        /// <summary>
        /// Keeps an image from being maximized beyond its original proportions. If the new width is
        /// finite, for example (300, ∞), the height is set to NaN so only the width constrains it.
        /// Otherwise the width is set to NaN.
        /// </summary>
        private void layoutImagesItemsSizeChanged(object sender, ValueChangedEventArgs<Size> e)
        {
            Size maxOriginalSize = flcImagemLista.MaximizedElementOriginalSize;
            if (!Double.IsInfinity(e.NewValue.Width))
                maxOriginalSize.Height = Double.NaN;
            else
                maxOriginalSize.Width = Double.NaN;
            // Size is a value type, so the edited local copy has to be written back for the change
            // to take effect.
            flcImagemLista.MaximizedElementOriginalSize = maxOriginalSize;
        }
        #endregion

        public void Dispose()
        {
        }

        // ==============================================
        // Inicializa a janela em modo novo. Construto... 
        // ==============================================
        public ProdutoUI() 
        {
           
            // obj exists before initializeWindow runs, unlike in the other constructors, where it
            // is assigned after window setup.
            obj = new Produto();
            closeOnDialog = true;
            initializeWindow();
        }

        public ProdutoUI(Produto o)
        {
           
            initializeWindow();                        
            obj = o;           
            // The details must be loaded before fillForm, because fillForm reads the nested
            // objects, lists and dates of obj.
            BLL.ProdutoBLL.fillForEdit(obj);            
            fillForm();
            
        }

        public ProdutoUI(Produto o, bool addExt)
        {
            initializeWindow();
            obj = o;
            addExterno = addExt;
            // A default cost price based on the product's first cost is added before the details
            // are loaded and shown.
            BLL.ProdutoPrecoBLL.addCustoPadraoByCusto1Produto(obj);
            BLL.ProdutoBLL.fillForEdit(obj);            
            fillForm();

            // Overrides the code that fillForm wrote. The box is left blank when the config locks
            // product codes; otherwise it shows the next code from ProdutoBLL.
            txtCodigo.Text = (config.BloquearCodProduto ? string.Empty : BLL.ProdutoBLL.nextCodigo().ToString());
            // fillForm disables the type combobox, so it is re-enabled here to let an externally
            // added product choose its type.
            cbTipo.IsEnabled = true;
            
        }

        public ProdutoUI(Produto produto, DateRange dateRange)
        {
            initializeWindow();
            obj = produto;
            BLL.ProdutoBLL.fillForEdit(obj);
            fillForm();
            // Opens directly on the movement history. The date range is written into the filter
            // fields before callVisualizarMovimento, so the query uses those dates.
            tabMovimentar.SelectTabItem(tabHistorico);
            txtDataINMovimento.EditValue = dateRange.StartDate;
            txtDataFNMovimento.EditValue = dateRange.EndDate;
            callVisualizarMovimento();
        }

        
        void initializeWindow()
        {
            InitializeComponent();
            // Replaces the grid localizer that is globally active, not just the one for this
            // window's grids.
            DevExpress.Utils.Localization.XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>.Active = new CustomDXGridLocalizer("clique aqui para incluir");
            // Session, mode and permission checks, plus the access log, run before any data or
            // config is loaded.
            App.valCurrentUserActive(Login.get.TipoSerial);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Produto, Tipo.Abriu);
            LogBLL.save(Tipo.Abriu, Tela.Produto.logAcessou(), Tela.Produto);

            currentTab = tabBasico.Name;            
            // The config must be loaded before fillForm and the external-add constructor read
            // BloquearCodProduto.
            config = BLL.Configs.ProdutoConfigBLL.get();
            configHistorico = BLL.Configs.MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.Movimentar);
            BLL.Configs.Tabela_Preco_ConfigBLL.valConfigTabelaPadrao();
            cbTabelaPromocao.ItemsSource = TabelaPrecoBLL.listAll(false, false, true);
            cbTabelaPromocao.RefreshData();


            // The comboboxes are filled from enums here so that the selectIndexFromStringValue and
            // selectIndexFromIntValue calls in fillForm find matching items.
            Entity.Extensions.fillFrom_ORIGEM_MERCADORIA(cbOrigem);
            cbVendaPorDimensao.Items.AddRange(Util.Enum<Produto.VENDA_POR_DIMENSAO>.toItemCombobox.ToArray());
            cbTipoComissao.Items.AddRange(Util.Enum<Produto.TIPO_COMISSAO>.toItemCombobox.ToArray());
            cbTipoPromocao.Items.AddRange(Util.Enum<ProdutoPromocao.TIPO>.toItemCombobox.ToArray());
            cbUnidadePorcao.Items.AddRange(Util.Enum<InformacaoNutricional.UNIDADE_PORCAO>.toItemCombobox.ToArray());
            cbMedidaCaseiraDecimal.Items.AddRange(Util.Enum<InformacaoNutricional.MEDIDA_CASEIRA_DECIMAL>.toItemCombobox.ToArray());
            cbMedidaCaseira.Items.AddRange(Util.Enum<InformacaoNutricional.MEDIDA_CASEIRA>.toItemCombobox.ToArray());
            configureGridHistorico();

            gcMovimento.ShowLoadingPanel = false;
            // Runs after all comboboxes and configs are set up and before any constructor calls
            // fillForm.
            clearForm();
            // Registered at class level, so the select-all-on-focus handler applies to every
            // TextEdit in the application. It is registered only once, by the first window created.
            if (!textEditSelectAllRegistrado)
            {
                EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler(TextEditSelectAll));
                textEditSelectAllRegistrado = true;
            }

            fillGeracaoRallenorCodigo();

            
        }

        /// <summary>
        /// A text box that gets the focus selects all its text.
        /// </summary>
        private static void TextEditSelectAll(object sender, RoutedEventArgs e) => (sender as TextEdit)?.SelectAll();

        void fillForm()
        {
            // Nothing is copied for a product without a code unless it came from the external-add
            // constructor.
            if (obj.Codigo.isNotEmpty() || addExterno == true)
            {
                txtIde.EditValue = obj.Ide;
                txtCodigo.Text = obj.Codigo.ToString();
                // Names are passed through formatMaxLenght with a limit of 120.
                txtNome.Text = obj.Nome.formatMaxLenght(120);
                txtNomeApelido.Text = obj.NomeApelido.formatMaxLenght(120);
                txtNomeNF.Text = obj.NomeNF.formatMaxLenght(120);
                cbTipo.selectIndexFromStringValue(obj.Tipo);
                
                // Each lookup follows the same pattern: the object is kept in its sel field, its
                // code goes into the text box and its name into the label.
                selClasse = obj.objClasse;
                txtClasse.Text = selClasse.Codigo.ToString();
                lblClasse__Nome.Label = selClasse.Nome;
                selSubclasse = obj.objSubclasse;
                txtSubclasse.Text = selSubclasse.Codigo.ToString();
                lblSubclasse__Nome.Label = selSubclasse.Nome;
                selGrupo = obj.objGrupo;
                txtGrupo.Text = selGrupo.Codigo.ToString();
                lblGrupo__Nome.Label = selGrupo.Nome;
                selFamilia = obj.objFamilia;
                txtFamilia.Text = selFamilia.Codigo.ToString();
                lblFamilia__Nome.Label = selFamilia.Nome;
                selClasseImposto = obj.ClasseImposto;
                txtClasse_Imposto.Text = selClasseImposto.Codigo.ToString();
                lblClasse_Imposto__Nome.Label = selClasseImposto.Nome;
                selArea_Impressao = obj.Area_Impressao;
                txtArea_Impressao.Text = selArea_Impressao.Codigo.ToString();
                lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
                selCEST = obj.CESTobj;
                txtCEST.Text = selCEST.Codigo;
                lblCEST__Nome.Label = selCEST.Nome;
                marca = obj.objMarca;
                fillMarca();                  
                txtNCM.Text = obj.NCM;                                
                fillCargaTributaria();
                chkAlertaNoItem.IsChecked = obj.ExibirObsVenda;
                txtObs.Text = obj.Obs;
                // Default dates are shown as empty text instead of the default date value.
                txtDataCadastro.Text = obj.Data_Cadastro.isDefaultDate() ? string.Empty : obj.Data_Cadastro.Date.ToShortDateString();
                txtDataEdit.Text = obj.Ultima_Alteracao.isDefaultDate() ? string.Empty : obj.Ultima_Alteracao.Date.ToShortDateString();
                txtCodigo_Fabricante1.Text = obj.Codigo_Fabricante1;
                txtCodigo_Fabricante2.Text = obj.Codigo_Fabricante2;
                txtCodigo_EAN.Text = obj.Codigo_EAN;                
                chkControla_Estoque.IsChecked = obj.Controlar_Estoque;
                chkFracionado.IsChecked = obj.Fracionado;                
                // The decimal count is filled only for fractional products, and selling by price
                // is enabled only for them.
                if (obj.Fracionado)
                    txtQtdDecimais.EditValue = obj.Qtde_Decimal;
                chkVendaPreco.IsChecked = obj.Venda_Por_Preco;
                chkCompraPreco.IsChecked = obj.Compra_Por_Preco;
                chkVendaPreco.IsEnabled = (obj.Fracionado);
                txtDesconto_Maximo_Perc.EditValue = obj.Desconto_Maximo_Perc;
                chkInativo.IsChecked = obj.Inativo;
                chkBloqueado.IsChecked = obj.Bloqueado;
                chkBloqueadoParaVenda.IsChecked = obj.BloqueadoParaVenda;
                chkComplemento.IsChecked = obj.Complemento;
                chkCasasDecimais.IsChecked = obj.Utiliza_Mais_De_2_Casas_Decimais;
                // The price decimals field is filled only when the product uses more than two
                // decimal places.
                if (obj.Utiliza_Mais_De_2_Casas_Decimais)
                    txtPrecoDecimais.EditValue = obj.Preco_Decimal;
                chkExportarBalanca.IsChecked = obj.Exportar_Balanca;
                chkImprimirDataEmbalagem.IsChecked = obj.ImprimeDataEmbalagem;
                chkConfirmarPeso.IsChecked = obj.ConfirmarPeso;
                txtDepartamento.Text = obj.Departamento.ToString();
                selClassificacao_Mercadologica = obj.Classificacao_Mercadologica;
                lbltxtClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(obj.Classificacao_Mercadologica);
                txtLocalizacao.Text = obj.Localizacao;
                chkInsumo.IsChecked = obj.Insumo;
                chkFabricado.IsChecked = obj.Fabricado;
                chkDesagregado.IsChecked = obj.Desagregado;
                chkSincronizaWeb.IsChecked = obj.SincronizaWeb;
                chkSincronizarNuvemShop.IsChecked = obj.SincronizarNuvemShop;
                chkVariavel.IsChecked = obj.Variavel;
                txtIdMercos.EditValue = obj.IdMercos;
                txtIdNuvemShop.EditValue = obj.IdNuvemShop;
                txtAlteradoPor.EditValue = obj.AlteradoPor.Apelido;
                chkProdutoCouvert.IsChecked = obj.Produto_Couvert;

                cbSincronizarIfood.selectIndexFromIntValue(obj.SincronizarIfood);
                chkImpressaoIndividual.IsChecked = obj.ImpressaoIndividual;
                chkAdicional.IsChecked = obj.Adicional;
                txtMaxAdicionais.EditValue = obj.Adicional_Max;
                txtMaxAdicionais.IsEnabled = !chkAdicional.IsChecked.Value;
                chkCombinado.IsChecked = obj.Combinado;
                txtMaxCombinacoes.EditValue = obj.Combinado_Qtde_Maxima;
                txtMaxCombinacoes.IsEnabled = chkCombinado.IsChecked.Value;
                selCombinado_Classificacao = obj.Combinado_Classificacao;
                lbltxtClassificacaoCombinacao.Label = montaNomeClassificacaoMercadologica(obj.Combinado_Classificacao);
                chkKit.IsChecked = obj.UtilizaKit;
                chkAlterarKit.IsChecked = obj.PermiteAlterarKit;
                
                selUnidade = obj.Unidade;
                selUnidadeFator = obj.Fator_Unidade;
                selUnidadeTributavel = obj.UnidadeTributavel;
                txtValidade_Dias.EditValue = obj.Validade_Dias;

                chkTipoRefeicaoImendes.IsChecked = obj.ProdutoImendes.TipoRefeicao;
                txtIdImendes.EditValue = obj.ProdutoImendes.IdImendes.emptyIfZero();
                // If a return date is set, this shows "Pendente desde: " followed by that date.
                // Otherwise it shows the send date, or empty when that date is unset.
                txtSincronizadoImendes.EditValue = (obj.ProdutoImendes.DataDevolucao.isNotDefaultDate()) ? "Pendente desde: " + obj.ProdutoImendes.DataDevolucao.toStringDateTimeOrEmpty() : obj.ProdutoImendes.DataEnvio.toStringDateTimeOrEmpty();
                txtDataEnvio.EditValue = obj.ProdutoImendes.DataEnvio.toStringDateTimeOrEmpty();
                txtDataInclusao.EditValue = obj.ProdutoImendes.DataInclusao.toStringDateTimeOrEmpty();
                txtDataDevolucao.EditValue = obj.ProdutoImendes.DataDevolucao.toStringDateTimeOrEmpty();
                txtMotivoDevolucao.EditValue = obj.ProdutoImendes.MotivoDevolucao;
                fillUnidade();
                fillUnidadeFator();
                fillUnidadeTributavel();
                InitializeComponent();
                txtFator.EditValue = obj.Fator;
                txtFatorTributavel.EditValue = obj.UnidadeTributavelFator;
                chkEditarFator.IsChecked = obj.EditarFator;

                // The code can be edited only when the product has no code and the config does not
                // lock codes. For example, an empty code with the lock off makes it editable,
                // while an existing code always locks it.
                txtCodigo.IsEnabled = !(obj.Codigo.isNotEmpty()) && !config.BloquearCodProduto;
                cbTipo.IsEnabled = false;
                chkAlterarImpostos.IsChecked = obj.PermiteAlterarImposto;

                cbProdEspecifico.selectIndexFromStringValue(obj.Produto_Especifico.ToString());
                txtCodAnp.Text = obj.CProdANP;
                txtDesc_ANP.Text = obj.Desc_ANP;
                txtGLP.EditValue = obj.pGLP;
                txtGNn.EditValue = obj.pGNn;
                txtGNi.EditValue = obj.pGNi;
                txtValor_Partida.EditValue = obj.vPart;
                cbUF.Text = obj.UFCons;
                txtxPed.Text = obj.xPed;
                txtnItemPed.Text = obj.nItemPed;                
                txtNatRecPisCofins.EditValue = obj.NatRecPisCofins;
                txtCodigoServico.EditValue = obj.CodigoServico;
                txtCodTributacaoServico.EditValue = obj.IssCodTributacao;
                txtCnaeServico.EditValue = obj.IssCnae;
                txtNomeServico.EditValue = obj.NomeServico;
                cbAnexoSimplesNacional.selectIndexFromIntValue(obj.AnexoSimplesNacional);
                cbIndicador_Escala.selectIndexFromStringValue(obj.Indicador_Escala.ToString());
                txtCNPJ_Fabricante.EditValue = obj.CNPJ_Fabricante;
                txtCodigo_Beneficio_UF.EditValue = obj.Beneficio_UF;

                rpgOutrasOpcoes.IsVisible = true;

                // The grade and variant ribbon items and the variant tab are shown according to
                // the product's kind.
                bbilGrade.IsVisible = obj.isGrade();
                bbilVariavel.IsVisible = obj.isVariante();
                tabVariante.Visibility = obj.isVariante() ? Visibility.Visible : Visibility.Collapsed;
                loadCbTipoVariacao();
                // A fresh price selection is set before the price list is rebuilt.
                selProduto_Preco = new ProdutoPreco();
                atualizaListaPrecos();
                verificaDigitoProduto();
                // selComissao now refers to the product's own commission list.
                selComissao = obj.Comissoes;
                cbTipoComissao.selectIndexFromStringValue(obj.Tipo_Comissao.ToString());

                txtPeso_Liquido.EditValue = obj.Peso_Liquido;
                txtPeso_Bruto.EditValue = obj.Peso_Bruto;
                txtComprimento.EditValue = obj.Comprimento;
                txtLargura.EditValue = obj.Largura;
                txtAltura.EditValue = obj.Altura;
                chkPreCadastro.EditValue = obj.PreCadastro;
                txtMedAbc.EditValue = obj.MedAbc;
                txtMedReg.EditValue = obj.MedNegPos;
                txtMedCodigoAnvisa.EditValue = obj.MedCodigoAnvisa;
                txtMedPrincipioAtivo.EditValue = obj.MedPrincipioAtivo;
                txtMedPMC.EditValue = obj.MedPrecoMaximoConsumidor;

                fillListFornecedores();
                // The promotion type is selected before fillTipoPromocao runs.
                cbTipoPromocao.selectIndexFromStringValue(obj.Tipo_Promocao.ToString());
                fillTipoPromocao();               

                cbOrigem.selectIndexFromStringValue(obj.Origem_Mercadoria.ToString());
                fillGridProdutoValidade();
                fillCodigoAdicionalGrid();
                fillInformacaoNutricional(false);

                cbVendaPorDimensao.selectIndexFromIntValue(obj.VendaPorDimensao);

                if (obj.isGrade())
                {
                    llgSelecionaGradeHistorico.Visibility = Visibility.Visible;
                }

                // Both load flags are cleared on every fill, just before the photo list is filled.
                loadEstoque = loadFotosUrl = false;
                fillListFotos();
                // The promotions group is shown only when the product has at least one active
                // promotion.
                rpgPromocoes.IsVisible = obj.Promocao_OnlyActive.Any();
                txtNome.Focus();
            }
        }

        /// <summary>
        /// All three variation comboboxes share listTipoVariacao. A blank TipoVariacao is inserted
        /// at index 0 only when the first entry has a non-empty Ide, so repeated calls do not add a
        /// second blank. Each combobox stays enabled only while the product has no variation of
        /// that slot. Its selection is matched by Ide and falls back to a new blank instance when
        /// there is no match.
        /// </summary>
        void loadCbTipoVariacao()
        {
            cbTipoVariacao1.ItemsSource = listTipoVariacao;
            cbTipoVariacao2.ItemsSource = listTipoVariacao;
            cbTipoVariacao3.ItemsSource = listTipoVariacao;
                                          
            if (listTipoVariacao.Any() && listTipoVariacao.FirstOrDefault().Ide.isNotEmpty())
                listTipoVariacao.Insert(0, new TipoVariacao());
            cbTipoVariacao1.IsEnabled = obj.TipoVariacao1__Ide.isEmpty();
            cbTipoVariacao2.IsEnabled = obj.TipoVariacao2__Ide.isEmpty();
            cbTipoVariacao3.IsEnabled = obj.TipoVariacao3__Ide.isEmpty();

            cbTipoVariacao1.SelectedItem = listTipoVariacao.Where(i => i.Ide.Equals(obj.TipoVariacao1__Ide)).FirstOrDefault() ?? new TipoVariacao();
            cbTipoVariacao2.SelectedItem = listTipoVariacao.Where(i => i.Ide.Equals(obj.TipoVariacao2__Ide)).FirstOrDefault() ?? new TipoVariacao();
            cbTipoVariacao3.SelectedItem = listTipoVariacao.Where(i => i.Ide.Equals(obj.TipoVariacao3__Ide)).FirstOrDefault() ?? new TipoVariacao();

            // The list may have changed after it was bound, so each combobox is refreshed.
            cbTipoVariacao1.RefreshData();
            cbTipoVariacao2.RefreshData();
            cbTipoVariacao3.RefreshData();
        }

        void fillListFornecedores()
        {
            listFornecedores = obj.Fornecedores;
            // The grid receives a lazily filtered view of listFornecedores, so it is evaluated
            // against the list's current contents.
            gridFornecedores.ItemsSource = listFornecedores.Where(i => i.Status != -1);
        }

        private void BiFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callClose();
        }

        /// <summary>
        /// Any exception thrown while closing is shown in the status bar instead of propagating to
        /// the ribbon click handler.
        /// </summary>
        void callClose()
        {
            try
            {                
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

    }
}
