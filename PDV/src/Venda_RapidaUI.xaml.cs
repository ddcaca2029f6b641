/*
 * Runs a point-of-sale sale screen around the Movimento held in selObject, which is either built
 * fresh or loaded from a search. Each constructor that takes a Principal and a second argument
 * calls initializeWindow, which loads configuration, creates a placeholder movement in
 * getConfiguracao and then resets the screen through clearForm. The search constructor then swaps
 * in the loaded movement and refills the controls with fillForm. Pressing Enter or Tab in txtEan
 * is interpreted according to modoVisualizacao: as shortcuts (comanda search, exchange mode,
 * payment removal, quantity prefix, cancellation code) or as a product lookup. Any exception
 * raised while handling that input is shown as a message and the entry field is reset.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using Entity.Configs;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Configs.Saida_Config;
using static Entity.Movimento;

namespace PDV
{
    public partial class Venda_RapidaUI : System.Windows.Controls.UserControl, IDisposable //usercontrol da tela de venda
    {
        /// <summary>
        /// Supplies the default customer, operation, price table and caixa that every new sale
        /// starts from.
        /// </summary>
        public Principal principal; //form principal
        /// <summary>
        /// The sale being edited. configNewVenda replaces it on every reset and the search
        /// constructor replaces it with the loaded movement; most methods read and write it
        /// directly.
        /// </summary>
        public Movimento selObject;
        /// <summary>
        /// Points at the TableView of whichever grid setModoVisualizacao last made visible.
        /// </summary>
        private TableView tblVisualizacao = new TableView();
        /// <summary>
        /// Decides in txtEan_KeyDown whether Enter means product entry, mesa listing or comanda
        /// search.
        /// </summary>
        private VISUALIZACAO modoVisualizacao;
        /// <summary>
        /// Reset to principal's default table for each new sale; fillForm swaps it for the table
        /// named in a saved movement when that table is found.
        /// </summary>
        public TabelaPreco selTabela;
        decimal valorPago = 0, valorEtiqueta = 0;
        /// <summary>
        /// Starts as the logged-in user in initializeWindow and is written into selObject.Vendedor
        /// by clearForm after any seller prompt.
        /// </summary>
        public Funcionario selVendedor = new Funcionario();
        public Funcionario userLiberou; //Usuario que liberou a permisao da tela.
        /// <summary>
        /// Taken from principal.selCaixaPadrao in getConfiguracao and attached to each new movement
        /// in configNewVenda.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        private MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenhaUser pass;
        /// <summary>
        /// Loaded once per screen for the current filial; setaFotoProduto uses it when the product
        /// has no photo.
        /// </summary>
        byte[] logoFilial;
        /// <summary>
        /// Created in getConfiguracao only when Impressoras.balancaMarca is zero or greater;
        /// otherwise it stays null.
        /// </summary>
        private BLL.Toledo.BalancaBLL balanca;
        public bool mudaQtd = false; //variavel para saber se a quantidade foi alterada.
        /// <summary>
        /// Product whose photo setaFotoProduto shows and whose observation fillObsItem displays.
        /// </summary>
        private Produto prodSel = new Produto();
        private ProdutoComposicao selComposicao;
        /// <summary>
        /// Last-resort image, shown when there is no product photo, no usable partner logo and no
        /// filial logo.
        /// </summary>
        private Uri logoVr = DevExpress.Utils.AssemblyHelper.GetResourceUri(typeof(ImageConverter).Assembly, "/Resources/img/pdv/logo_vr.png");
        private bool _handler = false;
        private string pesoBalanca = string.Empty;
        /// <summary>
        /// Emptied on every new sale by configNewVenda.
        /// </summary>
        public List<Mesa> listMesas = new List<Mesa>();
        public int qtdePessoasNaMesa = 1;
        private System.Threading.ManualResetEvent keypressEvent = new System.Threading.ManualResetEvent(false);
        public Movimento_Produto selMovProd = new Movimento_Produto();
        public const string TROCA_VENDEDOR_MOV_ORIGINAL = "Não é possível alterar o vendedor enquanto a configuração \n'Manter vendedor do movimento' estiver ativa";
        public const string TROCA_VENDEDOR_CLI_OBRIGATORIO = "Não é possível alterar vendedor para clientes com vendedor obrigatório.Verifique sua permissão";
        Venda_Rapida_Config configTela = new Venda_Rapida_Config();
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);
        decimal dimensaoLargura = 0, dimensaoAltura = 0, dimensaoProfundidade = 0;
      
        /// <summary>
        /// Sets principal and the view field, then loads the XAML; unlike the other two
        /// constructors it does not run initializeWindow, so no configuration is loaded, no
        /// movement is built and the form is not reset here.
        /// </summary>
        public Venda_RapidaUI(Principal principalWindow) //construtor
        {
            principal = principalWindow;
            tblVisualizacao = tableViewProdutos;
            InitializeComponent();
        }

        //construtor da chamada por pedidos
        public Venda_RapidaUI(Principal principal, string ean)
        {
            // openVenda false lets clearForm prompt for a seller when SolicVendLimparTela is set.
            initializeWindow(principal, false);
        }

        //construtor da chamada por busca
        public Venda_RapidaUI(Principal principal, Movimento mov)
        {
            // openVenda true keeps clearForm from prompting for a seller, because the prompt is
            // decided below against the loaded movement.
            initializeWindow(principal, true);
            // A movement with an Abastecimento record (non-empty Ide) that is not yet effective is
            // saved through MovimentoBLL.saveTransaction before it is shown.
            if (mov.Abastecimento.Ide.isNotEmpty() && !mov.Abastecimento.Efetivado)
                MovimentoBLL.saveTransaction(mov, true, false, true, LIBERAR_MOVIMENTO.Nenhum, true, false);

            // Replaces the blank movement that clearForm built during initializeWindow.
            selObject = mov;
            //Mesmo abrindo a venda por busca, se SolicVendLimparTela configurado para true o vendedor será trocado
            //O Mesmo para a configuração de vendedor Obrigatorio

            if (Login.get.PDV.SolicVendLimparTela
                && ((Saida_Config)Login.get.PDV).ManterVendedorDoMovimento == false
                && selObject.isNotEfetivado())
            {
                // With a mandatory seller on the customer, the prompt appears only if the user has
                // the Altera_Vendedor_Obrigatorio_Cliente permission, and without permission the
                // current seller stays. Without a mandatory seller, the prompt always appears.
                if (selObject.Cli_For.Vendedor_Obrigatorio.Ide.isNotEmpty()
                    && CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.Pdv, Login.get.User))
                    callVendedor();
                else if (selObject.Cli_For.Vendedor_Obrigatorio.Ide.isEmpty())
                    callVendedor();
            }
            else if (((Saida_Config)Login.get.PDV).ManterVendedorDoMovimento)
            {
                // With ManterVendedorDoMovimento on, the movement's own seller is shown and no
                // prompt appears.
                selVendedor = selObject.Vendedor;
                fillVendedor();
            }
                
            // bySearch true makes fillForm keep the movement's seller (if configured) and makes
            // fillCliente show the customer label and run its checks.
            fillForm(false, true);
            
            habilitaLabelVendedor(((Saida_Config)Login.get.PDV).HabilitaLabelVendedor);
            habilitaLabelMesa(((Saida_Config)Login.get.PDV).ExibirNumeroMesa);
            // The customer label is shown only when the movement's customer code differs from
            // principal's default customer.
            habilitaLabelCliente(!principal.selClientePadrao.Codigo.Equals(selObject.Cli_For.Codigo));
        }

        //chama métodos para iniciar a tela .
        public void initializeWindow(Principal p, bool openVenda)
        {
            // Must run before the steps below, since they all write to named XAML controls.
            InitializeComponent();
            configTela = BLL.Configs.Venda_Rapida_ConfigBLL.get();
            principal = p;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);

            logoFilial = BLL.FilialBLL.getWithLogo(Login.get.copyFilial.Codigo).Logo;
            // The logged-in user is the default seller until callVendedor or a loaded movement
            // changes it.
            selVendedor = Login.get.copyUser;
            // Must precede clearForm: it sets selCaixa, which configNewVenda attaches to the new
            // movement, and selTabela.
            getConfiguracao();
            // openVenda is passed through so a search-opened screen skips the seller prompt.
            clearForm(openVenda);
            configButtonsPDV();
            habilitaLabelOperacao();
            habilitaLabelPrecoUnit();
            habilitaLabelTabela();
            habilitaLabelEstoque();
            habilitaLabelQtdeItens();
            habilitaLabelVendedor(((Saida_Config)Login.get.PDV).HabilitaLabelVendedor);
            fillSequencia();
            columnCodigoA.Visible = Login.get.PDV.ExibirCodigoProdutoNaLista;
        }

        #region métodos

        // Foto do produto principal
        private void setaFotoProduto()
        {
            // Takes the first main photo for the product; a missing photo and a null array both
            // become an empty array, so the check below treats them the same.
            byte[] img = FotoBLL.listFotoPrincipal(prodSel.Foto__RelacionadoIde).FirstOrDefault()?.getFotoArray() ?? new byte[] { };

            if (img.isNotEmpty())
                imgImagem.EditValue = img;
            else
            {
                // The partner logo wins when it exists and either PriorizarLogoPartner is set or
                // the filial has no logo. For example, with both logos present and
                // PriorizarLogoPartner false, the filial logo is shown.
                if (principal.partner.Logo.Length.isGreaterThanZero() && (Login.get.PDV.PriorizarLogoPartner || logoFilial.Length.isZero()))
                    imgImagem.EditValue = principal.partner.Logo;
                else if (logoFilial.Length.isGreaterThanZero())
                    imgImagem.EditValue = logoFilial;
                else
                    imgImagem.Source = new BitmapImage(logoVr);
            }
        }

        private void setColorForSangriaCaixa()
        {
            // Looks up a Style resource by the key that Financeiro_CaixaBLL.getStylePdvButton
            // returns; if the resource is not a Style, the "as" cast yields null.
            btnFuncaoF9.Style = this.FindResource(Financeiro_CaixaBLL.getStylePdvButton()) as Style;
        }

        /// <summary>
        /// Resets the screen to a blank sale: new movement, emptied item list and totals, stock,
        /// and the price field. It then optionally prompts for a seller and refills the form from
        /// the new movement.
        /// </summary>
        private void clearForm(bool openVenda = false, bool manterVendedor = false)
        {
            // Must come first, because every fill and total call below reads the new selObject.
            configNewVenda();
            fillListProdutos();
            setTxtEan(true, true);
            calcTotalNota();
            fillEstoque();

            txtNomeProd.Text = string.Empty;
            txtPrecoUnit.EditValue = 0.00m;
            txtPrecoUnit.Mask = "n2";
            mudaQtd = false;

            // Both labels are hidden here and re-evaluated at the end from configuration and the
            // new movement's customer.
            habilitaLabelCliente(false);
            habilitaLabelVendedor(false);
            setColorForSangriaCaixa();

            setModoVisualizacao(VISUALIZACAO.Produto);
            
            // The seller prompt only runs for a fresh sale; the search constructor passes
            // openVenda true to skip it.
            if (Login.get.PDV.SolicVendLimparTela && !openVenda)
                callVendedor();

            fillForm();
            // Written after fillForm so the chosen or kept seller ends up on the new movement.
            selObject.Vendedor = selVendedor;

            habilitaLabelVendedor(((Saida_Config)Login.get.PDV).HabilitaLabelVendedor);
            habilitaLabelMesa(((Saida_Config)Login.get.PDV).ExibirNumeroMesa);
            // configNewVenda uses principal's default customer, so this keeps the label hidden
            // unless the customer was changed in between.
            habilitaLabelCliente(!principal.selClientePadrao.Codigo.Equals(selObject.Cli_For.Codigo));
        }

        public void callInitializePopUps()
        {
            // When both settings are on, comanda reading takes precedence and sequence search is
            // not opened.
            if (Login.get.PDV.Solicita_Leitura_Comanda)
                callJuntarMesa();
            else if (Login.get.PDV.Solicita_Leitura_Sequencia)
                callSearchSeq();
        }

        private void configNewVenda()
        {
            selTabela = principal.selTabelaPadrao;
            // A new sale is an outgoing movement for the login's filial, with principal's default
            // operation and customer and the default table's name.
            selObject = new Movimento
            {
                Tipo = Entity.Operacao.ENTRADA_SAIDA.Saida.toStringDescription(),
                Filial = Login.get.copyFilial,
                Operacao = principal.selOperacaoPadrao,
                Cli_For = principal.selClientePadrao,
                Tabela_Preco = selTabela.Nome
            };
            listMesas = new List<Mesa>();

            selObject.Caixa = selCaixa;
            // Copies the operation's type onto the movement so both agree.
            selObject.Tipo_Operacao = selObject.Operacao.Tipo;
            // Links the sale to the currently open cash movement of the login.
            selObject.Caixa_MovIde = Login.get.CaixaMov.Ide;
            // Gives the associated mesa a fresh empty Movimento_Mesa, so no association carries
            // over from the previous sale.
            selObject.Movimento_Mesa.Mesa_Associada = new Movimento_Mesa();
            selComposicao = new ProdutoComposicao();
            configButtonsPDV();
            // exibição imagem produto principal
            setaFotoProduto();
            txtVendedor.EditValue = string.Empty;
            txtMesa.EditValue = string.Empty;

            fillOperacao();
        }

        private void configButtonsPDV()
        {
            // Button captions come from the PDV configuration for each function key F4 and F6 to
            // F12.
            btnFuncaoF4.Content = Login.get.PDV.FuncaoF4;
            btnFuncaoF6.Content = Login.get.PDV.FuncaoF6;
            btnFuncaoF7.Content = Login.get.PDV.FuncaoF7;
            btnFuncaoF8.Content = Login.get.PDV.FuncaoF8;
            btnFuncaoF9.Content = Login.get.PDV.FuncaoF9;
            btnFuncaoF10.Content = Login.get.PDV.FuncaoF10;
            btnFuncaoF11.Content = Login.get.PDV.FuncaoF11;
            btnFuncaoF12.Content = Login.get.PDV.FuncaoF12;
        }

        //Alterna a visualizacao das grids.
        private void setModoVisualizacao(VISUALIZACAO modo)
        {
            modoVisualizacao = modo;
            // All three grids are collapsed first so that exactly one is visible afterwards.
            gridProdutos.Visibility = System.Windows.Visibility.Collapsed;
            gridMesas.Visibility = System.Windows.Visibility.Collapsed;
            gridComandasAssociadas.Visibility = System.Windows.Visibility.Collapsed;

            if (modoVisualizacao.Equals(VISUALIZACAO.Mesa))
            {
                tblVisualizacao = tableViewMesas;
                gridMesas.Visibility = System.Windows.Visibility.Visible;
            }
            else if (modoVisualizacao.Equals(VISUALIZACAO.ComandasAssociadas))
            {
                tblVisualizacao = tableViewComandasAssociadas;
                gridComandasAssociadas.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Product mode is the default for any other value; it also empties and focuses the
                // entry field, ready for the next barcode.
                tblVisualizacao = tableViewProdutos;
                gridProdutos.Visibility = System.Windows.Visibility.Visible;
                txtEan.EditValue = string.Empty;
                txtEan.focusAndSelectAll();
            }         
        }

        //enum para representar visualizacao da grid.
        public enum VISUALIZACAO
        {
            Produto,
            Mesa,
            ComandasAssociadas
        }

        //método por buscar as configurações.
        private void getConfiguracao()
        {
            // Without a configured scale brand (negative value), no scale object is created.
            if (Impressoras.balancaMarca >= 0)
            {
                balanca = new BLL.Toledo.BalancaBLL(StopBits.None, Handshake.None, 1500, 1500, true, true);
            }
            // Checks the logged-in user against the code of the configured default operation
            // before building the movement.
            FuncionarioBLL.validOperacao(Login.get.User, ((Saida_Config)Login.get.PDV).OperacaoPadrao.Codigo);
            // A placeholder movement; clearForm's configNewVenda replaces it right after
            // initialization.
            selObject = new Movimento
            {
                Tipo = "S",
                Filial = Login.get.copyFilial,
                Operacao = principal.selOperacaoPadrao,
                Cli_For = principal.selClientePadrao
            };
            selTabela = principal.selTabelaPadrao;
            selCaixa = principal.selCaixaPadrao;
        }

        //faz preenchimento do formulario, seja por busca ou nao.
        public void fillForm(bool byPassClearStatusText = false, bool bySearch = false, bool keepVendedorMovimento = false, bool ignoreFillCliente = false)
        {
            // On a search, with ManterVendedorDoMovimento on and a seller on the movement, that
            // seller replaces selVendedor before fillVendedor runs.
            if (bySearch && ((Saida_Config)Login.get.PDV).ManterVendedorDoMovimento
                && selObject.Vendedor.Ide.isNotEmpty())
                selVendedor = selObject.Vendedor;

            fillListProdutos();
            fillComandasAssociadas();
            fillVendedor(bySearch, false);
            fillOperacao();
            // Only a saved movement (non-empty Ide) looks up its table by name, and it falls back
            // to principal's default table when the lookup returns an empty Ide.
            if (selObject.Ide.isNotEmpty())
            {
                TabelaPreco tabela = BLL.TabelaPrecoBLL.get(selObject.Tabela_Preco);
                selTabela = tabela.Ide.isNotEmpty() ? tabela : principal.selTabelaPadrao;
            }
            fillTabela(false);
            fillSequencia();

            // Callers can skip the customer refresh; otherwise the label is shown and checked only
            // when bySearch is true.
            if (ignoreFillCliente == false)
                fillCliente(bySearch, true);

            txtMesa.EditValue = selObject.Movimento_Mesa.Mesa.Numero;

            setTxtEan(true, false);

            // byPassClearStatusText is forwarded so the footer can keep its current status text.
            principal.setIconsFooter(selObject, byPassClearStatusText);
        }

        
        private void checkSituacaoSpc()
        {
            // Shows the consultation status only for customers that isValidConsultaSpc accepts.
            if (selObject.Cli_For.isValidConsultaSpc)
                mensagemPdv(Cli_ForBLL.getSituacaoConsultaSpcCliente(this.selObject.Cli_For), "", System.Windows.MessageBoxImage.None, true);
        }

        private void fillCliente(bool showLabelAndUpdate, bool checkSituacao = true)
        {
            // When showLabelAndUpdate is false, the customer field and label are left as they are.
            if (showLabelAndUpdate)
            {
                if (!principal.selClientePadrao.Codigo.Equals(selObject.Cli_For.Codigo))
                {
                    txtCliente.Text = selObject.Cli_For.Nome;
                    habilitaLabelCliente(true);

                    if (checkSituacao)
                    {
                        // The checkSituacaoSpc call is queued at Background priority, so it runs
                        // after the current input work; checkClienteObs queues its own message.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate ()
                        {
                            checkSituacaoSpc();
                        });
                        checkClienteObs();
                    }
                }
                else
                {
                    txtCliente.Text = string.Empty;
                    habilitaLabelCliente(false);
                }
            }
        }

        private void checkClienteObs()
        {
            // The observation is shown only when the setting is on and the customer has a non-zero
            // code, is not code 1, is not the default customer and has a non-empty Obs. For
            // example, customer code 1 with an Obs shows nothing.
            if (Login.get.PDV.ExibirObsCliente && selObject.Cli_For.Codigo.isNotZero()
                            && !selObject.Cli_For.Codigo.Equals(1L) && !selObject.Cli_For.Codigo.Equals(principal.selClientePadrao.Codigo)
                            && selObject.Cli_For.Obs.isNotEmpty())
            {
                // ContextIdle priority defers the message box until other pending dispatcher work
                // has finished.
                this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)delegate ()
                {
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), selObject.Cli_For.Obs, string.Empty,
                        System.Windows.MessageBoxButton.OK);
                });
            }
        }

        //preenche a lista de itens.
        private void fillListProdutos()
        {
            // Rebinds the grid to the movement's PDV line view, so the grid reflects item changes
            // after each refresh.
            gridProdutos.DataContext = selObject.ProdutosLinhaForPDV;

            gridProdutos.RefreshData();
            // The item count and total are recomputed on every list refresh.
            fillQtdeItem();
            calcTotalNota();
            gridProdutos.SelectedItem = null;

            //Força scroll ir ate o final
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate ()
            {
                // Queued so that it runs after the grid has finished refreshing; otherwise the
                // last row might not exist yet.
                gridProdutos.View.MoveLastRow();
            });
        }

        private void fillQtdeItem()
        {
            // The item count is filled only when ExibirQtdeItens is on; otherwise the field keeps
            // its previous value.
            if (((Saida_Config)Login.get.PDV).ExibirQtdeItens)
                txtQtdeItem.EditValue = selObject.getQtde_Total;
        }

        private void fillObsItem()
        {
            if (prodSel.ExibirObsVenda)
                mensagemPdv("Observação: ", prodSel.Obs, System.Windows.MessageBoxImage.None, true);
        }
     
        public void calcTotalNota()
        {
            // Totals are recalculated on the movement before any value is displayed.
            selObject.calcTotais();

            // With associated comandas, the screen shows the sum of their Total_Final values
            // instead of this movement's total; for example, comandas of 10.00 and 15.50 show
            // 25.50, formatted with "n2".
            if (selObject.Movimento_Mesa.HasComandasAssociadas)
                txtTotal.Text = selObject.Movimento_Mesa.ListaComandasAssocidas.Sum(i => i.Total_Final).ToString("n2");
            else
                txtTotal.Text = selObject.Total_Final.ToString("n2");
        }

         //eventos do txtEan, para quando o usuario digitar o cod. de barras.
        private void txtEan_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Return and Tab are handled; any other key passes through untouched.
                if ((e.Key == Key.Return) || (e.Key == Key.Tab))
                {
                    if (modoVisualizacao.Equals(VISUALIZACAO.Produto))
                    {
                        // The comanda prefix is checked before the effective-sale reset, so
                        // reading a comanda does not start a new sale.
                        if (Login.get.PDV.Leitura_Comanda_Vendedor_Na_Busca && txtEan.DisplayText.StartsWith(ATALHO_PDV.BUSCA_COMANDA.toStringDescription()))
                        {
                            callSearchComanda(txtEan.DisplayText);
                            e.Handled = true;
                            return;
                        }

                        // When the sale is already effective, typing starts a new one. With
                        // Efetivar_e_Imprimir, a new sale starts only if text was typed; with a
                        // higher AposEfetivar, or with empty text, the form is always cleared. The
                        // typed text and mudaQtd are saved because clearForm wipes them, and both
                        // are restored afterwards.
                        if (selObject.isEfetivado())
                        {
                            string EAN = txtEan.DisplayText;
                            var QTD_Mudou = mudaQtd;
                            if (!EAN.Equals(string.Empty) && ((Saida_Config)Login.get.PDV).AposEfetivar.Equals(Saida_Config.TIPO_PDV.Efetivar_e_Imprimir))
                            {
                                clearForm();
                            }
                            else if (((Saida_Config)Login.get.PDV).AposEfetivar > Saida_Config.TIPO_PDV.Efetivar_e_Imprimir || string.IsNullOrEmpty(EAN))
                            {
                                clearForm(); // Se for com parametro Efetivar E Focar em Produto (se com produto digitado) ou Buscar Produto / Se for em Branco sempre faz um Clear.
                            }

                            txtEan.EditValue = EAN;
                            // After the restore, a configured Gerar_Abastecimento mode also opens
                            // the Abastecimento screen on principal.
                            if (Login.get.PDV.Utiliza_Controle_Abastecimento
                                && ((Saida_Config)Login.get.PDV).AposEfetivar == TIPO_PDV.Gerar_Abastecimento )
                            {
                                principal.callAbastecimento();
                            }

                            mudaQtd = QTD_Mudou;
                            habilitaLabelVendedor(((Saida_Config)Login.get.PDV).HabilitaLabelVendedor);
                        }

                        // Shortcuts are tried in this order: comanda search, exchange mode,
                        // payment removal, and then (outside receiving mode) quantity,
                        // cancellation code and product lookup.
                        _handler = false;
                        if (txtEan.DisplayText.isNotEmpty()) //Verifica se EditInput n?o est? vazio
                        {
                            if (Login.get.PDV.Leitura_Comanda_Vendedor_Na_Busca
                                && txtEan.DisplayText.StartsWith(ATALHO_PDV.BUSCA_COMANDA.toStringDescription()))
                                callSearchComanda(txtEan.DisplayText);
                            else if (txtEan.DisplayText.Equals(ATALHO_PDV.ATIVA_MODO_TROCA.toStringDescription())
                                && selObject.ModoRecebimento.Equals(false))//Compara Para Receber a Troca
                                callAtivarModoTroca();
                            else if (txtEan.DisplayText.Equals(ATALHO_PDV.REMOVE_FINANCEIRO.toStringDescription()))
                            {
                                // Outside receiving mode, REMOVE_FINANCEIRO cancels an item, with
                                // the cancellation reason required as the permission check
                                // decides; in receiving mode it removes the latest payment
                                // instead.
                                if (!selObject.ModoRecebimento)
                                {
                                    var req = CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, Tipo.Pdv);
                                    cancelaItem(req);
                                }
                                else
                                    callCancelaFinanceiroItem();
                                txtEan.EditValue = string.Empty;
                            }
                            else
                            {
                                // In receiving mode every remaining input is rejected, so only the
                                // shortcuts above work.
                                if (selObject.ModoRecebimento.Equals(true))
                                {
                                    setTxtEan();
                                    throw new ExceptionFP("Operação não permitida em Modo de Recebimento.");
                                }

                                // The FOCO_QTDE text alone moves to the quantity field; when it
                                // appears after other text, that text is read as a quantity
                                // prefix.
                                if (txtEan.DisplayText.Equals(ATALHO_PDV.FOCO_QTDE.toStringDescription()))
                                    callQtde();
                                else if (!txtEan.DisplayText.StartsWith(ATALHO_PDV.FOCO_QTDE.toStringDescription()) && 
                                        txtEan.DisplayText.Contains(ATALHO_PDV.FOCO_QTDE.toStringDescription()) && 
                                        selObject.ModoRecebimento.Equals(false))//Verifica se Comando de focar quantidade ? o 1 da string.
                                {
                                    // Splits at the first '*': for 3*7891 passing the check above,
                                    // qtdeProd is "3", the mask becomes "f0", the quantity becomes
                                    // 3 and 7891 is looked up. A comma in the prefix switches the
                                    // mask to "n5".
                                    int index = txtEan.DisplayText.IndexOf('*');
                                    string qtdeProd = txtEan.DisplayText.Substring(0, index);

                                    if (decimal.TryParse(qtdeProd, out decimal qtdeFinal))
                                    {
                                        txtQtd.Mask = qtdeProd.Contains(",") ? "n5" : "f0";
                                        txtQtd.EditValue = qtdeFinal;

                                        //pega o codigo a direita.
                                        var restEan = txtEan.DisplayText.Substring(index + 1);

                                        // With nothing after the separator, only the quantity is
                                        // set and the entry field is cleared.
                                        if (!string.IsNullOrEmpty(restEan))
                                        {
                                            txtEan.EditValue = restEan;//restante de string atualiza o edit value.
                                            procuraItem();
                                        }
                                        else
                                            txtEan.EditValue = string.Empty;
                                    }
                                    else
                                        throw new ExceptionFP("Qtde não é valida");
                                }
                                else if (txtEan.DisplayText.StartsWith(ATALHO_PDV.BuscaCodigoCancelamento.toStringDescription()))//Busca o motivo do cancelamento pelo codigo
                                    cancelaItem(CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, Tipo.Pdv), true);
                                else if (selObject.ModoRecebimento.Equals(false))
                                    procuraItem();
                            }
                        }
                    }
                    else if (modoVisualizacao.Equals(VISUALIZACAO.Mesa))
                        callListarMesas(txtEan.DisplayText);
                    else if (modoVisualizacao.Equals(VISUALIZACAO.ComandasAssociadas))
                        callSearchComanda(txtEan.DisplayText);
                    
                    // Marked handled for Enter and Tab in every mode, so focus does not leave the
                    // entry field.
                    e.Handled = true;
                }
            }
            catch (Exception err)
            {
                // Any failure resets the entry field and shows the exception's message with a Hand
                // icon.
                setTxtEan();
                mensagemPdv(err.getExceptionMessage(), "", System.Windows.MessageBoxImage.Hand, true);
            }
        }

        private void procuraItem()
        {
            // Single-line input looks up one product; multiline input goes to the list lookup.
            if (!txtEan.AcceptsReturn)//Não é uma TextBox de multilinhas.
                procuraProduto();
            else
                procuraListProduto();
        }

        private void callAtivarModoTroca()
        {
            // Both validations run before any permission prompt.
            selObject.isValidModoTroca();
            MovimentoBLL.isValidTrocaBasic(selObject);

            Funcionario user = Login.get.User;
            // Without the TrocaAvulsa permission, a password release through callLiberarPassword
            // is required. A success is logged with userLiberou as the authorizing user; a refusal
            // resets the field and leaves ModoTroca off.
            if (!CommonBLL.valPermissao(Tela.TrocaAvulsa, Tipo.Pdv, user))
            {
                if (callLiberarPassword(Tela.TrocaAvulsa, Tipo.Pdv))
                {
                    user = userLiberou;
                    LogBLL.save(Tipo.Pdv, $"Autorizou modo troca PDV para usuário: {Login.get.User.Codigo} - Movimento: " +
                        $"{selObject.getSeqOrIde}", Tela.TrocaAvulsa, user);
                }
                else
                {
                    setTxtEan();
                    return;
                }        
            }

            // After ModoTroca is set, the list is refreshed so the screen reflects the exchange
            // mode.
            selObject.ModoTroca = true;
            fillListProdutos();
            setTxtEan();
        }

        private void callCancelaFinanceiroItem()
        {
            // Only active payments count; with none, an exception is raised and the list is not
            // refreshed.
            if(selObject.FinanceiroOnlyAtivos.Any())
            {
                MovimentoBLL.isEfetivado(selObject, true);

                // req true means removal is restricted; a successful password release flips it to
                // false and allows removal.
                var req = CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteRemoverPagamento, Tipo.Pdv);
                if (req)
                    req = !callLiberarPassword(Tela.NaoPermiteRemoverPagamento, Tipo.Pdv, true);

                if (!req)
                {
                    // Removes the active payment with the latest Data_Alteracao.
                    MovimentoBLL.removeFinanceiro(selObject, selObject.FinanceiroOnlyAtivos.OrderBy(i => i.Data_Alteracao).Last().Ide, true);
                }
            }
            else
                throw new ExceptionFP("Não existe recebimento para cancelar. Para anular o Modo de Recebimento pressione ESC");
            
            fillListProdutos();
        }

        #endregion
    }
}
