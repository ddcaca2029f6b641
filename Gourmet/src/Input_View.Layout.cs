/*
 * Builds the whole visual tree of the input control in code rather than markup, and attaches its
 * event handlers by name. It creates eight alternative panels: numeric or login entry, TEF,
 * discount or surcharge, withdrawal with account, notes, search with client form, table
 * reservation and yes/no. All eight go into the star-sized first row of one root grid, so they
 * share one cell and overlap, and nothing here hides any of them. A shared button bar sits in the
 * auto-sized second row below them. AddRow stacks an element in a new auto-height row, and
 * SelectAllText posts a select-all to the dispatcher.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Entity;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using WpfKb.Controls;
using WpfKb.LogicalKeys;

namespace Gourmet
{
    public partial class Input_View : UserControl
    {
        /// <summary>
        /// Names the prompt the control is serving. Values are implicit ordinals counted from 0 in
        /// declaration order, so inserting a member in the middle changes the numeric value of
        /// every later member.
        /// </summary>
        public enum TIPO_INPUT
        {
            LOGIN,
            INFORMA_QTDE_PRODUTO,
            INFORMA_NUMERO_MESA_OU_COMANDA,
            LIBERA_CANC_ITEM,
            INFORMA_OBS_ADICIONAL,
            INFORMA_OBS_ITEM_KIT,
            CANCELAMENTO_RECEBIMENTO,
            CANCELAMENTO_TODOS_RECEBIMENTOS,
            CANCELAMENTO_COMISSAO_MOVIMENTO,
            LIBERA_CANCELAMENTO_RECEBIMENTO,
            LIBERA_CANCELAMENTO_TODOS_RECEBIMENTOS,
            LIBERA_CANCELAMENTO_COMISSAO_MOVIMENTO,
            LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA,
            LIBERA_CANCELAMENTO_ULTIMO_ITEM,
            LIBERA_CANCELAMENTO_QUALQUER_ITEM,
            RECEBIMENTO_VALOR,
            INFORMA_QTDE_PESSOAS,
            SEARCH_PRODUTO,
            SEARCH_PRODUTO_COUVERT,
            LIBERA_HABILITAR_PRODUTO_COUVERT,
            LIBERA_DESABILITAR_PRODUTO_COUVERT,
            CANCELAMENTO_COMISSAO_ITEM,
            LIBERA_CANCELAMENTO_COMISSAO_ITEM,
            INFORMA_QTDE_PESSOAS_PARA_RECEBIMENTO,
            INFORMA_PESO_BALANCA,
            LIBERA_JUNTAR_MESAS,
            LIBERA_MESA_EM_CONFERENCIA,
            LIBERA_MESA_ASSOCIADA_EM_CONFERENCIA,
            LIBERA_CANCELAMENTO_CONFERENCIA_MESA,
            LIBERA_CANCELAMENTO_CONFERENCIA_MESA_ASSOCIADA,
            LIBERA_MOVER_ITENS,
            INFORMA_NUMERO_MESA_OU_COMANDA_PARA_MOVER_ITENS_JUNTAR_MESAS,
            INFORMA_QTDE_PESSOAS_PARA_MOVER_ITENS,
            INFORMA_NUMERO_MESA_PARA_MESCLAR,
            LIBERA_REIMPRIMIR_ITEM,
            INFORMA_QTDE_ADICIONAL,
            SELECIONA_TIPO_ADICIONAL,
            SEARCH_CLIENTE,
            APLICA_DESCONTO_ITEM,
            APLICA_DESC_ACRESC_MOVIMENTO,
            INFORMA_VALOR_PRODUTO,
            LIBERA_CANCELAMENTO_TAXA_DELIVERY,
            LIBERA_CANCELAMENTO_DELIVERY,
            ENTRADA_CAIXA,
            LIBERA_ENTRADA_CAIXA,
            RETIRADA_CAIXA,
            LIBERA_RETIRADA_CAIXA,
            LIBERA_RETIRADA_CAIXA_COM_CONTA,
            LIBERA_ABRIR_GAVETA,
            LIBERA_RESUMO_CAIXA,
            LIBERA_CANCELAMENTO_NFCE,
            LIBERA_CANCELAMENTO_CFE,
            JUSTIFICAR_CANCELAMENTO_NFCE,
            LIBERA_GERAR_CREDITO_CLIENTE,
            PAGAMENTO_CREDITO_CLIENTE,
            LIBERA_CONSULTAR_MOVIMENTOS,
            LIBERA_DESEFETIVAR_MOVIMENTO,
            LIBERA_CANCELAMENTO_DELIVERY_TELA_GERENCIAR_DELIVERY,
            CONFIRMA_CANCELAR_DELIVERY,
            GERAR_TEF,
            RETIRADA_COM_CONTA,
            INFORMA_VALOR_RETIRADA_COM_CONTA,
            INFORMA_DESCRICAO_RETIRADA_COM_CONTA,
            SEARCH_FORNECEDOR,
            SEARCH_PLANO_CONTAS,
            LIBERA_LIMPAR_TELA_PEDIDO,
            LIBERA_LIMPAR_TELA_PEDIDO_AO_BUSCAR_VENDA,
            LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_LANCAMENTO,
            LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_INICIO,
            LIBERA_ABRIR_MESA,
            LIBERA_ABRIR_MESA_SEARCH_COMANDA,
            LIBERA_ABRIR_PEDIDO,
            INFORMA_QTDE_REPETIR_PRODUTO,
            INFORMA_PESO_BALANCA_REPETIR_PRODUTO,
            LIBERA_CONSULTA_NOTAS_EM_CONTINGENCIA,
            VERIFICA_OBS_CLIENTE,
            INFORMA_OBS_MOVIMENTO,
            RESERVA_MESA,
            LIBERA_RESERVA_MESA,
            INFORMA_OBSERVACAO_PARA_RESERVA_MESA,
            LIBERA_PERMISSAO_RESERVAR_MESA,
            LIBERA_PERMISSAO_FINALIZAR_RESERVA_MESA,
            LIBERA_PERMISSAO_EDITAR_RESERVA_MESA,
            INFORMA_VALOR_FRETE,
            INFORMA_OBS_PEDIDO,
            INFORMA_OBS_PEDIDO_EM_ESPERA,
            INFORMA_OBS_PEDIDO_AO_FECHAR,
            INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO,
            INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA,
            LIBERA_ACESSAR_PEDIDO_EM_ESPERA,
            LIBERA_MOVER_PEDIDO_BALCAO_PARA_MESA,
            SOLICITA_VALOR_DELIVERY,
            LIBERA_CANCELAR_TRANSITO_DELIVERY,
            CADASTRAR_AREA_ENTREGA,
            EDITAR_CLI_FOR,
            SEARCH_CLIENTE_TO_DELIVERY,
            SEARCH_EDIT_CLIENTE_FOR_DELIVERY,
            EDITAR_CLI_FOR_TO_DELIVERY,
            SEARCH_CLIENTE_GERAR_CREDITO,
            GERAR_CREDITO_CLIENTE,
            EDITAR_CLI_FOR_GERAR_CREDITO,
        }

        /// <summary>
        /// Five search targets, numbered 0 to 4 in declaration order.
        /// </summary>
        public enum TIPO_SEARCH
        {
            PRODUTOS,
            CLIENTES,
            FORNECEDORES,
            PLANO_CONTAS,
            MOTIVO_DESEFETIVAR
        }

        /// <summary>
        /// A parameterless void delegate, so a method group such as f.SelectAll can be passed to
        /// Dispatcher.BeginInvoke, which takes a Delegate.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Hosts gridOnlyNumbers, whose ten children each get their own auto row via AddRow, top to
        /// bottom in the order they are added.
        /// </summary>
        internal LayoutControl layOnlyNumbers;
        internal Grid gridOnlyNumbers;
        internal TextBlock txtField1;
        internal TextBlock txtField2;
        internal LayoutGroup layFuncionario;
        internal TextBlock lblFuncionario;
        internal SimpleButton lblTitulo;
        internal SpinEdit spinEdit;
        internal TextEdit txtEdit;
        internal DateEdit txtDateEdit;
        internal PasswordBoxEdit txtPassword;
        internal LayoutGroup llyTipoPessoa;
        internal RadioButton rdbFisica;
        internal RadioButton rdbJuridica;
        /// <summary>
        /// Inside this class the simple name Keyboard resolves to this field, which hides
        /// System.Windows.Input.Keyboard; the static WPF class must be fully qualified here.
        /// </summary>
        internal UniformOnScreenKeyboard Keyboard;
        /// <summary>
        /// Holds a three-column grid. Nothing is placed in column 0 (colTEFEnvio), gridTEF goes in
        /// column 1 and layTEFKeyboard in column 2, and all three columns keep the default star
        /// width.
        /// </summary>
        internal LayoutControl layTEF;
        internal ColumnDefinition colTEFEnvio;
        internal ColumnDefinition colTEFLabels;
        internal ColumnDefinition colTEFKeyboard;
        internal Grid gridTEF;
        internal LayoutControl layTEFCampos;
        internal TextBlock txtField1TEF;
        internal TextBlock txtField2TEF;
        internal SimpleButton lblTituloTEF;
        /// <summary>
        /// Stacks spinEditTEF, txtPasswordTEF and KeyboardTEF vertically.
        /// </summary>
        internal DataLayoutControl layTEFKeyboard;
        internal SpinEdit spinEditTEF;
        internal PasswordBoxEdit txtPasswordTEF;
        internal UniformOnScreenKeyboard KeyboardTEF;
        internal LayoutControl layDescAcresc;
        internal Grid gridDescAcresc;
        internal UniformOnScreenKeyboard KeyboardDescAcresc;
        /// <summary>
        /// Wraps layInfoEntrada, a vertical stack of total, description, supplier and plan. Each of
        /// those four editors has a PreviewMouseDown handler.
        /// </summary>
        internal LayoutControl layRetiradaCaixaComConta;
        internal Grid gridRetirada;
        internal LayoutControl layInfoEntrada;
        /// <summary>
        /// liTotal's content is txtValorTotal.
        /// </summary>
        internal LayoutItem liTotal;
        internal SpinEdit txtValorTotal;
        internal TextEdit txtDescricao;
        internal ButtonEdit txtFornecedor;
        internal ButtonInfo searchFornecedor;
        /// <summary>
        /// Created with no content, unlike liTotal.
        /// </summary>
        internal LayoutItem lblFonecedor;
        internal ButtonEdit txtPlano;
        internal ButtonInfo searchPlano;
        /// <summary>
        /// Also created empty, as the second label item after txtPlano.
        /// </summary>
        internal LayoutItem lblPlano__Nome;
        internal LayoutControl layAlphaOBS;
        internal SimpleButton lblTituloTextArea;
        internal TextEdit txtObs;
        internal OnScreenKeyboard KeyboardAlpha;
        /// <summary>
        /// Stacks five parts vertically: search header, result grid, client field form, alphabetic
        /// keyboard and scroll buttons.
        /// </summary>
        internal LayoutControl layAlphaSearch;
        internal LayoutControl layCabecalhoCliente;
        /// <summary>
        /// Carries two buttons, add client first and search second, and reacts to KeyUp.
        /// </summary>
        internal ButtonEdit txtBuscar;
        internal ButtonInfo btnAddCliente;
        internal ButtonInfo btnSearchCliente;
        internal ComboBoxEdit cbFields;
        internal LayoutGroup layUsarComo;
        internal Tile btnUsarComoNome;
        internal Tile btnUsarComoFone;
        /// <summary>
        /// Uses tableView1 as its view. Only colCodigoPK is added as a column here, and handlers
        /// are attached for display text and for the start and end of async operations.
        /// </summary>
        internal GridControl gridControl;
        internal TableView tableView1;
        internal GridColumn colCodigoPK;
        /// <summary>
        /// Fifteen children in display order, from cbFisica down to txtCep.
        /// </summary>
        internal LayoutControl layFieldsCliente;
        internal ComboBoxEdit cbFisica;
        internal LayoutItem lblTipo_IE;
        internal ComboBoxEdit cbTipo_IE;
        internal LayoutItem lblCNPJ;
        internal ButtonEdit txtCNPJ;
        internal ButtonInfo btnSearchInfoReceita;
        /// <summary>
        /// Holds txtInscricao, not a separate field of its own.
        /// </summary>
        internal LayoutItem lblRG;
        internal ButtonEdit txtInscricao;
        internal ButtonInfo btnSearchInfoSefaz;
        internal DateEdit txtNascimento;
        internal TextEdit txtNome;
        internal TextEdit txtFone;
        internal TextEdit txtEndereco;
        internal TextEdit txtNum;
        internal TextEdit txtComplemento;
        /// <summary>
        /// Besides its items, it carries the btnInsertAreaEntrega button and a KeyDown handler.
        /// </summary>
        internal ComboBoxEdit cbBairro;
        internal ButtonInfo btnInsertAreaEntrega;
        internal TextEdit txtPontoReferencia;
        internal TextEdit txtCidade;
        internal TextEdit txtUF;
        internal ButtonEdit txtCep;
        internal ButtonInfo searchCep;
        internal LayoutControl layKeyboardAlpha;
        internal OnScreenKeyboard KeyboardAlphaSearch;
        internal LayoutGroup layScroll;
        internal SimpleButton btnItensUp;
        internal SimpleButton btnItensDown;
        /// <summary>
        /// A title label above gridReservaMesa, which holds layInfoReserva and then KeyboardReserva
        /// in two auto rows.
        /// </summary>
        internal LayoutControl layReservaMesa;
        internal Label titleReservaMesa;
        internal Grid gridReservaMesa;
        internal LayoutControl layInfoReserva;
        /// <summary>
        /// Its content is a horizontal StackPanel, so the date and hour edits sit side by side in
        /// one item.
        /// </summary>
        internal LayoutItem lblDataReservaMesa;
        internal TextEdit txtDataReservaMesa;
        internal TextEdit txtHoraReservaMesa;
        internal LayoutItem lblQtdePessoasReservaMesa;
        internal SpinEdit txtQtdePessoasReservaMesa;
        /// <summary>
        /// Wraps a horizontal panel with txtPreBloquearReservaMesa and
        /// lblFormatoPreBloquearReservaMesa beside it.
        /// </summary>
        internal LayoutItem lblPreBloquearReservaMesa;
        internal SpinEdit txtPreBloquearReservaMesa;
        internal Label lblFormatoPreBloquearReservaMesa;
        internal LayoutItem lblObservacaoReservaMesa;
        internal TextEdit txtObsReservaMesa;
        internal UniformOnScreenKeyboard KeyboardReserva;
        /// <summary>
        /// Title above two Tiles whose content is lblSim and lblNao, each with its own Click
        /// handler.
        /// </summary>
        internal LayoutControl layTipoAdicional;
        /// <summary>
        /// A plain WPF Button, unlike the SimpleButton titles of the other panels.
        /// </summary>
        internal Button lblTituloSimNaoTextArea;
        internal Tile btnSim;
        internal Label lblSim;
        internal Tile btnNao;
        internal Label lblNao;
        /// <summary>
        /// Eight buttons in one group. Placed in root row 1 (auto height), they stay below
        /// whichever panel occupies row 0.
        /// </summary>
        internal LayoutGroup layBototes;
        internal SimpleButton btnLerPesoBalanca;
        internal SimpleButton btnEditar;
        internal SimpleButton btnSuperBusca;
        internal SimpleButton btnVoltar;
        internal SimpleButton btnSelecionar;
        internal SimpleButton btnConfirmar;
        internal SimpleButton btnIgnorarCPF;
        internal SimpleButton btnApagarObs;

        /// <summary>
        /// Every field starts null until this method assigns it, so it must run before any field is
        /// read. Content is set to the root grid only at the end, after all panels and the button
        /// bar exist.
        /// </summary>
        private void InitializeComponent()
        {
            KeyUp += UserControl_KeyUp;
            PreviewKeyDown += UserControl_PreviewKeyDown;
            Loaded += UserControl_Loaded;

            // Only numbers / login
            txtField1 = new TextBlock();
            txtField2 = new TextBlock();
            lblFuncionario = new TextBlock();
            layFuncionario = new LayoutGroup();
            layFuncionario.Children.Add(lblFuncionario);
            lblTitulo = new SimpleButton();
            spinEdit = new SpinEdit();
            txtEdit = new TextEdit();
            txtDateEdit = new DateEdit();
            txtPassword = new PasswordBoxEdit();
            rdbFisica = new RadioButton();
            rdbFisica.Checked += rdbFisica_Checked;
            rdbJuridica = new RadioButton();
            rdbJuridica.Checked += rdbJuridica_Checked;
            llyTipoPessoa = new LayoutGroup();
            llyTipoPessoa.Children.Add(rdbFisica);
            llyTipoPessoa.Children.Add(rdbJuridica);
            Keyboard = new UniformOnScreenKeyboard();
            gridOnlyNumbers = new Grid();
            AddRow(gridOnlyNumbers, txtField1);
            AddRow(gridOnlyNumbers, txtField2);
            AddRow(gridOnlyNumbers, layFuncionario);
            AddRow(gridOnlyNumbers, lblTitulo);
            AddRow(gridOnlyNumbers, spinEdit);
            AddRow(gridOnlyNumbers, txtEdit);
            AddRow(gridOnlyNumbers, txtDateEdit);
            AddRow(gridOnlyNumbers, txtPassword);
            AddRow(gridOnlyNumbers, llyTipoPessoa);
            AddRow(gridOnlyNumbers, Keyboard);
            layOnlyNumbers = new LayoutControl();
            layOnlyNumbers.Children.Add(gridOnlyNumbers);

            // TEF
            txtField1TEF = new TextBlock();
            txtField2TEF = new TextBlock();
            lblTituloTEF = new SimpleButton();
            layTEFCampos = new LayoutControl { Orientation = Orientation.Vertical };
            layTEFCampos.Children.Add(txtField1TEF);
            layTEFCampos.Children.Add(txtField2TEF);
            layTEFCampos.Children.Add(lblTituloTEF);
            gridTEF = new Grid();
            gridTEF.Children.Add(layTEFCampos);
            spinEditTEF = new SpinEdit();
            txtPasswordTEF = new PasswordBoxEdit();
            KeyboardTEF = new UniformOnScreenKeyboard();
            layTEFKeyboard = new DataLayoutControl { Orientation = Orientation.Vertical };
            layTEFKeyboard.Children.Add(spinEditTEF);
            layTEFKeyboard.Children.Add(txtPasswordTEF);
            layTEFKeyboard.Children.Add(KeyboardTEF);
            colTEFEnvio = new ColumnDefinition();
            colTEFLabels = new ColumnDefinition();
            colTEFKeyboard = new ColumnDefinition();
            Grid gridTEFColunas = new Grid();
            gridTEFColunas.ColumnDefinitions.Add(colTEFEnvio);
            gridTEFColunas.ColumnDefinitions.Add(colTEFLabels);
            gridTEFColunas.ColumnDefinitions.Add(colTEFKeyboard);
            Grid.SetColumn(gridTEF, 1);
            gridTEFColunas.Children.Add(gridTEF);
            Grid.SetColumn(layTEFKeyboard, 2);
            gridTEFColunas.Children.Add(layTEFKeyboard);
            layTEF = new LayoutControl();
            layTEF.Children.Add(gridTEFColunas);

            // Discount / surcharge
            KeyboardDescAcresc = new UniformOnScreenKeyboard();
            gridDescAcresc = new Grid();
            gridDescAcresc.Children.Add(KeyboardDescAcresc);
            layDescAcresc = new LayoutControl();
            layDescAcresc.Children.Add(gridDescAcresc);

            // Cash withdrawal with account
            txtValorTotal = new SpinEdit();
            txtValorTotal.PreviewMouseDown += txtValorTotal_PreviewMouseDown;
            liTotal = new LayoutItem { Content = txtValorTotal };
            txtDescricao = new TextEdit();
            txtDescricao.PreviewMouseDown += txtDescricao_PreviewMouseDown;
            searchFornecedor = new ButtonInfo();
            txtFornecedor = new ButtonEdit();
            txtFornecedor.Buttons.Add(searchFornecedor);
            txtFornecedor.PreviewMouseDown += txtFornecedor_PreviewMouseDown;
            lblFonecedor = new LayoutItem();
            searchPlano = new ButtonInfo();
            txtPlano = new ButtonEdit();
            txtPlano.Buttons.Add(searchPlano);
            txtPlano.PreviewMouseDown += txtPlano_PreviewMouseDown;
            lblPlano__Nome = new LayoutItem();
            layInfoEntrada = new LayoutControl { Orientation = Orientation.Vertical };
            layInfoEntrada.Children.Add(liTotal);
            layInfoEntrada.Children.Add(txtDescricao);
            layInfoEntrada.Children.Add(txtFornecedor);
            layInfoEntrada.Children.Add(lblFonecedor);
            layInfoEntrada.Children.Add(txtPlano);
            layInfoEntrada.Children.Add(lblPlano__Nome);
            gridRetirada = new Grid();
            gridRetirada.Children.Add(layInfoEntrada);
            layRetiradaCaixaComConta = new LayoutControl();
            layRetiradaCaixaComConta.Children.Add(gridRetirada);

            // Notes
            lblTituloTextArea = new SimpleButton();
            txtObs = new TextEdit();
            KeyboardAlpha = new OnScreenKeyboard();
            layAlphaOBS = new LayoutControl { Orientation = Orientation.Vertical };
            layAlphaOBS.Children.Add(lblTituloTextArea);
            layAlphaOBS.Children.Add(txtObs);
            layAlphaOBS.Children.Add(KeyboardAlpha);

            // Search
            btnAddCliente = new ButtonInfo();
            btnAddCliente.Click += btnAddCliente_Click;
            btnSearchCliente = new ButtonInfo();
            btnSearchCliente.Click += btnSearchCliente_Click;
            txtBuscar = new ButtonEdit();
            txtBuscar.Buttons.Add(btnAddCliente);
            txtBuscar.Buttons.Add(btnSearchCliente);
            txtBuscar.KeyUp += txtBuscar_KeyUp;
            cbFields = new ComboBoxEdit();
            cbFields.PopupClosed += cbFields_PopupClosed;
            btnUsarComoNome = new Tile();
            btnUsarComoNome.Click += btnUsarComoNome_Click;
            btnUsarComoFone = new Tile();
            btnUsarComoFone.Click += btnUsarComoFone_Click;
            layUsarComo = new LayoutGroup();
            layUsarComo.Children.Add(btnUsarComoNome);
            layUsarComo.Children.Add(btnUsarComoFone);
            layCabecalhoCliente = new LayoutControl();
            layCabecalhoCliente.Children.Add(txtBuscar);
            layCabecalhoCliente.Children.Add(cbFields);
            layCabecalhoCliente.Children.Add(layUsarComo);

            tableView1 = new TableView();
            tableView1.RowDoubleClick += tableView1_RowDoubleClick;
            colCodigoPK = new GridColumn();
            gridControl = new GridControl();
            gridControl.View = tableView1;
            gridControl.Columns.Add(colCodigoPK);
            gridControl.CustomColumnDisplayText += gridControl_CustomColumnDisplayText;
            gridControl.AsyncOperationCompleted += gridControl_AsyncOperationCompleted;
            gridControl.AsyncOperationStarted += gridControl_AsyncOperationStarted;

            cbFisica = new ComboBoxEdit();
            cbFisica.SelectedIndexChanged += cbFisica_SelectedIndexChanged;
            cbTipo_IE = new ComboBoxEdit();
            cbTipo_IE.SelectedIndexChanged += cbTipo_IE_SelectedIndexChanged;
            lblTipo_IE = new LayoutItem { Content = cbTipo_IE };
            btnSearchInfoReceita = new ButtonInfo();
            btnSearchInfoReceita.Click += BtnSearchInfoReceita_Click;
            txtCNPJ = new ButtonEdit();
            txtCNPJ.Buttons.Add(btnSearchInfoReceita);
            lblCNPJ = new LayoutItem { Content = txtCNPJ };
            btnSearchInfoSefaz = new ButtonInfo();
            btnSearchInfoSefaz.Click += BtnSearchInfoSefaz_Click;
            txtInscricao = new ButtonEdit();
            txtInscricao.Buttons.Add(btnSearchInfoSefaz);
            lblRG = new LayoutItem { Content = txtInscricao };
            txtNascimento = new DateEdit();
            txtNome = new TextEdit();
            txtFone = new TextEdit();
            txtEndereco = new TextEdit();
            txtNum = new TextEdit();
            txtComplemento = new TextEdit();
            btnInsertAreaEntrega = new ButtonInfo();
            btnInsertAreaEntrega.Click += btnInsertAreaEntrega_Click;
            cbBairro = new ComboBoxEdit();
            cbBairro.Buttons.Add(btnInsertAreaEntrega);
            cbBairro.KeyDown += cbBairro_KeyDown;
            txtPontoReferencia = new TextEdit();
            txtCidade = new TextEdit();
            txtUF = new TextEdit();
            searchCep = new ButtonInfo();
            searchCep.Click += SearchCep_Click;
            txtCep = new ButtonEdit();
            txtCep.Buttons.Add(searchCep);
            layFieldsCliente = new LayoutControl { Orientation = Orientation.Vertical };
            layFieldsCliente.Children.Add(cbFisica);
            layFieldsCliente.Children.Add(lblTipo_IE);
            layFieldsCliente.Children.Add(lblCNPJ);
            layFieldsCliente.Children.Add(lblRG);
            layFieldsCliente.Children.Add(txtNascimento);
            layFieldsCliente.Children.Add(txtNome);
            layFieldsCliente.Children.Add(txtFone);
            layFieldsCliente.Children.Add(txtEndereco);
            layFieldsCliente.Children.Add(txtNum);
            layFieldsCliente.Children.Add(txtComplemento);
            layFieldsCliente.Children.Add(cbBairro);
            layFieldsCliente.Children.Add(txtPontoReferencia);
            layFieldsCliente.Children.Add(txtCidade);
            layFieldsCliente.Children.Add(txtUF);
            layFieldsCliente.Children.Add(txtCep);

            KeyboardAlphaSearch = new OnScreenKeyboard();
            layKeyboardAlpha = new LayoutControl();
            layKeyboardAlpha.Children.Add(KeyboardAlphaSearch);
            btnItensUp = new SimpleButton();
            btnItensUp.Click += btnItensUp_Click;
            btnItensDown = new SimpleButton();
            btnItensDown.Click += btnItensDown_Click;
            layScroll = new LayoutGroup { Orientation = Orientation.Vertical };
            layScroll.Children.Add(btnItensUp);
            layScroll.Children.Add(btnItensDown);

            layAlphaSearch = new LayoutControl { Orientation = Orientation.Vertical };
            layAlphaSearch.Children.Add(layCabecalhoCliente);
            layAlphaSearch.Children.Add(gridControl);
            layAlphaSearch.Children.Add(layFieldsCliente);
            layAlphaSearch.Children.Add(layKeyboardAlpha);
            layAlphaSearch.Children.Add(layScroll);

            // Table reservation
            titleReservaMesa = new Label();
            txtDataReservaMesa = new TextEdit();
            txtHoraReservaMesa = new TextEdit();
            StackPanel panelDataHora = new StackPanel { Orientation = Orientation.Horizontal };
            panelDataHora.Children.Add(txtDataReservaMesa);
            panelDataHora.Children.Add(txtHoraReservaMesa);
            lblDataReservaMesa = new LayoutItem { Content = panelDataHora };
            txtQtdePessoasReservaMesa = new SpinEdit();
            lblQtdePessoasReservaMesa = new LayoutItem { Content = txtQtdePessoasReservaMesa };
            txtPreBloquearReservaMesa = new SpinEdit();
            lblFormatoPreBloquearReservaMesa = new Label();
            StackPanel panelPreBloquear = new StackPanel { Orientation = Orientation.Horizontal };
            panelPreBloquear.Children.Add(txtPreBloquearReservaMesa);
            panelPreBloquear.Children.Add(lblFormatoPreBloquearReservaMesa);
            lblPreBloquearReservaMesa = new LayoutItem { Content = panelPreBloquear };
            txtObsReservaMesa = new TextEdit();
            txtObsReservaMesa.PreviewMouseDown += txtObsReservaMesa_PreviewMouseDown;
            lblObservacaoReservaMesa = new LayoutItem { Content = txtObsReservaMesa };
            layInfoReserva = new LayoutControl { Orientation = Orientation.Vertical };
            layInfoReserva.Children.Add(lblDataReservaMesa);
            layInfoReserva.Children.Add(lblQtdePessoasReservaMesa);
            layInfoReserva.Children.Add(lblPreBloquearReservaMesa);
            layInfoReserva.Children.Add(lblObservacaoReservaMesa);
            KeyboardReserva = new UniformOnScreenKeyboard();
            gridReservaMesa = new Grid();
            AddRow(gridReservaMesa, layInfoReserva);
            AddRow(gridReservaMesa, KeyboardReserva);
            layReservaMesa = new LayoutControl { Orientation = Orientation.Vertical };
            layReservaMesa.Children.Add(titleReservaMesa);
            layReservaMesa.Children.Add(gridReservaMesa);

            // Yes / no
            lblTituloSimNaoTextArea = new Button();
            lblSim = new Label();
            btnSim = new Tile { Content = lblSim };
            btnSim.Click += btnSim_Click;
            lblNao = new Label();
            btnNao = new Tile { Content = lblNao };
            btnNao.Click += btnNao_Click;
            layTipoAdicional = new LayoutControl { Orientation = Orientation.Vertical };
            layTipoAdicional.Children.Add(lblTituloSimNaoTextArea);
            layTipoAdicional.Children.Add(btnSim);
            layTipoAdicional.Children.Add(btnNao);

            // Buttons
            btnLerPesoBalanca = new SimpleButton();
            btnLerPesoBalanca.Click += btnLerPesoBalanca_Click;
            btnEditar = new SimpleButton();
            btnEditar.Click += btnEditar_Click;
            btnSuperBusca = new SimpleButton();
            btnSuperBusca.Click += btnSuperBusca_Click;
            btnVoltar = new SimpleButton();
            btnVoltar.Click += btnVoltar_Click;
            btnSelecionar = new SimpleButton();
            btnSelecionar.Click += btnSelecionar_Click;
            btnConfirmar = new SimpleButton();
            btnConfirmar.Click += btnConfirmar_Click;
            btnIgnorarCPF = new SimpleButton();
            btnIgnorarCPF.Click += btnIgnorarCPF_Click;
            btnApagarObs = new SimpleButton();
            btnApagarObs.Click += btnApagarObs_Click;
            layBototes = new LayoutGroup();
            layBototes.Children.Add(btnLerPesoBalanca);
            layBototes.Children.Add(btnEditar);
            layBototes.Children.Add(btnSuperBusca);
            layBototes.Children.Add(btnVoltar);
            layBototes.Children.Add(btnSelecionar);
            layBototes.Children.Add(btnConfirmar);
            layBototes.Children.Add(btnIgnorarCPF);
            layBototes.Children.Add(btnApagarObs);

            Grid root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.Children.Add(layOnlyNumbers);
            root.Children.Add(layTEF);
            root.Children.Add(layDescAcresc);
            root.Children.Add(layRetiradaCaixaComConta);
            root.Children.Add(layAlphaOBS);
            root.Children.Add(layAlphaSearch);
            root.Children.Add(layReservaMesa);
            root.Children.Add(layTipoAdicional);
            Grid.SetRow(layBototes, 1);
            root.Children.Add(layBototes);
            Content = root;
        }

        /// <summary>
        /// Each call appends one auto-height row and puts the element in it. On an empty grid the
        /// first call gives row 0, and the tenth call (Keyboard in gridOnlyNumbers) gives row 9.
        /// Call order on a given grid is therefore display order.
        /// </summary>
        private static void AddRow(Grid grid, UIElement element)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The count is read after the row was added, so Count - 1 is the index of the new row.
            Grid.SetRow(element, grid.RowDefinitions.Count - 1);
            grid.Children.Add(element);
        }

        /// <summary>
        /// Matches the RoutedEventHandler signature. The cast throws InvalidCastException if the
        /// sender is not a TextEdit.
        /// </summary>
        private void SelectAllText(object s, RoutedEventArgs e)
        {
            TextEdit f = (TextEdit)s;
            // Posting through the dispatcher runs SelectAll after the current input event has
            // finished processing rather than inside the handler.
            f.Dispatcher.BeginInvoke(new SimpleDelegate(f.SelectAll));
        }
    }
}
