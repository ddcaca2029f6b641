/*
 * Drives the quick-sale screen of the gourmet module: it decides whether to show a standalone
 * order, a table's sale, the orders on hold or the deliveries in progress, and loads the current
 * sale into shared fields. Each constructor first runs iniciar, which builds the controls, applies
 * the theme, prepares the brushes and loads default objects. One of the three configInicial
 * overloads then picks the screen behaviour. Most methods read and write the same state: selObject
 * holds the current sale, selMesa and selMovMesa_Associada the table and its association, and
 * comportamentoTela the mode. After selObject changes, the code refreshes the view through
 * fillItens, fillCabecalho and fillValorTotalVenda, and a call* method swaps the visible layout
 * and buttons.
 */
using System;
using System.Windows;
using MibeVio;
using DAL;
using BLL;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Enumerators;
using MibeVio.Comercial;
using Gourmet;
using BLL.Toledo;
using Entity.Configs;
using Estoque = MibeVio.Estoque;
using MessageBox = System.Windows.MessageBox;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Entity.Collections;
using Util;
using Util.Exceptions;
using Util.Extensions;
using System.Windows.Media;
using System.Windows.Threading;
using static Entity.Partner;

namespace Gourmet
{
    public partial class Venda_RapidaUI : UserControl
    {
        public Principal principal;
        public RecebimentoUI recebUI;
        public ClassificacaoMercadologicaUI classifcMercView;
        public Historico_Pedidos_ClienteUI historicoPedidosCliente;
        public Selecionar_MesaUI selecionaMesaUI;
        public VendaRapidaUIOpcoesMesaView opcoesView;
        public Venda_RapidaUI_SelectedItem selectedItemUI;
        public PedidosAndDeliverysUI deliveryPedidos;
        private decimal qtdeItemLancadoBackup;
        /// <summary>
        /// Current sale. When there is no open sale it is replaced by a new empty Movimento rather
        /// than null, so the code tests its Ide against Guid.Empty instead of checking for null.
        /// </summary>
        public Movimento selObject = new Movimento();
        /// <summary>
        /// Used in place of selObject while desmembramentoMesaAtivo is true; code reaches it
        /// through movimentoOrDesmembrado.
        /// </summary>
        public Movimento movDesmembrado = new Movimento();
        public Movimento pedidoDelivery = new Movimento();
        public List<Classificacao_Mercadologica> lstClass_Mercad = new List<Classificacao_Mercadologica>();
        Classificacao_Mercadologica selClassMercad = new Classificacao_Mercadologica();
        List<Classificacao_MercadologicaWrapper> lstClasse = new List<Classificacao_MercadologicaWrapper>();
        List<ProdutoWrapper> lstProdutos = new List<ProdutoWrapper>();
        List<Classificacao_MercadologicaWrapper> lstSubclasse = new List<Classificacao_MercadologicaWrapper>();
        List<Classificacao_MercadologicaWrapper> lstGrupo = new List<Classificacao_MercadologicaWrapper>();
        List<Classificacao_MercadologicaWrapper> lstFamilia = new List<Classificacao_MercadologicaWrapper>();
        List<Movimento_Produto> lstMovProd = new List<Movimento_Produto>();
        List<Movimento_Produto> lstProdutosAMover = new List<Movimento_Produto>();
        public List<Movimento> listPedidosSelecionadosForDelivery = new List<Movimento>();
        Classe selClasse = new Classe();
        Subclasse selSubClasse = new Subclasse();
        Grupo selGrupo = new Grupo();
        Familia selFamilia = new Familia();
        public Mesa selMesa = new Mesa();
        public Produto selProduto = new Produto();
        public Cli_For selCliente = new Cli_For();
        public Operacao selOperacao = new Operacao();
        public TabelaPreco selTabela = new TabelaPreco();
        public Funcionario funcLiberacao = new Funcionario();
        public Funcionario selVendedor = new Funcionario();
        /// <summary>
        /// Reset by carregaTela for each table. A non-empty Ide with associated comandas makes
        /// selectLayoutToShow show the associated-table layout.
        /// </summary>
        public Movimento_Mesa selMovMesa_Associada = new Movimento_Mesa();
        List<Movimento> listComandas = new List<Movimento>();
        public Entity.Tela permissaoTela;
        public List<Movimento> listPedidos = new List<Movimento>();
        public bool desmembramentoMesaAtivo = false;
        public Movimento_Produto selMov_Prod = new Movimento_Produto();
        /// <summary>
        /// Routes reads and writes to movDesmembrado while desmembramentoMesaAtivo is true,
        /// otherwise to selObject. callMesaAberta reads the head count through this property.
        /// </summary>
        public Movimento movimentoOrDesmembrado { get { return desmembramentoMesaAtivo ? movDesmembrado : selObject; } set { if (desmembramentoMesaAtivo) movDesmembrado = value; else selObject = value; } }
        /// <summary>
        /// The three brushes are parsed once from hex strings in iniciar.
        /// </summary>
        Brush frmMarcada;
        Brush frmDesmarcada;
        Brush frmCombinacao;
        public List<System.Guid> linhasADesmembrar = new List<System.Guid>();
        decimal totalMovDesmembrado;
        decimal totProdMovDesmembrado;
        decimal totDescontosMovDesmembrado;
        decimal totComissaoMovDesmembrado;
        /// <summary>
        /// Starts at 1 and is overwritten with the sale's Qtde_Pessoas when callMesaAberta runs.
        /// </summary>
        public int qtdePessoasNaMesa = 1;
        public bool focarQtd = false;
        public bool efetuarFechamento = false;
        public BalancaBLL balanca;
        public COMPORTAMENTO_TELA comportamentoTela;
        public ORIGEM_CANCELAMENTO_NFCE origem;
        double rangeScroll = 120.00;
        bool buttonResized = false;
        List<Movimento> listDeliverys = new List<Movimento>();
        public bool retornaTelaDelivery = false;
        /// <summary>
        /// Defaults to showing every delivery status.
        /// </summary>
        Movimento_Delivery_Status.FILTRO_UI filtroAtual = Movimento_Delivery_Status.FILTRO_UI.TODOS;
        public DELIVERY_CHANGE_STATUS statusChange = DELIVERY_CHANGE_STATUS.NONE;
        public DispatcherTimer timer;

        #region Construtores
        /// <summary>
        /// The mode defaults to PEDIDO. It must be stored before configInicial() runs, because that
        /// overload branches on it and throws for any mode other than PEDIDO, PEDIDOS_EM_ESPERA or
        /// DELIVERYS_EM_ANDAMENTO. For example, passing MESA here ends in an exception.
        /// </summary>
        public Venda_RapidaUI(Principal principal, COMPORTAMENTO_TELA comportamento = COMPORTAMENTO_TELA.PEDIDO)
        {
            comportamentoTela = comportamento;
            iniciar(principal);
            configInicial();
        }

        /// <summary>
        /// No mode argument is taken, because configInicial(mesa) sets comportamentoTela to MESA
        /// itself.
        /// </summary>
        public Venda_RapidaUI(Principal principal, Mesa mesa)
        {
            iniciar(principal);
            configInicial(mesa);
        }

        /// <summary>
        /// The mode is not passed in; configInicial derives it from whether the loaded sale has a
        /// table.
        /// </summary>
        public Venda_RapidaUI(Principal principal, Guid ideMovimento, bool retornaParaDelivery, bool openRecebimento)
        {
            iniciar(principal);
            configInicial(ideMovimento, retornaParaDelivery, openRecebimento);
        }

        void iniciar(Principal principal)
        {
            // This must run first, because the following lines touch named controls and the
            // control's Resources.
            InitializeComponent();
            App.valCurrentUserActive();
            principal.clearResult();
            // Must be assigned before changeTheme, which calls principal.changeTheme.
            this.principal = principal;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            changeTheme(Theme.VERMELHO);            
            frmDesmarcada = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFFEE529");
            frmMarcada = (SolidColorBrush)new BrushConverter().ConvertFromString("#008542");
            frmCombinacao = (SolidColorBrush)new BrushConverter().ConvertFromString("#fdc82f");
            carregaObjetosPadrao();

            // The clear-order timer is set up only when clearing is allowed and the configured
            // interval is non-zero.
            if (Login.get.Gourmet.Permite_Limpar_Pedido && Login.get.Gourmet.Intervalo_Em_Minutos_Para_Limpar.isNotZero())
                principal.configTimer();
        }
        #endregion

        #region Configura Layout da Tela Inicial, de Movimento e de Mesa
        ///<sumary>
        ///Configura tela com uma mesa passada por parâmetro
        ///</sumary>
        public void configInicial(Mesa mesa) 
        {
            try
            {
                // Reloads the default objects before the table's sale is read, so values left by
                // an earlier table do not carry over.
                carregaObjetosPadrao();
                // The load-items button is visible only in on-demand item mode; in any other mode
                // the items come with the sale.
                btnCarregarItens.Visibility = !Login.get.Gourmet.ModoCarregamentoItem.Equals((int)Gourmet_Config.MODO_CARREGAR_ITENS.SOB_DEMANDA) ? Visibility.Collapsed : Visibility.Visible;
                // Set before carregaTela and selectLayoutToShow, which both depend on the screen
                // being in table mode.
                comportamentoTela = COMPORTAMENTO_TELA.MESA;
                selMesa = mesa;
                carregaTela(selMesa);
                // The classification view is skipped when the table has associated comandas,
                // because carregaTela then shows the comandas header instead.
                if (!selMovMesa_Associada.HasComandasAssociadas) visaoClasses();                
                // Chooses the final layout from the table status, so it runs after carregaTela has
                // loaded selObject and selMovMesa_Associada.
                selectLayoutToShow();
                efetuarFechamento = false;
                layNumeroMesa.Visibility = Visibility.Visible;
            }
            catch { throw; }
        }
        ///<sumary>
        ///Configura tela conforme o comportamento definido
        ///</sumary>
        public void configInicial() 
        {
            try
            {
                btnCarregarItens.Visibility = Visibility.Hidden;
                // These modes work without a table, so any table left from before is dropped.
                selMesa = new Mesa();
                classifcMercView = new ClassificacaoMercadologicaUI(this);
                // In order mode the screen starts with an empty sale from callMesaFechada, then
                // shows the merchandise classification with an empty item list.
                if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO))
                {
                    callMesaFechada();
                    callClassMercadUI();
                    visaoClasses();
                    efetuarFechamento = false;
                    icItens.ItemsSource = null;    
                }
                else if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDOS_EM_ESPERA))
                    callLayPedidosEmEspera();
                else if (comportamentoTela.Equals(COMPORTAMENTO_TELA.DELIVERYS_EM_ANDAMENTO))
                    callLayDeliveryEmAndamento();
                else
                    throw new ExceptionFP("Não foi possível identificar o comportamento da tela.");

                // Totals and header are filled after the mode branch, from whatever selObject the
                // branch left behind.
                fillValorTotalVenda();
                fillCabecalho();
                layNumeroMesa.Visibility = Visibility.Hidden;
                // The barcode field is prepared only in order mode; the lists of waiting orders
                // and deliveries do not take scanned items.
                if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO))
                    setTxtBarCode();
            }
            catch { throw; }
        }

        ///<sumary>
        ///Configura uma tela com um pedido já existente passado por parâmetro
        ///</sumary>
        public void configInicial(Guid ideMovimento, bool retornaParaDelivery, bool openRecebimento) 
        {
            try
            {
		        efetuarFechamento = false;
                retornaTelaDelivery = retornaParaDelivery;
                // True unless the configuration is on-demand. In on-demand mode the items are not
                // loaded with the sale, and btnCarregarItens is shown so they can be loaded later.
                var loadFilhos = !Login.get.Gourmet.ModoCarregamentoItem.Equals((int)Gourmet_Config.MODO_CARREGAR_ITENS.SOB_DEMANDA);
                
                selObject = MovimentoBLL.getMovimentoLightToGourmet(ideMovimento, loadFilhos);
                btnCarregarItens.Visibility = !Login.get.Gourmet.ModoCarregamentoItem.Equals((int)Gourmet_Config.MODO_CARREGAR_ITENS.SOB_DEMANDA) ? Visibility.Collapsed : Visibility.Visible;
                // An empty Ide means the lookup found no sale, so the screen refuses to open.
                if (selObject.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("Movimento não encontrado");

                // The mode comes from the sale itself: an empty table Ide gives PEDIDO, and any
                // table gives MESA.
                comportamentoTela = selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty) ? COMPORTAMENTO_TELA.PEDIDO : COMPORTAMENTO_TELA.MESA;
                // An order without a table and with zero people is counted as one person.
                if(comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO) && selObject.Movimento_Mesa.Qtde_Pessoas.isZero()) selObject.Movimento_Mesa.Qtde_Pessoas = 1;

                classifcMercView = new ClassificacaoMercadologicaUI(this);
                visaoClasses();
                callMesaAberta();
                fillItens();
                fillCabecalho();
                fillVendedor();
                fillValorTotalVenda();
                // The receiving screen opens when the caller asks for it, or when the sale is
                // already effective or merged in the database, and in every case only if the
                // operation is financial. For example, openRecebimento false, isEfetivadoDb true
                // and Financeiro true leads to callMesaEfetivada. If Financeiro is false, the
                // normal layout is chosen in all cases.
                if ((openRecebimento || MovimentoBLL.isEfetivadoDb(selObject.Ide) || MovimentoBLL.isMesclado(selObject.Ide)) && selObject.Operacao.Financeiro)
                    callMesaEfetivada();
                else
                    selectLayoutToShow();

                // The table number is hidden for sales that have no table.
                if (selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                    layNumeroMesa.Visibility = Visibility.Hidden;

                // The barcode field is set up last, after the layout has been chosen.
                setTxtBarCode();
            }
            catch { throw; }
        }
        #endregion

        #region Fill Method (Inicia preenchendo as informações da tela Gourmet)
        /// <summary>
        /// Replaces the current sale and redraws items, header, totals and footer icons from it.
        /// toggleLayForTipoSelecao passes an empty Movimento here to clear the screen.
        /// </summary>
        public void fillMovimento(Movimento mov)
        {
            try
            {
                selObject = mov;
                btnCarregarItens.Visibility = System.Windows.Visibility.Hidden;
                // The button for looking up a delivery person appears only when the sale is a
                // delivery.
                btnBuscarEntregador.Visibility = mov.isDelivery() ? Visibility.Visible : Visibility.Collapsed;
                fillItens();
                fillCabecalho();
                fillValorTotalVenda();
                principal.setIconsFooter(selObject);
            }
            catch { throw; }
        }
        #endregion

        private void callMesaEfetivada()
        {
            // Shows the receiving screen and switches the buttons to the set for an effective
            // movement.
            callRecebimentoUI();
            fillBotoes(COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO);
        }

        ///<sumary>
        ///Configuração inicial das cores com base na personalização feita na tela do pdv
        ///</sumary>
        public void changeTheme(Theme theme)
        {

            // Carregar o dicionário principal do PDV
            var dictionary1 = new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml", UriKind.RelativeOrAbsolute)
            };

            // Carregar o dicionário correspondente ao novo tema

            var dictionary2 = new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute)
            };

            // Limpar todos os dicionários e carregar os novos
            Resources.MergedDictionaries.Clear();
            // Order matters: the default PDV dictionary goes first and the theme second, because
            // in WPF the later merged dictionary wins, so theme keys override the defaults.
            Resources.MergedDictionaries.Add(dictionary1);
            Resources.MergedDictionaries.Add(dictionary2);

            // The same theme is passed on to the main window, keeping both in step.
            principal.changeTheme(theme);
        }

        #region Carrega preenchimento da tela caso o parâmetro seja mesa (Table)
        void carregaTela(Mesa mesa)
        {
            // Cleared first so an association read for a previous table cannot leak into this one.
            selMovMesa_Associada = new Movimento_Mesa();
            var loadFilhos = !Login.get.Gourmet.ModoCarregamentoItem.Equals((int)Gourmet_Config.MODO_CARREGAR_ITENS.SOB_DEMANDA);
            // Reads the table's latest sale only if it is still open. Otherwise selObject comes
            // back with an empty Ide.
            selObject = MovimentoBLL.getLastByMesaOnlyIfOpen(mesa, loadFilhos);
            // With no open sale on a real table, the code checks whether the table is associated
            // with another one and, if so, keeps that association's comandas.
            if (selObject.Ide.isEmpty() && mesa.isMesa())
            {
                selMovMesa_Associada = Movimento_MesaBLL.returnMesaIfAssociada(mesa);
                if (!selMovMesa_Associada.Ide.Equals(System.Guid.Empty))
                    listComandas = selMovMesa_Associada.ListaComandasAssocidas;
            }
            else if (selObject.Movimento_Mesa.Mesa_Associada__Ide.isNotEmpty())
                selObject.Movimento_Mesa.Mesa_Associada = Movimento_MesaBLL.get(selObject.Movimento_Mesa.Mesa_Associada__Ide);
            else
                selObject.Movimento_Mesa.Mesa_Associada = new Movimento_Mesa();

            classifcMercView = new ClassificacaoMercadologicaUI(this);
            // An open sale shows the open-table buttons. An associated table with comandas shows
            // the comandas header. Anything else clears to an empty sale.
            if (selObject.Movimento_Mesa.getMov_Mesa_Nao_Fechada)
                callMesaAberta();
            else if (selMovMesa_Associada.Ide.isNotEmpty() && selMovMesa_Associada.HasComandasAssociadas)
                setupHeader(TIPO_HEADER.COMANDAS);
            else
                callMesaFechada();

            fillItens();
            fillCabecalho();
            fillValorTotalVenda();
            checkReservaMesa();
            try
            {
                // The permission check works through its exception: any exception raised here
                // hides the receive button, and no exception leaves it as it was.
                CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento);
            }
            catch (Exception)
            {
                btnReceber.Visibility = Visibility.Hidden;
            }

            setTxtBarCode();
        }

        #endregion

        #region Metodos que chamam LayoutControls da tela e controlam os seus particulares
       
        /// <summary>
        /// Year 1900 in ReservaData is treated as no reservation. With no sale and no reservation,
        /// only Reserve is shown. With no sale and a reservation, only Release is shown. Once a
        /// sale exists, both buttons are hidden.
        /// </summary>
        public void checkReservaMesa()
        {
            if (selObject.Ide.Equals(System.Guid.Empty) && selMesa.ReservaData.Year.Equals(1900))
            {
                btnReservarMesa.Visibility = Visibility.Visible;
                btnLiberarReservaMesa.Visibility = Visibility.Hidden;
            }
            else if (selObject.Ide.Equals(System.Guid.Empty) && !selMesa.ReservaData.Year.Equals(1900))
            {
                btnReservarMesa.Visibility = Visibility.Hidden;
                btnLiberarReservaMesa.Visibility = Visibility.Visible;
            }
            else
            {
                btnReservarMesa.Visibility = Visibility.Hidden;
                btnLiberarReservaMesa.Visibility = Visibility.Hidden;
            }
        }

        private void selectLayoutToShow()
        {
            // The order of checks sets precedence. Status 2 on either the sale or its associated
            // table wins over status 5. Status 5 wins over associated comandas. Comandas win over
            // delivery. The classification view is the fallback.
            if (selObject.Movimento_Mesa.StatusMesa.Equals(2) || selMovMesa_Associada.StatusMesa.Equals(2))
                callLayConferenciaDeMesa();
            else if (selObject.Movimento_Mesa.StatusMesa.Equals(5))
                callLayMesaCancelada();
            else if (selMovMesa_Associada.HasComandasAssociadas)
                callLayMesaAssociada();
            else if (deliveryPedidos != null)
            {
                // This branch reads selecionaMesaUI.modoSelecao whenever deliveryPedidos is set,
                // so both fields must be assigned together.
                if (selecionaMesaUI.modoSelecao.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO))
                    callInformarEntregador(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO);
                else
                    callInformarEntregador(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR);
            }
            else
                callClassMercadUI(false);
        }

        private void callMesaAberta()
        {
            selMesa = selObject.Movimento_Mesa.Mesa;
            selCliente = selObject.Cli_For;
            // The logged waiter becomes the seller only when a waiter is logged in and selVendedor
            // has an empty Ide. Otherwise the sale's own seller is used.
            selVendedor = (!Login.get.Garcom.Ide.isEmpty() && !selVendedor.Ide.isNotEmpty()) ? Login.get.Garcom : selObject.Vendedor;
            principal.setIconsFooter(selObject);
            // Read through movimentoOrDesmembrado, so during a split the head count comes from
            // movDesmembrado.
            qtdePessoasNaMesa = movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas;
            fillBotoesParaMesaAberta();
        }

        private void callMesaFechada()
        {
            // Drops the current sale and shows the buttons for a table with no items. The footer
            // icons are reset from a separate empty Movimento.
            selObject = new Movimento();
            fillBotoes(COMPORTAMENTO_BOTOES.MESA_SEM_ITENS);
            btnCarregarItens.Visibility = Visibility.Hidden;
            principal.setIconsFooter(new Movimento());
        }
        #endregion

        #region Controle de Preenchimento de tela e objetos específicos a cada situação

        private void fillForm(Guid ideMovimento)
        {
            // Loads the sale with MovimentoBLL.get. Unlike carregaTela, it does not check whether
            // the sale is open, associated or reserved.
            selObject = MovimentoBLL.get(ideMovimento);
            classifcMercView = new ClassificacaoMercadologicaUI(this);

            if (selObject.Movimento_Mesa.getMov_Mesa_Nao_Fechada)
                callMesaAberta();
            else
                callMesaFechada();

            fillItens();
            fillCabecalho();
            fillValorTotalVenda();
            classifcMercView = new ClassificacaoMercadologicaUI(this);
            // Same exception-driven check as in carregaTela: any exception hides the receive
            // button.
            try { CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento);}
            catch (Exception) { btnReceber.Visibility = Visibility.Hidden; }
        }
        #endregion

        #region Controle de Limpeza de tela e objetos usados
        /// <summary>
        /// Resets the seller to the logged waiter and the customer to the default customer, closes
        /// the auxiliary screens, then empties the sale and redraws. checkReservaMesa runs last, so
        /// with the now empty sale it shows Reserve or Release depending on selMesa.
        /// </summary>
        void clearForm(bool showClassMercView = false)
        {
            selVendedor = Login.get.Garcom;
            selCliente = Login.get.Gourmet.ClientePadraoObj;
            callCloseTelasAuxiliares(showClassMercView);
            callMesaFechada();
            fillItens();
            fillCabecalho();
            fillValorTotalVenda();
            checkReservaMesa();
        }
        #endregion

        #region Configuração Inicial dos Objetos Gourmet

        public void toggleLayForTipoSelecao(bool isSelecaoMultipla)
        {
            // All three item panels are hidden first, so exactly one arrangement stays visible
            // afterwards.
            lgItensDefault.Visibility = Visibility.Hidden;
            lgSelecaoMultipla.Visibility = Visibility.Hidden;
            lgTroco.Visibility = Visibility.Hidden;

            if(isSelecaoMultipla)
            {
                // Multiple selection shows the change panel next to the multiple-selection list;
                // single mode shows only the default item list.
                lgTroco.Visibility = Visibility.Visible;
                lgSelecaoMultipla.Visibility = Visibility.Visible;
            }   
            else
                lgItensDefault.Visibility = Visibility.Visible;

            // The current sale is cleared when entering multiple selection, or when no delivery
            // orders are selected.
            if (isSelecaoMultipla || listPedidosSelecionadosForDelivery.Count.isZero())
                fillMovimento(new Movimento());

            // Reference assignment: after this, listPedidos and listPedidosSelecionadosForDelivery
            // are the same list instance, so a change to one is seen through the other.
            listPedidos = listPedidosSelecionadosForDelivery;
            fillValorTotalVenda();
        }

        private void setupHeader(TIPO_HEADER tipoHeader)
        {
            // Every header and its scroll area is hidden first; a TIPO_HEADER value not matched
            // below leaves all of them hidden.
            hideAllHeaders();
            if (tipoHeader.Equals(TIPO_HEADER.COMANDAS))
            {
                srvComandas.Visibility = Visibility.Visible;
                headerComandas.Visibility = Visibility.Visible;
            }
            else if (tipoHeader.Equals(TIPO_HEADER.ITENS))
            {
                srvItens.Visibility = Visibility.Visible;
                headerItens.Visibility = Visibility.Visible;
            }
            else if (tipoHeader.Equals(TIPO_HEADER.PEDIDOS))
            {
                srvPedidos.Visibility = Visibility.Visible;
                headerPedidos.Visibility = Visibility.Visible;
            }
        }

        private void hideAllHeaders()
        {
            headerItens.Visibility = Visibility.Hidden;
            srvItens.Visibility = Visibility.Hidden;
            srvComandas.Visibility = Visibility.Hidden;
            headerComandas.Visibility = Visibility.Hidden;
            srvPedidos.Visibility = Visibility.Hidden;
            headerPedidos.Visibility = Visibility.Hidden;
        }

        #endregion

        #region Layout Pedidos Em Espera

        private void callLayMesaAssociada()
        {
            // Hides every view, empties the sale and shows the associated-table layout with its
            // buttons and empty footer icons.
            hideAllView();
            selObject = new Movimento();
            fillBotoes(COMPORTAMENTO_BOTOES.MESA_ASSOCIADA);
            layMesaAssociada.Visibility = Visibility.Visible;
            btnCarregarItens.Visibility = System.Windows.Visibility.Hidden;
            principal.setIconsFooter(new Movimento());
        }

        private void callLayPedidosEmEspera()
        {
            hideAllView();
            fillBotoes(COMPORTAMENTO_BOTOES.PEDIDOS_EM_ESPERA);
            setupHeader(TIPO_HEADER.PEDIDOS);
            layPedidosEmEspera.Visibility = Visibility.Visible;
            btnCarregarItens.Visibility = System.Windows.Visibility.Hidden;
            // The waiting-orders view has no current sale or customer, so both are replaced with
            // empty objects before the footer is updated.
            selObject = new Movimento();
            selCliente = new Cli_For();
            principal.setIconsFooter(selObject);
            // Fetches the waiting orders once, storing them in listPedidos and binding them to the
            // list control in a single statement.
            icPedidos.ItemsSource = listPedidos = MovimentoBLL.listPedidosEmEspera();
        }

        #endregion
    }
}
