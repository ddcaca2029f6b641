/*
 * A WPF user control that serves as one reusable input panel for many different prompts. Each
 * setTipoInput overload (and setInputForSearchProduto) accepts a fixed set of TIPO_INPUT modes,
 * stores the mode in Tipo (and TipoSearch for searches), hides or shows the matching layouts and
 * prepares the editors. The search overload ignores modes it does not accept; the other overloads
 * throw ExceptionFP. The chosen entities are kept in public fields such as selCliente,
 * selFornecedor and selPlanoConta. The constructor must run first, because theme switching and the
 * client-observation mode both call into the host Principal window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using U = Util;
using BLL;
using Entity;
using MibeVio.Comercial;
using MibeVio.Comercial.SaidaUIs;
using Util.Extensions;
using BLL.Configs;
using Entity.Enumerators;
using static Entity.Impressoras;
using static Entity.ProdutoWrapper;
using Entity.Parameter;
using System.Windows.Threading;
using BLL.Toledo;
using System.Windows.Documents;
using DevExpress.XtraReports.UI;
using Entity.Reports;
using Entity.Configs;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Input_View.xaml
    /// </summary>
    public partial class Input_View : UserControl
    {
        #region Propriedades e Variáveis

        /// <summary>
        /// The host window. changeTheme forwards theme changes to it, and VERIFICA_OBS_CLIENTE
        /// reads its vendaRapidaView.selCliente when no client has been chosen here.
        /// </summary>
        private Principal principal;
        public Tela permissaoTela;
        Tipo permissaoTipo;
        bool permissaoNegativa;
        /// <summary>
        /// Set to true when a search starts while the previous mode was SEARCH_CLIENTE_TO_DELIVERY,
        /// and on every entry into a client-editing mode.
        /// </summary>
        private bool enableUpdateCliente = false;

        public virtual ObservableCollection<ProdutoWrapper> produtos { get; set; }
        public virtual ObservableCollection<Cli_For> clientes { get; set; }
        public virtual ObservableCollection<Cli_For> fornecedores { get; set; }
        public virtual ObservableCollection<PlanoConta1> planos_conta { get; set; }
        public Funcionario selFuncionario = new Funcionario();
        public Produto selProduto = new Produto();
        public Cli_For selCliente;
        public Cli_For selFornecedor;
        public Mesa selMesa;
        public PlanoConta1 selPlanoConta;
        List<Util.Enumerators.FieldsForSearch> listFields = new List<Util.Enumerators.FieldsForSearch>();
        string searchCriteria;
        public MotivoCancelamento selMotivo = new MotivoCancelamento();
        /// <summary>
        /// Evaluated as a field initializer before the constructor body runs, so the logged-in
        /// branch (Login.get.Filial.Codigo) must already be available when the control is created.
        /// </summary>
        public BuscaProdutosConfig buscaProdutosConfig = BLL.Configs.BuscaProdutoConfigBLL.get(Login.get.Filial.Codigo, Produto_Search_Config.WINDOWS_PROD_SEARCH.GOURMET);
        HashSet<Produto> issuesHistory = new HashSet<Produto>();
        public bool imprimeItensComanda = false;
        public int tipoAdicionalSelecionado = 0;
        private bool buttonResized = false;
        public Util.Enumerators.SimNao simNaoInformado;
        /// <summary>
        /// Stays null unless Impressoras.balancaMarca is zero or greater; see the constructor.
        /// </summary>
        private BalancaBLL balanca;
        List<AreaEntrega> listAreaEntrega = new List<AreaEntrega>();
        bool enableEdicaoAreaEntrega = false;
        /// <summary>
        /// Starts with all four flags false and is replaced only by setInputForSearchProduto.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        //20200715
        public MesaReserva selMesaReserva;

        #endregion Propriedades e Variáveis

        #region Enums

        /// <summary>
        /// The current input mode; the handlers for that mode read it to choose their action. Until
        /// some setTipoInput call assigns it, it holds the enum's default value.
        /// </summary>
        public TIPO_INPUT Tipo;

        public TIPO_SEARCH TipoSearch;
        #endregion Enums

        #region Configuração

        public bool Permitido { get; private set; }
        const string ICONE_OPCOES = "/Resources/img/gourmet/calculator.png";
        const string ICONE_USER = "/Resources/img/icons/user.png";

        Desconto_PDV descontoUI;
        SaidaUI_EnviarTEF saidaTEF;
        public Venda_RapidaUI_CreditoCliente credClienteUI;

        bool estoqueComposicao = false;
        TipoBuscaProduto tipoBusca;
        Produto_Search_Config configTelaProd;
        Cli_For_Search_Config configTelaCliFor;

        private List<WpfKb.Controls.OnScreenKey> _allOnScreenKeys;
        private List<WpfKb.LogicalKeys.ILogicalKey> _allLogicalKeys;
        private List<WpfKb.LogicalKeys.ModifierKeyBase> _modifierKeys;


        /// <summary>
        /// incluiVirgula and incluiMais are passed straight to criaTeclados, which builds the
        /// on-screen keyboards.
        /// </summary>
        public Input_View(Principal principalWindow, bool incluiVirgula = false, bool incluiMais = false)
        {
            InitializeComponent();

            // The scale connection is created only when balancaMarca is zero or greater. The
            // arguments give no stop bits and no handshake, and each of the two 1500 values is
            // passed as is.
            if (Impressoras.balancaMarca >= 0)
                balanca = new BalancaBLL(System.IO.Ports.StopBits.None, System.IO.Ports.Handshake.None, 1500, 1500, true, false);

            // principal has to be set before changeTheme on the next lines, because changeTheme
            // calls principal.changeTheme.
            principal = principalWindow;

            // Both start as empty instances rather than null, so code that reads their properties
            // before a selection is made does not fail.
            selCliente = new Cli_For();
            selFornecedor = new Cli_For();

            changeTheme(Theme.Palette);
            criaTeclados(incluiVirgula, incluiMais);
            // The numeric editor starts focused with its whole content selected, so the first
            // keystroke replaces the value.
            spinEdit.Focus();
            spinEdit.SelectAll();

            // RegisterClassHandler attaches the handler at class level, so it applies to every
            // TextEdit in the application, not only to those in this control. Each focused
            // TextEdit selects all of its text.
            EventManager.RegisterClassHandler(typeof(TextEdit),
                DevExpress.Xpf.Editors.TextEdit.GotFocusEvent,
                new RoutedEventHandler((o, e) =>
                {
                    ((TextEdit)o).SelectAll();
                }));
        }

        /// <summary>
        /// Rebuilds this control's resources in two layers: first the shared PDV_Default styles,
        /// then the palette file named by Common.getThemeFileName. After that, the host window gets
        /// the same theme.
        /// </summary>
        private void changeTheme(Theme theme)
        {
            string style_default = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            System.Windows.ResourceDictionary dict_style_default = new System.Windows.ResourceDictionary();
            dict_style_default.Source = new System.Uri(style_default, System.UriKind.RelativeOrAbsolute);

            string uriPath = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            System.Windows.ResourceDictionary dict = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri(uriPath, System.UriKind.RelativeOrAbsolute)
            };

            // Clearing first keeps repeated calls from piling up dictionaries. The theme
            // dictionary is added last, so where both define the same key, WPF resolves it from
            // the theme.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(dict_style_default);
            Resources.MergedDictionaries.Add(dict);

            //20210505
            principal.changeTheme(theme);
        }
        #endregion Configuração

        #region Métodos de Tela

        /// <summary>
        /// Collapses every mode-specific panel and button, plus txtEdit and cbFields, so each mode
        /// can then show only the parts it needs.
        /// </summary>
        private void hideAllLayouts()
        {
            layOnlyNumbers.Visibility = layTEF.Visibility = layAlphaOBS.Visibility = layAlphaSearch.Visibility =
                layTipoAdicional.Visibility = layDescAcresc.Visibility = layRetiradaCaixaComConta.Visibility = layReservaMesa.Visibility =
                System.Windows.Visibility.Collapsed;

            btnSelecionar.Visibility = btnConfirmar.Visibility = btnLerPesoBalanca.Visibility = btnIgnorarCPF.Visibility =
            btnApagarObs.Visibility = btnSuperBusca.Visibility = btnEditar.Visibility = System.Windows.Visibility.Collapsed;

            txtEdit.Visibility = System.Windows.Visibility.Collapsed;
            cbFields.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region Métodos de configuração

        /// <summary>
        /// Accepts only the seven search modes listed. Any other value returns silently, leaving
        /// Tipo and the current layout unchanged.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput, TIPO_SEARCH tipoSearch)
        {
            if (tipoInput.Equals(TIPO_INPUT.SEARCH_PRODUTO)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_PRODUTO_COUVERT)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_CLIENTE)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_FORNECEDOR)
                || tipoInput.Equals(TIPO_INPUT.SEARCH_PLANO_CONTAS))
            {
                // Tipo still holds the previous mode at this point, because it is overwritten just
                // below. The check therefore tests the mode being left, not the one being entered.
                if (Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY))
                    enableUpdateCliente = true;

                Tipo = tipoInput;
                TipoSearch = tipoSearch;

                showSearchLayout(true);

                setNullText();

                configureGrid();

                // The grid content is chosen by TipoSearch, not by tipoInput; the two are not
                // checked against each other. Suppliers and chart-of-accounts entries share one
                // method.
                switch (TipoSearch)
                {
                    case TIPO_SEARCH.PRODUTOS:
                        showSearchProduto();
                        break;

                    case TIPO_SEARCH.CLIENTES:
                        showSearchCliente();
                        break;

                    case TIPO_SEARCH.FORNECEDORES:
                        showSearchFornecedorOuPlanoContas();
                        break;

                    case TIPO_SEARCH.PLANO_CONTAS:
                        showSearchFornecedorOuPlanoContas();

                        break;
                }

                // Starts the keyboard navigation on the first row of the freshly loaded results.
                tableView1.MoveFirstRow();
            }
        }
        /// <summary>
        /// Does not check tipoInput and always loads products, whatever tipoSearch says. It also
        /// replaces the stored search flags that showSearchProduto works with.
        /// </summary>
        public void setInputForSearchProduto(TIPO_INPUT tipoInput, TIPO_SEARCH tipoSearch, SuperBuscaProdutoParameter superBuscaProdutoParameter)
        {
            Tipo = tipoInput;
            TipoSearch = tipoSearch;

            this.superBuscaProdutoParameter = superBuscaProdutoParameter;

            showSearchLayout(true);

            setNullText();

            configureGrid();

            showSearchProduto();

            tableView1.MoveFirstRow();
        }
        /// <summary>
        /// Only the four client-editing modes do anything here. The given client becomes
        /// selCliente, and the search layout is shown without its grid scroll area, the "use as"
        /// and IE-type selectors or the client header.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput, TIPO_SEARCH tipoSearch, Cli_For cliente, bool enableEdicaoAreaEntrega)
        {
            if (tipoInput.Equals(TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY)
                || tipoInput.Equals(TIPO_INPUT.EDITAR_CLI_FOR)
                || tipoInput.Equals(TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY)
                || tipoInput.Equals(TIPO_INPUT.EDITAR_CLI_FOR_GERAR_CREDITO))
            {
                this.enableEdicaoAreaEntrega = enableEdicaoAreaEntrega;

                selCliente = cliente;
                Tipo = tipoInput;
                TipoSearch = tipoSearch;
                // false asks for the layout without the search list, as needed here for editing a
                // single record.
                showSearchLayout(false);

                layScroll.Visibility = System.Windows.Visibility.Collapsed;

                setNullText();

                configureGrid();

                layUsarComo.Visibility = System.Windows.Visibility.Collapsed;
                cbTipo_IE.Visibility = System.Windows.Visibility.Collapsed;
                showFieldsCliente(false);
                layCabecalhoCliente.Visibility = System.Windows.Visibility.Collapsed;
                // Turned on in every editing mode, so that confirming updates the selected client.
                enableUpdateCliente = true;

                this.enableEdicaoAreaEntrega = enableEdicaoAreaEntrega;

                tableView1.MoveFirstRow();
            }
        }
        /// <summary>
        /// Handles the free-text observation prompts. The title is passed to the layout helpers,
        /// and modes other than these four throw.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput, String titulo)
        {
            if (tipoInput.Equals(TIPO_INPUT.INFORMA_OBS_ADICIONAL)
                || tipoInput.Equals(TIPO_INPUT.JUSTIFICAR_CANCELAMENTO_NFCE)
                || tipoInput.Equals(TIPO_INPUT.VERIFICA_OBS_CLIENTE)
                || tipoInput.Equals(TIPO_INPUT.INFORMA_OBS_ITEM_KIT))
            {
                Tipo = tipoInput;
                hideAllLayouts();

                if (tipoInput.Equals(TIPO_INPUT.VERIFICA_OBS_CLIENTE))
                {
                    // Keeps the current selCliente only when it is non-null and its Ide is not
                    // empty. Otherwise it takes the client selected in the host's quick-sale view,
                    // whose Obs is then loaded into the editor.
                    selCliente = ((selCliente != null && !selCliente.Ide.isEmpty()) ? selCliente : principal.vendaRapidaView.selCliente);

                    txtObs.EditValue = selCliente.Obs;
                    configObsCliente(titulo);
                }
                else
                {
                    showOnlyAlphaObs(titulo);

                    if (tipoInput.Equals(TIPO_INPUT.INFORMA_OBS_ADICIONAL)
                        || tipoInput.Equals(TIPO_INPUT.INFORMA_OBS_ITEM_KIT))
                        txtObs.MaxLength = 0;
                }

                // Invoke blocks until the delegate runs. Background priority runs it only after
                // pending higher-priority work such as layout has been processed, so txtObs can
                // take focus once it is visible.
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
                {
                    txtObs.Focus();
                }));
            }
            else
                throw new Util.Exceptions.ExceptionFP("Não foi possível configurar o input view");
        }

        /// <summary>
        /// Like the observation overload above, but for the six movement and order note modes,
        /// which also take an initial text placed in txtObs.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput, String titulo, String txtobs)
        {
            List<TIPO_INPUT> listTipoInput = new List<TIPO_INPUT>() { TIPO_INPUT.INFORMA_OBS_MOVIMENTO, TIPO_INPUT.INFORMA_OBS_PEDIDO, TIPO_INPUT.INFORMA_OBS_PEDIDO_EM_ESPERA,
                                                                      TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_FECHAR, TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO, TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA};

            if (listTipoInput.Contains(tipoInput))
            {
                Tipo = tipoInput;
                hideAllLayouts();

                showOnlyAlphaObs(titulo);

                this.txtObs.Text = txtobs;

                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
                {
                    txtObs.Focus();
                }));
            }
            else
                throw new Util.Exceptions.ExceptionFP("Não foi possível configurar o input view");
        }
        /// <summary>
        /// Parameterless prompts: yes/no questions, withdrawal with account, and table reservation
        /// or release. All other modes throw.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput)
        {
            if (tipoInput.Equals(TIPO_INPUT.SELECIONA_TIPO_ADICIONAL)
                || tipoInput.Equals(TIPO_INPUT.CONFIRMA_CANCELAR_DELIVERY)
                || tipoInput.Equals(TIPO_INPUT.RETIRADA_COM_CONTA)
                || tipoInput.Equals(TIPO_INPUT.RESERVA_MESA)
                || tipoInput.Equals(TIPO_INPUT.LIBERA_RESERVA_MESA))
            {
                Tipo = tipoInput; //seta o tipo do imput para indentificar qual ação deve ser executada
                hideAllLayouts();

                switch (Tipo)
                {
                    case TIPO_INPUT.SELECIONA_TIPO_ADICIONAL:
                        showOnlySimNao();
                        // Sets the question text and the two button captions. In this mode the
                        // captions are COM and SEM, not SIM and NÃO.
                        configSimNao("Informe o tipo do adicional", "COM", "SEM");
                        break;

                    case TIPO_INPUT.CONFIRMA_CANCELAR_DELIVERY:
                        showOnlySimNao();
                        configSimNao("Deseja realmente cancelar o delivery dos movimentos selecionados?", "SIM", "NÃO");
                        break;

                    case TIPO_INPUT.RETIRADA_COM_CONTA:
                        showOnlyRetiradaComConta();

                        // Clears any earlier supplier and account choice so the new withdrawal
                        // starts empty.
                        selFornecedor = new Cli_For();
                        selPlanoConta = new PlanoConta1();
                        break;

                    case TIPO_INPUT.RESERVA_MESA:
                        showOnlyReservaMesa(true, false);

                        selFornecedor = new Cli_For();
                        selPlanoConta = new PlanoConta1();
                        break;

                    case TIPO_INPUT.LIBERA_RESERVA_MESA:
                        // The second argument is true only when releasing a reservation; the first
                        // is true in both reservation modes.
                        showOnlyReservaMesa(true, true);

                        selFornecedor = new Cli_For();
                        selPlanoConta = new PlanoConta1();
                        break;
                }
            }
            else
                throw new Util.Exceptions.ExceptionFP("Não foi possível configurar o input view");
        }
        /// <summary>
        /// Discount and surcharge setup. Unlike the other overloads, it does not call
        /// hideAllLayouts; configDescAcresc receives the movement, the item and alteraPreco, with
        /// the scope chosen from the mode.
        /// </summary>
        public void setTipoInput(TIPO_INPUT tipoInput, Movimento mov, Movimento_Produto movProd, bool alteraPreco)
        {
            if (tipoInput.Equals(TIPO_INPUT.APLICA_DESCONTO_ITEM)
                || tipoInput.Equals(TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO))
            {
                Tipo = tipoInput; //seta o tipo do input para indentificar qual ação deve ser executada

                switch (Tipo)
                {
                    case TIPO_INPUT.APLICA_DESCONTO_ITEM:
                        configDescAcresc(mov, movProd, alteraPreco, TipoDescontoAcrescimo.ITEM);
                        break;

                    case TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO:
                        configDescAcresc(mov, movProd, alteraPreco, TipoDescontoAcrescimo.MOVIMENTO);
                        break;
                }
            }
            else
                throw new Util.Exceptions.ExceptionFP("Não foi possível configurar o input view");
        }
        //2022-07-07
        public void setTipoInput(TIPO_INPUT tipoInput, Movimento mov, decimal valorInicial = 0)
        {
            // Only PAGAMENTO_CREDITO_CLIENTE is accepted, and all other modes throw. The amount
            // editor is set to two decimals before the starting value, which defaults to 0, is
            // loaded.
            if (tipoInput.Equals(TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE))
            {
                Tipo = tipoInput; //seta o tipo do input para indentificar qual ação deve ser executada

                // The standard numeric mask with two decimals, so a starting value of 12.5 is
                // shown as 12.50, with the decimal separator of the current culture.
                spinEdit.Mask = "n2";

                spinEdit.EditValue = valorInicial;

                switch (Tipo)
                {
                    case TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE:
                        configPagamentoCreditoCliente(mov);
                        break;
                }
            }
            else
                throw new Util.Exceptions.ExceptionFP("Não foi possível configurar o input view");
        }
        #endregion
    }
}
