/*
 * Loads a client's open receivables into a grid and settles the selected accounts, either in one
 * step (cash, cash with change, check, card, TEF) or through a full maintenance dialog. The
 * client, the due and emission date ranges, selSequencia and selFuncionario together form the
 * filter that fillGrid sends to the listing query. linq holds the grid rows, and
 * dcmContasSelecionadas holds the total of the selected rows. atuPagar decides whether a change in
 * selection rewrites the amount to receive or leaves the typed amount alone. Each quick receipt
 * runs inicializaRecebimentoRapido, then the settlement call, then finalizaRecebimentoRapido,
 * which reloads the grid and prints. The window switches to bridge mode when it opens and back to
 * local when it closes or fails to initialize.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.XtraPrinting;
using MibeVio.Financeiro.RecebiveisUIs;
using MibeVio.Financeiro.RecebiveisUIs.FomaPagamentoUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Entity;
using System.Windows.Controls;
using System.Linq.Expressions;
using MibeVio.Comercial.SaidaUIs;
using Util;
using Util.Exceptions;
using Entity.Configs;
using BLL;
using BLL.Configs;
using Entity.Reports;
using MibeVio.CRM;
using Point = System.Windows.Point;
using Newtonsoft.Json.Linq;
using Util.Extensions;
using System.Windows.Threading;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    /// <summary>
    /// Interaction logic for Recebiveis_CarneRapidoUI.xaml
    /// </summary>
    public partial class Recebiveis_CarneRapidoUI : DXRibbonWindow
    {
        #region Delegates

        /// <summary>
        /// Wraps TextEdit.SelectAll so that it can be queued through Dispatcher.BeginInvoke by the
        /// focus class handler registered during initialization.
        /// </summary>
        private delegate void SimpleDelegate();

        #endregion Delegates

        #region Variables

        /// <summary>
        /// Sequence filter passed to the listing query and to the advanced search. Quick search,
        /// search-all and clearForm reset it to 0.
        /// </summary>
        private int selSequencia;
        /// <summary>
        /// Employee filter whose Ide goes to the listing query. Quick search and search-all replace
        /// it with a blank Funcionario to drop the filter.
        /// </summary>
        private Funcionario selFuncionario = new Entity.Funcionario();
        /// <summary>
        /// Current client. validBuscaForm requires a non-zero Codigo that matches the text in
        /// txtCliente, and fillGrid queries only when its Ide is non-empty.
        /// </summary>
        private Cli_For selCliente = new Entity.Cli_For();
        /// <summary>
        /// Seller recorded on a quick receipt. inicializaRecebimentoRapido sets it to the seller
        /// shared by all selected accounts, or to a blank Funcionario when they differ.
        /// </summary>
        private Funcionario selVendedor = new Entity.Funcionario();
        /// <summary>
        /// Backing list of the grid. txtTotal is always summed from it, and callSearchIde appends
        /// single accounts to it.
        /// </summary>
        private List<Financeiro_Conta> linq = new List<Financeiro_Conta>();
        /// <summary>
        /// Snapshot of the selected rows, taken when a quick receipt starts, so that settlement and
        /// printing use the same accounts even after the grid reloads.
        /// </summary>
        private List<Financeiro_Conta> listContasSelecionadas = new List<Financeiro_Conta>();
        /// <summary>
        /// Screen settings loaded once at initialization. They supply the default bank, card
        /// administrator, chart of accounts and cashier, TEF visibility, print copies, the carne
        /// layout and the rule against reparceling.
        /// </summary>
        private Recebiveis_CarneRapido_Config configTela = new Recebiveis_CarneRapido_Config();
        /// <summary>
        /// Default bank, card administrator and chart of accounts, loaded from configTela. They are
        /// used by the check and card receipts and by the settlement call.
        /// </summary>
        private Banco selBanco = new Banco();
        private AdministradoraCartao selAdminCartao = new AdministradoraCartao();
        /// <summary>
        /// Cashier used by settlement. isValidForm rejects a receipt while its Codigo is 0.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        private PlanoConta1 selPlano_Conta = new PlanoConta1();
        /// <summary>
        /// Set by callSearchIde to the account that was found by its identifier.
        /// </summary>
        private Financeiro_Conta selFinanceiro_Conta = new Financeiro_Conta();        
        /// <summary>
        /// Employee returned by the password dialog. It is used in place of the logged user when
        /// that user lacks the permission for an action.
        /// </summary>
        private Funcionario userLiberou;
        /// <summary>
        /// Mode the window was opened in. It picks the client search type, decides the overdue
        /// check on TEF and is passed on to the dialogs.
        /// </summary>
        private Keys.TIPO tipoKey = Keys.TIPO.VISAO;
        /// <summary>
        /// Created fresh for each quick receipt, filled by the settlement call and then handed to
        /// ticket printing.
        /// </summary>
        private Financeiro_Caixa financeiroCaixa;
        /// <summary>
        /// Sum of getValor_Final_Calculado over the selected rows. It feeds the validations and the
        /// reparceling amount, and selectRows also writes its running sum here.
        /// </summary>
        private decimal dcmContasSelecionadas = 0.0M;
        /// <summary>
        /// While false, selection changes leave txtReceber and dcmContasSelecionadas untouched, so
        /// selectRows can select rows without overwriting the amount the operator typed.
        /// </summary>
        private bool atuPagar = true;
        /// <summary>
        /// Due date and emission date filters. Quick search sets the due range end to today, and
        /// search-all sets both due ends to 1900-01-01; the listing query decides how those values
        /// are applied.
        /// </summary>
        DateTime dtmVencIN = new DateTime(1900, 01, 01);
        DateTime dtmVencFN = new DateTime(1900, 01, 01);
        DateTime dtmEmiIN = new DateTime(1900, 01, 01);
        DateTime dtmEmiFN = new DateTime(1900, 01, 01);
        #endregion Variables

        #region Constructor Methods

        /// <summary>
        /// Defaults to viewing mode. All setup is in initializeWindow, which rethrows, so a failed
        /// setup makes construction fail.
        /// </summary>
        public Recebiveis_CarneRapidoUI(Keys.TIPO tipo = Keys.TIPO.VISAO)
        {
            initializeWindow(tipo);
        }

        #endregion Constructor Methods

        #region EventHandler Methods

        /// <summary>
        /// Applies the theme before InitializeComponent and checks the active user only outside
        /// bridge mode. It refuses to open while the login's cash movement is closed, then switches
        /// to bridge, checks permission, logs the access and loads the defaults. Any failure
        /// reverts to local mode and rethrows.
        /// </summary>
        private void initializeWindow(Keys.TIPO tipo)
        {
            try
            {
                ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());
                this.InitializeComponent();

                if (!Entity.Login.get.ModoBridge)
                    App.valCurrentUserActive(tipo);

                // The check only applies when the login carries a cash movement Ide; without one
                // the window opens without this test.
                if (Entity.Login.get.CaixaMov.Ide.isNotEmpty() && BLL.Financeiro_Caixa_MovBLL.isCloseCaixaMov(Entity.Login.get.CaixaMov.Ide))
                    throw new ExceptionFP("Não tem caixa aberto!");

                #region Default Values
                this.tipoKey = tipo;

                // Every BLL call after this line runs after the bridge switch.
                changeToBridge();

                BLL.CommonBLL.valPermissao(Tela.Carne_Rapido);

                BLL.LogBLL.save(BLL.Tipo.Acesso, Tela.Carne_Rapido.logAcessou(), Tela.Carne_Rapido);

                configTela = Recebiveis_CarneRapido_ConfigBLL.get();
                selBanco = BancoBLL.get(configTela.BancoPadrao);
                selAdminCartao = AdministradoraCartaoBLL.get(configTela.CartaoPadrao);
                selPlano_Conta = PlanoConta1BLL.get(configTela.PlanoPadrao);
                // Fallback chain for the cashier: the user's open cash register first, then the
                // user's default cashier when its code is above zero, then the configured default.
                // For example, with no open cash and a user default of 0,
                // CaixaBLL.get(configTela.CaixaPadrao) is used.
                selCaixa = BLL.Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Entity.Login.get.User.Ide).CaixaObj;
                if (selCaixa.Codigo.isZero() && Entity.Login.get.User.CaixaPadrao.Codigo.isGreaterThanZero())
                    selCaixa = Entity.Login.get.User.CaixaPadrao;
                else if (selCaixa.Codigo.isZero())
                    selCaixa = CaixaBLL.get(configTela.CaixaPadrao);
                // The TEF ribbon button only appears when the configuration enables TEF.
                biTef.IsVisible = configTela.UtilizarTef;

                #endregion

                #region Componentes

                txtCliente.Focus();
                // Registers the handler for the TextEdit type, so it runs for every TextEdit, not
                // just this window's. The SelectAll is queued on the dispatcher so that it runs
                // after the focus change has finished.
                EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,new RoutedEventHandler((s, e) => ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll))));

                #endregion

            }
            catch (Exception)
            {
                // Reverts the bridge switch made earlier in setup before the exception leaves the
                // constructor.
                changeToLocal();
                throw;
            }
        }

        /// <summary>
        /// Shows the online icon after switching. fillImagesBridge ignores the call outside bridge
        /// mode.
        /// </summary>
        private void changeToBridge()
        {
            BridgeBLL.changeToBridgeIfBridgeOn();
            fillImagesBridge(true);
        }

        private void changeToLocal()
        {
            BridgeBLL.changeToLocalIfBridgeOn();
        }

        /// <summary>
        /// Only has an effect in bridge mode. true shows the server-on icon and false shows the
        /// server-off icon; the fetch and settle paths pass false when the connection is refused.
        /// </summary>
        public void fillImagesBridge(bool online)
        {
            if (Entity.Login.get.ModoBridge)
            {
                if (online)
                {
                    imgServerOn.Visibility = Visibility.Visible;
                    imgServerOff.Visibility = Visibility.Collapsed;
                }
                else
                {
                    imgServerOn.Visibility = Visibility.Collapsed;
                    imgServerOff.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Requires a loaded client whose code matches the typed text. For example, with client 15
        /// loaded and "16" typed, it throws, forcing the operator to load client 16 first with
        /// Enter or by leaving the field.
        /// </summary>
        private void validBuscaForm()
        {
            if (selCliente.Codigo == 0 || selCliente.Codigo.ToString() != txtCliente.Text)
                throw new ExceptionFP("Informe um cliente");
        }

        /// <summary>
        /// Same error split as the other ribbon handlers: ExceptionFP messages go to the status
        /// bar, and any other exception goes to a message box.
        /// </summary>
        private void biBuscaRapida_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callBuscaRapida();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Clears the sequence and employee filters and limits due dates to today, while keeping
        /// the emission range, then reloads.
        /// </summary>
        private void callBuscaRapida()
        {
            validBuscaForm();
            selSequencia = 0;
            selFuncionario = new Funcionario();
            dtmVencIN = new DateTime(1900, 01, 01);
            dtmVencFN = DateTime.Now.Date;

            fillGrid();
        }

        /// <summary>
        /// Queries the client's open receivables with the current filters. With no client Ide it
        /// keeps the previous rows but still resets the selection and totals. In bridge mode a
        /// refused-connection message switches to the off icon before the exception is rethrown to
        /// the caller.
        /// </summary>
        private void fillGrid()
        {
            try
            {
                if (selCliente.Ide.isNotEmpty())
                {
                    this.linq = BLL.Financeiro_ContaBLL.listRecebiveisCarneRapido(dtmVencIN, dtmVencFN, Financeiro_Conta.TIPO.APagar.toStringDescription(), Financeiro_Conta.SITUACAO.Aberta.toStringDescription(), this.selCliente.Ide, this.dtmEmiIN, this.dtmEmiFN, selFuncionario.Ide, selSequencia);
                    gridControl.ItemsSource = this.linq;

                    // An empty result is reported in the status bar, and a non-empty one clears
                    // any earlier message.
                    bStatus.Content = linq.Any() ? string.Empty : "Não foram encontradas contas";
                }
                atuGrid();
                fillImagesBridge(true);
            }
            catch (Exception ex)
            {
                if (Entity.Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                throw ex;
            }
        }

        /// <summary>
        /// Every reload clears the selection. Because atuTotalReceber then runs with atuPagar
        /// normally true, txtReceber drops to 0 and the missing amount equals the full total.
        /// </summary>
        private void atuGrid()
        {
            this.gridControl.RefreshData();
            this.gridControl.UnselectAll();
            txtTotal.EditValue = this.linq.Sum(x => x.getValor_Final_Calculado);
            atuTotalReceber();
        }

        /// <summary>
        /// When atuPagar is true, it recomputes the selected total into the field and into
        /// txtReceber. The missing amount is always total minus the amount to receive. For example,
        /// a total of 300 with rows of 100 and 50 selected gives 150 to receive and 150 missing.
        /// The null checks allow it to run before the editors exist.
        /// </summary>
        private void atuTotalReceber()
        {
            if (atuPagar)
            {
                dcmContasSelecionadas = 0.00M;
                foreach (int index in gridControl.GetSelectedRowHandles())
                {
                    Financeiro_Conta conta = (Financeiro_Conta)gridControl.GetRow(index);
                    dcmContasSelecionadas += conta.getValor_Final_Calculado;
                }
                if (txtReceber != null)
                    txtReceber.EditValue = dcmContasSelecionadas;
            }
            if (txtFalta != null)
                txtFalta.EditValue = (App.getDecimalTextBox(txtTotal.DisplayText) - App.getDecimalTextBox(txtReceber.DisplayText));
        }

        /// <summary>
        /// Uses its own sum of the selected rows, not the field. When something is selected, the
        /// missing amount is that sum minus the typed value. For example, 150 selected with 120
        /// typed gives 30; with nothing selected, it shows the full list total.
        /// </summary>
        private void atuTotalFalta()
        {
            decimal dcmContasSelecionadas = 0.00M;
            foreach (int index in gridControl.GetSelectedRowHandles())
            {
                Financeiro_Conta conta = (Financeiro_Conta)gridControl.GetRow(index);
                dcmContasSelecionadas += conta.getValor_Final_Calculado;
            }
            if (txtFalta != null)
                txtFalta.EditValue = dcmContasSelecionadas > 0.00M ? (dcmContasSelecionadas - txtReceber.getDecimalValue()) : this.linq.Sum(x => x.getValor_Final_Calculado);
        }

        /// <summary>
        /// Adds a single account found by identifier to the current list. It rejects an empty
        /// result, an account of another client when a client is already set, and an account
        /// already in the list. It then selects that account's row and updates the missing amount.
        /// All errors go to the status bar, and any splash screen is closed on exit.
        /// </summary>
        public void callSearchIde()
        {
            try
            {
                //#2941 aceita a interface para não unselecionar o objeto
                acceptLastFocusedElement();
                bStatus.Content = string.Empty;
                Recebiveis_CarneRapidoUI_Search formSearch = new Recebiveis_CarneRapidoUI_Search(this);
                formSearch.Owner = this;

                if (formSearch.ShowDialog().GetValueOrDefault() == true)
                {
                    if (formSearch.selObj.Ide.Equals(Guid.Empty))
                        throw new ExceptionFP("Ide não existe.");

                    // A client is only enforced when one is already loaded; with no client, the
                    // account's client is adopted by the next lines.
                    if (!this.selCliente.Ide.Equals(Guid.Empty) && !this.selCliente.Ide.Equals(formSearch.selObj.Cliente.Ide))
                        throw new ExceptionFP("Conta não pertence ao cliente selecionado");

                    this.selFinanceiro_Conta = formSearch.selObj;
                    this.selCliente = formSearch.selObj.Cliente;
                    fillCliente();

                    if (linq.Any(i => i.Ide.Equals(formSearch.selObj.Ide)))
                        throw new ExceptionFP("Conta já adicionada");
                    linq.Add(formSearch.selObj);
                    gridControl.ItemsSource = this.linq;                    
                    gridControl.RefreshData();                    
                    txtTotal.EditValue = this.linq.Sum(x => x.getValor_Final_Calculado);
                    //Selecionar a conta após carregar
                    for (int i = 0; i < gridControl.VisibleRowCount; i++)
                    {
                        Financeiro_Conta lin = (Financeiro_Conta)gridControl.GetRow(i);
                        if (lin.Ide.Equals(formSearch.selObj.Ide))
                            gridControl.SelectItem(i);
                    }
                    atuTotalFalta();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// Discards the client, the filters that clearForm resets and the loaded rows.
        /// </summary>
        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }

        private void biImprimirContas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callPrintContas();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biCancelarJuros_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callCancelarJurosEDesc();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Unlike the other ribbon handlers, every exception here, including unexpected ones, goes
        /// to the status bar.
        /// </summary>
        private void biAlterarJuros_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callAlterarJurosEDesc();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biBuscaTodos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callBuscaTodos();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same as the quick search, but both due ends are set to 1900-01-01 instead of ending at
        /// today. The emission range is kept.
        /// </summary>
        private void callBuscaTodos()
        {
            try
            {

                validBuscaForm();
                selSequencia = 0;
                selFuncionario = new Funcionario();
                dtmVencIN = new DateTime(1900, 01, 01);
                dtmVencFN = new DateTime(1900, 01, 01);

                fillGrid();
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the advanced search with the current filters. On confirm it adopts every returned
        /// filter and the client, validates the client and reloads the grid. The dialog is disposed
        /// by the using block.
        /// </summary>
        private void biBuscaAvancada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                using (Recebiveis_CarneRapidoUI_SuperBusca cls = new Recebiveis_CarneRapidoUI_SuperBusca(selCliente.Ide, dtmVencIN, dtmVencFN, dtmEmiIN, dtmEmiFN,selFuncionario.Ide,selSequencia))
                {
                    if (cls.ShowDialog().GetValueOrDefault())
                    {
                        this.selSequencia = cls.selSequencia;
                        this.selFuncionario = cls.selFuncionario;
                        this.selCliente = cls.selCliente;
                        fillCliente();
                        this.dtmVencIN = cls.dtmVencIN;
                        this.dtmVencFN = cls.dtmVencFN;
                        this.dtmEmiIN = cls.dtmEmiIN;
                        this.dtmEmiFN = cls.dtmEmiFN;
                        validBuscaForm();

                        fillGrid();

                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Opens the settings dialog. configTela is only loaded in initializeWindow.
        /// </summary>
        private void biConfigurar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Recebiveis_CarneRapidoUI_Config cls = new Recebiveis_CarneRapidoUI_Config();
                cls.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The ribbon buttons run the same quick receipts as the F6, F7 and F8 shortcuts.
        /// </summary>
        private void biDinheiro_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            efetivaRapidoDinheiro();
        }

        private void biCartao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            efetivaRapidoCartao();
        }

        private void biCheque_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            efetivaRapidoCheque();
        }

        /// <summary>
        /// Full settlement path. It validates, warns when the typed amount is below the selected
        /// total, and collects the selected rows. It then opens the maintenance dialog with the
        /// settings and the default chart of accounts. On confirm it refreshes the credit label if
        /// credit was used, reloads the grid and prints the ticket with the dialog's change amount.
        /// </summary>
        private void biFinanceiro_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                isValidForm();
                BridgeBLL.changeToBridgeIfBridgeOn();
                // For example, 200 selected with 150 typed leaves 50, which only produces the
                // notice about reparceling; the receipt still continues.
                decimal vlrRestaReceber = dcmContasSelecionadas - App.getDecimalTextBox(txtReceber.DisplayText);
                if (vlrRestaReceber > 0)
                    System.Windows.MessageBox.Show("O valor informado para recebimento é menor que o valor das contas, você pode reparcelar a diferença na guia de parcelamento");
                atuTotalReceber();
                List<Financeiro_Conta> listContas = new List<Financeiro_Conta>();
                foreach (int index in gridControl.GetSelectedRowHandles())
                    listContas.Add((Financeiro_Conta)gridControl.GetRow(index));

                using (Recebiveis_ManutencaoUI cls = new Recebiveis_ManutencaoUI(listContas, configTela, tipoKey, configTela.PlanoConta1Padrao))
                {
                    if (cls.ShowDialog().GetValueOrDefault())
                    {
                        if (cls.pagoComCredito)
                            habilitaLabelCreditoCliente();

                        fillGrid();
                        TicketBLL.printTicketRecebivel(cls.financeiroCaixa, listContas, selCliente, cls.Troco, configTela.Numero_Vias_Impressao);
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
            finally
            {
                BridgeBLL.changeToBridgeIfBridgeOn();
            }
        }

        /// <summary>
        /// Selecting through the grid raises SelectionChanged, so the amount to receive follows the
        /// new selection.
        /// </summary>
        private void biSelectAll_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.gridControl.SelectAll();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biUnselectAll_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                this.gridControl.UnselectAll();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Requires exactly one selected row. The row behind the first selected handle is opened in
        /// the link dialog.
        /// </summary>
        private void biOrigem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                using (Financeiro_ContaUI_Link cls = new Financeiro_ContaUI_Link((Financeiro_Conta)this.gridControl.GetRow(this.gridControl.GetSelectedRowHandles()[0]), tipoKey))
                {
                    bool? result = cls.ShowDialog();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Checks run in order and the first failure throws. The amount to receive may not exceed
        /// the selected total rounded to 2 places: for example, 100.004 selected rounds to 100.00,
        /// so 100.01 typed fails. When reparceling is forbidden, a typed amount below the selected
        /// total fails too, for example 80 typed against 100.
        /// </summary>
        private void isValidForm()
        {
            validAnyRowSelected();
            if (selCaixa.Codigo == 0)
                throw new ExceptionFP("Caixa padrão é obrigatório");
            if (selPlano_Conta.Codigo == 0)
                throw new ExceptionFP("Plano de contas padrão é obrigatório");
            if (App.getDecimalTextBox(txtReceber.DisplayText) <= 0.00M)
                throw new ExceptionFP("Valor a pagar deve ser informado");
            if (selCliente.Codigo == 0)
                throw new ExceptionFP("Informe um cliente");
            if (txtReceber.getDecimalValue() - Math.Round(dcmContasSelecionadas, 2, MidpointRounding.AwayFromZero) > 0.00M)
                throw new ExceptionFP("Valor a receber é maior que o total de contas");
            if (configTela.Nao_Permite_Reparcelar)
                if ((dcmContasSelecionadas.getRound(2) - txtReceber.getDecimalValue()).isGreaterThanZero())
                    throw new ExceptionFP("Não é permitido reparcelar contas. Informe um valor igual as contas selecionadas");
            if(Entity.Login.get.Filial.LayoutImpressaoRecebivel.Ide.isEmpty())
                throw new ExceptionFP("É necessário informar o modelo de layout para impressão de recebíveis (Cadastro de filial - Aba financeiro).");
        }

        /// <summary>
        /// Cash receipt. With comTroco, used by F12, it closes the splash, asks for the amount
        /// handed over in the change dialog, and reopens the splash after a confirm; a cancel stops
        /// the receipt with a message. The typed amount goes in as the cash value, with empty check
        /// and card lists.
        /// </summary>
        private void efetivaRapidoDinheiro(bool comTroco = false)
        {
            try
            {
                inicializaRecebimentoRapido();
                decimal vlrReceber;
                if (comTroco)
                {
                    using (MibeVio.Comercial.SaidaUIs.Venda_Rapida_RecebDinheiroUI cls = new Comercial.SaidaUIs.Venda_Rapida_RecebDinheiroUI(txtReceber.getDecimalValue()))
                    {
                        if (DXSplashScreen.IsActive)
                            DXSplashScreen.Close();
                        if (cls.ShowDialog().Value)
                        {
                            vlrReceber = txtReceber.getDecimalValue();
                            DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        }
                        else
                            throw new ExceptionFP("Recebimento cancelado");
                    }
                }
                else
                    vlrReceber = txtReceber.getDecimalValue();

                // The reparceling amount is derived from the settings, the selected total and the
                // typed value, so a partial payment can leave a remainder that is reparceled.
                Financeiro_ContaBLL.efetivaRecebimentoRecebiveis(listContasSelecionadas, financeiroCaixa, false, decimal.Zero, new Entity.ContaBancaria(), Tool.getDefaultDateTime(), decimal.Zero, decimal.Zero, new List<Movimento_Financeiro>(), new List<Movimento_Financeiro>(), Movimento_FinanceiroBLL.getReparcelamento(configTela, dcmContasSelecionadas, txtReceber.getDecimalValue()),  selCliente, selVendedor, selPlano_Conta, selCaixa, DateTime.Now, vlrReceber, 0.00M);

                finalizaRecebimentoRapido(listContasSelecionadas, financeiroCaixa);
            }
            catch (Exception ex)
            {
                if (Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                BridgeBLL.changeToBridgeIfBridgeOn();
            }
        }

        /// <summary>
        /// Check receipt. It builds a single check line due today for the full typed amount with
        /// the default bank, passes it in the check list and sets the cash value to 0.
        /// </summary>
        private void efetivaRapidoCheque()
        {
            try
            {
                inicializaRecebimentoRapido();

                List<Movimento_Financeiro> lstMovimentoCheque = new List<Movimento_Financeiro>()
                { new Movimento_Financeiro()
                    {
                        Filial = Entity.Login.get.Filial.Codigo,
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = txtReceber.getDecimalValue(),
                        Tipo = Financeiro_Conta.TIPO.Cheque.toStringDescription(),
                        Banco = selBanco
                    }
                };
                Financeiro_ContaBLL.efetivaRecebimentoRecebiveis(listContasSelecionadas, financeiroCaixa, false, decimal.Zero, new Entity.ContaBancaria(), Tool.getDefaultDateTime(), decimal.Zero, decimal.Zero, lstMovimentoCheque, new List<Movimento_Financeiro>(), Movimento_FinanceiroBLL.getReparcelamento(configTela, dcmContasSelecionadas, txtReceber.getDecimalValue()), selCliente, selVendedor, selPlano_Conta, selCaixa, DateTime.Now, 0, 0);

                finalizaRecebimentoRapido(listContasSelecionadas, financeiroCaixa);
            }
            catch (Exception ex)
            {
                if (Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                BridgeBLL.changeToBridgeIfBridgeOn();
            }
        }

        /// <summary>
        /// Card receipt. It builds a single credit card line of one installment with the default
        /// administrator for the typed amount. The line goes in the second movement list, the one
        /// the TEF path also uses for cards, and the cash value is 0.
        /// </summary>
        private void efetivaRapidoCartao()
        {
            try
            {
                inicializaRecebimentoRapido();

                List<Movimento_Financeiro> lstMovimentoCheque = new List<Movimento_Financeiro>()
                { new Movimento_Financeiro()
                    {
                        Filial = Entity.Login.get.Filial.Codigo,
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = txtReceber.getDecimalValue(),
                        Tipo = Financeiro_Conta.TIPO.Cartao_Credito.toStringDescription(),
                        AdministradoraCartao = selAdminCartao,
                        Cartao_Qtde = 1
                        
                    }
                };
                Financeiro_ContaBLL.efetivaRecebimentoRecebiveis(listContasSelecionadas, financeiroCaixa, false, decimal.Zero, new Entity.ContaBancaria(), Tool.getDefaultDateTime(), decimal.Zero, decimal.Zero, new List<Movimento_Financeiro>(), lstMovimentoCheque, Movimento_FinanceiroBLL.getReparcelamento(configTela, dcmContasSelecionadas, txtReceber.getDecimalValue()), selCliente, selVendedor, selPlano_Conta, selCaixa, DateTime.Now, 0, 0);

                finalizaRecebimentoRapido(listContasSelecionadas, financeiroCaixa);
            }
            catch (Exception ex)
            {
                if (Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                BridgeBLL.changeToBridgeIfBridgeOn();
            }
        }

        /// <summary>
        /// TEF receipt. It builds a card movement tied to the chosen payment method and opens the
        /// TEF window as a modal. It settles only after the TEF window confirms; otherwise it
        /// throws with the TEF status text, so nothing is settled.
        /// </summary>
        private void efetivaRapidoTef(FormaPagamento formaPagamento)
        {
            try
            {
                inicializaRecebimentoRapido();

                Movimento_Financeiro mov_Financeiro= new Movimento_Financeiro()
                {
                    Filial = Entity.Login.get.Filial.Codigo,
                    Linha = 1,
                    Total_Linhas = 1,
                    Vencimento = DateTime.Now.Date,
                    Valor = txtReceber.getDecimalValue(),
                    Tipo = Financeiro_Conta.TIPO.Cartao_Credito.toStringDescription(),
                    AdministradoraCartao = selAdminCartao,
                    Cartao_Qtde = 1,
                    Forma_Pagamento = formaPagamento
                };
                // The overdue account check is taken from the PDV settings only in the managerial
                // cash mode; in every other mode it is false.
                bool verificarContasVencidas = tipoKey.Equals(Keys.TIPO.CAIXA_GERENCIAL) ? Entity.Login.get.PDV.VerificarContasVencidas : false;

                var telaTef = new Comercial.SaidaUI_EnviarTEF(new Entity.Movimento(), formaPagamento, mov_Financeiro.Valor, Movimento_Financeiro.TIPO.Crediario, verificarContasVencidas, true, 0, false, false, mov_Financeiro);
                Window modal = App.criaWindow(telaTef, this);
                if (!modal.ShowDialog().Value)
                    throw new ExceptionFP("Operação de TEF não autorizada." + Environment.NewLine + telaTef.strStatus);


                Financeiro_ContaBLL.efetivaRecebimentoRecebiveis(listContasSelecionadas, financeiroCaixa, false, decimal.Zero, new Entity.ContaBancaria(), Tool.getDefaultDateTime(), decimal.Zero, decimal.Zero, new List<Movimento_Financeiro>(), new List<Movimento_Financeiro>() { mov_Financeiro }, Movimento_FinanceiroBLL.getReparcelamento(configTela, dcmContasSelecionadas, txtReceber.getDecimalValue()), selCliente, selVendedor, selPlano_Conta, selCaixa, DateTime.Now, 0, 0);                

                // Passes the movement's TEF record and the method's copy count so that the TEF
                // receipt is printed after the ticket when a record is present.
                finalizaRecebimentoRapido(listContasSelecionadas, financeiroCaixa, mov_Financeiro.Movimento_TEF, formaPagamento.ViasTef);
            }
            catch (Exception ex)
            {
                if (Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// Shared start of every quick receipt. It shows the splash before validating, so a
        /// validation error still closes it in the caller's finally. It then takes a fresh cash
        /// record and a snapshot of the selection. Seller example: sellers 3 and 3 give seller 3,
        /// while 3 and 5 give a blank Funcionario. isValidForm guarantees at least one row for
        /// First().
        /// </summary>
        private void inicializaRecebimentoRapido()
        {
            DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
            bStatus.Content = string.Empty;
            isValidForm();
            BridgeBLL.changeToBridgeIfBridgeOn();
            financeiroCaixa = new Financeiro_Caixa();
            listContasSelecionadas = new List<Financeiro_Conta>();
            foreach (int index in gridControl.GetSelectedRowHandles())
                listContasSelecionadas.Add((Financeiro_Conta)gridControl.GetRow(index));
            selVendedor = listContasSelecionadas.All(x => x.Vendedor.Codigo.Equals(listContasSelecionadas.First().Vendedor.Codigo)) ? listContasSelecionadas.First().Vendedor : new Funcionario();
        }

        /// <summary>
        /// Reloads the grid, which also clears the selection, then prints the receivable ticket
        /// with change 0 and the configured number of copies, and the TEF receipt when one is
        /// given.
        /// </summary>
        private void finalizaRecebimentoRapido(List<Financeiro_Conta> listContas, Financeiro_Caixa financeiroCaixa, Movimento_TEF movimentoTef = null, int viasTef = 0)
        {
            fillImagesBridge(true);
            fillGrid();

            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState("Imprimindo comprovante...");

            TicketBLL.printTicketRecebivel(financeiroCaixa, listContas, selCliente, 0, configTela.Numero_Vias_Impressao);

            if (movimentoTef != null)
                BLL.Tef.PrintTefBLL.printTEF(movimentoTef, viasTef, true);
        }

        /// <summary>
        /// Every selection change, manual or programmatic, recomputes the totals; atuPagar decides
        /// whether txtReceber is overwritten.
        /// </summary>
        private void gridControl_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            atuTotalReceber();
        }

        /// <summary>
        /// Selects rows in grid order until their sum covers the typed amount. The row that
        /// overshoots stays selected because part of it is paid. For example, rows 100, 80 and 60
        /// with 150 typed select the first two (sum 180), leave the third unselected, and give 30
        /// missing. A typed amount of zero or less clears the selection.
        /// </summary>
        private void selectRows()
        {
            atuPagar = false;
            var digitado = App.getDecimalTextBox(txtReceber.DisplayText);
            var inputValue = (decimal)txtReceber.EditValue;
            if (inputValue > 0.00M)
            {
                decimal sumRows = 0.00M;
                for (int i = 0; i < this.gridControl.VisibleRowCount; i++)
                {
                    if (sumRows < digitado)
                    {
                        var lin = (Financeiro_Conta)gridControl.GetRow(i);
                        var filRow = lin.getValor_Final_Calculado;
                        sumRows = lin.getValor_Final_Calculado + sumRows;
                        dcmContasSelecionadas = sumRows;
                        if (sumRows <= digitado)
                            this.gridControl.SelectItem(i);
                        else
                        {
                            if ((sumRows - digitado) < filRow)
                                this.gridControl.SelectItem(i);
                            else
                                this.gridControl.UnselectItem(i);
                        }
                    }
                    else
                        this.gridControl.UnselectItem(i);
                }
            }
            else
            {
                this.gridControl.UnselectAll();
            }
            atuPagar = true;
            atuTotalFalta();
        }

        /// <summary>
        /// Both the focus loss and each key release rerun the selection, so rows follow the amount
        /// while it is typed. The finally restores atuPagar if selectRows threw before resetting
        /// it.
        /// </summary>
        private void txtReceber_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selectRows();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                atuPagar = true;
            }
        }

        private void txtReceber_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                selectRows();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                atuPagar = true;
            }
        }

        /// <summary>
        /// Throws a plain Exception, so in biOrigem the message appears in a message box rather
        /// than the status bar.
        /// </summary>
        private void validSelectedRow()
        {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length == 0)
                throw new Exception("Selecione um registro.");
            if (this.tableView1.Grid.GetSelectedRowHandles().Length > 1)
                throw new Exception("Selecione apenas um registro");
        }

        /// <summary>
        /// Shows the client's code and name. A zero code clears the text and unlocks the field; any
        /// other client locks it, so a different client needs the form to be cleared first. It
        /// always refreshes the credit panel.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo.isZero())
            {
                txtCliente.Text = string.Empty;
                txtCliente.IsEnabled = true;
            }
            else
                txtCliente.IsEnabled = false;
            habilitaLabelCreditoCliente();
        }

        /// <summary>
        /// Chooses the client search variant from the window mode. Whatever object the dialog holds
        /// when closed becomes the client, after which the client display and the grid are
        /// refreshed.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH typeSearch = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.RECEBIVEIS;

            if (tipoKey.Equals(Keys.TIPO.CAIXA_GERENCIAL))
                typeSearch = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CAIXA_GERENCIAL;
            else if (tipoKey.Equals(Keys.TIPO.CHEQUE_RECEBIVEIS))
                typeSearch = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CHEQUE_RECEBIVEIS;

            using (MibeVio.CRM.Cliente_SearchUI cls = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, typeSearch))
            {
                cls.ShowDialog();
                this.selCliente = cls.selectedObject;
                fillCliente();
                fillGrid();
            }
        }

        #endregion EventHandler Methods

        /// <summary>
        /// Keyboard shortcuts: F6 cash, F7 card, F8 check, F9 TEF, F12 cash with change, F5 clear,
        /// Ctrl+F search by identifier, Escape closes the window. Only Ctrl+F marks the key as
        /// handled.
        /// </summary>
        private void DXRibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F6))
                efetivaRapidoDinheiro();
            else if (e.Key.Equals(Key.F7))
                efetivaRapidoCartao();
            else if (e.Key.Equals(Key.F8))
                efetivaRapidoCheque();
            else if (e.Key.Equals(Key.F9))
                callEmiteTef();
            else if (e.Key.Equals(Key.F12))
                efetivaRapidoDinheiro(true);
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.F) && Keyboard.Modifiers.Equals(ModifierKeys.Control))
            {
                e.Handled = true;
                callSearchIde();
            }
            else if (e.Key.Equals(Key.Escape))
                this.Close();

        }

        private void biLocalizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) { callSearchIde(); }

        /// <summary>
        /// Makes the window itself the focused element, so the editor that had focus loses it.
        /// </summary>
        private void acceptLastFocusedElement()
        {
            FocusManager.SetFocusedElement(this, this);
        }

        /// <summary>
        /// Resets the sequence, the client, the due dates and the rows; emission dates and the
        /// employee filter are kept. atuGrid then zeroes the totals, and focus returns to the
        /// client field.
        /// </summary>
        private void clearForm()
        {
            try
            {
                this.selSequencia = 0;
                this.selCliente = new Cli_For();
                this.dtmVencIN = Tool.getDefaultDateTime();
                this.dtmVencFN = Tool.getDefaultDateTime();
                fillCliente();
                this.linq = new List<Financeiro_Conta>();
                gridControl.ItemsSource = this.linq;

                atuGrid();

                habilitaLabelCreditoCliente();
                txtCliente.Focus();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Restores local mode when the window closes; on failure it tries once more and rethrows.
        /// </summary>
        private void DXRibbonWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                changeToLocal();
            }
            catch (Exception)
            {
                changeToLocal();
                throw;
            }
        }

        /// <summary>
        /// Loads the client by the number typed in the client field and refreshes its display.
        /// </summary>
        private void callFillCliente()
        {
            selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
            fillCliente();
        }

        /// <summary>
        /// The Down key opens the client search using the current text as a filter. Enter loads the
        /// typed client, runs the quick search and moves focus off the field.
        /// </summary>
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                    callSearchCliente(txtCliente.Text);
                else if (e.Key.Equals(Key.Enter))
                {
                    callFillCliente();
                    callBuscaRapida();
                    acceptLastFocusedElement();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }

            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Leaving the client field loads that client and reloads the grid. In bridge mode a
        /// refused connection switches to the off icon before the message box.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {

                callFillCliente();
                fillImagesBridge(true);
                fillGrid();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }

            catch (Exception ex)
            {
                if (Login.get.ModoBridge && ex.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    fillImagesBridge(false);
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        /// <summary>
        /// Asks for the client's credit, passing true as the second argument outside bridge mode.
        /// The credit panel is shown with the formatted amount only when the credit is above zero.
        /// </summary>
        private void habilitaLabelCreditoCliente()
        {
            decimal vlrCredito = BLL.Financeiro_ContaBLL.getTotalCreditoServer(this.selCliente, !Entity.Login.get.ModoBridge);
            if (vlrCredito.isGreaterThanZero())
            {
                llyCredito.Visibility = Visibility.Visible;
                this.lblCliente__Credito.Label = vlrCredito.toCurrencyString();
            }
            else
            {
                llyCredito.Visibility = Visibility.Collapsed;
                this.lblCliente__Credito.Label = string.Empty;
            }
        }

        /// <summary>
        /// Used as the first check by every operation on selected rows.
        /// </summary>
        private void validAnyRowSelected()
        {
            if (gridControl.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione ao menos uma conta");
        }

        /// <summary>
        /// Returns true when nothing is selected and throws when the grid has no rows.
        /// callPrintContas uses the true result to select all rows.
        /// </summary>
        private bool checkAnyRowSelected()
        {
            if (gridControl.VisibleRowCount.Equals(0))
                throw new ExceptionFP("Nenhum registro encontrado");
            return gridControl.GetSelectedRowHandles().Length.Equals(0);
        }

        /// <summary>
        /// A user who has the permission proceeds directly; otherwise the password dialog may
        /// authorize another user. When neither succeeds, nothing happens.
        /// </summary>
        private void callAlterarJurosEDesc()
        {
            this.validAnyRowSelected();
            if (BLL.CommonBLL.valPermissao(Tela.Alterar_Juros, BLL.Tipo.Principal, Login.get.User))
                this.alteraJurosEDesc(Login.get.User);
            else if (this.callLiberarPassword(Tela.Alterar_Juros, BLL.Tipo.Principal))
                this.alteraJurosEDesc(this.userLiberou);
        }

        /// <summary>
        /// Opens the interest and discount dialog for the selected accounts, kept on top. On
        /// confirm it rebinds the list and recomputes the totals, which also clears the selection.
        /// </summary>
        private void alteraJurosEDesc(Funcionario func)
        {
            var cls = new RecebiveisCarneRapidoUIDescontoJuros(selecionaContas()) { Topmost = true };
            if (cls.ShowDialog().Value)
            {
                gridControl.ItemsSource = linq;
                atuGrid();
            }
        }

        /// <summary>
        /// Same permission-then-password flow as changing interest, applied to cancelling interest
        /// and discounts.
        /// </summary>
        private void callCancelarJurosEDesc()
        {
            try
            {
                this.validAnyRowSelected();
                if (BLL.CommonBLL.valPermissao(Tela.Cancelar_Juros, BLL.Tipo.Principal, Login.get.User))
                    this.cancelaJurosEDesc(Login.get.User);
                else if (this.callLiberarPassword(Tela.Cancelar_Juros, BLL.Tipo.Principal))
                    this.cancelaJurosEDesc(this.userLiberou);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cancels interest and discounts on the selected accounts, then rebinds and recomputes the
        /// totals.
        /// </summary>
        private void cancelaJurosEDesc(Funcionario f)
        {
            try
            {
                Financeiro_ContaBLL.cancelarJurosEDescontos(selecionaContas());
                gridControl.ItemsSource = linq;
                atuGrid();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// With nothing selected it prints every row by selecting all for the duration of the print
        /// and unselecting them afterwards. An existing selection is kept as it is.
        /// </summary>
        private void callPrintContas()
        {
            bool selectAll = false;
            try
            {
                if (checkAnyRowSelected())
                {
                    selectAll = true;
                    gridControl.SelectAll();
                }
                if (BLL.CommonBLL.valPermissao(Tela.Imprimir_Contas, BLL.Tipo.Principal, Login.get.User))
                    this.imprimeContas(Login.get.User);
                else if (this.callLiberarPassword(Tela.Imprimir_Contas, BLL.Tipo.Principal))
                    this.imprimeContas(this.userLiberou);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (selectAll)
                    gridControl.UnselectAll();
            }
        }

        /// <summary>
        /// F5 is caught in the tunneling phase, before the focused control sees the key.
        /// </summary>
        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
                clearForm();
        }

        /// <summary>
        /// Ribbon equivalent of the F9 shortcut.
        /// </summary>
        private void biTef_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEmiteTef();
        }

        /// <summary>
        /// Requires a selection and a TEF payment method chosen in the search restricted to TEF. A
        /// method with an empty Ide, or one that is not TEF, stops the operation with a status
        /// message.
        /// </summary>
        private void callEmiteTef()
        {
            try
            {
                validAnyRowSelected();
                using (FormaPagamentoUISearch cls = new FormaPagamentoUISearch(string.Empty, onlyTEF: true))
                {
                    cls.ShowDialog();
                    FormaPagamento formaPagamento = cls.selectedObject;
                    if (formaPagamento.Ide.isNotEmpty() && formaPagamento.isTef())
                        efetivaRapidoTef(formaPagamento);
                    else
                        throw new ExceptionFP("Não foi selecionado uma forma de pagamento para o TEF.");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Checks the selection with the grid helper, loads the carne label layout named in the
        /// settings and prints the selected accounts after filling them through the BLL.
        /// </summary>
        private void biEtiquetaCarne_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                gridControl.validSelectedRows();
                var reportCarne = EtiquetaReportBLL.get(configTela.LayoutCarne__Ide);
                new CarnePrint(Financeiro_ContaBLL.fillList(selecionaContas()),reportCarne);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Prints the selected accounts.
        /// </summary>
        private void imprimeContas(Funcionario user)
        {
            TicketBLL.printContas(selecionaContas());
        }

        /// <summary>
        /// Collects the selected rows in the order of their handles. Callers pass this list to
        /// dialogs and BLL methods.
        /// </summary>
        private List<Financeiro_Conta> selecionaContas()
        {
            try
            {
                List<Financeiro_Conta> lstRecebiveis = new List<Financeiro_Conta>();
                foreach (int index in gridControl.GetSelectedRowHandles())
                    lstRecebiveis.Add((Financeiro_Conta)gridControl.GetRow(index));
                return lstRecebiveis;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Exige Password

        /// <summary>
        /// Picks the barcode password dialog when the PDV enables it, and the user-and-password
        /// dialog otherwise, including when there is no PDV. It stores the authorizing user in
        /// userLiberou and returns whether validation passed.
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao, BLL.Tipo type = BLL.Tipo.Principal, bool validaPermissaoNegativa = false)
        {
            bool retorno;
            try
            {
                if (Login.get.PDV != null && Login.get.PDV.UsarSenhaBarras)
                {
                    var cls = new Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa) { Owner = this };
                    cls.ShowDialog();
                    this.userLiberou = cls.userLiberou;
                    retorno = cls.blnValidado;
                }
                else
                {
                    var cls = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa) { Owner = this };
                    cls.ShowDialog();
                    retorno = cls.blnValidado;
                    this.userLiberou = cls.userLiberou;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return retorno;
        }

        #endregion Exige Password
    }
}
