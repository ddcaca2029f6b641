/*
 * Drives the restaurant point-of-sale home screen. It switches between a tile list of tables, a
 * map of tables and a grid of comandas, and shows the toolbar buttons that fit each mode. It also
 * runs cash operations: opening and closing the cash session, entries, withdrawals, customer
 * credit, the cash drawer, couvert charging, sales search and contingency. Most buttons first
 * check a permission. If it is granted they act with the logged-in user; otherwise they ask the
 * host window for a user-and-password prompt. The public call* methods that receive a Funcionario
 * keep it in funcLiberacao, which the later amount-taking methods read and then reset.
 * callFechamentoCaixa must set caixa_Mov before the closing report and e-mail read it.
 */
using BLL;
using BLL.Configs;
using BLL.Tef;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Entity.Enumerators;
using Theme = Entity.Enumerators.Theme;
using MibeVio;
using MibeVio.Comercial;
using MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Financeiro.CaixaUIs.PDVsUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using Gourmet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Exceptions;
using Util.Extensions;
using System.Net.Mail;
using static Entity.Movimento_NFe;
using static MibeVio.Comercial.Busca_VendaUI;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Mesa_View.xaml
    /// </summary>
    public partial class Mesa_View : UserControl
    {
        #region Propriedades
        /// <summary>
        /// Picks which toolbar buttons fillBotoes shows. OPCOES leaves every button that
        /// hideAllButtons collapsed still hidden.
        /// </summary>
        public enum COMPORTAMENTO_BOTOES
        {
            MESAS,
            COMANDAS,
            OPCOES
        }
        /// <summary>
        /// The constructor sets both to Login.get.Gourmet.TamanhoBotoesSistema, so button images
        /// are square.
        /// </summary>
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }
        /// <summary>
        /// Host window. Every message, prompt, theme change and navigation from this control goes
        /// through it.
        /// </summary>
        Principal principal;
        /// <summary>
        /// Employee who authorized the pending action. The call* methods set it. entradaCaixa,
        /// retiradaCaixa, gerarCreditoCliente, habilitaCouvert and desabilitaCouvert read it. The
        /// cash and credit methods replace it with a new Funcionario after success, and the Codigo
        /// 0 check in entradaCaixa treats that as "no authorizer".
        /// </summary>
        public Funcionario funcLiberacao;
        /// <summary>
        /// Last table list loaded by callListaMesas. The open/closed filters work on this cached
        /// list without querying again, so they show the state as of the last load.
        /// </summary>
        public List<MesaWrapper> lst_Mesa = new List<MesaWrapper>();
        /// <summary>
        /// Open cash session read at closing time. callFechamentoCaixa assigns it before
        /// callRelatorioFechamento and enviaEmailFechamento use its Ide.
        /// </summary>
        Financeiro_Caixa_Mov caixa_Mov;
        /// <summary>
        /// Table or comanda currently being worked on. A tile click, a grid selection or a typed
        /// number replaces it before the sale screen opens.
        /// </summary>
        public Mesa selObject = new Mesa();
        public MibeVio.Comercial.Busca_VendaUI buscaVendaUI;
        /// <summary>
        /// Amount passed to the table list and map scroll helpers on each up/down click.
        /// </summary>
        double rangeScrollMesas = 320;
        /// <summary>
        /// Passed into App.resizeSimpleButtons and replaced by its return value on each Loaded, so
        /// the resize state carries over between loads.
        /// </summary>
        public bool buttonResized = false;
        #endregion
        #region Eventos
        /// <summary>
        /// Needs the host window. It wires the header labels to it and clears any leftover result
        /// message before sizing the images.
        /// </summary>
        public Mesa_View(Principal principal)
        {
            InitializeComponent();
            this.principal = principal;
            principal.configHeaderViews(lblPartnerTelefone, lblPartnerNome);
            principal.clearResult();
            ImageHeight = ImageWidth = Login.get.Gourmet.TamanhoBotoesSistema;
        }

        /// <summary>
        /// Chooses the starting mode from the configured default table type. COMANDA opens the
        /// comanda grid; any other value opens the table list. It then refreshes the config, cash,
        /// couvert and TEF buttons. btnClose also calls it to leave the options panel.
        /// </summary>
        public void initializeWindow()
        {
            App.valCurrentUserActive();
            switch ((Mesa.TIPO_MESA)Login.get.Gourmet.TipoMesa_Padrao)
            {
                //Comanda
                case Mesa.TIPO_MESA.COMANDA:
                    callComandas();
                    break;
                default:
                    callMesas();
                    break;
            }
            habilitaBtns();
            principal.clearResult();
        }
        /// <summary>
        /// Order matters. The show method resets the theme and hides the other groups, then the
        /// list is reloaded into the chosen container, then the buttons are set. With mapa true the
        /// map container is used and the Mesas button replaces the Mapa button.
        /// </summary>
        private void callMesas(bool mapa = false)
        {
            if (mapa)
                showGrpMapa();
            else
                showGrpMesas();

            callListaMesas(mapa);
            fillBotoes(COMPORTAMENTO_BOTOES.MESAS, mapa);
        }
        /// <summary>
        /// Shows the comanda group, reloads the grid from the database and switches the toolbar to
        /// comanda mode.
        /// </summary>
        private void callComandas()
        {
            showGrpComandas();
            updateListComandas();
            fillBotoes(COMPORTAMENTO_BOTOES.COMANDAS);
        }
        /// <summary>
        /// Makes the bottom status bar visible with the given step text, then calls App.DoEvents so
        /// callers can report progress between steps. hideStatusExportXML collapses the bar again.
        /// </summary>
        public void setStatusExportXML(string passo)
        {
            llcBot.Visibility = Visibility.Visible;
            lblStatus.Content = passo;
            App.DoEvents();
        }
        public void hideStatusExportXML()
        {
            llcBot.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Collapses only the mode-dependent toolbar buttons. The config, cash and TEF buttons are
        /// left alone because other methods control them.
        /// </summary>
        private void hideAllButtons()
        {
            btnMapa.Visibility = Visibility.Collapsed;
            btnMesas.Visibility = Visibility.Collapsed;
            btnComandas.Visibility = Visibility.Collapsed;
            btnTodasMesas.Visibility = Visibility.Collapsed;
            btnMesasAbertas.Visibility = Visibility.Collapsed;
            btnMesasFechadas.Visibility = Visibility.Collapsed;
            btnHabilitarCouvert.Visibility = Visibility.Collapsed;
            btnDesabilitarCouvert.Visibility = Visibility.Collapsed;
            btnOpcoesGerenciais.Visibility = Visibility.Collapsed;
            btnNovoPedido.Visibility = Visibility.Collapsed;
            btnGerenciarDelivery.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Hides everything first, then shows the set for the mode, so no button from a previous
        /// mode stays visible. In MESAS mode the Mapa/Mesas pair depends on which layout is
        /// showing; in COMANDAS mode both appear so either table layout can be chosen.
        /// </summary>
        private void fillBotoes(COMPORTAMENTO_BOTOES comportamento, bool mapa = false)
        {
            hideAllButtons();

            switch (comportamento)
            {
                case COMPORTAMENTO_BOTOES.MESAS:
                    btnComandas.Visibility = Visibility.Visible;
                    btnTodasMesas.Visibility = Visibility.Visible;
                    btnMesasAbertas.Visibility = Visibility.Visible;
                    btnMesasFechadas.Visibility = Visibility.Visible;
                    btnOpcoesGerenciais.Visibility = Visibility.Visible;
                    btnNovoPedido.Visibility = Visibility.Visible;
                    btnGerenciarDelivery.Visibility = Visibility.Visible;

                    // hideAllButtons collapsed both couvert buttons. This call shows exactly one
                    // of them again, based on the stored couvert product.
                    habilitaBtnCouvert();

                    fillBotoesMesa(mapa);
                    break;

                case COMPORTAMENTO_BOTOES.COMANDAS:
                    btnMesas.Visibility = Visibility.Visible;
                    btnMapa.Visibility = Visibility.Visible;
                    btnOpcoesGerenciais.Visibility = Visibility.Visible;
                    btnNovoPedido.Visibility = Visibility.Visible;
                    btnGerenciarDelivery.Visibility = Visibility.Visible;

                    habilitaBtnCouvert();
                    break;

                // Leaves every toolbar button collapsed while the options panel is open. btnClose
                // goes back through initializeWindow.
                case COMPORTAMENTO_BOTOES.OPCOES:
                    break;
            }
        }

        /// <summary>
        /// Shows only the button that switches to the other layout. When the map is showing, the
        /// Mesas (list) button is visible; when the list is showing, the Mapa button is visible.
        /// </summary>
        private void fillBotoesMesa(bool mapa)
        {
            btnMesas.Visibility = Visibility.Collapsed;
            btnMapa.Visibility = Visibility.Collapsed;

            if (mapa)
                btnMesas.Visibility = Visibility.Visible;
            else btnMapa.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Refreshes the buttons that do not depend on the display mode: config permission, cash
        /// session state, couvert state and the TEF setting.
        /// </summary>
        private void habilitaBtns()
        {
            habilitaBtnConfig();
            habilitaBtnsCaixa();
            habilitaBtnCouvert();
            habilitaBtnTefAdministrativo();
        }
        /// <summary>
        /// The config button is visible only when the logged-in user has the Config_Gourmet
        /// permission.
        /// </summary>
        private void habilitaBtnConfig()
        {
            if (!CommonBLL.valPermissao(Tela.Config_Gourmet, Tipo.Sistema, Login.get.User))
                btnConfig.Visibility = Visibility.Collapsed;
            else btnConfig.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Collapses every panel, title and scroll container. The show* methods call it before
        /// making their own group visible, so only one group is ever left visible.
        /// </summary>
        private void hideAllGroups()
        {
            grpOpcoes.Visibility = Visibility.Collapsed;
            grpMesas.Visibility = Visibility.Collapsed;
            grpComandas.Visibility = Visibility.Collapsed;

            txtTituloOpcoes.Visibility = Visibility.Collapsed;
            txtTituloMesas.Visibility = Visibility.Collapsed;
            txtTituloComandas.Visibility = Visibility.Collapsed;

            grpScrollMesas.Visibility = Visibility.Collapsed;
            grpScrollComandas.Visibility = Visibility.Collapsed;
            grpScrollMapa.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// The map and the list share grpMesas and its title. Only the scroll container differs,
        /// which the button handlers later check to know the current layout.
        /// </summary>
        private void showGrpMapa()
        {
            changeTheme(Theme.Mesa);
            hideAllGroups();

            grpMesas.Visibility = Visibility.Visible;
            grpScrollMapa.Visibility = Visibility.Visible;
            txtTituloMesas.Visibility = Visibility.Visible;
        }
        private void showGrpMesas()
        {
            changeTheme(Theme.Mesa);
            hideAllGroups();

            grpMesas.Visibility = Visibility.Visible;
            grpScrollMesas.Visibility = Visibility.Visible;
            txtTituloMesas.Visibility = Visibility.Visible;
        }

        private void showGrpComandas()
        {
            changeTheme(Theme.Mesa);
            hideAllGroups();

            grpComandas.Visibility = Visibility.Visible;
            grpScrollComandas.Visibility = Visibility.Visible;
            txtTituloComandas.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Uses the Principal theme instead of the Mesa theme that the table and comanda views use.
        /// </summary>
        private void showGrpOpcoes()
        {
            changeTheme(Theme.Principal);
            hideAllGroups();


            grpOpcoes.Visibility = Visibility.Visible;
            txtTituloOpcoes.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Codigo 0 means no authorizing employee was recorded. An empty Ide means the user has no
        /// open cash session. Either case aborts before any transaction starts.
        /// </summary>
        private void validGerarCreditoCliente(Financeiro_Caixa_Mov cx_Aberto)
        {
            if (funcLiberacao.Codigo.Equals(0))
                throw new ExceptionFP("Informe o responsável pela geração de crédito");

            if (cx_Aberto.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("É necessário abrir o caixa do usuário");
        }
        /// <summary>
        /// Shared by entradaCaixa and retiradaCaixa. Only an exact zero value is rejected; the sign
        /// of the value is not checked here.
        /// </summary>
        private void validEntrada_RetradaCaixa(decimal valor, Financeiro_Caixa_Mov cx_Aberto)
        {
            if (valor.Equals(decimal.Zero))
                throw new ExceptionFP("Informe o valor da entrada do caixa");

            if (cx_Aberto.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("É necessário abrir o caixa do usuário para efetuar a movimentação");
        }
        /// <summary>
        /// Decides between the open and close cash buttons. When valPermissaoNegativaBoolean
        /// returns false, both are hidden and the method returns early, leaving btnBuscarVendas as
        /// it was. Otherwise the user's open session is queried: a non-empty Ide shows close and
        /// search, and open is shown exactly when close is hidden.
        /// </summary>
        private void habilitaBtnsCaixa()
        {
            try
            {
                if (!CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Recebimento, Tipo.PDVGourmet, null))
                {
                    btnAbreCaixa.Visibility = Visibility.Collapsed;
                    btnFechaCaixa.Visibility = Visibility.Collapsed;
                    return;
                }
                var cxA = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);
                btnBuscarVendas.Visibility = btnFechaCaixa.Visibility = cxA.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
                btnAbreCaixa.Visibility = btnFechaCaixa.Visibility.Equals(Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Errors are shown in the result area rather than thrown, because initializeWindow
                // calls this method while the screen is being set up.
                principal.setResult(ex.getCompleteExceptionMessage());
            }
        }
        /// <summary>
        /// Only a DialogResult of true switches the buttons to the open-session state. Cancelling
        /// or closing the dialog leaves them unchanged.
        /// </summary>
        public void callAberturaCaixa()
        {
            try
            {
                AberturaCaixa aberturaCaixa = new AberturaCaixa(Login.get.User, Login.get.Gourmet.ModoTouch);
                aberturaCaixa.ShowDialog();
                if (aberturaCaixa.DialogResult.HasValue && aberturaCaixa.DialogResult.Value)
                {
                    btnAbreCaixa.Visibility = Visibility.Collapsed;
                    btnBuscarVendas.Visibility = btnFechaCaixa.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads the open session into caixa_Mov and runs the closing dialog. Only on a true result
        /// does it print and then e-mail (each when the dialog or session asks for it), and then
        /// switch the buttons back to the closed state.
        /// </summary>
        public void callFechamentoCaixa()
        {
            try
            {
                CommonBLL.valPermissao(Tela.Fechamento_Caixa, Tipo.Sistema);
                caixa_Mov = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);

                FechamentoCaixaUI fech = new FechamentoCaixaUI(caixa_Mov, Login.get.Gourmet.ModoTouch);
                fech.ShowDialog();
                if (fech.DialogResult.HasValue && fech.DialogResult.Value)
                {
                    if (fech.imprimir)
                        callRelatorioFechamento();

                    // The e-mail flag comes from the cash register object of the session held by
                    // the closing dialog.
                    if (fech.selObject.CaixaObj.EnviarEmailFechamento)
                        enviaEmailFechamento();

                    btnAbreCaixa.Visibility = Visibility.Visible;
                    btnBuscarVendas.Visibility = btnFechaCaixa.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Regenerates the closing ticket for caixa_Mov as a PDF stream and mails it to the branch
        /// partners. Partners with an empty e-mail are skipped and the rest are joined with commas;
        /// for example, two partners with e-mails and one without give a two-address list.
        /// </summary>
        private void enviaEmailFechamento()
        {
            var streamFile = Tool.genMemoryStream(BLL.TicketBLL.printTermica_FechamentoCaixa(new List<Guid>() { caixa_Mov.Ide }, true, false), true);
            var emailFiliais = string.Join(",", BLL.FilialSocioBLL.listByFilialCodigo(Login.get.Filial.Codigo).Where(i => i.Pessoa.Email.isNotEmpty()).Select(i => i.Pessoa.Email).ToList());

            var lstAnexos = new List<Attachment>();
            // ToArray copies the bytes into a new stream that starts at position 0 for the
            // attachment. The Ticks suffix gives each sent file a different name.
            lstAnexos.Add(new Attachment(new MemoryStream(streamFile.ToArray()), "FECHAMENTO" + DateTime.Now.Ticks.ToString() + ".pdf", "application/pdf"));

            BLL.Servidor_EmailBLL.sendMailServidorPadrao(String.Empty, "CAIXA: " + Login.get.CaixaMov.MachineName + Environment.NewLine + Environment.NewLine + "Arquivo em anexo." + Environment.NewLine, "Fechamento de Caixa.", emailFiliais, Login.get.Filial, lstAnexos);
        }

        /// <summary>
        /// A missing permission throws ExceptionFP, which is caught here and shown. So a refused or
        /// failed print does not stop callFechamentoCaixa from finishing the close.
        /// </summary>
        private void callRelatorioFechamento()
        {
            try
            {
                if (!CommonBLL.valPermissaoBool(Tela.RelatorioResumoCaixaPdvGourmetNoFechamento, Tipo.Sistema))
                    throw new ExceptionFP("Sem permissão para: " + Tela.RelatorioResumoCaixaPdvGourmetNoFechamento.Nome);

                TicketBLL.printTermica_FechamentoCaixa(caixa_Mov.Ide);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        /// <summary>
        /// First step of a cash entry: it keeps the authorizer and asks the host window for an
        /// amount. entradaCaixa reads funcLiberacao afterwards.
        /// </summary>
        public void callEntradaCaixa(Funcionario f)
        {
            try
            {
                funcLiberacao = f;

                principal.callInputEntradaCaixa();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same two-step pattern as callEntradaCaixa, but opens the withdrawal amount prompt that
        /// retiradaCaixa pairs with.
        /// </summary>
        public void callRetiradaCaixa(Funcionario f)
        {
            try
            {
                funcLiberacao = f;

                principal.callInputRetiradaCaixa();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps the authorizer and opens the prompt for a withdrawal tied to a paid bill, which
        /// retiradaCaixaComContaPaga carries out.
        /// </summary>
        public void callRetiradaCaixaComContaPaga(Funcionario f)
        {
            try
            {
                funcLiberacao = f;

                principal.callInputRetiradaComConta();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps the authorizer and opens the customer search prompt for credit generation, which
        /// gerarCreditoCliente completes.
        /// </summary>
        public void callGerarCreditoCliente(Funcionario f)
        {
            try
            {
                funcLiberacao = f;

                principal.callInputSearchClienteGerarCredito();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validates the authorizer and the open session, then creates the credit and its log entry
        /// in one UnitOfWork transaction, so both are saved together by CommitAndSave.
        /// funcLiberacao is reset only after the commit; if an exception propagates, it keeps its
        /// value.
        /// </summary>
        public void gerarCreditoCliente(decimal valor, Cli_For cliente)
        {
            UnitOfWork uof = null;
            try
            {
                var cxA = Financeiro_Caixa_MovBLL.old_getCaixaAbertoByUsuario(Login.get.User.Ide);
                validGerarCreditoCliente(cxA);

                uof = new UnitOfWork();
                uof.BeginTransaction();

                Financeiro_ContaBLL.gerarCreditoCliente(funcLiberacao, valor, cliente, cxA.CaixaObj, cxA, true, uof);
                LogBLL.save(Tipo.PDVGourmet, "Gerar crédito cliente", Tela.Gerar_Credito_Via_Entrada_PDV, funcLiberacao, cxA.Ide, uof);

                uof.CommitAndSave();

                funcLiberacao = new Funcionario();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Credits the amount to the logged-in user's open session with the fixed history text.
        /// creditarTransaction runs its own transaction. The authorizer is cleared only when no
        /// exception occurs.
        /// </summary>
        public void entradaCaixa(decimal valor)
        {
            var f = funcLiberacao.Codigo.Equals(0) ? Login.get.User : funcLiberacao;
            try
            {
                var cxA = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);
                validEntrada_RetradaCaixa(valor, cxA);
                var historico = "Crédito caixa";

                var caixaAtualizado = Financeiro_Caixa_MovBLL.creditarTransaction(cxA, Login.get.User, valor, historico, true);
                funcLiberacao = new Funcionario();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Has no catch, so validation and debit errors go straight to the caller. The session is
        /// read through old_getCaixaAbertoByUsuario. The debit is applied as a Debito movement, and
        /// the authorizer is cleared only after success.
        /// </summary>
        public void retiradaCaixa(decimal valor)
        {
            Funcionario f = funcLiberacao.Codigo.Equals(0) ? Login.get.User : funcLiberacao;
            Financeiro_Caixa_Mov cxA = Financeiro_Caixa_MovBLL.old_getCaixaAbertoByUsuario(Login.get.User.Ide);
            validEntrada_RetradaCaixa(valor, cxA);
            Financeiro_CaixaBLL.aplicarMovimentacaoTransaction(valor, Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Debito, Login.get.User, cxA, true);

            funcLiberacao = new Funcionario();
        }

        /// <summary>
        /// Passes the open session, its cash register, the supplier, the account plan entry, the
        /// description and the amount to one BLL transaction. No zero-value or session check is
        /// done here.
        /// </summary>
        public void retiradaCaixaComContaPaga(Cli_For fornecedor, PlanoConta1 planoConta, string descricao, decimal valor)
        {
            try
            {
                var caixaMovAberto = Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide);
                Financeiro_CaixaBLL.efetuarRetiradaComContaPagaTransaction(caixaMovAberto, fornecedor, caixaMovAberto.CaixaObj, planoConta, descricao, valor, Login.get.User);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Prints the summary directly when the user has the permission. Otherwise it asks for
        /// credentials with the LIBERA_RESUMO_CAIXA input type.
        /// </summary>
        private void callResumoCaixa()
        {
            if (CommonBLL.valPermissao(Tela.RelatorioResumoCaixaPdvGourmet, Tipo.Sistema, Login.get.User))
                Financeiro_Caixa_MovBLL.printResumoCaixa(Login.get.User);
            else principal.callInputUserAndPassword("Resumo de caixa", Input_View.TIPO_INPUT.LIBERA_RESUMO_CAIXA, Tela.RelatorioResumoCaixaPdvGourmet, Tipo.Sistema, false);
        }
        #region Comandas
        /// <summary>
        /// Loads only comanda-type entries for the default sector into the grid. UnselectAll clears
        /// any selection carried over, so the next tap gives gridControl_SelectionChanged a single
        /// new row.
        /// </summary>
        public void updateListComandas()
        {
            try
            {
                gridControl.ItemsSource = MesaBLL.listMesasComandas(Login.get.Gourmet.SetorPadrao, "", Guid.Empty, 0, 0, Mesa.FILTRO_TIPO_MESA.Comanda);
                gridControl.UnselectAll();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        #endregion
        /// <summary>
        /// Filters the cached lst_Mesa. With abertas true only Aberta passes. With abertas false
        /// both Aberta and Ocupada_e_fechada are excluded, so a table in Ocupada_e_fechada appears
        /// only under "all". The result goes to the list or the map, which is scrolled back to the
        /// top.
        /// </summary>
        private void callMesasAbertasFechadas(bool mapa, bool abertas)
        {
            try
            {
                Func<MesaWrapper, bool> condicao;

                if (!abertas)
                    condicao = i => i.StatusMesa != Movimento_Mesa.STATUS_MESA.Aberta.toInt() && i.StatusMesa != Movimento_Mesa.STATUS_MESA.Ocupada_e_fechada.toInt();
                else
                    condicao = i => i.StatusMesa == Movimento_Mesa.STATUS_MESA.Aberta.toInt();

                if (mapa)
                {
                    icMov_MesaMap.ItemsSource = lst_Mesa.Where(condicao).ToList();
                    srvMesaMap.ScrollToTop();
                }
                else
                {
                    icMov_Mesa.ItemsSource = lst_Mesa.Where(condicao).ToList();
                    srvMesa.ScrollToTop();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Collapses both scrollers first so only the chosen one is visible afterwards. It then
        /// reloads lst_Mesa with table-type entries for the default sector. Other handlers check
        /// which scroller is visible to know the layout.
        /// </summary>
        private void callListaMesas(bool mapa)
        {
            try
            {
                srvMesa.Visibility = srvMesaMap.Visibility = Visibility.Collapsed;
                lst_Mesa = MesaBLL.listMesasComandas(Login.get.Gourmet.SetorPadrao, "", Guid.Empty, 0, 0, Mesa.FILTRO_TIPO_MESA.Mesa);

                if (mapa)
                {
                    grpScrollMapa.Visibility = srvMesaMap.Visibility = Visibility.Visible;
                    icMov_MesaMap.ItemsSource = lst_Mesa;
                    srvMesaMap.ScrollToTop();
                }
                else
                {
                    grpScrollMesas.Visibility = srvMesa.Visibility = Visibility.Visible;
                    icMov_Mesa.ItemsSource = lst_Mesa;
                    srvMesa.ScrollToTop();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// When printing is requested, the config is SAIDAMESA and the current sale is linked to a
        /// table, that sale's items go to the print areas first. The typed number then comes from
        /// the input view's spin editor. A non-numeric text makes int.Parse throw, and any error is
        /// shown rather than thrown.
        /// </summary>
        public void abreMesaOuComandaInformada(bool imprimeItensComanda)
        {
            try
            {
                if (imprimeItensComanda && principal.vendaRapidaView.selObject != null && !principal.vendaRapidaView.selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty) && Login.get.Gourmet.ImprimeItemAuto.Equals((int)Entity.Enumerators.TipoImpressaoRallenorItem.SAIDAMESA))
                    MovimentoBLL.imprimeMovimentoNasAreasDeImpressao(principal.vendaRapidaView.selObject, Login.get.Gourmet.AreasImpressao, false);

                int num = int.Parse(principal.inputView.spinEdit.DisplayText);
                selObject = MesaBLL.get(num);
                // An empty Ide is how a number with no matching table shows up here.
                // Delivery-driver tables are also refused before the sale screen opens.
                if (selObject.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("Não foi possível identificar a mesa selecionada.");
                if (selObject.Tipo.Equals(Mesa.TIPO_MESA.ENTREGADOR.toInt()))
                    throw new ExceptionFP("Não é possível abrir mesas do tipo entregador");

                principal.callVendaRapidaUI(selObject);
            }
            catch (Exception exc)
            {
                principal.setResult(exc);
            }
        }
        /// <summary>
        /// Keeps the authorizer, then refuses if the cached Produto_Couvert_Ativo is empty. That
        /// value is refreshed by habilitaBtnCouvert.
        /// </summary>
        public void callDesabilitaCouvert(Funcionario f)
        {
            funcLiberacao = f;
            try
            {
                validaDesabilitarCouvert();
                desabilitaCouvert();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps the authorizer. When a couvert product is already active, the user must confirm
        /// replacing it. Zero couvert products throws, exactly one is enabled directly, and more
        /// than one opens the product search prompt.
        /// </summary>
        public void callHabilitaCouvert(Funcionario f)
        {
            funcLiberacao = f;
            try
            {
                if (validaHabilitarCouvert())
                {
                    var lstProdutoCouvert = BLL.ProdutoBLL.listProdutoCouvert().ToList();
                    if (lstProdutoCouvert.Count.Equals(0))
                        throw new ExceptionFP("Não existem produtos configurados para serem usados como Couvert");

                    if (lstProdutoCouvert.Count.Equals(1))
                        habilitaCouvert(lstProdutoCouvert.First());
                    else principal.callInputSearchProdutoCouvert();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reloads the active couvert product into the shared Gourmet config, which the
        /// enable/disable checks read. It shows the enable button when no product is active and the
        /// disable button otherwise.
        /// </summary>
        private void habilitaBtnCouvert()
        {
            Login.get.Gourmet.Produto_Couvert_Ativo = Gourmet_ConfigBLL.getProduto_Couvert_Ativo();
            if (Login.get.Gourmet.Produto_Couvert_Ativo.isEmpty())
            {
                btnHabilitarCouvert.Visibility = Visibility.Visible;
                btnDesabilitarCouvert.Visibility = Visibility.Collapsed;
            }
            else
            {
                btnHabilitarCouvert.Visibility = Visibility.Collapsed;
                btnDesabilitarCouvert.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Returns true with no prompt when no couvert is active. Otherwise it returns the user's
        /// answer to the replace question.
        /// </summary>
        private bool validaHabilitarCouvert()
        {
            Login.get.Gourmet.Produto_Couvert_Ativo = Gourmet_ConfigBLL.getProduto_Couvert_Ativo();
            if (Login.get.Gourmet.Produto_Couvert_Ativo.isNotEmpty())
                return principal.callMensagemYesNo("O produto " + Login.get.Gourmet.Produto_Couvert_Ativo + " está ativo para o Couvert. Deseja substituí-lo?");

            return true;
        }

        /// <summary>
        /// Records the product as couvert under funcLiberacao, reports success and refreshes the
        /// buttons to show the disable option.
        /// </summary>
        public void habilitaCouvert(Produto produto)
        {
            BLL.Movimento_MesaBLL.setupCouvert(produto, funcLiberacao);
            principal.setResult("A cobrança de couvert do produto " + produto.Codigo + " foi habilitada com sucesso!");
            habilitaBtnCouvert();
        }
        private void validaDesabilitarCouvert()
        {
            if (Login.get.Gourmet.Produto_Couvert_Ativo.isEmpty())
                throw new ExceptionFP("A cobrança de couvert não está ativa no momento.");
        }

        /// <summary>
        /// Clears the couvert product under funcLiberacao and refreshes the buttons so the enable
        /// option comes back.
        /// </summary>
        public void desabilitaCouvert()
        {
            BLL.Movimento_MesaBLL.desabilitaProdutoCouvert(funcLiberacao);
            principal.setResult("A cobrança de couvert foi desabilitada com sucesso!");
            habilitaBtnCouvert();
        }
        /// <summary>
        /// The TEF administrative button follows the branch's Ativar_TEF flag.
        /// </summary>
        private void habilitaBtnTefAdministrativo()
        {
            btnTefAdministrativo.Visibility = Login.get.Filial.Ativar_TEF ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// Opens the drawer as the logged-in user when permitted, otherwise asks for credentials.
        /// Errors are written straight into the host's result label.
        /// </summary>
        public void callAbrirGaveta()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.Permite_Abrir_Gaveta_PDV, Tipo.PDVGourmet, Login.get.User))
                    abrirGaveta(Login.get.User);
                else
                    principal.callInputUserAndPassword("Abrir gaveta", Input_View.TIPO_INPUT.LIBERA_ABRIR_GAVETA, Tela.Permite_Abrir_Gaveta_PDV, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The log entry is saved before the drawer command, so it exists even if the printer
        /// driver call fails.
        /// </summary>
        public void abrirGaveta(Funcionario f)
        {
            try
            {
                LogBLL.save(Tipo.PDVGourmet, "Gaveta Aberta.", Tela.Permite_Abrir_Gaveta_PDV, f);

                BLL.WinSpool.Driver.AcionaGavetaNF();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Creates the quick-sale view if missing, because both cancellation paths call into it.
        /// The search dialog gets the open session and the contingency flag. Afterwards it either
        /// opens the chosen sale by its Guid or cancels it according to the selected model; a model
        /// other than NFCe or CFe throws.
        /// </summary>
        public void buscaVendas()
        {
            try
            {
                if (principal.vendaRapidaView == null)
                    principal.vendaRapidaView = new Venda_RapidaUI(principal, COMPORTAMENTO_TELA.PEDIDO);

                buscaVendaUI = new MibeVio.Comercial.Busca_VendaUI(Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide), 1, false, TIPO_BUSCA_VENDAS.GOURMET, principal.modoContingencia());

                buscaVendaUI.Owner = principal;
                buscaVendaUI.ShowDialog();
                if (buscaVendaUI.openVenda)
                {
                    changeTheme(Theme.Mesa);
                    // cellSelected must hold a Guid string; otherwise Guid.Parse throws to the
                    // caller.
                    principal.callVendaRapidaUI(Guid.Parse(buscaVendaUI.cellSelected), false, false);
                }
                else if (buscaVendaUI.efetuarCancelamento)
                {
                    if (buscaVendaUI.selModelo.Equals(MODELO.NFCe))
                        principal.vendaRapidaView.callCancelNFCe(ORIGEM_CANCELAMENTO_NFCE.Movimento, false);
                    else if (buscaVendaUI.selModelo.Equals(MODELO.CFe))
                        principal.vendaRapidaView.callCancelCfe(ORIGEM_CANCELAMENTO_NFCE.Movimento, false);
                    else
                        throw new ExceptionFP("Não definido o modelo de nota");
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion
        #region Botões E Colunas da lista de comandas
        /// <summary>
        /// Goes back to waiter selection when the config asks for a waiter, otherwise to the login
        /// screen.
        /// </summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            if (Login.get.Gourmet.SolicitaGarcom)
                principal.callSelecaoGarcom();
            else
                principal.callLogin();
        }

        private void btnBuscarVendas_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callBuscarVendas();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// The finally block puts focus back on the sale screen's barcode field whether the search
        /// ran, a credential prompt opened or an exception propagated.
        /// </summary>
        public void callBuscarVendas()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.Busca_Vendas, Tipo.Sistema, Login.get.User))
                    buscaVendas();
                else
                    principal.callInputUserAndPassword("Consultar Movimentos", Input_View.TIPO_INPUT.LIBERA_CONSULTAR_MOVIMENTOS, Tela.Busca_Vendas, Tipo.Sistema, false);
            }
            finally
            {
                if (principal.vendaRapidaView != null && !principal.vendaRapidaView.classifcMercView.txtBarCode.IsFocused)
                    principal.vendaRapidaView.setTxtBarCode();
            }
        }
        /// <summary>
        /// Only ExceptionFP is caught and shown. Any other exception leaves this method, and
        /// btnRelatoriosGerenciais_Click has no handler of its own.
        /// </summary>
        public void callRelatoriosGerenciais()
        {
            try
            {
                var cxA = Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide);

                GerencialRelatorioUI gerencialRelatorio = new GerencialRelatorioUI(cxA, Keys.TIPO.PDVGourmet);
                gerencialRelatorio.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Reloads from the database instead of filtering. It stays in the current layout by
        /// checking whether the map scroller is visible.
        /// </summary>
        private void btnTodas_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callListaMesas(srvMesaMap.Visibility.Equals(Visibility.Visible));
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Filters the list when the list scroller is visible and the map otherwise, keeping the
        /// current layout.
        /// </summary>
        private void btnAberta_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (srvMesa.Visibility.Equals(Visibility.Visible))
                    callMesasAbertasFechadas(false, true);
                else callMesasAbertasFechadas(true, true);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Same layout check as btnAberta_Click, but with the closed filter.
        /// </summary>
        private void btnFechada_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (srvMesa.Visibility.Equals(Visibility.Visible))
                    callMesasAbertasFechadas(false, false);
                else callMesasAbertasFechadas(true, false);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }


        /// <summary>
        /// The tile's Content is a MesaWrapper. When verificaMesaAberta returns true, opening needs
        /// the Nao_Permite_Abrir_Mesa check to pass or else a credential prompt. When it returns
        /// false, the sale screen opens directly.
        /// </summary>
        private void btnMesa_Click(object sender, EventArgs e)
        {
            principal.clearResult();
            try
            {
                selObject = ((MesaWrapper)((Tile)sender).Content).Mesa;

                if (Movimento_MesaBLL.verificaMesaAberta(selObject))
                {
                    if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Abrir_Mesa, Tipo.PDVGourmet, null))
                        principal.callVendaRapidaUI(selObject);
                    else
                        principal.callInputUserAndPassword("Abrir Mesa", Input_View.TIPO_INPUT.LIBERA_ABRIR_MESA, Tela.Nao_Permite_Abrir_Mesa, Tipo.PDVGourmet);
                }
                else
                    principal.callVendaRapidaUI(selObject);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        /// <summary>
        /// Errors from the permission check or the closing dialog end up in the result area.
        /// </summary>
        private void btnFechaCaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callFechamentoCaixa();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnAbreCaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callAberturaCaixa();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnSair_Click(object sender, RoutedEventArgs e)
        {
            principal.callLogin();
        }

        /// <summary>
        /// Reloads the tables and switches to the map layout and its toolbar.
        /// </summary>
        private void btnMapa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callMesas(true);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }

        }

        /// <summary>
        /// Scrolls the table list by the fixed rangeScrollMesas.
        /// </summary>
        private void btnMesasUp_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollUp(srvMesa, rangeScrollMesas);
        }

        private void btnMesasDown_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollDown(srvMesa, rangeScrollMesas);
        }

        /// <summary>
        /// Reloads the tables and switches to the list layout and its toolbar.
        /// </summary>
        private void btnMesas_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callMesas();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Enables couvert as the logged-in user when permitted, otherwise asks for credentials
        /// with the enable-couvert input type.
        /// </summary>
        private void btnHabilitarCouvert_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Habilita_Couvert_Gourmet, Tipo.PDVGourmet, Login.get.User))
                    callHabilitaCouvert(Login.get.User);
                else
                    principal.callInputUserAndPassword("Habilitar cobrança de Couvert", Input_View.TIPO_INPUT.LIBERA_HABILITAR_PRODUTO_COUVERT, Tela.Habilita_Couvert_Gourmet, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Disables couvert as the logged-in user when permitted, otherwise asks for credentials
        /// with the disable-couvert input type.
        /// </summary>
        private void btnDesabilitarCouvert_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Desabilita_Couvert_Gourmet, Tipo.PDVGourmet, Login.get.User))
                    callDesabilitaCouvert(Login.get.User);
                else
                    principal.callInputUserAndPassword("Desabilitar cobrança de Couvert", Input_View.TIPO_INPUT.LIBERA_DESABILITAR_PRODUTO_COUVERT, Tela.Desabilita_Couvert_Gourmet, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
            // Runs after the try/catch, so the buttons match the stored couvert state even after a
            // refusal or an error.
            habilitaBtnCouvert();
        }
        /// <summary>
        /// Switches to the options panel and theme and hides every mode-dependent toolbar button.
        /// </summary>
        private void btnOpcoesGerenciais_Click(object sender, RoutedEventArgs e)
        {
            showGrpOpcoes();
            fillBotoes(COMPORTAMENTO_BOTOES.OPCOES);
        }

        /// <summary>
        /// The dialog is disposed by the using block. The host reloads its config only when the
        /// dialog returns true.
        /// </summary>
        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                using (var w = new Gourmet_ConfigUI())
                {
                    w.Owner = principal;
                    w.ShowDialog();
                    if (w.DialogResult.Value)
                        principal.setConfig();
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            initializeWindow();
        }

        /// <summary>
        /// Opens a new order without a table when the negative permission check allows it,
        /// otherwise asks for credentials.
        /// </summary>
        private void btnNovoPedido_Click(object sender, RoutedEventArgs e)
        {
            if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Abrir_Pedido, Tipo.PDVGourmet, null))
                principal.callVendaRapidaUI();
            else
                principal.callInputUserAndPassword("Abrir Pedido", Input_View.TIPO_INPUT.LIBERA_ABRIR_PEDIDO, Tela.Nao_Permite_Abrir_Pedido, Tipo.PDVGourmet);
        }

        private void btnComandas_Click(object sender, RoutedEventArgs e)
        {
            callComandas();
        }

        /// <summary>
        /// Passes the current offset minus rangeScrollMesas (offset 500 gives 180), while
        /// btnMapaDown_Click passes rangeScrollMesas itself.
        /// </summary>
        private void btnMapaUp_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollUp(srvMesaMap, srvMesaMap.VerticalOffset - rangeScrollMesas);
        }

        private void btnMapaDown_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollDown(srvMesaMap, rangeScrollMesas);
        }


        /// <summary>
        /// Scrolls the comanda grid view through the shared scroll helper with the value 7.
        /// btnComandasUp_Click uses the same value upward.
        /// </summary>
        private void btnComandasDown_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollDown(tableView1, 7);
        }

        private void btnComandasUp_Click(object sender, RoutedEventArgs e)
        {
            Entity.Extensions.scrollUp(tableView1, 7);
        }

        /// <summary>
        /// Permitted users start the entry as themselves. Others get a credential prompt with
        /// LIBERA_ENTRADA_CAIXA. Errors go to the host's result label.
        /// </summary>
        private void btnEntradaCaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Creditar_Caixa, Tipo.PDVGourmet, Login.get.User))
                    callEntradaCaixa(Login.get.User);
                else
                    principal.callInputUserAndPassword("Efetuar entrada de caixa", Input_View.TIPO_INPUT.LIBERA_ENTRADA_CAIXA, Tela.Creditar_Caixa, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same pattern as the entry button, with the Retirada_Caixa permission and the withdrawal
        /// input type.
        /// </summary>
        private void btnRetiradaCaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Retirada_Caixa, Tipo.PDVGourmet, Login.get.User))
                    callRetiradaCaixa(Login.get.User);
                else
                    principal.callInputUserAndPassword("Efetuar retirada de caixa", Input_View.TIPO_INPUT.LIBERA_RETIRADA_CAIXA, Tela.Retirada_Caixa, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Checks the same Retirada_Caixa permission as a plain withdrawal but uses the bill-paying
        /// input type, so the two flows differ only after authorization.
        /// </summary>
        private void btnRetiradaComConta_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Retirada_Caixa, Tipo.PDVGourmet, Login.get.User))
                    callRetiradaCaixaComContaPaga(Login.get.User);
                else
                    principal.callInputUserAndPassword("Efetuar retirada de caixa", Input_View.TIPO_INPUT.LIBERA_RETIRADA_CAIXA_COM_CONTA, Tela.Retirada_Caixa, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }


        /// <summary>
        /// Permitted users start credit generation as themselves. Others get the
        /// LIBERA_GERAR_CREDITO_CLIENTE prompt.
        /// </summary>
        private void btnGerarCredito_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Tela.Gerar_Credito_Via_Entrada_PDV, Tipo.PDVGourmet, Login.get.User))
                    callGerarCreditoCliente(Login.get.User);
                else
                    principal.callInputUserAndPassword("Gerar crédito para cliente", Input_View.TIPO_INPUT.LIBERA_GERAR_CREDITO_CLIENTE, Tela.Gerar_Credito_Via_Entrada_PDV, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnAbrirGaveta_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callAbrirGaveta();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Opens delivery management through the host, passing true.
        /// </summary>
        private void btnGerenciarDelivery_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                principal.callDeliveryManagementUI(true);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Wraps callResumoCaixa so print or permission errors appear in the result area.
        /// </summary>
        private void btnResumoCaixa_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callResumoCaixa();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        /// <summary>
        /// Has no try/catch, so exceptions other than ExceptionFP from callRelatoriosGerenciais
        /// escape this handler.
        /// </summary>
        private void btnRelatoriosGerenciais_Click(object sender, RoutedEventArgs e)
        {
            callRelatoriosGerenciais();
        }

        /// <summary>
        /// Clicking the tables title opens the number input. abreMesaOuComandaInformada parses what
        /// is typed there.
        /// </summary>
        private void txtTituloMesas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            principal.clearResult();
            try
            {
                principal.callInputSelecaoMesaOuComanda();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Same number input as the tables title, so either title leads to the same open-by-number
        /// flow.
        /// </summary>
        private void txtTituloComandas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            principal.clearResult();
            try
            {
                principal.callInputSelecaoMesaOuComanda();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        #endregion
        #region Teclas e Master Files

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the merged dictionaries as the default style file followed by the theme file.
        /// Because later merged dictionaries win in WPF lookups, theme keys override default ones.
        /// Clearing first keeps dictionaries from piling up on repeated switches, and the host
        /// window gets the same theme.
        /// </summary>
        private void changeTheme(Theme theme)
        {
            ResourceDictionary dict = new ResourceDictionary();
            var s1 = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            dict.Source = new Uri(s1, UriKind.RelativeOrAbsolute);

            var s2 = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary d = new ResourceDictionary();
            d.Source = new Uri(s2, UriKind.RelativeOrAbsolute);

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dict);
            this.Resources.MergedDictionaries.Add(d);
            principal.changeTheme(theme);
        }

        #endregion

        /// <summary>
        /// Acts only when exactly one row is selected and the grid is visible. For example,
        /// selected handle 3 becomes "3" and then 3, and the mesaIde cell text of that row is
        /// parsed as a Guid to load and open the table.
        /// </summary>
        private void gridControl_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                if (((GridViewBase)tableView1).Grid.GetSelectedRowHandles().Length == 1 && gridControl.IsVisible)
                {
                    var result = gridControl.GetCellDisplayText(int.Parse(((GridViewBase)tableView1).Grid.GetSelectedRowHandles().GetValue(0).ToString()), ((GridViewBase)tableView1).Grid.Columns["mesaIde"]).ToString();

                    selObject = MesaBLL.get(Guid.Parse(result));
                    principal.callVendaRapidaUI(selObject);
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Wraps callContingencia so errors appear in the result area.
        /// </summary>
        private void btnContingencia_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                callContingencia();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        /// <summary>
        /// Opens the contingency notes screen when NFC-e contingency sending is permitted,
        /// otherwise asks for credentials.
        /// </summary>
        public void callContingencia()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.Enviar_Contingencia_NFCe, Tipo.PDVGourmet))
                    principal.callTelaNotasContingencia();
                else
                    principal.callInputUserAndPassword("Acessar notas em contingência", Input_View.TIPO_INPUT.LIBERA_CONSULTA_NOTAS_EM_CONTINGENCIA, Tela.Enviar_Contingencia_NFCe, Tipo.PDVGourmet, false);
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Toggles the host's contingency mode and shows any error.
        /// </summary>
        private void btnModoContingencia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                principal.clearResult();
                principal.toggleModoContingencia();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Prints the table check slips through the BLL and shows any error.
        /// </summary>
        private void btnPrintConferencias_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                principal.clearResult();
                BLL.Movimento_MesaBLL.printConferenciaMesas();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        /// <summary>
        /// Button resizing is delegated to App, which receives and returns the buttonResized flag.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => buttonResized = App.resizeSimpleButtons(this, buttonResized);

        /// <summary>
        /// Starts a TEF administrative transaction. Failures are shown in the result area.
        /// </summary>
        private void btnTefAdministrativo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TransacaoAdministrativaTefBLL.efetuar();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnCarneRapido_Click(object sender, RoutedEventArgs e) => callCarneRapido();

        /// <summary>
        /// Opens the quick payment-book dialog modally for the PDVGourmet context. Errors are shown
        /// rather than thrown.
        /// </summary>
        private void callCarneRapido()
        {
            try
            {
                Recebiveis_CarneRapidoUI view = new Recebiveis_CarneRapidoUI(Keys.TIPO.PDVGourmet);
                view.ShowDialog();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
    }
}
