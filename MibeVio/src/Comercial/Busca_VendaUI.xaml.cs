/*
 * Searches the sales (saída movements) of the logged-in branch and lists them in a DevExpress grid
 * that loads rows page by page, then runs actions on the selected sale. callBuscar checks the
 * filter controls and copies them into fields. updateGrid then builds a new InfiniteSource whose
 * FetchRows handler passes those fields to MovimentoBLL.listByCaixaMov. Each action loads the
 * selected row through selMovimento into selObject, the shared state the actions work on. Editing
 * and Gourmet cancelling close the window with openVenda or efetuarCancelamento set, and function
 * keys reach the same methods as the buttons through keyEvents.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Entity.Configs;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using MibeVio.KeyboardsUIs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    //Tela que exibe as vendas realizadas na entidade saida, efetiva_saida e efetivado_saida_itens, relaciona as mesmas com as operações do usuario
    public partial class Busca_VendaUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Decides the layout: PDV hides the table (mesa) filters and columns, GOURMET hides the
        /// client column. It also decides which extra steps selMovimento and
        /// callCancelaOrDesefetiva take.
        /// </summary>
        public enum TIPO_BUSCA_VENDAS { [System.ComponentModel.Description("Pdv")] PDV = 1, [System.ComponentModel.Description("Gourmet")] GOURMET = 2 }
        // How the window was opened (modoAbertura): 0 when a sale starts, 1 from the PDV's view; the rallenor opening is the third.
        public enum TELA_MODO_ABERATURA_BUSCAUI { ABERTO_AO_INICIAR_VENDA = 0, VISUALIZAR_PDV = 1, ABERTURA_RALLENOR = 2 }

        public const string SAIDA = "S";

        //atributos que auxiliarão no relaciona consulta do banco
        //Datas
        private DateTime dtmDataINI, dtmDataFIN;
        //sequencia
        private int sequenciaINI, sequenciaFIN;
        //NF
        private int nfcINI, nfcFIN;
        //Mesa
        private int mesaINI, mesaFIN;
        //status da mesa
        private int statusMesa;
        //situacao da nota
        private int situacao;

        //atributos de instancia do projeto
        private Movimento_NFe.SITUACAO_BUSCA_VENDA statusNF;

        //auxiliares
        private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        //Caixa para realizar a busca
        private Entity.Financeiro_Caixa_Mov caixa_atual = new Entity.Financeiro_Caixa_Mov(), caixaMov = new Entity.Financeiro_Caixa_Mov();

        /// <summary>
        /// Holds the movement loaded by the last selMovimento call. Every print, send, cancel and
        /// edit action reads it afterwards, and callEnviarTodas replaces it for each note it sends.
        /// It is public, so it can still be read after the window closes.
        /// </summary>
        public Movimento selObject = new Movimento();
        public System.Guid selectedMovimento__Ide = Guid.Empty;
        /// <summary>
        /// Chooses which password dialog callLiberarPassword opens: Venda_RapidaUI_ExigeSenha when
        /// true, Venda_RapidaUI_ExigeSenhaUser when false.
        /// </summary>
        private bool usarSenhaBarras = false;
        private MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenhaUser pass;
        /// <summary>
        /// Set by callLiberarPassword to the employee returned by whichever password dialog ran.
        /// </summary>
        private Entity.Funcionario userLiberou;
        private TIPO_BUSCA_VENDAS tipoBusca = TIPO_BUSCA_VENDAS.PDV;
        /// <summary>
        /// Set to true only by callEditar, just before the window closes.
        /// </summary>
        public bool openVenda = false;
        /// <summary>
        /// Written by setModelo when the model radio changes. Every selMovimento and sendNfceOrCfe
        /// call copies it onto selObject, and callCancelarNF uses it to word the log entry.
        /// </summary>
        public Movimento_NFe.MODELO selModelo = Movimento_NFe.MODELO.NFCe;
        private Funcionario selVendedor = new Entity.Funcionario();
        private Cli_For selCliente = new Cli_For();
        private Operacao selOperacao = new Operacao();
        /// <summary>
        /// Display text of the Ide column of the chosen row; selMovimento parses it as a Guid to
        /// load the movement.
        /// </summary>
        public String cellSelected;
        /// <summary>
        /// Set to true only on the Gourmet path of callCancelaOrDesefetiva, right before the window
        /// closes.
        /// </summary>
        public bool efetuarCancelamento;

        /// <summary>
        /// Passed unchanged to every SaidaUI_EnviarNFe dialog this window opens.
        /// </summary>
        private bool modoEmiteContingencia;
        private TabelaPreco tabelaPadrao;

        #region Construtores
        //passo por parametro o caixa que esta trabalhando-o para puxar somente suas consultas
        //modoAbertura = 0 -> Ao executar venda
        //modoAbertura = 1 -> Ao visualizar PDV
        public Busca_VendaUI(Financeiro_Caixa_Mov caixamov, int modoAbertura, bool usarSenhaBarras, TIPO_BUSCA_VENDAS tipo, bool emiteContingencia = false, TabelaPreco tabelaPreco = null)
        {
            // Must run first, because the lines below set values and visibility on controls it
            // creates.
            InitializeComponent();

            tipoBusca = tipo;
            tabelaPadrao = tabelaPreco;
            this.usarSenhaBarras = usarSenhaBarras;
            modoEmiteContingencia = emiteContingencia;

            caixa_atual = caixamov;

            //inicializando alguns valores iniciais da tela
            dtmDataINI = DateTime.Now.Date;
            // Both bounds start at today's date, so the first search covers only today's sales
            // unless the user widens the range.
            dtmDataFIN = DateTime.Now.Date;
            txtSearch_DataIN.EditValue = dtmDataINI;
            txtSearch_DataFN.EditValue = dtmDataFIN;
            sequenciaINI = 0;
            // No ItemsSource is set here. The grid stays empty until the first callBuscar builds
            // one through updateGrid.
            gridControl.ShowLoadingPanel = false;

            //Preenchendo campo de seleção do(Emitidas, Canceladas...)
            cbStatusNF.fillFrom_SITUACAO_BUSCA_VENDA();
            cbStatusMesa.fillFrom_STATUS_MESA();
            cbSituacao.fillFrom_TIPO_BUSCA_MOVIMENTO();
            cbSituacao.selectIndexFromIntValue(Entity.Movimento.TIPO_BUSCA_MOVIMENTO.TODOS.toInt());

            // Opening at the start of a sale grows the designed window by 150 in height and 200 in
            // width. For PDV the switch below also maximises it.
            if (modoAbertura.Equals((int)TELA_MODO_ABERATURA_BUSCAUI.ABERTO_AO_INICIAR_VENDA))
            {
                this.Height += 150;
                this.Width += 200;
            }

            // Gourmet only unchecks the cash-register box here. habilitaComponentes runs at the
            // end of the constructor and sets that box again, so its value is the one that stays.
            if (tipo.Equals(TIPO_BUSCA_VENDAS.GOURMET))
                cbCaixa.IsChecked = false;
            else if (tipo.Equals(TIPO_BUSCA_VENDAS.PDV))
            {
                switch (modoAbertura)
                {
                    // The literal 0 is listed next to ABERTURA_RALLENOR so that both values
                    // maximise the window.
                    case 0://caso esteja sendo duplicda as telas para finalizar a nota e utilize panpan, maximiza se ela
                    case (int)TELA_MODO_ABERATURA_BUSCAUI.ABERTURA_RALLENOR:
                        this.WindowState = WindowState.Maximized;
                        break;
                    case (int)TELA_MODO_ABERATURA_BUSCAUI.VISUALIZAR_PDV:
                        this.WindowState = WindowState.Normal;
                        break;
                }
            }

            // Puts the cursor in the first date box, so the user can type filters at once.
            txtSearch_DataIN.Focus();
            // Uses PreviewKeyDown, which tunnels from the window down. Escape therefore closes the
            // window before any child editor or the grid sees the key.
            this.PreviewKeyDown += HandleEsc;

            habilitaComponentes();
        }

        /// <summary>
        /// The PermiteBuscarMovimentoOutrosCaixasPDV permission decides cbCaixa. With it, the box
        /// is shown and unchecked, so searches are not limited to one register. Without it, the box
        /// is hidden and checked, so callBuscar always restricts the search to caixa_atual.
        /// </summary>
        private void habilitaComponentes()
        {
            if (CommonBLL.valPermissaoBool(Tela.PermiteBuscarMovimentoOutrosCaixasPDV, Tipo.PDV))
            {
                cbCaixa.Visibility = Visibility.Visible;
                cbCaixa.IsChecked = false;
            }
            else
            {
                cbCaixa.Visibility = Visibility.Collapsed;
                cbCaixa.IsChecked = true;
            }

            // Any value other than PDV or GOURMET leaves every group and column visible.
            switch (tipoBusca)
            {
                case TIPO_BUSCA_VENDAS.PDV:
                    grpMesa.Visibility = Visibility.Collapsed;
                    grpScrollMesa.Visibility = Visibility.Collapsed;
                    colMesa.Visible = false;
                    colStatusMesa.Visible = false;
                    lblLegendaMesas.Visibility = Visibility.Collapsed;
                    break;
                case TIPO_BUSCA_VENDAS.GOURMET:
                    colCliente.Visible = false;
                    break;
            }
        }

        #endregion

        #region FetchRows

        /// <summary>
        /// InfiniteSource calls this once for each page. e.Skip is the number of rows already
        /// loaded, and Login.get.User.Linhas is the page size. The query reads the fields set by
        /// the last callBuscar, not the controls. Editing a filter box has no effect until the next
        /// search rebuilds the source.
        /// </summary>
        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            String orderBy = customOrderBy(e);

            // caixaMov is either caixa_atual or an empty Financeiro_Caixa_Mov, depending on
            // cbCaixa at the last search. The movement type is always SAIDA.
            List<Entity.Movimento> source = BLL.MovimentoBLL.listByCaixaMov
                (
                    e.Skip,
                    Login.get.User.Linhas,
                    orderBy,
                    Login.get.Filial.Codigo,
                    caixaMov,
                    dtmDataINI,
                    dtmDataFIN,
                    sequenciaINI,
                    sequenciaFIN,
                    nfcINI,
                    nfcFIN,
                    statusNF,
                    Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription(),
                    selOperacao,
                    selVendedor,
                    selCliente,
                    mesaINI,
                    mesaFIN,
                    statusMesa,
                    (Entity.Movimento.TIPO_BUSCA_MOVIMENTO)situacao
                );

            object[] array = source.ToArray();
            // More rows are requested only when a full page came back. With Linhas 50, 50 rows
            // lead to another call with Skip 50, while 37 rows end loading. If the last rows
            // exactly fill a page, one more call returns nothing and loading stops.
            return new FetchRowsResult(array, source.Count<Entity.Movimento>() == Login.get.User.Linhas, null);
        }

        /// <summary>
        /// Builds the ORDER BY fragment from the grid's sort columns. Each grid property is mapped
        /// to a query name by MovimentoBLL.getCustomOrderByName. For example, sorting by A
        /// ascending then B descending gives "a ASC, b DESC". With no sort columns it returns an
        /// empty string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length != 0)
            {
                string text = string.Empty;
                foreach (DevExpress.Xpf.Data.SortDefinition sortDefinition in e.SortOrder)
                {
                    string propertyName = sortDefinition.PropertyName;
                    ListSortDirection direction = sortDefinition.Direction;
                    string arg = BLL.MovimentoBLL.getCustomOrderByName(propertyName);
                    // The comma separator is added only once the text already holds a term, so the
                    // fragment never starts with one.
                    string arg2 = (string.IsNullOrEmpty(text) ? string.Empty : ", ");
                    text += ((direction == ListSortDirection.Ascending) ? string.Format("{0}{1} ASC", arg2, arg) : string.Format("{0}{1} DESC", arg2, arg));
                }
                return text;
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Replaces the grid's source with a new InfiniteSource. The grid therefore loads again
        /// from Skip 0 with the current filter fields, and any earlier pages are dropped. Each
        /// source built here is disposed when the window unloads.
        /// </summary>
        private void updateGrid()
        {
            InfiniteSource source = new InfiniteSource
            {
                ElementType = typeof(Entity.Movimento),
            };
            this.Unloaded += delegate (object o, RoutedEventArgs e)
            {
                source.Dispose();
            };
            source.FetchRows += delegate (object o, FetchRowsEventArgs e)
            {
                // Routes the page request to FetchRows and copies its rows and its more-rows flag
                // back onto the event arguments.
                FetchRowsResult fetchRowsResult = this.FetchRows(e);
                e.Result = fetchRowsResult.Rows;
                e.HasMoreRows = fetchRowsResult.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        /// <summary>
        /// Only ExceptionFP is caught here, so a date-validation failure ends up as status-bar
        /// text. The filter fields keep their values from the previous search.
        /// </summary>
        private void callBuscar()
        {
            try
            {
                bStatus.Content = "";

                // Runs before any field is assigned. An invalid date range therefore stops the
                // search before the stored filters change.
                validData();
                this.dtmDataINI = txtSearch_DataIN.toDateTime();
                this.dtmDataFIN = txtSearch_DataFN.toDateTime();

                this.statusNF = (Movimento_NFe.SITUACAO_BUSCA_VENDA)((ComboBoxEdit)cbStatusNF).getIntValue();
                this.statusMesa = ((ComboBoxEdit)cbStatusMesa).getIntValue();
                this.situacao = ((ComboBoxEdit)cbSituacao).getIntValue();

                // A failed TryParse leaves the output at 0, so a blank or non-numeric box means
                // that bound is unused.
                Int32.TryParse(((TextEdit)txtSeq_Ini).DisplayText, out sequenciaINI);
                Int32.TryParse(((TextEdit)txtSeq_Fin).DisplayText, out sequenciaFIN);

                Int32.TryParse(((TextEdit)txtNF_Ini).DisplayText, out nfcINI);
                Int32.TryParse(((TextEdit)txtNF_Fin).DisplayText, out nfcFIN);

                Int32.TryParse(((TextEdit)txtMesa_Ini).DisplayText, out mesaINI);
                Int32.TryParse(((TextEdit)txtMesa_Fin).DisplayText, out mesaFIN);

                //tronar numeros de sequencia não inicializados ou somente com o campo 1 preenchido
                if (sequenciaINI > 0 && sequenciaFIN == 0) sequenciaFIN = sequenciaINI; else if (sequenciaINI == 0 && sequenciaFIN > 0) sequenciaINI = sequenciaFIN;

                // A single filled bound becomes a one-value range, the same as for the sequence
                // numbers above. NF start 120 with a blank end gives 120..120, and a blank start
                // with end 130 gives 130..130. With both blank, both stay 0.
                if (nfcINI > 0 && nfcFIN == 0) nfcFIN = nfcINI; else if (nfcINI == 0 && nfcFIN > 0) nfcINI = nfcFIN;

                if (mesaINI > 0 && mesaFIN.Equals(0)) mesaFIN = mesaINI; else if (mesaINI.Equals(0) && mesaFIN > 0) mesaINI = mesaFIN;
                // A null IsChecked counts as unchecked, which passes an empty Financeiro_Caixa_Mov
                // instead of the current register.
                this.caixaMov = cbCaixa.IsChecked.HasValue && cbCaixa.IsChecked.Value ? this.caixa_atual : new Financeiro_Caixa_Mov();

                gridControl.ShowLoadingPanel = false;
                this.updateGrid();

                gridControl.selectFirstItem();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// With the default rowHandle of -1, it requires exactly one selected row, otherwise
        /// validSelectedRow throws. It takes the first selected handle and reads that row's Ide
        /// text. For both search types it loads the movement again from the database, so selObject
        /// reflects stored data, not the grid row.
        /// </summary>
        private void selMovimento(int rowHandle = -1, bool carregaMovimento = false)
        {
            if (rowHandle < 0)
            {
                this.validSelectedRow();
                // The selected-handle array is read through GetValue(0) and converted by text to
                // an int handle.
                this.cellSelected = this.gridControl.GetCellDisplayText(int.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns["Ide"]).ToString();
            }
            else
                this.cellSelected = this.gridControl.GetCellDisplayText(rowHandle, this.tableView1.Grid.Columns["Ide"]).ToString();

            if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.PDV) || carregaMovimento)
            {
                this.selObject = BLL.MovimentoBLL.get(System.Guid.Parse(cellSelected));
            }
            else if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET))
            {
                this.selObject = BLL.MovimentoBLL.get(System.Guid.Parse(cellSelected));
            }

            // Stamps the model chosen on the radio onto the loaded movement before any action uses
            // it.
            this.selObject.setTipo_NFe_Emissao = selModelo;
            
            // Only for PDV and a non-empty Ide, products are recalculated according to the PDV
            // setting. The message appears only when MovimentoBLL reports that a recalculation
            // happened.
            if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.PDV) && selObject.Ide.isNotEmpty() && BLL.MovimentoBLL.recalcularProdutosMovimento(this.selObject, Login.get.PDV.Recalcular_Produtos_Movimento))
                MessageBox.Show("Itens foram recalculados pois ultrapassou a data de validade dos preços.");
        }

        /// <summary>
        /// Zero or several selected rows both throw ExceptionFP, which callers show in the status
        /// bar.
        /// </summary>
        private void validSelectedRow() { if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro."); }

        #region Envios Notas

        /// <summary>
        /// App.DoEvents lets the status bar repaint before the modal send dialog blocks.
        /// ExceptionFP goes to the status bar and any other exception to a message box.
        /// </summary>
        private void callSendNfeOrCfe()
        {
            try
            {
                this.bStatus.Content = "Aguarde enviando...";
                App.DoEvents();
                this.sendNfceOrCfe(false);
                this.bStatus.Content = "Processo finalizado";
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// fechar is passed straight to the send dialog: false for a single note, true for each
        /// note of the batch in callEnviarTodas.
        /// </summary>
        private void sendNfceOrCfe(bool fechar)
        {
            selObject.setTipo_NFe_Emissao = this.selModelo;
            SaidaUI_EnviarNFe enviarNotaUI = new SaidaUI_EnviarNFe(selObject, fechar, true, false, modoEmiteContingencia);
            enviarNotaUI.ShowDialog();
        }

        #endregion

        #region Valid

        /// <summary>
        /// When parsing fails, TryParse leaves DateTime.MinValue (year 1), which fails the 1901
        /// test, so empty or unreadable dates are rejected. Equal start and end dates pass.
        /// </summary>
        private void validData()
        {
            DateTime dtInicial, dtFinal;
            DateTime.TryParse(txtSearch_DataIN.DisplayText, out dtInicial);
            DateTime.TryParse(txtSearch_DataFN.DisplayText, out dtFinal);
            if (dtInicial.Year <= 1901 || dtFinal.Year <= 1901) throw new ExceptionFP("Data inválida!");
            if (dtInicial > dtFinal) throw new ExceptionFP("Data inicial deve ser menor do que a final!");
        }

        #endregion

        public void Dispose() { }

        #region Eventos

        //cliques em botões
        #region Buttons and validations

        private void txtEdit_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in a filter box runs the search. Down moves focus to the grid and selects its
            // first row.
            switch (e.Key)
            {
                case Key.Enter:
                    callBuscar();
                    e.Handled = true;
                    break;

                case Key.Down:
                    gridControl.Focus();
                    gridControl.View.MoveFirstRow();
                    gridControl.SelectItem(0);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Shared key map for the window and the grid. Exceptions leave this method, and both
        /// callers turn ExceptionFP into status text and any other exception into a message box.
        /// </summary>
        private void keyEvents(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.F9:
                        e.Handled = true;
                        callEditar();
                        break;
                    // WPF reports F10 as Key.System. Alt combinations also arrive as Key.System,
                    // so requiring no modifiers keeps them from printing a ticket.
                    case Key.System://Impressao
                        if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.None)
                        {
                            e.Handled = true;
                            callPrintTicketTermica();
                        }
                        break;
                    // F11 and F12 only move the radio. The model itself changes through
                    // rdioModeloNota_EditValueChanged.
                    case Key.F11:
                        rdioModeloNota.SelectedIndex = 0;
                        break;
                    case Key.F12:
                        rdioModeloNota.SelectedIndex = 1;
                        break;
                    case Key.F2:
                        e.Handled = true;
                        this.callSuperBusca();
                        break;
                    case Key.F3:
                        this.callBuscar();
                        break;
                    case Key.F4:
                        e.Handled = true;
                        this.callPrint();
                        break;
                    case Key.F5:
                        e.Handled = true;
                        this.callEnviarTodas();
                        break;
                    case Key.F6:
                        e.Handled = true;
                        callEnviarSelecionada();
                        break;
                    case Key.F7:
                        e.Handled = true;
                        this.callInutilizar();
                        break;
                    case Key.F8:
                        e.Handled = true;
                        this.callCancelaOrDesefetiva();
                        break;
                    default:
                        break;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Keys pressed in the grid: Enter opens the sale, Up on the first row returns to the
        /// filters, and anything else goes to the shared map.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Enter:
                        callEditar();
                        break;

                    case Key.Up:
                        // Handle 0 is the first data row, so Up from the top leaves the grid for
                        // the start date box.
                        if (tableView1.FocusedRowHandle == 0) txtSearch_DataIN.Focus();
                        break;

                    default: keyEvents(sender, e);
                        break;
                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Both scroll buttons move the grid by 7 rows per click.
        /// </summary>
        private void btnItensUp_Click(object sender, RoutedEventArgs e) { tableView1.scrollUp(7); }

        private void btnItensDown_Click(object sender, RoutedEventArgs e) { tableView1.scrollDown(7); }

        #endregion

        #region Send nfe or cfe
        /// <summary>
        /// The guard checks the grid's visible rows, but the notes to send come from a new query
        /// with the stored filters. That query passes 0 for skip and row count and no ordering. A
        /// note is sent only when its number is above zero and its situação is "P" or "T". Rows
        /// without a note number show a message, and the search reruns at the end.
        /// </summary>
        private void callEnviarTodas()
        {
            try
            {
                bStatus.Content = "";
                if (gridControl.VisibleRowCount == 0) throw new ExceptionFP("Não existem movimentos localizados para envio.");
                MessageBoxResult result = MessageBox.Show("Deseja enviar todas as notas da lista?", "Enviar todas as notas", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    bStatus.Content = "Aguarde, enviando...";
                    App.DoEvents();

                    List<Entity.Movimento> source = BLL.MovimentoBLL.listByCaixaMov
                        (
                            0,
                            0,
                            string.Empty,
                            Login.get.Filial.Codigo,
                            caixaMov,
                            dtmDataINI,
                            dtmDataFIN,
                            sequenciaINI,
                            sequenciaFIN,
                            nfcINI,
                            nfcFIN,
                            statusNF,
                            Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription(),
                            selOperacao,
                            selVendedor,
                            selCliente,
                            mesaINI,
                            mesaFIN,
                            statusMesa,
                            (Entity.Movimento.TIPO_BUSCA_MOVIMENTO)situacao
                        );
                    foreach (Movimento mov in source)
                    {
                        // Each note that qualifies is loaded in full into selObject before
                        // sending, because the send dialog works on selObject.
                        if (mov.Dados_NFe.Numero_Nota > 0 && (mov.Dados_NFe.NFe_Situacao.Equals("P") || mov.Dados_NFe.NFe_Situacao.Equals("T")))
                        {
                            bStatus.Content = "Enviando nota " + mov.Dados_NFe.Numero_Nota.ToString() + "...";
                            selObject = BLL.MovimentoBLL.get(mov.Ide);
                            // A failure on one note is written to the status bar and the loop goes
                            // on, so later notes are still sent. Only the latest message stays
                            // visible.
                            try { sendNfceOrCfe(true); }
                            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage() + " Ide: " + selObject.Ide.ToString(); }
                        }
                        else if (mov.Dados_NFe.Numero_Nota == 0)
                        {
                            bStatus.Content = "Saída de sequência " + mov.getSeqOrIde + " não tem NFCe!";
                            App.DoEvents();
                            // DoEvents paints the message first. The 3-second pause then keeps it
                            // readable before the next row replaces it.
                            Thread.Sleep(3000);
                        }
                    }
                    callBuscar();
                    bStatus.Content = "Processo finalizado";
                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage() + " Ide: " + selObject.Ide.ToString(); }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage() + " Ide: " + selObject.Ide.ToString(); }
        }

        /// <summary>
        /// Loads the selected row and sends it only when its situação is "P", "T" or empty. Any
        /// other status is reported with its value. After a send the grid is rebuilt so the new
        /// status shows.
        /// </summary>
        private void callEnviarSelecionada()
        {
            try
            {
                bStatus.Content = "";
                selMovimento(carregaMovimento: true);
                if (selObject.Dados_NFe.NFe_Situacao.Equals("P") || 
                    selObject.Dados_NFe.NFe_Situacao.Equals("T") ||
                    selObject.Dados_NFe.NFe_Situacao.Equals(string.Empty))
                {
                    callSendNfeOrCfe();
                    updateGrid();
                }
                else throw new ExceptionFP("Esta nota não pode ser enviada com o status atual. Status: " + selObject.Dados_NFe.NFe_Situacao);
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void btnEnviarSelecionada_Click(object sender, RoutedEventArgs e)
        {
            callEnviarSelecionada();
        }

        private void btnEnviarTodas_Click(object sender, RoutedEventArgs e)
        {
            callEnviarTodas();
        }

        #endregion

        #region Buttons

        private void btnBuscar_Click(object sender, RoutedEventArgs e) { callBuscar(); }

        private void btnFechar_Click(object sender, RoutedEventArgs e) { this.Close(); }

        /// <summary>
        /// isValidEmissao runs first. Empty or "P" status is refused, and "A" or "T" prints by
        /// model: NFC-e through printNfce, CF-e through printCfe. A note in "A" or "T" with any
        /// other model prints nothing. Every other status is reported as not authorised.
        /// </summary>
        private void callPrint()
        {
            try
            {
                this.selMovimento();

                Movimento_NFeBLL.isValidEmissao(this.selObject);

                if (string.IsNullOrEmpty(this.selObject.Dados_NFe.NFe_Situacao) || ((String)this.selObject.Dados_NFe.NFe_Situacao).Equals("P"))
                    throw new ExceptionFP("Esta nota não pode ser impressa com o status atual." + (((String)this.selObject.Dados_NFe.NFe_Situacao).isEmpty() ? string.Empty : " Status: " + this.selObject.Dados_NFe.NFe_Situacao));
                else if (((String)this.selObject.Dados_NFe.NFe_Situacao).Equals("A") || 
                    ((String)this.selObject.Dados_NFe.NFe_Situacao).Equals("T"))
                {
                    if (this.selObject.Dados_NFe.Modelo.Equals(Entity.Movimento_NFe.MODELO.NFCe.toInt()))//Caso for do tipo Nota fiscal consumidor eletrônica
                        TicketBLL.printNfce(this.selObject, false);
                    else if (this.selObject.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.CFe.toInt()))//Caso for do tipo Cupom fiscal eletrônico
                        TicketBLL.printCfe(this.selObject, false);
                }
                else throw new ExceptionFP("Nota Fiscal deve estar autorizada para impressão");

                this.updateGrid();
            }
            catch (ExceptionFP ex) { this.bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) { this.callPrint(); }

        /// <summary>
        /// The void dialog is created before the permission check. It is shown if the user holds
        /// InutilizarNF or if someone authorises through callLiberarPassword. A refused password
        /// returns without rebuilding the grid.
        /// </summary>
        private void callInutilizar()
        {
            try
            {
                this.bStatus.Content = "";
                this.selMovimento();
                SaidaUI_InutilizacaoNFe inutilizarNFe = new SaidaUI_InutilizacaoNFe(this.selObject, true) { Owner = this };
                if (CommonBLL.valPermissao(Tela.InutilizarNF, Tipo.PDV, Login.get.User))
                    inutilizarNFe.ShowDialog();
                else if (callLiberarPassword(Tela.InutilizarNF))
                    inutilizarNFe.ShowDialog();
                else return;

                this.updateGrid();

            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void btnInutilizarNF_Click(object sender, RoutedEventArgs e) { callInutilizar(); }

        #endregion

        #region Controle Senhas

        /// <summary>
        /// Double-clicking the status bar copies its message to the clipboard.
        /// </summary>
        private void bStatus_MouseDoubleClick(object sender, MouseButtonEventArgs e) { Clipboard.SetText(bStatus.Content.ToString()); }

        /// <summary>
        /// Returns whether the password dialog validated an authoriser for telaPermissao and stores
        /// that employee in userLiberou. In barcode mode, an ExceptionFP from the dialog is shown
        /// through mensagemPdv and the result stays false.
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao, bool validaPermissaoNegativa = false)
        {
            bool blnLiberou = false;
            if (usarSenhaBarras)
            {
                try
                {
                    MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenha venda_RapidaUI_ExigeSenha = new SaidaUIs.Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa, Tipo.PDV) { Owner = this };
                    venda_RapidaUI_ExigeSenha.ShowDialog();
                    this.userLiberou = venda_RapidaUI_ExigeSenha.userLiberou;
                    blnLiberou = venda_RapidaUI_ExigeSenha.blnValidado;
                }
                catch (ExceptionFP ex) { mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error); }
            }
            else
            {
                pass = new SaidaUIs.Venda_RapidaUI_ExigeSenhaUser(telaPermissao, Tipo.PDV, validaPermissaoNegativa);
                pass.ShowDialog();
                blnLiberou = pass.blnValidado; this.userLiberou = pass.userLiberou;
            }
            return blnLiberou;
        }

        #endregion

        private void btnEditar_Click(object sender, RoutedEventArgs e) { callEditar(); }

        /// <summary>
        /// When selection fails, the window stays open with the error in the status bar. Otherwise
        /// openVenda is set and the window closes with selObject loaded.
        /// </summary>
        public void callEditar()
        {
            try
            {
                this.bStatus.Content = "";
                selMovimento();
                this.openVenda = true;
                this.Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        #region aux

        /// <summary>
        /// Shows an OK/Cancel WinUI box owned by this window and returns true only for OK.
        /// </summary>
        private bool mensagemPdv(string msg, MessageBoxImage img = MessageBoxImage.None)
        {
            MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, msg, MessageBoxButton.OKCancel, img);
            return result == MessageBoxResult.OK;
        }

        #endregion

        /// <summary>
        /// Only a Gourmet search in touch mode opens the numeric keyboard when the box is clicked.
        /// The other range boxes below follow the same rule.
        /// </summary>
        private void txtSeq_Ini_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtSeq_Ini); }

        private void txtSeq_Fin_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtSeq_Fin); }

        private void txtNF_Ini_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtNF_Ini); }

        /// <summary>
        /// The inutilizar button is shown only for NFC-e and hidden for every other model.
        /// </summary>
        private void setModelo(Movimento_NFe.MODELO modelo)
        {
            this.selModelo = modelo;
            this.btnInutilizarNF.Visibility = Visibility.Collapsed;
            if (modelo.Equals(Movimento_NFe.MODELO.NFCe)) this.btnInutilizarNF.Visibility = Visibility.Visible;
        }

        #endregion

        private void DXWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                keyEvents(sender, e);
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Double-clicking a row behaves like Enter in the grid: it opens the sale for editing.
        /// </summary>
        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) { callEditar(); }

        #region imprimir
        /// <summary>
        /// Order: reload the row, check the bridge operations and the ImpressaoTicket permission,
        /// then prompt for a printer and layout if the operation asks for them. After that it
        /// applies promotions, prints, and checks the client-credit receipt. Cancelling either
        /// prompt throws ExceptionFP, so nothing prints. Errors go back to the caller, which shows
        /// them.
        /// </summary>
        private void callPrintTicketTermica()
        {
            try
            {
                // Reloads the selected row so the bridge check and the printer and layout prompts
                // below use that sale and its operation settings.
                selMovimento();

                MovimentoBLL.isValidOperacoesBridge(selObject, false);

                CommonBLL.valPermissao(Tela.ImpressaoTicket, Tipo.PDV);

                String impressora = string.Empty;
                if (selObject.Operacao.Solicitar_Impressora)
                {
                    using (ImpressoraUI_Search tela2 = new ImpressoraUI_Search { Owner = this })
                    {
                        // ShowDialog returns a nullable bool, and only true counts as a choice.
                        if (tela2.ShowDialog().Value)

                            impressora = tela2.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                    }
                }

                if (selObject.Operacao.Solicitar_Ticket)
                {
                    using (LayoutImpressaoUISearch layoutTicket = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.SAIDA_NFCE) { Owner = this })
                    {
                        // The chosen layout is written onto the loaded movement's Operacao, so it
                        // affects this print only.
                        if (layoutTicket.ShowDialog().Value)
                            selObject.Operacao.Layout_Ticket = layoutTicket.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                    }

                }

                // Promotions are calculated on selObject just before printing, so the ticket shows
                // them.
                ProdutoPromocaoBLL.calcPromocao(selObject);

                TicketBLL.printTermica_Ticket(selObject, impressora, LayoutImpressao.TIPO_IMPRESSAO_TICKET.SAIDA_NFCE);

                this.checkPrintComprovanteCreditoCliente();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Passes caixa_atual, the window's own register, even when the search covered other
        /// registers.
        /// </summary>
        private void checkPrintComprovanteCreditoCliente()
        {
            MovimentoBLL.checkPrintComprovanteCreditoCliente(selObject, caixa_atual);
        }

        private void btnImprimirTicket_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.callPrintTicketTermica();
            }
            catch (ExceptionFP ex) { this.bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        #endregion imprimir

        /// <summary>
        /// Index 0 selects NFC-e and index 1 CF-e. Any other index leaves selModelo unchanged.
        /// </summary>
        private void rdioModeloNota_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (this.rdioModeloNota.SelectedIndex == 0) setModelo(Movimento_NFe.MODELO.NFCe);
            else if (this.rdioModeloNota.SelectedIndex == 1) setModelo(Movimento_NFe.MODELO.CFe);
        }

        #region Super Busca

        /// <summary>
        /// The dialog starts from the current operation, vendor and client filters and replaces all
        /// three only when it returns true. The search reruns even after a cancel. The dialog type
        /// follows tipoBusca.
        /// </summary>
        private void callSuperBusca()
        {
            try
            {
                Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType = tipoBusca.Equals(TIPO_BUSCA_VENDAS.PDV) ? Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.COMERCIAL_SAIDA_PDV : Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.COMERCIAL_SAIDA_GOURMET;
                using (Busca_VendaUI_SuperBusca superBusca = new Busca_VendaUI_SuperBusca(this.selOperacao, this.selVendedor, this.selCliente, winType))
                {
                    if (superBusca.ShowDialog() == true)
                    {
                        this.selCliente = superBusca.selCliente;
                        this.selVendedor = superBusca.selVendedor;
                        this.selOperacao = superBusca.selOperacao;
                    }
                }

                this.callBuscar();
                this.gridControl.selectFirstItem();
            }
            catch (ExceptionFP ex) { this.bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        private void btnSuperBusca_Click(object sender, RoutedEventArgs e) { callSuperBusca(); }

        #endregion

        private void txtNF_Fin_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtNF_Fin); }

        private void txtMesa_Ini_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtMesa_Ini); }

        private void txtMesa_Fin_PreviewMouseUp(object sender, MouseButtonEventArgs e) { if (tipoBusca.Equals(TIPO_BUSCA_VENDAS.GOURMET) && Login.get.Gourmet.ModoTouch) callTecladoNumerico(txtMesa_Fin); }

        /// <summary>
        /// Radio index 0 needs Cancelar_NFCe. Any other index needs Cancelar_CFe.
        /// </summary>
        public Tela getPermissaoCancelar() { return this.rdioModeloNota.SelectedIndex.isZero() ? Tela.Cancelar_NFCe : Tela.Cancelar_CFe; }

        #region Cancelar ou desefetivar nf-e/nfc-e/cf-e

        /// <summary>
        /// For PDV, an AUTORIZADA note is cancelled, asking for a password when the user lacks
        /// permission. Any other status undoes the effectivation instead. For Gourmet the window
        /// only sets efetuarCancelamento and closes.
        /// </summary>
        private void callCancelaOrDesefetiva()
        {
            try
            {
                bStatus.Content = "";
                selMovimento(carregaMovimento: true);
                switch (tipoBusca)
                {
                    case TIPO_BUSCA_VENDAS.PDV:
                        // The question asks about cancelling the note when it is AUTORIZADA and
                        // about undoing the sale otherwise. Answering No stops before any
                        // permission check.
                        if (MessageBox.Show(selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) ? "Deseja cancelar esta nota?" : "Deseja desefetivar esta venda?", "Cancelar", MessageBoxButton.YesNo).Equals(MessageBoxResult.No))
                            return;

                        if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                        {
                            if (!CommonBLL.valPermissaoBool(getPermissaoCancelar(), Tipo.PDV))//Caso não tenha permissão 
                            {
                                if (callLiberarPassword(getPermissaoCancelar())) this.callCancelarNF();
                            }
                            else this.callCancelarNF();
                        }
                        else
                        {
                            callDesefetivar(true);
                            this.updateGrid();
                        }
                        break;
                    case TIPO_BUSCA_VENDAS.GOURMET:
                        this.efetuarCancelamento = true;
                        this.Close();
                        break;

                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Reloads the selected row and opens the cancel dialog on that object. If the same object
        /// reports Cancelado afterwards, it logs by selModelo and undoes the effectivation.
        /// callDesefetivar(false) skips the Desefetivar_Saida check here. The grid is rebuilt
        /// whether or not the note was cancelled.
        /// </summary>
        private void callCancelarNF()
        {
            this.selMovimento();
            SaidaUI_CancelarNFe tela2 = new SaidaUI_CancelarNFe(this.selObject);//Abre a tela de cancelamento de NF-e(Nota tbm contempla NFC-e)
            tela2.ShowDialog();
            if (this.selObject.Dados_NFe.Cancelado)
            {
                if (this.selModelo.Equals(Movimento_NFe.MODELO.NFCe))
                {
                    LogBLL.save(Tipo.PDV, "Cancelou NFC-e saída Filial " + this.selObject.Filial.Codigo.ToString() + " Ide " + this.selObject.Ide.ToString(), this.getPermissaoCancelar());
                }
                else
                {
                    LogBLL.save(Tipo.PDV, "Cancelou CF-e saída Filial " + this.selObject.Filial.Codigo.ToString() + " Ide " + this.selObject.Ide.ToString(), this.getPermissaoCancelar());
                }

                this.callDesefetivar(false);
            }
            this.updateGrid();
        }

        private void btnCancelarNF_Click(object sender, RoutedEventArgs e) { callCancelaOrDesefetiva(); }

        /// <summary>
        /// Requires selObject to be effectivated. When validPermissao is true, it also needs
        /// Desefetivar_Saida or a password. Only ExceptionFP is caught here, so other errors reach
        /// the caller's handler. A receipt prints only when a PDV is logged in and
        /// ImprimirDesefetivacao is on.
        /// </summary>
        private void callDesefetivar(bool validPermissao)
        {
            try
            {
                bStatus.Content = "";

                if (!selObject.Efetivado) throw new ExceptionFP("A operação deve estar efetivada para ser desfeita");

                if (validPermissao)
                {
                    if (!CommonBLL.valPermissaoBool(Tela.Desefetivar_Saida, Tipo.PDV))//Caso nao tenha permissão para desfeita vai soliciar senha de admin
                        if (!callLiberarPassword(Tela.Desefetivar_Saida))
                            return;
                }

                BLL.MovimentoBLL.desefetivarSaidaTransaction(selObject, Tela.Desefetivar_Saida);

                if (Login.get.PDV != null && Login.get.PDV.ImprimirDesefetivacao)
                {
                    TicketBLL.printTermica_Desefetivacao(selObject);
                }

                bStatus.Content = "Desefetivado com sucesso";

            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        #endregion

        /// <summary>
        /// Opens the numeric keyboard with format "f0". Only a true DialogResult copies its value
        /// into the editor, and cancelling leaves the text unchanged.
        /// </summary>
        private void callTecladoNumerico(TextEdit txt)
        {
            Teclado_Numerico teclado = new Teclado_Numerico("f0") { Owner = this };
            teclado.ShowDialog();
            if (teclado.DialogResult == true) txt.EditValue = teclado.Valor;
        }
    }
}
