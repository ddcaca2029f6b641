/*
 * Main ribbon window of the desktop client. It creates the module views once and swaps them, or
 * freshly built sub-views, into documentFrame on menu clicks, and tags the frame with a letter for
 * the module on screen. After loading, it validates the serial, the registration and the usage
 * release. On first render it runs a background pass that syncs news, may export fiscal XML and
 * PDF reports by e-mail, loads pendency cards and updates currency quotes. That pass runs on a
 * pool thread and reaches the UI through shared string fields, which a Progress<int> callback
 * copies into the status bar.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.NavBar;
using Entity;
using Entity.Designer;
using Entity.Enumerators;
using static Entity.Operacao;
using MibeVio.Comercial;
using MibeVio.Comercial.AcertoEmprestimoUIs;
using MibeVio.Comercial.TransporteUIs;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.CustomReportUIs;
using MibeVio.Configuracoes.FilialUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.LiberacaoUIs;
using MibeVio.Configuracoes.MenuUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.Configuracoes.RegistroUIs;
using MibeVio.CRM;
using MibeVio.Estoque;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.IndustriaUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.TabelaPrecoUIs;
using MibeVio.Estoque.TransferenciaUIs;
using MibeVio.Financeiro.BudgetUIs;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Financeiro.CalendarioContaUIs;
using MibeVio.Financeiro.ContaBancariaUIs;
using MibeVio.Financeiro.ContaPagarUIs;
using MibeVio.Financeiro.CreditoUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using MibeVio.GeneralUIs;
using MibeVio.Outros.CemiterioUIs;
using MibeVio.Outros.FuelUIs;
using MibeVio.Outros.GourmetUIs;
using MibeVio.Outros.SpedUIs;
using MibeVio.Relatorio;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Configuracoes.MenuUIs;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace MibeVio
{
    public partial class Principal : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// The module views are created once in the constructor and reused on every module click,
        /// so they keep their state between visits. trocarFuncionario replaces inicioView and
        /// comercialView only when the user's theme changes.
        /// </summary>
        private Inicio_View inicioView;
        private Comercial_View comercialView;
        private Estoque_View estoqueView;
        private CRM_View crmView;
        private Financeiro_View financeiroView;
        private Configuracao_View configuracaoView;
        private Outros_View outrosView;

        /// <summary>
        /// Status text written by the background pass and read on the UI thread by asyncProgress
        /// and asyncComplete. It is the only way start-up messages reach the status bar.
        /// </summary>
        public string strStatus = string.Empty;
        /// <summary>
        /// Set to true when the export or pendency-only path of processExportXML starts. From then
        /// on every progress callback also pushes strExportXML to the start view. Nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool blnProcessXML = false;
        /// <summary>
        /// Set by the refresh button on the start module, so the next pass reloads pendencies even
        /// when the start-up flags would not. It is also passed on to syncPost, and asyncComplete
        /// clears it when the pass ends.
        /// </summary>
        public bool forceUpdate = false;

        /// <summary>
        /// Working folder for generated XML, PDF reports and the zip, built from the application
        /// base directory; for example, a base of C:\App\ gives C:\App\xml\. It is static, so every
        /// window instance shares it.
        /// </summary>
        private static string botTempPath = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\xml\\");
        /// <summary>
        /// Entry-note XML and entry reports are written here rather than to botTempPath, so an
        /// entry report named rel_NFe.pdf does not overwrite the outgoing report with the same
        /// name.
        /// </summary>
        private static string strDestinoEntrada = botTempPath + "\\Entrada\\";
        /// <summary>
        /// Replaced by startInitialWork on every run; the initial instance has no callback.
        /// </summary>
        private static IProgress<int> progressList = new Progress<int>();

        /// <summary>
        /// Runs once, before the first Principal is created. This registers the custom static-item
        /// link type with the bar control creator before InitializeComponent builds any bar links
        /// that use it.
        /// </summary>
        static Principal()
        {
            BarItemLinkControlCreator.Default.RegisterObject(typeof(MyBarStaticItemLink), typeof(MyBarStaticItemLinkControl), link => new MyBarStaticItemLinkControl((MyBarStaticItemLink)link));
        }

        /// <summary>
        /// Pendency cards loaded by fillPendenciaSistema and passed to AreaInicialUI when the
        /// agenda opens. The list keeps its previous contents whenever the permission check in
        /// fillShowPendencias fails.
        /// </summary>
        public List<InicioCardView> loPendencias = new List<InicioCardView>();
        public bool AutoLoadPendencias = false;
        public bool allowShowPendencias = false;

        /// <summary>
        /// Field initializers run before the constructor body, so Login.get.Filial must already be
        /// set when the window is built. The value is read once and is not reassigned when
        /// trocarFilial changes branch.
        /// </summary>
        public Movimento_NFe.TIPO_DATA_RELATORIO tipoDataRelatorio = (Movimento_NFe.TIPO_DATA_RELATORIO)Login.get.Filial.TipoDataRelatorio;

        /// <summary>
        /// Both flags are computed in the constructor. processExportXML runs the full export when
        /// runExport is true, and only the pendency check when just runPendencias is true. Both are
        /// cleared after their path finishes, so a later forced refresh in the same session does
        /// not repeat them.
        /// </summary>
        public bool runExport = false;
        public bool runPendencias = false;

        /// <summary>
        /// The start-up pass currently running. callInitialTask hands out this task instead of
        /// starting a second one, and startInitialWork sets it back to null when the pass ends.
        /// </summary>
        private Task initialTask;
        public string strExportXML = string.Empty;

        /// <summary>
        /// Status filter passed to genXML, to the report parameters and to the pendency-only
        /// queries; it stays 0 in this class.
        /// </summary>
        private int status = 0;
        /// <summary>
        /// Step counter shown as the "N&gt;" prefix of strExportXML during the bot run. The export
        /// path resets it to 1; the pendency-only path keeps counting from its current value.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// Placeholder dates until processExportXML reads the export window. The report generators
        /// and execComportamento read these fields, so they must run after that assignment.
        /// </summary>
        private DateTime datain = new DateTime(1900, 1, 1);
        private DateTime datafn = new DateTime(1900, 1, 1);
        /// <summary>
        /// Movement direction used for the outgoing XML, the queries and the behaviour checks. The
        /// report methods take their own tipo parameter, defaulting to SAIDA, so they can also
        /// produce the entry reports.
        /// </summary>
        private Movimento.TIPO_MOVIMENTO tipo = ((Movimento.TIPO_MOVIMENTO)(Movimento.TIPO_MOVIMENTO.SAIDA));

        /// <summary>
        /// Guards DXRibbonWindow_ContentRendered so the start-up pass is launched only on the first
        /// render.
        /// </summary>
        private bool _shown = false;

        /// <summary>
        /// InitializeComponent must run first because the following lines write to named XAML
        /// elements such as bSerial, bVersion, bDatabase and navBar. The bot flags are decided
        /// once, before any view exists, and runPendencias receives runExport so its check can
        /// depend on whether a full export is due.
        /// </summary>
        public Principal()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;

            // The status-bar items show the ECF serial, the version code name and the data source
            // of the current database.
            bSerial.Content = BLL.KeysBLL.getSerial(Keys.TIPO.ECF).Serie;
            bVersion.Content = App.Version_CodeName;
            bDatabase.Content = Entity.ArqID.getArqIdDataSource();

            fillBottomTrocarFilialFuncionario();
            this.navBar.ActiveGroup = this.navBar.Groups["Inicio"];

            // A full export needs three things: the branch enables the bot, the user is not barred
            // from automatic XML generation, and BotXmlBLL confirms an export is valid now.
            runExport = Login.get.Filial.isInicializarBot() && BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Gerar_XML_Automatico) && BLL.BotXmlBLL.checkValidExportXML();

            runPendencias = Login.get.Filial.isInicializarBot() && BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Gerar_XML_Automatico) && BLL.BotXmlBLL.checkValidVerificarPendencias(runExport);

            // Each view receives this window so it can call back into it; fillPendenciaSistema and
            // setResult are public for that use.
            inicioView = new Inicio_View(this);

            comercialView = new Comercial_View(this);

            estoqueView = new Estoque_View(this);

            financeiroView = new Financeiro_View(this);

            crmView = new CRM_View(this);

            outrosView = new Outros_View(this);

            configuracaoView = new Configuracao_View(this);

            // Decides whether pendency cards are loaded rallenorlly at start-up. The same flag
            // is checked again after the background work in asyncComplete.
            AutoLoadPendencias = Login.get.Filial.isInicializarPendenciasInicio() && BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteCarregarPendenciaNaInicializacao);
            
            // The start view is shown first and the frame tag is set to "I", which
            // btnUpdatePost_Click and trocarFuncionario test to know the start module is on
            // screen. Resetting the margin afterwards cancels the negative margin that
            // navegateView applies for sub-views.
            navegateView(inicioView);
            documentFrame.Tag = "I"; // para inicio
            resetFrameNavegationMargem();
        }

        /// <summary>
        /// Stores the result of the negative-permission check for viewing pendencies at start-up.
        /// fillPendenciaSistema and trocarFuncionario both re-read it because the logged user can
        /// change.
        /// </summary>
        private void fillShowPendencias()
        {
            allowShowPendencias = BLL.CommonBLL.valPermissaoNegativaBoolean(Entity.Tela.NaoPermiteVisualizarPendenciasNaInicializacao);
        }

        /// <summary>
        /// Called on the worker thread from asyncWork and on the UI thread from trocarFilial. It
        /// only fills loPendencias; the start view's own fillPendenciaSistema does the display.
        /// </summary>
        public void fillPendenciaSistema()
        {
            fillShowPendencias();

            if(allowShowPendencias)
                loPendencias = BLL.Designer.InicioCardViewBLL.listPendenciaSistema();
        }

        /// <summary>
        /// Background body of the start-up pass, run through Task.Run by startInitialWork. It
        /// contains no await, so it runs to completion on a pool thread. Each progress.Report only
        /// queues a UI refresh, and the callback reads strStatus and strExportXML when it runs, so
        /// it shows whatever the worker has written by then. Every exception is caught here, so
        /// asyncComplete always runs afterwards.
        /// </summary>
        private async Task asyncWork(IProgress<int> progress)
        {
            try
            {
                // Lowers the priority of the pool thread doing this work so the UI thread keeps
                // responding during a long export.
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                // News sync runs only when the branch enables it. The values 50 and 100 given to
                // Report are never read, because asyncProgress ignores its argument.
                if (Login.get.Filial.isInicializarNoticia())
                {
                    strStatus = "Atualizando notícias...";
                    progress.Report(50);
                    BLL.PostBLL.syncPost(forceUpdate);
                    strStatus = string.Empty;
                    progress.Report(50);
                }

                // The bot step runs whenever the branch enables it. processExportXML itself
                // chooses between a full export, a pendency check only, or nothing, based on
                // runExport and runPendencias.
                if (Login.get.Filial.isInicializarBot())
                {
                    strStatus = "Efetuando verificação de exportação de Xml...";
                    processExportXML(progress);
                }

                // Pendency cards are loaded here on the worker, not on the UI thread.
                // asyncComplete then asks the start view to show them, using the same
                // AutoLoadPendencias or forceUpdate test.
                if ((Login.get.Filial.isInicializarPendenciasInicio() && AutoLoadPendencias) || forceUpdate) fillPendenciaSistema();

                // After a forced refresh the status bar ends with a completion message; otherwise
                // the status is cleared.
                strStatus = forceUpdate ? "Atualização concluída!" : string.Empty;

                // The agenda opens only when the user has the agenda permission and chose to see
                // it at start. callAgendaMibevio goes through the dispatcher because this code is
                // on a pool thread.
                if (BLL.CommonBLL.valPermissaoBool(Entity.Tela.AgendaInicial))
                    if (Login.get.User.ExibirAgendaInicial)
                        callAgendaMibevio();

                /**
                 * Atualiza moeda
                */
                if (Login.get.Filial.SincronizarMoedaCotacao && !Login.get.BridgeOn)  BLL.MoedaCotacaoBLL.updateCotacoes(); 

                // Final report so the status bar is refreshed with the last strStatus before
                // asyncComplete runs.
                progress.Report(100);
            }
            catch (ExceptionFP ex)
            {
                // Business exceptions show their own message, while other exceptions get an
                // "Error: " prefix. If the bot run had started, the message is also written to the
                // start view's export status so the user sees why the export stopped.
                strStatus = $"{ex.getExceptionMessage()}";
                if (Login.get.Filial.isInicializarBot() && blnProcessXML)
                    inicioView.setStatusExportXML(strStatus);
                progress.Report(100);
            }
            catch (Exception ex)
            {
                strStatus = $"Error: {ex.getExceptionMessage()}";
                if (Login.get.Filial.isInicializarBot() && blnProcessXML)
                    inicioView.setStatusExportXML(strStatus);
                progress.Report(100);
            }
        }

        /// <summary>
        /// Entry point for the start-up pass, used by the first render and by the refresh button.
        /// While a pass is running it returns the same task, so a click during the pass joins it
        /// rather than starting a second one; asyncComplete clears forceUpdate when that pass ends.
        /// </summary>
        public Task callInitialTask()
        {
            if (initialTask != null)
                return initialTask;

            initialTask = startInitialWork();

            return initialTask;
        }

        /// <summary>
        /// The Progress&lt;int&gt; is created here on the UI thread, so it captures the UI
        /// synchronization context and asyncProgress runs on the UI thread. After the worker
        /// finishes, this method also resumes on the UI thread, so asyncComplete can touch
        /// controls. initialTask is cleared last so the next call can start a new pass.
        /// </summary>
        public async Task startInitialWork()
        {
            progressList = new Progress<int>(perc =>
            {
                asyncProgress(perc);
            });

            await Task.Run(() => asyncWork(progressList));
            
            asyncComplete();

            initialTask = null;
        }

        /// <summary>
        /// Progress callback on the UI thread. It copies strStatus into the status bar and, once
        /// the bot run has started, strExportXML into the start view, then calls App.DoEvents. The
        /// reported percentage is not used.
        /// </summary>
        private void asyncProgress(int progress)
        {
            setResult(strStatus);
            if (blnProcessXML)
                inicioView.setStatusExportXML(strExportXML);
            App.DoEvents();
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes. It shows the last status, lets the
        /// start view display the pendency cards the worker loaded, and clears forceUpdate so the
        /// next pass follows the start-up flags again.
        /// </summary>
        private void asyncComplete()
        {
            setResult(strStatus);
            if (AutoLoadPendencias || forceUpdate) inicioView.fillPendenciaSistema();
            forceUpdate = false;
        }

        /// <summary>
        /// Checks the four note lists for pendencies, then saves the pendency-check date, each as a
        /// numbered step. The check reads the fields datain and datafn; both callers pass those
        /// same values as dataInicial and dataFinal.
        /// </summary>
        private void processVerificarPendencias(IProgress<int> progress, List<Movimento> listNfe, List<Movimento> listNfce, List<Movimento> listCfe, List<Movimento> listNfse, DateTime dataInicial, DateTime dataFinal)
        {

            passo++;
            strExportXML = passo.ToString() + ">   Verificando pendências em DFe's ";
            progress.Report(20);
            BLL.BotXmlBLL.checkPendencias(listNfe, listNfce, listCfe, listNfse, datain, datafn);

            passo++;
            strExportXML = passo.ToString() + ">   Salvando configurações ";
            progress.Report(20);
            BLL.BotXmlBLL.upLastDateVerificarPendencias();
        }

        /// <summary>
        /// With runExport, this cleans the temp folder and optionally applies the branch's bot
        /// behaviour to pending notes. It then generates XML and PDF reports for each model (NF-e,
        /// NFC-e, CF-e, NFS-e, then entry NF-e), zips, mails, checks pendencies and saves the
        /// export date. With only runPendencias, it checks pendencies without generating files. An
        /// exception in any step ends the run and is reported by the catch in asyncWork.
        /// </summary>
        private void processExportXML(IProgress<int> progress)
        {
            if (runExport)
            {
                blnProcessXML = true;

                // The export window comes from BotXmlBLL, with the end date derived from the start
                // date. Every report and query below reads these two fields.
                datain = BLL.BotXmlBLL.getDataINForExportXML();
                datafn = BLL.BotXmlBLL.getDataFNForExportXML(datain);

                // Passed by value to both sendMailXML and syncBotExportXML, so both receive
                // Guid.Empty.
                Guid emailID = Guid.Empty;

                // These start empty. Each is replaced by the movements genXML returns for its
                // model and later handed to the pendency check.
                List<Movimento> listNfe = new List<Movimento>();
                List<Movimento> listNfce = new List<Movimento>();
                List<Movimento> listCfe = new List<Movimento>();
                List<Movimento> listNfse = new List<Movimento>();

                // Numbering restarts at 1 on each export run. For example, with behaviour NADA the
                // behaviour block is skipped and the next increment makes the cleanup message read
                // "2>   Limpando arquivos temporários ".
                passo = 1;

                // Unless the branch's bot behaviour is NADA, pending notes are processed before
                // any XML is generated. The status code passed is 5 for the three pending checks
                // and 4 for the NFC-e contingency check.
                if (!Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.NADA))
                {
                    strExportXML = passo.ToString() + ">   Verificando NFe pendentes";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFe, 5, progress);
                    passo++;
                    strExportXML = passo.ToString() + ">   Verificando NFCe pendentes";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFCe, 5, progress);
                    passo++;
                    strExportXML = passo.ToString() + ">   Verificando NFCe em contigência";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFCe, 4, progress);
                    strExportXML = passo.ToString() + ">   Verificando NFSe pendentes";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFSe, 5, progress);
                }

                // Files left from an earlier run are removed before new files are written to
                // botTempPath.
                passo++;
                strExportXML = passo.ToString() + ">   Limpando arquivos temporários ";
                progress.Report(20);
                BLL.BotXmlBLL.clearTempFiles(botTempPath);

                strExportXML = passo.ToString() + ">   Gerando arquivos NF-e ";
                progress.Report(20);
                // genXML writes the outgoing NF-e XML into botTempPath and returns the movements
                // it covered, which are kept for the pendency check. The reports that follow are
                // built from their own parameters; genReport is called here without a list, so its
                // Source is null.
                listNfe = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFe, tipoDataRelatorio, true).ToList();
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFe);

                passo++;
                strExportXML = passo.ToString() + ">   Gerando arquivos NFC-e ";
                progress.Report(20);
                listNfce = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFCe, tipoDataRelatorio, true).ToList();
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFC-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFCe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFC-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFCe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFC-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFCe);

                passo++;
                strExportXML = passo.ToString() + ">   Gerando arquivos CF-e ";
                progress.Report(20);
                listCfe = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.CFe, tipoDataRelatorio, true).ToList();
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de CF-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.CFe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de CF-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.CFe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de CF-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.CFe);

                passo++;
                strExportXML = passo.ToString() + ">   Gerando arquivos NFS-e ";
                progress.Report(20);
                listNfse = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFSe, tipoDataRelatorio, true).ToList();
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFSe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFS-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFSe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFS-e emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFSe);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NFS-e emitidas";
                progress.Report(20);
                genReportNfseEmitidas(Movimento_NFe.MODELO.NFSe);

                passo++;
                strExportXML = passo.ToString() + ">   Gerando arquivos NF-e de entrada";
                progress.Report(20);
                // Entry NF-e XML goes to strDestinoEntrada and its returned list is not kept,
                // while the recipient manifest XML goes to botTempPath. The entry reports that
                // follow use the Entrada folder through their tipo argument.
                BLL.Movimento_NFeBLL.genXML(Login.get.Filial, Movimento.TIPO_MOVIMENTO.ENTRADA, status, datain, datafn, strDestinoEntrada, Movimento_NFe.MODELO.NFe, tipoDataRelatorio, true);
                BLL.ManifestoDestinatarioBLL.genXML(Login.get.Filial, new DateRange(datain, datafn), botTempPath);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e de entrada";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFe, null, Movimento.TIPO_MOVIMENTO.ENTRADA);
                passo++;
                strExportXML = passo.ToString() + ">   Gerando relatório de NF-e de entrada emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFe, Movimento.TIPO_MOVIMENTO.ENTRADA);

                passo++;
                strExportXML = passo.ToString() + ">   Compactando arquivos ";
                progress.Report(20);
                // Zipping comes after every XML and PDF has been written and before the e-mail,
                // which works from the same folder.
                BLL.BotXmlBLL.zipBotFiles(botTempPath);
                passo++;
                strExportXML = passo.ToString() + ">   Enviando e-mail para o Contador";
                progress.Report(20);
                // The mail uses the same date window as the generated files, passed as nullable
                // dates together with the e-mail id.
                BLL.BotXmlBLL.sendMailXML(botTempPath, Login.get.Filial, Movimento.TIPO_RELATORIO_EXPORT_NF.EXPORTAR_NF_XML_PDF, (DateTime?)datain, (DateTime?)datafn, true, emailID);

                //verificar pendencias
                processVerificarPendencias(progress, listNfe, listNfce, listCfe, listNfse, datain, datafn);

                // The export date is saved only after the mail and the pendency check, so an
                // exception in an earlier step skips this call. Clearing both run flags here stops
                // a later forced refresh from repeating the export.
                passo++;
                strExportXML = passo.ToString() + ">   Salvando configurações ";
                progress.Report(20);
                BLL.BotXmlBLL.upLastDateExportXML(datafn);
                runExport = false;
                runPendencias = false;
                passo++;
                strExportXML = passo.ToString() + ">   Limpando arquivos temporários ";
                progress.Report(20);
                // Temp files are removed again after mailing, so the generated files do not stay
                // in the folder between runs.
                BLL.BotXmlBLL.clearTempFiles(botTempPath);
                passo++;
                strExportXML = passo.ToString() + ">   Comunicando com o bot ";
                progress.Report(20);
                // The last step reports the run to the bot with the same window and e-mail id. The
                // closing Report(100) makes the final message appear.
                BLL.BotXmlBLL.syncBotExportXML(datain, datafn, emailID);

                passo++;
                strExportXML = passo.ToString() + ">   Processo concluído. Nos vemos em breve :)";
                progress.Report(20);
                progress.Report(100);

            } else if (runPendencias) {

                // Pendency-only path: no files are generated, and the four lists come straight
                // from listNFe_BySituacao with the status field. On a first run with passo at 0,
                // the messages read "1>   Apenas verificando pendências", then steps 2 and 3
                // inside processVerificarPendencias, then "4>   Processo concluído".
                blnProcessXML = true;

                passo++;
                strExportXML = passo.ToString() + ">   Apenas verificando pendências";
                progress.Report(20);

                datain = BLL.BotXmlBLL.getDataINForExportXML();
                datafn = BLL.BotXmlBLL.getDataFNForExportXML(datain); 

                processVerificarPendencias(progress, BLL.MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFe, tipoDataRelatorio, false),
                                                     BLL.MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFCe, tipoDataRelatorio, false),
                                                     BLL.MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.CFe, tipoDataRelatorio, false),
                                                     BLL.MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFSe, tipoDataRelatorio, false),
                                                     datain, datafn);
                // Cleared after the check so a later forced refresh does not repeat it; runExport
                // is already false on this path.
                runPendencias = false;

                passo++;
                strExportXML = passo.ToString() + ">   Processo concluído. Nos vemos em breve :)";
                progress.Report(20);
                progress.Report(100);
            }
        }

        /// <summary>
        /// Lists the movements of one model in the given status within the export window and
        /// processes each according to the branch's bot behaviour. The message is rebuilt for each
        /// item with "Verificando" replaced by "Acertando"; for example, "1&gt;   Verificando NFe
        /// pendentes" with 3 notes becomes "1&gt;   Acertando NFe pendentes: 1 de 3". A failing
        /// item is skipped, and a failing query is swallowed so the export continues.
        /// </summary>
        private void execComportamento(Movimento_NFe.MODELO modelo, int statusNota, IProgress<int> progress)
        {
            try
            {
                List<Movimento> lo = BLL.MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, statusNota, datain, datafn, modelo, tipoDataRelatorio, false);

                // The step text is captured once before the loop because strExportXML is
                // overwritten on every item.
                string strMsgAux = strExportXML;
                int i = 1;
                int qtd = lo.Count;

                foreach (Movimento m in lo)
                {
                    strExportXML = string.Format("{0}: {1} de {2}", strMsgAux.Replace("Verificando", "Acertando"), i, qtd);
                    progress.Report(20);
                    try
                    {
                        // Authorize-all works on a freshly loaded movement fetched by Ide rather
                        // than the listed one, and sets its model first. NFS-e notes take a
                        // separate status-update call instead of sendAutorizacaoNF.
                        if (Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.AUTORIZAR_TODOS))
                        {
                            Movimento x = BLL.MovimentoBLL.get(m.Ide);
                            x.setTipo_NFe_Emissao = modelo;
                            if(!modelo.Equals(Movimento_NFe.MODELO.NFSe))
                                BLL.NFeBLL.sendAutorizacaoNF(x);
                            else
                                BLL.PlugNotas.NfsePlugNotasBLL.atualizaStatusCompletoXmlNfse(x);
                        }
                        else if (Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.INUTILIZAR_TODOS))
                        {
                            // Invalidate-all uses the listed movement itself after giving it a
                            // copy of the current branch. Any other behaviour value leaves the
                            // item untouched.
                            m.Filial = Login.get.copyFilial;
                            BLL.NFeBLL.sendInutilizarNF(m);
                        }
                    }
                    catch
                    {
                        continue;
                    }
                    i++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renders one report to PDF in memory and writes it to disk; FileMode.Create overwrites
        /// any earlier file. The path depends on direction: outgoing NFC-e gives botTempPath +
        /// "\rel_NFCe.pdf", while entry NF-e gives strDestinoEntrada + "\rel_NFe.pdf", so the entry
        /// and outgoing NF-e reports do not collide.
        /// </summary>
        private void genReport(Movimento_NFe.MODELO modeloNota, IEnumerable<Movimento> lo = null, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            DateRange vl_range = new DateRange(datain, datafn);
            Entity.Parameters.Reports.Comercial.RelNfeEmitidaParameter par = new Entity.Parameters.Reports.Comercial.RelNfeEmitidaParameter(Login.get.Filial, vl_range, tipo, modeloNota, status, tipoDataRelatorio) { Source = lo, SkipValidacao = true };
            MibeVio.Comercial.SaidaUIs.NFeReportSource report = new MibeVio.Comercial.SaidaUIs.NFeReportSource(par);
            MemoryStream ms = new MemoryStream();
            report.ExportToPdf(ms);
            // The stream must be rewound after export. Otherwise Read starts at the end, reads
            // nothing, and the file is written as zero bytes of the same length.
            ms.Seek(0, SeekOrigin.Begin);
            string strPath = "\\rel_" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + strPath : strDestinoEntrada + strPath, FileMode.Create, System.IO.FileAccess.Write))
            {
                var bytes = new byte[ms.Length];
                ms.Read(bytes, 0, (int)ms.Length);
                file.Write(bytes, 0, bytes.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// Report by receipt type, always for outgoing movements and always written to botTempPath,
        /// for example relPorRecebimento_NFe.pdf. Where the other reports pass the status field,
        /// this one passes the literal 3.
        /// </summary>
        private void genReportPorRecebimento(Movimento_NFe.MODELO modeloNota)
        {
            Entity.Parameters.Reports.Comercial.RelNfePorTipoRecebimentoParameter par = new Entity.Parameters.Reports.Comercial.RelNfePorTipoRecebimentoParameter(Login.get.Filial, new DateRange(datain, datafn), Movimento.TIPO_MOVIMENTO.SAIDA, modeloNota, 3, tipoDataRelatorio) { SkipValidacao = true };
            MibeVio.Comercial.RelatorioUIs.RelVendasPorRecebimentoAgrupadoPorCaixaSource report = new MibeVio.Comercial.RelatorioUIs.RelVendasPorRecebimentoAgrupadoPorCaixaSource(par);
            MemoryStream ms = new MemoryStream();
            report.ExportToPdf(ms);
            ms.Seek(0, SeekOrigin.Begin);
            using (FileStream file = new FileStream(botTempPath + "\\relPorRecebimento_" + modeloNota.ToString() + ".pdf", FileMode.Create, System.IO.FileAccess.Write))
            {
                var bytes = new byte[ms.Length];
                ms.Read(bytes, 0, (int)ms.Length);
                file.Write(bytes, 0, bytes.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// CFOP report. The direction is part of the file name, for example
        /// relPorCFOP_SAIDA_NFe.pdf or relPorCFOP_ENTRADA_NFe.pdf, and entry files go to the
        /// Entrada folder.
        /// </summary>
        private void genReportPorCFOP(Movimento_NFe.MODELO modeloNota, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            Entity.Parameters.Reports.Comercial.RelNfePorCfopParameter par = new Entity.Parameters.Reports.Comercial.RelNfePorCfopParameter(Login.get.Filial, new DateRange(datain, datafn), tipo, modeloNota, status, tipoDataRelatorio) { SkipValidacao = true };
            MibeVio.Comercial.SaidaUIs.NFe_CFOP_ReportUI_Source report = new MibeVio.Comercial.SaidaUIs.NFe_CFOP_ReportUI_Source(par);
            MemoryStream ms = new MemoryStream();
            report.ExportToPdf(ms);
            ms.Seek(0, SeekOrigin.Begin);
            string strPath = "\\relPorCFOP_" + tipo.ToString() + "_" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + strPath : strDestinoEntrada + strPath, FileMode.Create, System.IO.FileAccess.Write))
            {
                var bytes = new byte[ms.Length];
                ms.Read(bytes, 0, (int)ms.Length);
                file.Write(bytes, 0, bytes.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// NFS-e listing report, written as relListagemNFSe.pdf (no separator) to botTempPath for
        /// outgoing movements.
        /// </summary>
        private void genReportNfseEmitidas(Movimento_NFe.MODELO modeloNota, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            Entity.Parameters.Reports.Comercial.RelNfseParameter par = new Entity.Parameters.Reports.Comercial.RelNfseParameter(Login.get.Filial, new DateRange(datain, datafn), tipo, modeloNota, status, tipoDataRelatorio) { SkipValidacao = true };
            MibeVio.Comercial.SaidaUIs.NFSeReportSource report = new MibeVio.Comercial.SaidaUIs.NFSeReportSource(par);
            MemoryStream ms = new MemoryStream();
            report.ExportToPdf(ms);
            ms.Seek(0, SeekOrigin.Begin);
            string strPath = "\\relListagem" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + strPath : strDestinoEntrada + strPath, FileMode.Create, System.IO.FileAccess.Write))
            {
                var bytes = new byte[ms.Length];
                ms.Read(bytes, 0, (int)ms.Length);
                file.Write(bytes, 0, bytes.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// Runs the licence and status checks once the window has loaded, before the first render
        /// starts the background pass.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            validSerialAndLiberacao();
        }

        /// <summary>
        /// The order matters: serial validation and the active-user count come first, then the
        /// registration and release dialogs, then the bridge indicator. Each check closes the
        /// splash and shuts the application down on any exception. trocarFilial calls this again
        /// after switching branch.
        /// </summary>
        private void validSerialAndLiberacao()
        {
            validSerial();
            checandoRegistro();
            checandoLiberacao();
            atualizaStatusBridge();
        }
        public void atualizaStatusBridge()
        {
            // Reads the bridge configuration with get(false) and shows the bridge indicator only
            // when bridge mode is active, with the current token in its tooltip.
            // BtnBridge_MouseDoubleClick copies that token.
            Entity.Configs.Bridge_Config bridge = BLL.Configs.Bridge_ConfigBLL.get(false);

            bBridge.IsVisible = bridge.Ativado;
            bBridge.ToolTip = bridge.Ativado ? $"Modo Bridge - {Login.get.TokenBridge.ToString()}" : string.Empty;
        }
        private void DXRibbonWindow_ContentRendered(object sender, EventArgs e)
        {
            // ContentRendered can fire more than once, so this flag limits the start-up pass to
            // the first render. The returned task is not awaited, so the handler returns
            // immediately.
            if (_shown)
                return;

            _shown = true;

            callInitialTask();
        }
        private void callAgendaMibevio()
        {
            // Called from the worker thread in asyncWork, so the window is created through the
            // dispatcher on the UI thread at ContextIdle priority, after pending input and
            // rendering work. loPendencias is read when the delegate runs, not when it is queued.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
            {
                using (AreaInicialUI ar = new AreaInicialUI(loPendencias))
                {
                    ar.Show();
                }
            }));
        }

        /// <summary>
        /// Writes the current branch and user, each as "code - name", into the two status-bar
        /// buttons. It is called again after each branch or user switch.
        /// </summary>
        public void fillBottomTrocarFilialFuncionario()
        {
            btnFilial.Content = $"{Login.get.Filial.Codigo.ToString()} - {Login.get.Filial.Nome}";
            btnFuncionario.Content = $"{Login.get.User.Codigo.ToString()} - {Login.get.User.Apelido}";
        }
        /// <summary>
        /// Validates the ECF serial, then compares the number of network serials with the number of
        /// active users. With 2 network serials and 3 active users, the active-users dialog opens
        /// modally and the current user is not registered. With 3 or more serials, the current user
        /// is inserted as active.
        /// </summary>
        private void validSerial()
        {
            bool isOpenFormLib = false;
            DXSplashScreen.SetState("Validando Serial...");
            try
            {
                BLL.KeysBLL.validSerial(Keys.TIPO.ECF);

                // Valida se existe SERIAL para a REDE na quantidade de concorrência maior que a qtd_máx de usuarios logados
                if (BLL.KeysBLL.countRedes(Keys.TIPO.ECF_REDE, 0) < BLL.Usuarios_AtivosBLL.countItems(Keys.TIPO.ECF_REDE))
                {
                    isOpenFormLib = true;
                    if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                    Usuarios_AtivosUI usuariosAtivos = new Usuarios_AtivosUI(Keys.TIPO.ECF_REDE);
                    usuariosAtivos.ShowDialog();
                }

                if (!isOpenFormLib) BLL.Usuarios_AtivosBLL.insertCurrent(Keys.TIPO.ECF_REDE);
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
        }

        private void checandoRegistro()
        {
            // The splash may already have been closed by validSerial, so it is shown again before
            // its state is set.
            if (!DXSplashScreen.IsActive)
                DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
            DXSplashScreen.SetState("Checando Registro...");
            try
            {
                // Any count of -1 or more opens the registration dialog modally: -1 and 0 open it,
                // -2 does not.
                int dias_registro = BLL.KeysBLL.countDiasParaRegistro();

                if (dias_registro >= -1)
                {
                    if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                    RegistroUI _registro = new RegistroUI(dias_registro);
                    _registro.ShowDialog();
                }
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
        }


        private void checandoLiberacao()
        {
            if (DXSplashScreen.IsActive) DXSplashScreen.SetState("Verificando liberação de uso");
            try
            {
                // A warning is considered when 7 or fewer days remain. It opens if the
                // Nao_Exibir_Aviso_Vencimento check passes, and always when the count is negative.
                // For example, 5 days with the check failing shows nothing, while -1 shows the
                // warning regardless. The splash is closed in every case before returning.
                int dias_registro = BLL.KeysBLL.countDias_Liberacao();

                if (dias_registro <= 7)
                {
                    if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                    if (BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Exibir_Aviso_Vencimento) || dias_registro < 0)
                    {
                        Liberacao_AvisoUI _registro = new Liberacao_AvisoUI(dias_registro);
                        _registro.ShowDialog();
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show($"{ex.getExceptionMessage()} \nO sistema será encerrado.");
                Application.Current.Shutdown();
            }
            if (DXSplashScreen.IsActive) DXSplashScreen.Close();
        }

        /// <summary>
        /// The window close is never cancelled. If a contingency is pending, the contingency dialog
        /// is shown modally first and its result is not used. Both branches then remove the current
        /// active-user record for the network serial and shut the application down.
        /// </summary>
        private void DXRibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (BLL.MovimentoBLL.valLastContingenciaPendente())
            {
                using (ContingenciaUI u = new ContingenciaUI(true, false, Keys.TIPO.ECF_REDE))
                {
                    u.Owner = this;
                    var res = u.ShowDialog();

                    BLL.Usuarios_AtivosBLL.delCurrentFilialLogada(Keys.TIPO.ECF_REDE);
                    Application.Current.Shutdown();
                }
            }
            else
            {
                BLL.Usuarios_AtivosBLL.delCurrentFilialLogada(Keys.TIPO.ECF_REDE);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// The single place that writes the status-bar result text; called on the UI thread.
        /// </summary>
        public void setResult(string value)
        {
            bResult.Content = value;
        }

        /// <summary>
        /// Sub-views get a margin of (0,-4,-8,0). The module handlers follow with
        /// resetFrameNavegationMargem to put it back to zero.
        /// </summary>
        private void navegateView(UserControl userControl)
        {
            lypFrameNavegation.Margin = new Thickness(0, -4, -8, 0);
            documentFrame.Navigate(userControl);
        }

        //Menu Main Utility /Utilitário de negócios
        private void openWin(string name_class)
        {
            try
            {
                // Type.GetType with a name that has no assembly qualifier searches only the
                // calling assembly and the core library. If it returns null, CreateInstance throws
                // and the message ends up in the status bar. Show is queued through the
                // dispatcher.
                Window win = (Window)Activator.CreateInstance(Type.GetType(name_class));
                bResult.Content = string.Empty;
                Action action = new Action(() => win.Show());
                this.Dispatcher.BeginInvoke(action);
            }
            catch (ExceptionFP ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Handlers like this build a new sub-view on every click and navigate to it. A business
        /// exception or any other error thrown while building the view is shown in the status bar
        /// instead of reaching WPF.
        /// </summary>
        private void menuCadFuncionarios_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                navegateView(new Funcionario_View(this, ViewTipo.NAVEGACAO));
            }
            catch (ExceptionFP ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void Menu_cadfiliais_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                navegateView(new Filial_View(this));
            }
            catch (ExceptionFP ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void Menu_CadClientes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                navegateView(new Cliente_View(this));
            }
            catch (ExceptionFP ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void Menu_CadGrupos_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new GrupoView(this));
        }

        private void Menu_CadFamilias_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new FamiliaView(this));
        }

        private void Menu_CadTamanhos_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new Tamanho_View(this));
        }

        private void Menu_CadCores_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new Cor_View(this));
        }

        private void Menu_CadClasseImposto_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new ClasseImpostoView(this));
        }

        private void Menu_cadCFOP_Click(object sender, RoutedEventArgs e)
        {
            navegateView(new CfopView(this));
        }

        private void Menu_cadTabPreco_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            navegateView(new TabelaPrecoView(this));
        }
        
        /// <summary>
        /// Some handlers show ExceptionFP in the status bar but show other exceptions in a message
        /// box.
        /// </summary>
        private void Menu_cadProdutos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                navegateView(new Produto_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void Menu_cadClasses_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            navegateView(new ClasseView(this));
        }

        private void Menu_CadSubclasses_Click(object sender, MouseButtonEventArgs e)
        {
            navegateView(new SubclasseView(this));
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// As an async void method, any exception raised after the await goes to the UI
        /// synchronization context and is not caught by the try in trocarFuncionario. The theme
        /// name is applied before the preload starts.
        /// </summary>
        private async void updateTheme()
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = Entity.Login.get.User.getTheme();
            DevExpress.Xpf.Core.ApplicationThemeHelper.UpdateApplicationThemeName();

            await DevExpress.Xpf.Core.ThemeManager.PreloadThemeResourceAsync(Entity.Login.get.User.getTheme(), System.Threading.CancellationToken.None, false);
        }

        /// <summary>
        /// Every navigation clears the status text, so messages from the previous view do not
        /// linger.
        /// </summary>
        private void documentFrame_Navigating(object sender, NavigatingEventArgs e)
        {
            bResult.Content = string.Empty;
        }

        /// <summary>
        /// The nav bar's minimum width follows its expanded state: 208 when expanded, 5 when
        /// collapsed so it can shrink to a strip.
        /// </summary>
        private void navPanelView_NavPaneExpandedChanging(object sender, NavPaneExpandedChangingEventArgs e)
        {
            if(e.IsExpanded)
                navBar.MinWidth = double.Parse("208");
            else
                navBar.MinWidth = double.Parse("5");
        }

        /// <summary>
        /// Sales and service orders share Saidas_View and are told apart by the treatment type
        /// passed in.
        /// </summary>
        private void Menu_Saidas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Comercial.Saidas_View(this, Movimento.TIPO_TRATAMENTO_MOVIMENTO.VENDA));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void Menu_OS_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Comercial.Saidas_View(this, Movimento.TIPO_TRATAMENTO_MOVIMENTO.ORDEM_SERVICO));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void menuConfigServidorEmail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            navegateView(new Servidor_Email_View(this));
        }

        private void menuCadImpressora_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Impressao_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void menuContaPagar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new ContaPagar_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void menuRecebiveis_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Recebiveis_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The serial info window is opened through openWin by its full type name rather than
        /// constructed directly.
        /// </summary>
        private void menuInfoSerial_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            openWin(typeof(MibeVio.Configuracoes.SerialUI).FullName);
        }

        private void menuCaixa_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Caixa_Mov_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void Menu_cadProdutos_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Produto_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void Menu_Entradas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            navegateView(new MibeVio.Estoque.EntradaUIs.Entradas_View(this));
        }



        private void Menu_Gourmet_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            navegateView(new MibeVio.Outros.GourmetUIs.Gourmet_View(this));
        }
        
        /// <summary>
        /// Opens the version notes page in an in-app browser window titled "Visualizar versões";
        /// errors go to a message box.
        /// </summary>
        private void btnVersion_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebBrowserUI wb = new WebBrowserUI("https://vendor.example/initial/noticias_versoes.aspx");
                wb.setTitle("Visualizar versões");
                wb.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The same branch switch that Alt+F triggers in DXRibbonWindow_KeyDown.
        /// </summary>
        private void btnFilial_Click(object sender, RoutedEventArgs e)
        {
            trocarFilial();
        }

        /// <summary>
        /// Opens the release window for the current branch without blocking the main window.
        /// </summary>
        private void btnSerial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LiberacaoUI frm = new LiberacaoUI(Entity.Login.get.Filial);
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void menuCredito_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Credito_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuContaCorrente_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new ContaBancariaView(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuOperacao_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Operacao_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Double-clicking the status bar copies its text to the clipboard.
        /// </summary>
        private void bResult_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(bResult.Content.ToString());
        }

        /// <summary>
        /// First checks that the current user is still active for the ECF serial, then launches the
        /// external program. When funcionario is left at its default, it is Guid.Empty. Failures go
        /// to the status bar.
        /// </summary>
        private void openProgramExterno(string programName, int filial = 0, Guid funcionario = new Guid(), string argType = "")
        {
            try
            {
                App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.ECF);
                BLL.CommonBLL.openProgramExterno(programName, filial, funcionario, argType);
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The external tools follow one pattern: valPermissaoNegativa throws when the user is
        /// barred, which skips the launch and shows the message.
        /// </summary>
        private void menuBackup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirBackup);
                openProgramExterno("ProgramaBackup");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuBuscaPreco_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirBuscaPreco);
                // The price lookup receives the branch code, the user id and the "-l" argument
                // through openProgramExterno.
                openProgramExterno("BuscaPreco", Login.get.Filial.Codigo, Login.get.User.Ide, "-l");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuBrige_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirBridge);
                openProgramExterno("Bridge");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuImportarArquivoTexto_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirImportarArquivoTexto);
                openProgramExterno("ImportarArquivoTexto");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuPDV_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirPDV);
                openProgramExterno("PDV");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuGourmet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
            try
            {
                navegateView(new MibeVio.Outros.GourmetUIs.Gourmet_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }

        }

        private void menuUtilitarioBanco_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirUtilitarioBanco);
                openProgramExterno("UtilitarioBD");
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Holding Left Shift while clicking sets comercialView.firstTime to false before the
        /// refill; trocarFilial sets it to true before its own refill.
        /// </summary>
        private void menuComercial_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
            {
                comercialView.firstTime = false;
            }
            comercialView.fillView(false);
            documentFrame.Tag = "C"; // para comercial
            navegateView(comercialView);
            resetFrameNavegationMargem();

        }

        private void resetFrameNavegationMargem()
        {
            lypFrameNavegation.Margin = new Thickness(0);
        }

        /// <summary>
        /// The module handlers reuse their view instance and set the frame tag letter; elsewhere
        /// only "I" and "C" are tested.
        /// </summary>
        private void menuFinanceiro_Click(object sender, System.EventArgs e)
        {
            try
            {
                documentFrame.Tag = "F"; // para financeiro
                navegateView(financeiroView);
                resetFrameNavegationMargem();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void menuCRM_Click(object sender, System.EventArgs e)
        {
            documentFrame.Tag = "R"; // para crm
            navegateView(crmView);
            resetFrameNavegationMargem();
        }

        private void menuConfiguracao_Click(object sender, System.EventArgs e)
        {
            documentFrame.Tag = "A"; // para configuração
            navegateView(configuracaoView);
            resetFrameNavegationMargem();
        }

        private void menuOutros_Click(object sender, System.EventArgs e)
        {
            documentFrame.Tag = "O"; // para outros
            navegateView(outrosView);
            resetFrameNavegationMargem();
        }

        private void menuEstoque_Click(object sender, System.EventArgs e)
        {
            documentFrame.Tag = "E"; // para estoque
            navegateView(estoqueView);
            resetFrameNavegationMargem();
        }
     
        private void Inicio_Click(object sender, System.EventArgs e)
        {
            documentFrame.Tag = "I"; // para inicio
            navegateView(inicioView);
            resetFrameNavegationMargem();
        }
     
        /// <summary>
        /// The fuel, cemetery and SPED views check their negative permission before the view is
        /// built, so a barred user never constructs it.
        /// </summary>
        private void Menu_Fuel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirFuel);
                navegateView(new MibeVio.Outros.FuelUIs.Fuel_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuCemiterio_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirCemetery);
                navegateView(new MibeVio.Outros.CemiterioUIs.Cemiterio_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void menuSPEDBelvevik_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirSped);
                navegateView(new MibeVio.Outros.SpedUIs.SPED_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Sintegra requires a Sintegra serial for the current branch before the permission check.
        /// An empty serial raises an ExceptionFP whose message lands in the status bar.
        /// </summary>
        private void menuSintegra_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (Util.Extensions.StringExtension.isEmpty(BLL.KeysBLL.getSerial(Keys.TIPO.Sintegra, Entity.Login.get.Filial).Serie))
                    throw new Util.Exceptions.ExceptionFP("Não foi encontrado serial para o módulo do Sintegra, verifique!");

                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirSintegra);
                openProgramExterno("Sintegra", Login.get.Filial.Codigo, Login.get.User.Ide, "-l");
            }
            catch (System.Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void MenuTransporte_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Comercial.TransporteUIs.TransporteView(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Closes every window that is not focused and not tagged "MainWindow"; windows with no Tag
        /// are closed unless they are focused.
        /// </summary>
        private void closeAllOtherWindow()
        {
            foreach (Window w in Application.Current.Windows)
            {
                if (!w.IsFocused && ((w.Tag != null && !w.Tag.ToString().Equals("MainWindow")) || w.Tag == null))
                    w.Close();
            }
        }

        /// <summary>
        /// After confirmation, closes the other windows and asks for a branch; a selected code of
        /// zero means nothing was chosen. Active-user records are deleted by MAC before startLogin
        /// and the current one is inserted after it. The licence checks, pendency cards, commercial
        /// charts and certificate warning are then reloaded for the new branch. The finally hides
        /// the splash on every path, including cancel and error.
        /// </summary>
        private void trocarFilial()
        {
            try
            {
                MessageBoxResult msg = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, 
                    "O sistema irá fechar todas as janelas abertas, tem certeza que deseja prosseguir?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (msg == MessageBoxResult.Yes)
                {
                    closeAllOtherWindow();

                    FilialUI_Search _FilialSearch = new FilialUI_Search(string.Empty);
                    _FilialSearch.Owner = this;
                    _FilialSearch.ShowDialog();

                    if (_FilialSearch.filialSelected.Codigo.isNotZero())
                    {
                        DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        Entity.Common.setSplashScreenState("Efetuando troca de filial...");
                        Filial filial = BLL.FilialBLL.get(_FilialSearch.filialSelected.Codigo);
                        BLL.Usuarios_AtivosBLL.dellAllByMac(Keys.TIPO.ECF_REDE);
                        BLL.FuncionarioBLL.startLogin(filial, Login.get.User, App.Version, null, true, false, 0, false, false);
                        BLL.Usuarios_AtivosBLL.insertCurrent(Keys.TIPO.ECF_REDE);
                        fillBottomTrocarFilialFuncionario();
                        validSerialAndLiberacao();
                        Entity.Common.setSplashScreenState("Recarregando cards de pedência do sistema...");
                        fillPendenciaSistema();
                        inicioView.fillPendenciaSistema();
                        Entity.Common.setSplashScreenState("Regarregando gráficos comerciais...");
                        comercialView.firstTime = true;
                        comercialView.fillView(false);
                        Entity.Common.setSplashScreenState("Regarregando aviso certificado...");
                        inicioView.avisoCertificado();
                    }
                }
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        /// <summary>
        /// The theme comparison must happen before startLogin, which replaces Login.get.User. When
        /// the theme changed, the start and commercial views are rebuilt, and the frame
        /// re-navigates only if one of them was on screen (tag "I" or "C"); the other module views
        /// are kept. Pendency visibility is then re-read for the new user.
        /// </summary>
        private void trocarFuncionario()
        {
            try
            {
                MessageBoxResult msg = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, 
                    "O sistema irá fechar todas as janelas abertas, tem certeza que deseja prosseguir?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                
                if (msg == MessageBoxResult.Yes)
                {
                    closeAllOtherWindow();

                    FuncionarioUI_Search _FuncionarioSearch = new FuncionarioUI_Search(string.Empty, true, MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, true, false);
                    _FuncionarioSearch.Owner = this;
                    _FuncionarioSearch.ShowDialog();

                    // An empty Ide means the search was closed without a choice.
                    if (_FuncionarioSearch.selectedObject.Ide.isNotEmpty())
                    {
                        DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        Entity.Common.setSplashScreenState("Efetuando troca de usuário no sistema...");

                        bool themeChanged = !_FuncionarioSearch.selectedObject.Theme.Equals(Login.get.User.Theme);

                        Funcionario func = BLL.FuncionarioBLL.getComPermissao(_FuncionarioSearch.selectedObject.Codigo);
                        BLL.FuncionarioBLL.startLogin(Login.get.Filial, func, App.Version, null, true, false, 0, true, false);

                        fillBottomTrocarFilialFuncionario();
                        updateTheme();
                        comercialView.showHideWidget(false);

                        if (themeChanged)
                        {
                            inicioView = new Inicio_View(this);
                            comercialView = new Comercial_View(this);

                            if(documentFrame.Tag.Equals("I")) navegateView(inicioView);
                            else if(documentFrame.Tag.Equals("C")) navegateView(comercialView);
                        }
                        
                        Entity.Common.setSplashScreenState("Recarregando cards de pedência do sistema...");
                        fillShowPendencias();
                        inicioView.fillPendenciaSistema();
                        Entity.Common.setSplashScreenState("Regarregando gráficos comerciais...");
                        comercialView.showHideWidget(false);
                    }
                }
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        private void btnFuncionario_Click(object sender, RoutedEventArgs e)
        {
            trocarFuncionario();
        }

        /// <summary>
        /// Loan settlement opens in entry mode here and in exit mode in the next handler; both
        /// share AcertoEmprestimoView.
        /// </summary>
        private void MenuEmprestimoEntrada_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Comercial.AcertoEmprestimoUIs.AcertoEmprestimoView(this, ENTRADA_SAIDA.ENTRADA));
            }
            catch (System.Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void MenuEmprestimoSaida_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Comercial.AcertoEmprestimoUIs.AcertoEmprestimoView(this, ENTRADA_SAIDA.SAIDA));
            }
            catch (System.Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Clears the status, requires the agenda permission (valPermissao throws otherwise), then
        /// opens the agenda through the dispatcher, as the start-up pass does.
        /// </summary>
        private void MenuAgenda_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                bResult.Content = string.Empty;
                BLL.CommonBLL.valPermissao(Tela.AgendaInicial);
                callAgendaMibevio();
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BtnBridge_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The token is copied only when it is not empty.
            if (Login.get.TokenBridge.isNotEmpty())
                Clipboard.SetText(Login.get.TokenBridge.ToString());
        }

        private void menuTV_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            callOpenSupportApp("tvqs");
        }

        private void menuAny_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            callOpenSupportApp("adqs");
        }

        /// <summary>
        /// Launches a support tool by file name. Business errors go to the status bar and other
        /// errors to a message box.
        /// </summary>
        private void callOpenSupportApp(string fileName)
        {
            try
            {
                BLL.CommonBLL.openProgramExterno(fileName);
            }
            catch (ExceptionFP ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Builds the report tree each time the module opens: favourites first, then the report
        /// modules, then a summary node named "Total geral: N". N counts the distinct items two
        /// levels below each non-favourite module, so items also listed under Favoritos are not
        /// counted twice. For example, one module holding x and y and another holding z gives
        /// "Total geral: 3". Distinct uses the items' own equality.
        /// </summary>
        private void menuRelatorio_Click(object sender, EventArgs e)
        {
            try
            {
                BLL.CommonBLL.valPermissao(Tela.PermiteAcessarModuloRelatorio, BLL.Tipo.Acesso);

                List<Entity.Reports.MenuReportModulo> menus = new List<Entity.Reports.MenuReportModulo>();
                menus.Add(BLL.Reports.MenuReportItemBLL.createMenuFavorito());
                menus.AddRange(BLL.Reports.MenuReportItemBLL.createMenuReport());

                Entity.Reports.MenuReportModulo aux = new Entity.Reports.MenuReportModulo()
                {
                    Nome = $"Total geral: {menus.Where(i => !i.Nome.Equals("Favoritos")).SelectMany(i => i.ItemFilho.SelectMany(j => j.ItemFilho)).Distinct().Count()}"
                };

                menus.Add(aux);

                tvMenuReport.ItemsSource = menus;
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The clicked TextBlock's DataContext is the report item from the tree template.
        /// RelatorioController opens it, and errors go to the status bar.
        /// </summary>
        private void lblItemMenuReport_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Windows.Controls.TextBlock tb = sender as System.Windows.Controls.TextBlock;
                Entity.Reports.MenuReportItem reportItem = tb.DataContext as Entity.Reports.MenuReportItem;

                RelatorioController.openRelatorio(reportItem);
            }
            catch (Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void menuCalendarioConta_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CalendarioUI calendarioUI = new CalendarioUI();
            calendarioUI.Show();
        }

        /// <summary>
        /// Only the node whose name equals the CustomReport description opens the custom report
        /// filter; clicks on other module headers do nothing.
        /// </summary>
        private void StackPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (((Entity.Reports.MenuReportMaster)((System.Windows.Controls.StackPanel)sender).DataContext).Nome.Equals(Entity.Reports.Enums.MenuModulo.CustomReport.toStringDescription()))
            {
                CustomReportUIFilter customReportUIFilter = new CustomReportUIFilter();
                customReportUIFilter.Show();
            }
        }

        /// <summary>
        /// A new budget window is shown modeless on every click; constructor errors go to the
        /// status bar.
        /// </summary>
        private void menuBudget_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BudgetUI budgetUI = new BudgetUI();
                budgetUI.Show();
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// WPF reports a key pressed with Alt in SystemKey, so the letter is read from there: Alt+F
        /// switches branch and Alt+G switches user.
        /// </summary>
        private void DXRibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == System.Windows.Input.Key.F && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Alt)
                trocarFilial();
            else if (e.SystemKey == System.Windows.Input.Key.G && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Alt)
                trocarFuncionario();
        }

        /// <summary>
        /// SPED needs a SPED serial for the current branch, then the permission, and is then
        /// launched with the branch code, the user id and "-l".
        /// </summary>
        private void menuSPED_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if(Util.Extensions.StringExtension.isEmpty(BLL.KeysBLL.getSerial(Keys.TIPO.Sped, Entity.Login.get.Filial).Serie))
                    throw new Util.Exceptions.ExceptionFP("Não foi encontrado serial para o módulo do SPED, verifique!");

                BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAbrirSped);

                openProgramExterno("SPED", Login.get.Filial.Codigo, Login.get.User.Ide, "-l");
            }
            catch (System.Exception ex)
            {
                bResult.Content = ex.getExceptionMessage();
            }
        }

        private void Menu_Transferencias_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new Transferencia_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        private void Menu_Indústria_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                navegateView(new MibeVio.Estoque.IndustriaUIs.Composicao_View(this));
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Acts on the module on screen. On commercial it sets firstTime and calls fillView(true).
        /// On the start module it sets forceUpdate and runs the start-up pass, or joins the one
        /// already running. On other modules it does nothing.
        /// </summary>
        private void btnUpdatePost_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (documentFrame.Tag != null && documentFrame.Tag.Equals("C"))
                {                    
                    comercialView.firstTime = true;
                    comercialView.fillView(true);
                }
                else if(documentFrame.Tag != null && documentFrame.Tag.Equals("I"))
                {
                    bResult.Content = "Atualizando notícias e pendências!";
                    forceUpdate = true;
                    callInitialTask();
                }
            }
            catch (ExceptionFP ex)
            {
                setResult(ex.getExceptionMessage());
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }


    }
    
}
