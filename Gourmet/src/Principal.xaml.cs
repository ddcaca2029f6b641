/*
 * Main window of the Gourmet point-of-sale application. It hosts one screen at a time (login,
 * tables, sale, delivery) in grpUserControl and a separate input overlay in layInput. Prompts are
 * opened through the many callInput helpers; confirmAndCloseInput and cancelAndCloseInput read
 * inputView.Tipo and pass the result to whichever screen asked for it. The constructor checks the
 * database version, shows the splash screen and loads configuration, and the Loaded handler then
 * opens the login screen. The first time the table screen opens, a background task starts that
 * exports fiscal XML and PDF reports or checks pending documents. Two DispatcherTimers clear an
 * idle order and count down contingency mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BLL;
using BLL.Configs;
using MibeVio;
using Util;
using Entity;
using Entity.Enumerators;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Threading;
using Util.Exceptions;
using Util.Extensions;
using System.Diagnostics;
using MibeVio.Comercial.RelatorioUIs;
using Entity.Parameters.Reports.Comercial;
using MibeVio.Comercial.SaidaUIs;
using DevExpress.XtraReports.UI;
using Util.Collections;
using Entity.Parameters.Reports.Financeiro;
using MibeVio.Comercial;
using MibeVio.Comercial.MonitorDeliveryUIs;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using Entity.Parameter;
using Entity.Configs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Util.Enumerators;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.LiberacaoUIs;
using System.Drawing.Printing;
using System.Threading.Tasks;
using MibeVio.Configuracoes.RegistroUIs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

namespace Gourmet
{
    /// <summary>
    /// Lógica interna para Principal.xaml
    /// </summary>
    public partial class Principal : DXWindow
    {
        #region Contantes
        /// <summary>
        /// Working folder for the background export, an "xml" folder under the application base
        /// directory. Generated XML files and PDF reports are written here, zipped and mailed, and
        /// the folder is emptied before and after each run. Being static, it is computed once for
        /// all windows.
        /// </summary>
        private static string botTempPath = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"\xml\");
        /// <summary>
        /// Folder under the working folder that receives entry (ENTRADA) NF-e XML and the entry
        /// reports, so they are kept apart from the output documents written to botTempPath.
        /// </summary>
        private static string strDestinoEntrada = botTempPath + @"\Entrada\";
        #endregion
        public Financeiro_Caixa_Mov caixa_Mov;
        /// <summary>
        /// The input overlay currently shown. Every configInputView(bool, bool) call replaces it
        /// with a new instance, and the confirm and cancel handlers read its Tipo to decide where
        /// the entered value goes.
        /// </summary>
        public Input_View inputView;
        /// <summary>
        /// The sale screen. Most input types that confirmAndCloseInput routes dereference it
        /// directly, so those prompts may only be opened after a sale screen has been created.
        /// </summary>
        public Venda_RapidaUI vendaRapidaView;
        /// <summary>
        /// The table screen. While the export runs (blnProcessXML), its export status text is
        /// updated from the progress callback.
        /// </summary>
        public Mesa_View mesaView;
        public LoginUI loginView;
        public DeliveryManagementView deliveryManagementView;
        public DespacharDeliveryView despacharDeliveryView;
        /// <summary>
        /// Timer that clears an idle order. It is created by configTimer and restarted by runTimer,
        /// and OnTimedEvent either clears the screen or restarts the countdown.
        /// </summary>
        public DispatcherTimer timer;
        /// <summary>
        /// Static timer for contingency mode. setTimer creates a new instance each time contingency
        /// is switched on, and it ticks once a minute to refresh the remaining-time label.
        /// </summary>
        private static DispatcherTimer aTimer;
        /// <summary>
        /// Partner record loaded in the constructor. configHeaderViews reads it to fill or hide the
        /// partner phone and name labels.
        /// </summary>
        public Partner partner = new Partner();
        /// <summary>
        /// Quantity passed to vendaRapidaView.addItem when a weight or price prompt is confirmed.
        /// fillQtde(setVariavel: true) runs first in that same case.
        /// </summary>
        public decimal qtdeProduto;
        private MonitorDeliveryUI monitorDeliveryUi;
        /// <summary>
        /// Client used when a CADASTRAR_AREA_ENTREGA prompt is confirmed; it is passed on to the
        /// client edit prompt for delivery.
        /// </summary>
        public Cli_For clienteDelivery = new Cli_For();
        /// <summary>
        /// Search parameter shared by every plain product search prompt. The couvert search builds
        /// its own instance instead of changing this one.
        /// </summary>
        public Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// Set once in the first callMesaSearch. When true, the background task runs the full
        /// export, and the pending-document check runs as part of it.
        /// </summary>
        public bool runExport = false;
        /// <summary>
        /// Set once in the first callMesaSearch. The pending-document check alone runs only when
        /// runExport is false.
        /// </summary>
        public bool runPendencias = false;
        /// <summary>
        /// Set to true when the full export starts. From then on, progress callbacks and errors
        /// also push their text to mesaView.
        /// </summary>
        public bool blnProcessXML = false;
        /// <summary>
        /// Marks that the first callMesaSearch has already decided and started the background work,
        /// so later calls only hide the export status.
        /// </summary>
        public bool blnStarterProcess = false;
        /// <summary>
        /// Current step text, in the form "&lt;step&gt;&gt;   &lt;message&gt;". The worker thread
        /// writes it, and the progress callback on the UI thread reads it when it runs.
        /// </summary>
        public string strExportXML = string.Empty;
        /// <summary>
        /// Empty after a successful run, otherwise the exception message from the background work.
        /// It is shown in the status bar on each progress callback and at completion.
        /// </summary>
        public string strStatus = string.Empty;
        /// <summary>
        /// Passed as the status argument to every genXML, listing and report call of the export.
        /// Nothing in this class changes its initial value of 0.
        /// </summary>
        private int status = 0;
        /// <summary>
        /// Step counter shown in front of each step text. It is reset to 1 at the start of the
        /// export and incremented between most steps.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// Start and end of the export period. Both keep the 1900 value until processExportXML
        /// fills them from BotXmlBLL, and every report method reads them as its date range.
        /// </summary>
        DateTime datain = new DateTime(1900, 1, 1);
        DateTime datafn = new DateTime(1900, 1, 1);
        Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA;
        /// <summary>
        /// Progress reporter for the background work. startInitialWork replaces it on each run so
        /// the callback is bound to the UI thread that started that run.
        /// </summary>
        private static System.IProgress<int> progressList = new Progress<int>();

        /// <summary>
        /// Kind of date the reports filter on. Only the export branch reads it from the branch
        /// configuration; the pending-only branch uses whatever value it already holds.
        /// </summary>
        public Movimento_NFe.TIPO_DATA_RELATORIO tipoDataRelatorio;

        /// <summary>
        /// Moment contingency mode was switched on. The value 1900-01-01 means the mode is off;
        /// toggleModoContingencia and modoContingencia both compare against it.
        /// </summary>
        public DateTime HoraModoContingencia = new DateTime(1900, 1, 1);

        /// <summary>
        /// The running background task, or null. callInitialTask uses it so that only one export
        /// runs at a time.
        /// </summary>
        private Task initialTask;

        #region Construtores
        /// <summary>
        /// Startup sequence: load XAML, apply the default theme, check the database version, then
        /// show the splash and load configuration. If the version check returns false (updater
        /// launched or user declined), the application shuts down. Any exception closes the splash,
        /// shows its message and shuts down. The splash opened here is closed later by
        /// DXWindow_Loaded.
        /// </summary>
        public Principal()
        {
            try
            {
                InitializeComponent();
                // Applies the base style dictionary plus the Default theme dictionary; changeTheme
                // explains the merge order.
                changeTheme(Entity.Enumerators.Theme.Default);
                var executing = checkVersion();
                if (executing)
                {
                    // The splash is shown only after the version check passes, so the update
                    // dialog in checkVersion is not hidden behind it.
                    DXSplashScreen.Show<MibeVio.SplashScreen_View>();
                    DXSplashScreen.SetState("Inicializando componentes...");
                    setConfig();
                    // Only ABERTURA_MAXIMIZADO opens maximized. Every other opening mode,
                    // including the semi-maximized one that centerOnScreen handles, opens in the
                    // Normal state.
                    WindowState = Login.get.Gourmet.Modo_AberturaGourmet.Equals((int)Entity.Configs.Gourmet_Config.MODO_ABERTURA.ABERTURA_MAXIMIZADO) ? WindowState.Maximized : WindowState.Normal;
                    partner = BLL.PartnerBLL.get();
                }
                else
                    System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                // The splash may not be open yet if the failure happened before the version check
                // passed, so it is closed only when active.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                // The message goes to the status bar item just before shutdown is requested.
                setResult(ex.getExceptionMessage());
                System.Windows.Application.Current.Shutdown();
            }
        }
        #endregion
        #region export xml
        /// <summary>
        /// Body of the background work. Task.Run calls it on a thread-pool thread, and since it
        /// contains no await the export runs synchronously there. On success, strStatus is cleared.
        /// On failure, the message is kept in strStatus, pushed to the table screen if the export
        /// had started, and a final progress report is sent so the UI shows the error.
        /// </summary>
        private async Task asyncWork(IProgress<int> progress)
        {
            try
            {
                processExportXML(progress);
                strStatus = string.Empty;
            }
            catch (Exception ex)
            {
                strStatus = ex.getExceptionMessage();
                // Only when the export branch has begun is the table screen showing export status,
                // so the error goes there only in that case.
                if (blnProcessXML)
                    mesaView.setStatusExportXML(strStatus);
                // Triggers asyncProgress on the UI thread, which copies strStatus to the status
                // bar.
                progress.Report(100);
            }
        }

        /// <summary>
        /// Returns the task already running instead of starting a second export. Once
        /// startInitialWork finishes it sets the field back to null, so a later call starts a new
        /// run.
        /// </summary>
        public Task callInitialTask()
        {
            if (initialTask != null)
                return initialTask;
            initialTask = startInitialWork();
            return initialTask;
        }

        /// <summary>
        /// Runs the export off the UI thread and finishes on it. The Progress instance is created
        /// here on the calling (UI) thread, so its callbacks are posted back to that thread. After
        /// the await, execution resumes on the same context, so asyncComplete can touch controls.
        /// The field is then cleared so callInitialTask can start a new run.
        /// </summary>
        public async Task startInitialWork()
        {
            // The numeric percentage is discarded; the callback only refreshes labels from the
            // shared string fields.
            progressList = new Progress<int>((int perc) =>
            {
                asyncProgress(perc);
            });
            // asyncWork catches its own exceptions, so this await completes normally even when a
            // step fails.
            await Task.Run(() => asyncWork(progressList));
            // Shows the final status: empty on success, otherwise the error message.
            asyncComplete();
            initialTask = null;
        }

        /// <summary>
        /// Called on the UI thread for each Report. Because reports are posted, the callback reads
        /// the shared fields as they are when it runs, which may be a later step than the one that
        /// reported. The percentage argument is not used.
        /// </summary>
        private void asyncProgress(int progress)
        {
            setResult(strStatus);
            if (blnProcessXML)
                mesaView.setStatusExportXML(strExportXML);
            App.DoEvents();
        }

        /// <summary>
        /// Runs on the UI thread after the background work completes and shows the final status.
        /// </summary>
        private void asyncComplete() => setResult(strStatus);

        /// <summary>
        /// Checks the period's fiscal documents for pending situations, then stores the date of
        /// this check. It passes the fields datain and datafn to BotXmlBLL, not the dataInicial and
        /// dataFinal parameters; both callers pass those same fields. Two step numbers are used,
        /// one for each message.
        /// </summary>
        private void processVerificarPendencias(IProgress<int> progress, List<Movimento> listNfe, List<Movimento> listNfce, List<Movimento> listCfe, List<Movimento> listNfse, DateTime dataInicial, DateTime dataFinal)
        {
            passo += 1;
            strExportXML = passo.ToString() + ">   " + "Verificando pendências em DFe's ";
            progress.Report(20);
            BotXmlBLL.checkPendencias(listNfe, listNfce, listCfe, listNfse, datain, datafn);
            passo += 1;
            strExportXML = passo.ToString() + ">   " + "Salvando configurações ";
            progress.Report(20);
            // Recorded after the check, so an exception in checkPendencias leaves the last-check
            // date unchanged.
            BotXmlBLL.upLastDateVerificarPendencias();
        }

        /// <summary>
        /// Background export driven by the flags set in callMesaSearch. With runExport it processes
        /// pending documents according to the branch's bot behaviour, then generates XML and PDF
        /// reports for NF-e, NFC-e, CF-e, NFS-e and entry NF-e. It then zips the folder, mails it,
        /// checks pendencies, saves the last export date, cleans up and syncs with the bot. With
        /// only runPendencias it lists each model's documents and runs the pendency check. Any
        /// exception stops at that step and is handled by asyncWork.
        /// </summary>
        private void processExportXML(IProgress<int> progress)
        {
            #region camada do progress
            if (runExport)
            {
                // Cast from the branch's integer setting to the report date-type enum; every
                // report and genXML call of this run uses it.
                tipoDataRelatorio = (Movimento_NFe.TIPO_DATA_RELATORIO)Login.get.Filial.TipoDataRelatorio;
                // Turns on status mirroring to the table screen for the rest of the run, including
                // errors caught in asyncWork.
                blnProcessXML = true;
                // The period end is derived from the start that BotXmlBLL returns, so both come
                // from the same computation.
                datain = BotXmlBLL.getDataINForExportXML();
                datafn = BotXmlBLL.getDataFNForExportXML(datain);
                // An empty Guid is passed to both the mail step and the final sync.
                var guid = Guid.Empty;

                // Placeholders, replaced by the document lists returned from each model's genXML
                // and later passed to the pendency check.
                var listNfe = new List<Movimento>();
                var listNfse = new List<Movimento>();
                var listNfce = new List<Movimento>();
                var listCfe = new List<Movimento>();

                #region passo 1 - verificando pendencias

                passo = 1;

                // Any bot behaviour other than INATIVO goes through the pending documents first;
                // execComportamento decides per document whether to transmit or to void the
                // number.
                if (!Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.INATIVO))
                {
                    strExportXML = passo.ToString() + ">   " + "Verificando NFe pendentes";
                    progress.Report(20);
                    // NF-e, NFC-e and NFS-e are queried with status code 5, and NFC-e also with
                    // code 4; execComportamento passes the code unchanged to the listing query.
                    execComportamento(Movimento_NFe.MODELO.NFe, 5, progress);
                    passo += 1;
                    strExportXML = passo.ToString() + ">   " + "Verificando NFCe pendentes";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFCe, 5, progress);
                    passo += 1;
                    strExportXML = passo.ToString() + ">   " + "Verificando NFCe em contigência";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFCe, 4, progress);
                    strExportXML = passo.ToString() + ">   " + "Verificando NFSe pendentes";
                    progress.Report(20);
                    execComportamento(Movimento_NFe.MODELO.NFSe, 5, progress);
                }
                #endregion

                #region passo 2 - limpando arquivos temporários
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Limpando arquivos temporários ";
                progress.Report(20);
                // Empties the working folder before generating, so files from an earlier run are
                // not zipped again.
                BotXmlBLL.clearTempFiles(botTempPath);
                #endregion

                #region passo 3a - gerando arquivos NF-e
                strExportXML = passo.ToString() + ">   " + "Gerando arquivos NF-e ";
                progress.Report(20);
                //XML NFe's
                listNfe = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFe, tipoDataRelatorio, forBot: true).ToList();
                #endregion

                #region passo 3a1 - gerando relatório NFe emitidas
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e emitidas ";
                progress.Report(20);
                // Writes rel_NFe.pdf into botTempPath, since tipo defaults to SAIDA.
                genReport(Movimento_NFe.MODELO.NFe);
                #endregion

                #region passo 3a1a - gerando relatório nfe emitidas por tipo de recebimento
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFe);
                #endregion

                #region passo 3a1b - gerando relatório nfe emitidas agrupadas por cfop
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFe);
                #endregion

                #region passo 3b - gerando arquivos NFC-e
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando arquivos NFC-e ";
                progress.Report(20);
                //XML NFCe's
                listNfce = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFCe, tipoDataRelatorio, forBot: true).ToList();
                #endregion

                #region passo 3b1 - gerando relatório nfce emitidas
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFC-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFCe);
                #endregion

                #region passo 3b1a - gerando relatório nfce emitidas por tipo de recebimento
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFC-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFCe);
                #endregion

                #region passo 3b1b - gerando relatório nfce emitidas agrupadas por cfop
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFC-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFCe);
                #endregion

                #region passo 3c - gerando arquivos CF-e
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando arquivos CF-e ";
                progress.Report(20);
                //XML CFe's
                listCfe = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.CFe, tipoDataRelatorio, forBot: true).ToList();
                #endregion

                #region passo 3c1 - gerando relatório CFe's emitidas
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de CF-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.CFe);

                #endregion

                #region passo 3c1a - gerando relatório cfe emitidas por tipo de recebimento
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de CF-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.CFe);
                #endregion

                #region passo 3c1b - gerando relatório cfe emitidas agrupadas por cfop
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de CF-e de saida emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.CFe);
                #endregion

                #region passo 3d - gerando arquivos NFS-e
                strExportXML = passo.ToString() + ">   " + "Gerando arquivos NFS-e ";
                progress.Report(20);
                //XML NFSe's
                listNfse = BLL.Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, botTempPath, Movimento_NFe.MODELO.NFSe, tipoDataRelatorio, forBot: true).ToList();
                #endregion

                #region passo 3d1 - gerando relatório nfse emitidas
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e emitidas ";
                progress.Report(20);
                genReport(Movimento_NFe.MODELO.NFSe);

                #endregion

                #region passo 3d1a - gerando relatório nfse emitidas por tipo de recebimento
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFS-e emitidas por tipo de recebimento";
                progress.Report(20);
                genReportPorRecebimento(Movimento_NFe.MODELO.NFSe);
                #endregion
                #region passo 3d1b - gerando relatório nfse emitidas agrupadas por cfop
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFS-e emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFSe);
                #endregion

                #region passo 3d1c - gerando relatório nfse emitidas
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NFS-e emitidas";
                progress.Report(20);
                genReportNfseEmitidas(Movimento_NFe.MODELO.NFSe);
                #endregion

                #region passo 3e - gerando NF-e's de entrada
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando arquivos NF-e de entrada";
                progress.Report(20);
                //XML NFe's de Entrada
                BLL.Movimento_NFeBLL.genXML(Login.get.Filial, Movimento.TIPO_MOVIMENTO.ENTRADA, status, datain, datafn, strDestinoEntrada, Movimento_NFe.MODELO.NFe, tipoDataRelatorio, forBot: true);
                // Recipient manifest XML for the same period is written into the main working
                // folder.
                ManifestoDestinatarioBLL.genXML(Login.get.Filial, new Util.Collections.DateRange(datain, datafn), botTempPath);
                #endregion

                #region passo 3e1 - gerando relatório NF-e de entrada
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e de entrada";
                progress.Report(20);
                // The ENTRADA argument makes genReport write into the Entrada subfolder instead of
                // the main one.
                genReport(Movimento_NFe.MODELO.NFe, tipo: Movimento.TIPO_MOVIMENTO.ENTRADA);
                #endregion

                #region passo 3e2 - gerando relatório NF-e de entrada agrupadas por cfop
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Gerando relatório de NF-e de entrada emitidas agrupadas por CFOP";
                progress.Report(20);
                genReportPorCFOP(Movimento_NFe.MODELO.NFe, tipo: Movimento.TIPO_MOVIMENTO.ENTRADA);
                #endregion

                #region passo 4
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Compactando arquivos ";
                progress.Report(20);
                // Compresses everything generated above; the files are removed by the cleanup in
                // step 7.
                BotXmlBLL.zipBotFiles(botTempPath);
                #endregion

                #region passo 5
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Enviando e-mail para o Contador";
                progress.Report(20);
                // Mails the zipped files to the accountant with the period bounds; the flag and
                // the empty guid are passed through unchanged.
                BotXmlBLL.sendMailXML(botTempPath, Login.get.Filial, Movimento.TIPO_RELATORIO_EXPORT_NF.CONTADOR, datain, datafn, true, guid);
                #endregion

                #region passo 5a
                // Runs after the mail and receives the lists returned by the four output genXML
                // calls.
                processVerificarPendencias(progress, listNfe, listNfce, listCfe, listNfse, datain, datafn);
                #endregion

                #region passo 6
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Salvando configurações ";
                progress.Report(20);
                // Saves datafn as the last export date. An exception in any earlier step skips
                // this save, because it propagates to asyncWork's catch.
                BotXmlBLL.upLastDateExportXML(datafn);
                #endregion

                #region passo 7
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Limpando arquivos temporários ";
                progress.Report(20);
                // Second cleanup; the mail has already been sent, so the generated files are no
                // longer needed.
                BotXmlBLL.clearTempFiles(botTempPath);
                #endregion

                #region passo 8
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Comunicando com o bot ";
                progress.Report(20);
                // Tells the bot about the completed export, with the same period and guid that
                // were used for the mail.
                BotXmlBLL.syncBotExportXML(datain, datafn, guid);
                #endregion

                #region passo 9
                passo += 1;
                strExportXML = passo.ToString() + ">   " + "Processo concluído. Nos vemos em breve :)";
                progress.Report(20);
                #endregion

                // Final report; asyncProgress then shows the closing message on the table screen.
                progress.Report(100);
            }
            else
                if (runPendencias)
            {
                // Pending-only mode computes the same period as the export but generates no files
                // and sends no mail; each model's documents are listed directly and handed to the
                // check.
                datain = BotXmlBLL.getDataINForExportXML();
                datafn = BotXmlBLL.getDataFNForExportXML(datain);
                // tipoDataRelatorio is set only by the export branch, so here it keeps its default
                // or the value from an earlier run.
                processVerificarPendencias(progress,
                    MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFe, tipoDataRelatorio),
                    MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFCe, tipoDataRelatorio),
                    MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.CFe, tipoDataRelatorio),
                    MovimentoBLL.listNFe_BySituacao(Login.get.Filial, tipo, status, datain, datafn, Movimento_NFe.MODELO.NFSe, tipoDataRelatorio),
                    datain,
                    datafn);
            }
            #endregion
        }

        /// <summary>
        /// Lists the branch's documents of one model with the given status code in the export
        /// period, then handles each according to the branch's bot behaviour. TRANSMITIR_PENDENTES
        /// reloads the movement and sends it for authorization, or for NFS-e refreshes its status
        /// through the PlugNotas service. INUTILIZAR_PENDENTES sets the branch on the listed
        /// movement and requests voiding of its number. Any other behaviour only updates the count
        /// text. An empty list leaves the step text unchanged.
        /// </summary>
        private void execComportamento(
                Movimento_NFe.MODELO modelo,
                int statusNota,
                IProgress<int> progress
            )
        {
            var listaNfe = MovimentoBLL.old_listNFe_BySituacao(Login.get.Filial.Codigo, tipo, statusNota, datain, datafn, modelo, true);
            // Keeps the step text as it was before the loop, so each iteration rebuilds the
            // message from it instead of stacking replacements.
            string strTemp = strExportXML;
            int contLista = 1;
            int totalListaNfe = listaNfe.Count;
            foreach (Movimento mov in listaNfe)
            {
                // Example: with base text "2>   Verificando NFCe pendentes" and three documents,
                // the first iteration shows "2>   Acertando NFCe pendentes: 1 de 3".
                strExportXML = String.Format("{0}: {1} de {2}", strTemp.Replace("Verificando", "Acertando"), contLista, totalListaNfe);
                progress.Report(20);
                // The behaviour is read from the current login on every iteration rather than once
                // before the loop.
                if (Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.TRANSMITIR_PENDENTES))
                {
                    // The listed item is used only for its Ide; the full movement is loaded again
                    // before sending.
                    var movimento = MovimentoBLL.get(mov.Ide);
                    // Sets the emission model on the reloaded movement before the branch below
                    // picks the sending path.
                    movimento.setTipo_NFe_Emissao = modelo;
                    //transmitindo a nota e não aparecendo na tela
                    if (!modelo.Equals(Movimento_NFe.MODELO.NFSe))
                        NFeBLL.sendAutorizacaoNF(movimento);
                    else
                        BLL.PlugNotas.NfsePlugNotasBLL.atualizaStatusCompletoXmlNfse(movimento);
                }
                else
                if (Login.get.Filial.Bot_Comportamento.Equals((int)Filial.BOT_COMPORTAMENTO.INUTILIZAR_PENDENTES))
                {
                    // The listed movement gets a copy of the branch before the voiding request is
                    // sent.
                    mov.Filial = Login.get.copyFilial;
                    NFeBLL.sendInutilizarNF(mov);
                }
                // One-based counter for the "x de y" text.
                contLista++;
            }
        }

        /// <summary>
        /// Builds the issued-documents report for one model over datain..datafn, exports it to PDF
        /// in memory and writes it to disk. The file is named rel_&lt;model&gt;.pdf, for example
        /// rel_NFCe.pdf, and goes to botTempPath for SAIDA or to the Entrada subfolder for any
        /// other type. FileMode.Create overwrites a file left by the same run. The tipo parameter
        /// shadows the field of the same name.
        /// </summary>
        private void genReport(Movimento_NFe.MODELO modeloNota, IEnumerable<Movimento> lo = null, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            // SkipValidacao is set for every report built here; Source stays null in every call in
            // this class.
            var param = new RelNfeEmitidaParameter(
                                                    Login.get.Filial,
                                                    new DateRange(this.datain, this.datafn),
                                                    tipo,
                                                    modeloNota,
                                                    this.status,
                                                    tipoDataRelatorio
                                                  )
            {
                Source = lo,
                SkipValidacao = true
            };
            // The report source is built from the parameter object and exported directly, with no
            // preview window.
            var rel = new NFeReportSource(param);
            MemoryStream stream = new MemoryStream();
            rel.ExportToPdf(stream);
            // ExportToPdf leaves the position at the end of the stream; without rewinding, the
            // Read below would copy no bytes.
            stream.Seek(0, SeekOrigin.Begin);
            // The name starts with a backslash and is appended to a folder path that already ends
            // with one.
            var fileName = "\\rel_" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + fileName : strDestinoEntrada + fileName, FileMode.Create, FileAccess.Write))
            {
                // The buffer holds the whole PDF; the length is cast to int for the Read call.
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                file.Write(bytes, 0, bytes.Length);
                // The memory stream is closed inside the using block, and the file stream is
                // disposed when the block ends.
                stream.Close();
            }
        }

        /// <summary>
        /// Receipts-by-payment-type report for one output model. The movement type is always SAIDA
        /// and the status argument is the literal 3, not the status field. The file is
        /// relPorRecebimento_&lt;model&gt;.pdf in botTempPath only.
        /// </summary>
        private void genReportPorRecebimento(Movimento_NFe.MODELO modeloNota)
        {
            // Uses the same period and date type as the other reports of the run.
            var param = new RelNfePorTipoRecebimentoParameter(
                                                    Login.get.Filial,
                                                    new DateRange(this.datain, this.datafn),
                                                    Movimento.TIPO_MOVIMENTO.SAIDA,
                                                    modeloNota,
                                                    3,
                                                    tipoDataRelatorio
                                                  )
            {
                SkipValidacao = true
            };
            var rel = new RelVendasPorRecebimentoAgrupadoPorCaixaSource(param);
            MemoryStream stream = new MemoryStream();
            rel.ExportToPdf(stream);
            stream.Seek(0, SeekOrigin.Begin);
            // Same copy pattern as genReport: the stream was rewound above, and the whole buffer
            // is written to a file that is created or overwritten.
            using (FileStream file = new FileStream(botTempPath + "\\relPorRecebimento_" + modeloNota.ToString() + ".pdf", FileMode.Create, FileAccess.Write))
            {
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                file.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// Report grouped by CFOP for one model and movement type. The file name includes the type,
        /// so output and entry reports for the same model cannot overwrite each other. For example,
        /// relPorCFOP_SAIDA_NFe.pdf goes to botTempPath and relPorCFOP_ENTRADA_NFe.pdf goes to the
        /// Entrada subfolder.
        /// </summary>
        private void genReportPorCFOP(Movimento_NFe.MODELO modeloNota, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            var param = new RelNfePorCfopParameter(
                                                    Login.get.Filial,
                                                    new DateRange(this.datain, this.datafn),
                                                    tipo,
                                                    modeloNota,
                                                    status,
                                                    tipoDataRelatorio
                                                  )
            {
                SkipValidacao = true
            };
            var rel = new NFe_CFOP_ReportUI_Source(param);
            MemoryStream stream = new MemoryStream();
            rel.ExportToPdf(stream);
            stream.Seek(0, SeekOrigin.Begin);
            // Example name for an NFC-e output call: \relPorCFOP_SAIDA_NFCe.pdf.
            var fileName = "\\relPorCFOP_" + tipo.ToString() + "_" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + fileName : strDestinoEntrada + fileName, FileMode.Create, FileAccess.Write))
            {
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                file.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// NFS-e listing report, written as relListagem&lt;model&gt;.pdf. There is no underscore in
        /// this name, so the NFS-e call produces relListagemNFSe.pdf.
        /// </summary>
        private void genReportNfseEmitidas(Movimento_NFe.MODELO modeloNota, Movimento.TIPO_MOVIMENTO tipo = Movimento.TIPO_MOVIMENTO.SAIDA)
        {
            var param = new RelNfseParameter(
                                                    Login.get.Filial,
                                                    new DateRange(this.datain, this.datafn),
                                                    tipo,
                                                    modeloNota,
                                                    status,
                                                    tipoDataRelatorio
                                                  )
            {
                SkipValidacao = true
            };
            var rel = new NFSeReportSource(param);
            MemoryStream stream = new MemoryStream();
            rel.ExportToPdf(stream);
            stream.Seek(0, SeekOrigin.Begin);
            // Output calls write into botTempPath; any other type writes into the Entrada
            // subfolder.
            var fileName = "\\relListagem" + modeloNota.ToString() + ".pdf";
            using (FileStream file = new FileStream(tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA) ? botTempPath + fileName : strDestinoEntrada + fileName, FileMode.Create, FileAccess.Write))
            {
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                file.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
        }
        #endregion

        /// <summary>
        /// Fills the header labels passed in by a screen. The phone label is always shown. The
        /// partner phone and name are used only when a partner record with a non-empty Ide exists;
        /// otherwise a placeholder phone is shown and the name is hidden.
        /// </summary>
        public void configHeaderViews(Label telefone, Label nome)
        {
            telefone.Visibility = Visibility.Visible;
            // Null and an empty Ide are both treated as no partner.
            if (this.partner != null && !this.partner.Ide.Equals(Guid.Empty))
            {
                telefone.Content = this.partner.Fone1;
                nome.Visibility = Visibility.Visible;
                nome.Content = "Partner: " + this.partner.Nome;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the name label's space in the layout.
                telefone.Content = "00 0000-0000";
                nome.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Writes to the status bar item; it touches a control, so it must be called on the UI
        /// thread.
        /// </summary>
        public void setResult(string value)
        {
            this.bResult.Content = value;
        }

        public void clearResult()
        {
            this.bResult.Content = string.Empty;
        }

        /// <summary>
        /// Same as the string overload, but extracts the message through the getExceptionMessage
        /// extension.
        /// </summary>
        public void setResult(Exception ex)
        {
            this.bResult.Content = ex.getExceptionMessage();
        }

        /// <summary>
        /// Returns true when the database needs no update. When an update is pending and the user
        /// agrees, it starts UpdateAutomatic.exe from the base directory and returns false so the
        /// constructor shuts down. A missing updater raises an exception, which the constructor
        /// catches before shutting down. Declining also returns false after a status message.
        /// </summary>
        private bool checkVersion()
        {
            #region Verif necessidade de update nao IoC
            // The application version is compared against the database to decide whether an update
            // is pending.
            if (BLL.VersionBLL.checkVersionDbUpdate(App.VersionMibeVio))
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Foi detectado ao menos um atualização pendente no Banco de Dados, para continuar precisaremos atualizar o banco. \n\nDeseja prosseguir?", "Atualização banco de dados", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // The updater is expected next to the application executable.
                    string strExeFilePath = AppDomain.CurrentDomain.BaseDirectory + @"UpdateAutomatic.exe";
                    if (File.Exists(strExeFilePath))
                    {
                        var automatico = BLL.ConfiguracaoBLL.getAutoUpdate();
                        Process prc = new Process();
                        // With automatic update configured, the updater receives the "-a"
                        // argument; otherwise it starts with no arguments.
                        prc.StartInfo = automatico ? new ProcessStartInfo(strExeFilePath, "-a") : new ProcessStartInfo(strExeFilePath);
                        prc.Start();
                        // Returning false makes the constructor shut the application down while
                        // the updater runs.
                        return false;
                    }
                    else
                        throw new Exception("Não foi possível localizar o Atualizador Automático. Entre em contato com o suporte");
                }
                else
                {
                    // The caller shuts down after this returns false; the message is only
                    // informative.
                    setResult("O sistema será encerrado!");
                    return false;
                }
            }
            return true;
            #endregion
        }

        /// <summary>
        /// Hides the window's close button instead of removing it. The lookup is queued on the
        /// dispatcher so it runs after the window template has produced the button. If no element
        /// with that part name exists, nothing changes.
        /// </summary>
        private void removeCloseButton()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Finds the button by its DXWindow template part name.
                var closeButton = (Button)LayoutHelper.FindElementByName(this, DevExpress.Xpf.Core.DXWindow.ButtonParts.PART_CloseButton.ToString());
                if (closeButton != null)
                {
                    // Making it transparent and not hit-testable keeps the layout unchanged while
                    // blocking clicks.
                    closeButton.IsHitTestVisible = false;
                    closeButton.Opacity = 0;
                }
            }));
        }

        /// <summary>
        /// Rebuilds the window's merged resources from two dictionaries: the base PDV_Default
        /// styles and the file that Common.getThemeFileName returns for the theme. In WPF, a later
        /// merged dictionary wins on duplicate keys, so the theme file overrides the base styles.
        /// Clearing first keeps only the current pair loaded.
        /// </summary>
        public void changeTheme(Entity.Enumerators.Theme theme)
        {
            //Default Theme Application
            var defaultSource = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            // The base dictionary is loaded again on every theme change, not cached.
            ResourceDictionary rdDefault = new ResourceDictionary();
            rdDefault.Source = new Uri(defaultSource, UriKind.RelativeOrAbsolute);

            //Selected Theme Application
            var source = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary rd = new ResourceDictionary();
            rd.Source = new Uri(source, UriKind.RelativeOrAbsolute);
            // Without the clear, each theme change would add another pair and the older ones would
            // stay merged behind the new ones.
            Resources.MergedDictionaries.Clear(); //Added to fix Flickment issue
            Resources.MergedDictionaries.Add(rdDefault);
            Resources.MergedDictionaries.Add(rd);
        }

        /// <summary>
        /// Runs once the window is loaded: hides the close button, opens the login screen and
        /// closes the splash that the constructor opened.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued with BeginInvoke, so it completes after this handler returns.
            removeCloseButton();
            DXSplashScreen.SetState("Verificando caixa aberto...");
            verificaCaixa();
            // The splash stays up through login screen creation and is closed here.
            DXSplashScreen.Close();
        }

        #region Abre telas

        /// <summary>
        /// Only updates the splash text and opens the login screen.
        /// </summary>
        public void verificaCaixa()
        {
            DXSplashScreen.SetState("Carregando usuários...");
            callLogin();
        }

        /// <summary>
        /// Replaces the current screen with a new waiter selection screen owned by this window.
        /// </summary>
        public void callSelecaoGarcom()
        {
            var selecaoGarcom = new Selecao_GarcomUI(this);
            grpUserControl.Children.Clear();
            grpUserControl.Children.Add(selecaoGarcom);
        }

        /// <summary>
        /// A new login screen is built on every call, and confirmAndCloseInput uses this instance
        /// for the LOGIN prompt.
        /// </summary>
        public void callLogin()
        {
            // Kept in the loginView field so the LOGIN case of confirmAndCloseInput can call
            // efetuaLogin on it.
            loginView = new LoginUI(this);
            loginView.initializeWindow();
            grpUserControl.Children.Clear();
            grpUserControl.Children.Add(loginView);
        }

        /// <summary>
        /// Opens a fresh table screen and resets the footer. The first call also decides whether
        /// the background export or pending check should run, shows or hides the bot panel, and
        /// starts the task without waiting for it. Later calls hide the export status on the new
        /// table screen.
        /// </summary>
        public void callMesaSearch()
        {
            // An empty movement hides the sequence footer item, and the other items follow that
            // movement's own fields.
            setIconsFooter(new Movimento());
            mesaView = new Mesa_View(this);
            mesaView.initializeWindow();
            // After the first call, the background work is never triggered from here again.
            if (blnStarterProcess)
            {
                mesaView.hideStatusExportXML();
            }
            else
            {
                // Set before the flags are computed, so re-entry during the work below does not
                // start a second decision.
                blnStarterProcess = true;
                // Both flags require the negative-permission check for automatic XML generation to
                // return true; the export also needs BotXmlBLL to report that an export is due.
                runExport = CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Gerar_XML_Automatico, BLL.Tipo.Normal) && BotXmlBLL.checkValidExportXML();
                // runExport is passed in, so BotXmlBLL can decide the pending-only check with the
                // export decision in hand.
                runPendencias = CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Gerar_XML_Automatico, BLL.Tipo.Normal) && BotXmlBLL.checkValidVerificarPendencias(runExport);
                // The bot panel on the table screen is visible only when one of the two background
                // modes will run.
                if (runExport || runPendencias)
                    mesaView.llcBot.Visibility = Visibility.Visible;
                else
                    mesaView.llcBot.Visibility = Visibility.Collapsed;
                // Not awaited: the UI continues while the export runs, and progress arrives
                // through asyncProgress.
                callInitialTask();
            }
            grpUserControl.Children.Clear();
            grpUserControl.Children.Add(mesaView);
        }

        /// <summary>
        /// Opens the sale screen for a table. If construction fails, it falls back to the table
        /// screen and then shows the error.
        /// </summary>
        public void callVendaRapidaUI(Mesa mesa)
        {
            try
            {
                vendaRapidaView = new Venda_RapidaUI(this, mesa);
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(vendaRapidaView);
            }
            catch (Exception ex)
            {
                // The fallback happens before setResult, so the error text stays visible on the
                // table screen.
                callMesaSearch();
                setResult(ex);
            }
        }
        /// <summary>
        /// Opens an empty order in PEDIDO mode. It first restores the main layout and creates a
        /// table screen if none exists yet (without initializeWindow), so handlers that use
        /// mesaView have an instance.
        /// </summary>
        public void callVendaRapidaUI()
        {
            try
            {
                showLayoutTelas();
                // The table screen built here is not placed in the layout; only the field is
                // filled.
                if (mesaView == null)
                    mesaView = new Mesa_View(this);
                // Always a new sale screen, replacing any previous one.
                vendaRapidaView = new Venda_RapidaUI(this, COMPORTAMENTO_TELA.PEDIDO);
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(vendaRapidaView);
            }
            catch (Exception ex)
            {
                callMesaSearch();
                setResult(ex);
            }
        }

        /// <summary>
        /// Same as the no-argument overload but opens the sale screen in the given mode, for
        /// example PEDIDOS_EM_ESPERA from callTelaPedidosEmEspera.
        /// </summary>
        public void callVendaRapidaUI(COMPORTAMENTO_TELA comportamento)
        {
            try
            {
                showLayoutTelas();
                if (mesaView == null)
                    mesaView = new Mesa_View(this);
                // A PEDIDO-mode screen is built when none exists, but it is replaced on the next
                // line by one for the requested mode.
                if (vendaRapidaView == null)
                    vendaRapidaView = new Venda_RapidaUI(this, COMPORTAMENTO_TELA.PEDIDO);
                vendaRapidaView = new Venda_RapidaUI(this, comportamento);
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(vendaRapidaView);
            }
            catch (Exception ex)
            {
                callMesaSearch();
                setResult(ex);
            }
        }

        /// <summary>
        /// Opens the sale screen for a stored movement; the delivery return and open-receipt flags
        /// are handed to the screen unchanged.
        /// </summary>
        public void callVendaRapidaUI(Guid ideMovimento, bool retornaParaDelivery = false, bool openRecebimento = false)
        {
            try
            {
                vendaRapidaView = new Venda_RapidaUI(this, ideMovimento, retornaParaDelivery, openRecebimento);
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(vendaRapidaView);
            }
            catch (Exception ex)
            {
                callMesaSearch();
                setResult(ex);
            }
        }

        /// <summary>
        /// Shows the delivery management screen. With redefinir true, a new view is built and
        /// initialized. With false, the view from an earlier call is shown again and its deliveries
        /// are refreshed after it is attached. Errors fall back to the table screen.
        /// </summary>
        public void callDeliveryManagementUI(bool redefinir = true)
        {
            try
            {
                // With false, the view from an earlier call must exist.
                if (redefinir)
                {
                    deliveryManagementView = new DeliveryManagementView(this);
                    deliveryManagementView.initializeWindow();
                }
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(deliveryManagementView);
                // The refresh runs after the view is attached, and only when the view is reused.
                if (!redefinir)
                    deliveryManagementView.atualizaEntregas();
            }
            catch (Exception ex)
            {
                callMesaSearch();
                setResult(ex);
            }
        }

        /// <summary>
        /// Opens the dispatch screen for the selected delivery movements. On error, only the
        /// message is shown and the current screen stays.
        /// </summary>
        public void callDespacharDeliveryUI(List<Movimento> movs)
        {
            try
            {
                despacharDeliveryView = new DespacharDeliveryView(this);
                despacharDeliveryView.initializeWindow(movs);
                grpUserControl.Children.Clear();
                grpUserControl.Children.Add(despacharDeliveryView);
            }
            catch (Exception ex)
            {
                // Unlike the other screen openers, there is no fallback to the table screen here.
                setResult(ex);
            }
        }

        /// <summary>
        /// When the order requires an observation, the observation prompt opens first with a type
        /// that remembers the follow-up; confirmAndCloseInput sends that type to
        /// saveObsPedidoAndSelectComportamento. Otherwise the sales search opens directly.
        /// </summary>
        public void callOpenBuscarVendas(Movimento selObject)
        {
            // gourmetCheckObsPedido on the movement decides whether the observation prompt comes
            // first.
            if (selObject.gourmetCheckObsPedido())
                callInputObsParaPedido(selObject, Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA);
            else
                mesaView.callBuscarVendas();
        }

        /// <summary>
        /// Same observation gate as callOpenBuscarVendas, leading to the on-hold orders screen.
        /// </summary>
        public void callTelaPedidosEmEspera(Movimento selObject)
        {
            if (selObject.gourmetCheckObsPedido())
                callInputObsParaPedido(selObject, Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_EM_ESPERA);
            else
                callVendaRapidaUI(COMPORTAMENTO_TELA.PEDIDOS_EM_ESPERA);
        }

        /// <summary>
        /// Same observation gate, leading to a new order through callOpenNewPedido.
        /// </summary>
        public void callNewPedido(Movimento selObject)
        {
            if (selObject.gourmetCheckObsPedido())
                callInputObsParaPedido(selObject, Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO);
            else
                callOpenNewPedido();
        }

        /// <summary>
        /// Opens a new order directly when the negative-permission check returns true. Otherwise it
        /// asks for user and password with LIBERA_ABRIR_PEDIDO, whose confirmation in
        /// confirmAndCloseInput opens the order.
        /// </summary>
        public void callOpenNewPedido()
        {
            // The permission checked is Nao_Permite_Abrir_Pedido, and the same value is passed to
            // the password prompt.
            if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Permite_Abrir_Pedido, BLL.Tipo.Normal))
                callVendaRapidaUI();
            else
                callInputUserAndPassword("Abrir Pedido", Input_View.TIPO_INPUT.LIBERA_ABRIR_PEDIDO, Tela.Nao_Permite_Abrir_Pedido, BLL.Tipo.Normal, true);
        }
        #endregion

        #region Imprimir conferencia
        /// <summary>
        /// Prints the check ticket for a movement. If the movement's operation asks for it, a
        /// printer is chosen first, and then a ticket layout. Cancelling either dialog throws
        /// ExceptionFP, so nothing prints. Without a printer request, an empty printer name goes to
        /// TicketBLL.
        /// </summary>
        public void printConferencia(Movimento mov)
        {
            var impressora = string.Empty;
            // Each dialog is owned by this window and disposed after use.
            if (mov.Operacao.Solicitar_Impressora)
            {
                using (var search = new ImpressoraUI_Search())
                {
                    search.Owner = this;
                    // The chosen printer name replaces the empty default.
                    if (search.ShowDialog().Value)
                        impressora = search.selObj;
                    else
                        throw new ExceptionFP("Selecione uma impressora!");
                }
            }
            // The chosen layout is stored on the movement's operation, where the print call reads
            // it.
            if (mov.Operacao.Solicitar_Ticket)
            {
                using (var search = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.CONFERENCIA))
                {
                    search.Owner = this;
                    if (search.ShowDialog().Value)
                        mov.Operacao.Layout_Ticket = search.selObj;
                    else
                        throw new ExceptionFP("Selecione uma impressora!");
                }
            }
            // Prints as a CONFERENCIA ticket; the three false flags are passed unchanged.
            TicketBLL.printTermica_Ticket(mov, impressora, LayoutImpressao.TIPO_IMPRESSAO_TICKET.CONFERENCIA, false, false, false);
        }

        #endregion

        #region Abre componente input
        //Configura visibilidade dos componentes de input
        private void configInputView(bool incluiVirgula = false, bool incluiMais = false)
        {
            // Shared setup for the private callInput overloads: clears the status, switches to the
            // Yellow theme, hides the screens and shows the input layer with a new Input_View. The
            // new instance means nothing from an earlier prompt (selections, Permitido, text)
            // carries over. The flags enable the comma and plus keys.
            clearResult();
            // The yellow theme marks input mode; cancelAndCloseInput switches back to other themes
            // for some prompt types.
            this.changeTheme(Entity.Enumerators.Theme.Yellow);
            grpUserControl.Visibility = Visibility.Collapsed;
            layInput.Visibility = Visibility.Visible;
            // Stored in inputView, where the confirm and cancel handlers read the result.
            inputView = new Input_View(this, incluiVirgula, incluiMais);
            layInput.Children.Clear();
            layInput.Children.Add(inputView);
        }

        /// <summary>
        /// Numeric prompt with an initial value, titles, type and edit mask. An optional client and
        /// the comanda printing flag are stored on the input so confirmAndCloseInput can read them
        /// back.
        /// </summary>
        public void callInput(decimal dcmSpinEdit, string titulo, string field1, Input_View.TIPO_INPUT tipoInput, string mask, bool incluiVirgula = false, bool imprimeItensComanda = false, Cli_For selCliente = null)
        {
            this.configInputView(incluiVirgula);
            inputView.setTipoInput(titulo, field1, tipoInput, mask);
            inputView.spinEdit.EditValue = dcmSpinEdit;
            // The client is stored only when one is given; otherwise the new input keeps its own
            // default.
            if (selCliente != null)
                inputView.selCliente = selCliente;
            // Read back by the INFORMA_NUMERO_MESA_OU_COMANDA case when the table or comanda is
            // opened.
            inputView.imprimeItensComanda = imprimeItensComanda;
        }

        /// <summary>
        /// Password prompt for a known employee, used through callInputPassword.
        /// </summary>
        private void callInput(
            string titulo,
            Funcionario user,
            Input_View.TIPO_INPUT tipoInput
            )
        {
            this.configInputView();
            inputView.setTipoInput(titulo, user, tipoInput);
        }

        /// <summary>
        /// User-and-password prompt that checks a screen permission; the confirm handlers read the
        /// result in inputView.Permitido.
        /// </summary>
        private void callInput(
            string titulo,
            Input_View.TIPO_INPUT tipoInput,
            Tela permissao,
            BLL.Tipo tipoPermissao,
            bool isPermissaoNegativa = false
            )
        {
            this.configInputView();
            inputView.setTipoInput(titulo, tipoInput, permissao, tipoPermissao, isPermissaoNegativa);
        }

        /// <summary>
        /// Authorization prompt that also carries the payment data needed to generate a TEF payment
        /// once confirmed.
        /// </summary>
        private void callInput(
            string titulo,
            Input_View.TIPO_INPUT tipoInput,
            Tela permissao,
            BLL.Tipo tipoPermissao,
            Movimento mov,
            FormaPagamento fpg,
            decimal valorPag,
            bool trocoEmCredito,
            bool clienteAtraso,
            bool obrigaCxAberto,
            decimal troco = 0
            )
        {
            this.configInputView();
            inputView.setTipoInput(titulo, tipoInput, permissao, tipoPermissao, mov, fpg, valorPag, trocoEmCredito, clienteAtraso, obrigaCxAberto, troco);
        }

        /// <summary>
        /// Prompt defined only by its type, such as reservations and delivery cancel confirmation.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput
            )
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput);
        }

        /// <summary>
        /// Text prompt with a title. A call with exactly two arguments binds here, not to the
        /// overload below that has an optional flag.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            string titulo
            )
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput, titulo);
        }

        /// <summary>
        /// With configNewInputView false, the current inputView is reused and only its type and
        /// title change. callInputObsParaCliente uses this to switch an open client prompt to the
        /// observation step without losing the chosen client.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            string titulo,
            bool configNewInputView = false
            )
        {
            // The client observation step passes its own flag, so either a new overlay is built or
            // the current one is kept.
            if (configNewInputView)
                this.configInputView();
            inputView.setTipoInput(tipoInput, titulo);
        }

        /// <summary>
        /// Text prompt that shows an existing observation for editing.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            string titulo,
            string txtobs
            )
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput, titulo, txtobs);
        }

        /// <summary>
        /// Text prompt that also remembers the employee who authorized it, for the NFC-e cancel
        /// justification.
        /// </summary>
        private void callInput(Input_View.TIPO_INPUT tipoInput, string titulo, Funcionario f)
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput, titulo);
            // Set after the type, so the JUSTIFICAR_CANCELAMENTO_NFCE confirmation can pass this
            // employee on.
            inputView.selFuncionario = f;
        }

        /// <summary>
        /// Discount prompt for a movement or one of its items; alteraPreco is passed to the input
        /// unchanged.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            Movimento mov,
            Movimento_Produto movProd,
            bool alteraPreco,
            bool incluiVirgula = false
            )
        {
            this.configInputView(incluiVirgula);
            inputView.setTipoInput(tipoInput, mov, movProd, alteraPreco);
        }

        /// <summary>
        /// Credit payment prompt; both the comma and plus keys are enabled.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            Movimento mov,
            decimal valorInicial
            )
        {
            // Unlike the other overloads, this one enables both extra keys.
            this.configInputView(true, true);
            inputView.setTipoInput(tipoInput, mov, valorInicial);
        }

        /// <summary>
        /// Search prompt with a search kind, used for client searches.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            Input_View.TIPO_SEARCH tipoSearch
            )
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput, tipoSearch);
        }

        /// <summary>
        /// Product search prompt that receives the search options.
        /// </summary>
        private void openInputSearchProduto(
            Input_View.TIPO_INPUT tipoInput,
            Input_View.TIPO_SEARCH tipoSearch,
            Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter
            )
        {
            this.configInputView();
            inputView.setInputForSearchProduto(tipoInput, tipoSearch, superBuscaProdutoParameter);
        }

        /// <summary>
        /// Client prompt with a preselected client; the flag enables editing of the delivery area.
        /// </summary>
        private void callInput(
            Input_View.TIPO_INPUT tipoInput,
            Input_View.TIPO_SEARCH tipoSearch,
            Cli_For cliente,
            bool enableEdicaoAreaEntrega = false
            )
        {
            this.configInputView();
            inputView.setTipoInput(tipoInput, tipoSearch, cliente, enableEdicaoAreaEntrega);
        }

        /// <summary>
        /// Item discount prompt with the comma key enabled.
        /// </summary>
        public void callInputDescontoItem(
            Movimento mov,
            Movimento_Produto movProd,
            bool alteraPreco
            )
        {
            // Confirmation calls aplicaDescontoItem, and cancellation recalculates the selected
            // item's commission.
            this.callInput(Input_View.TIPO_INPUT.APLICA_DESCONTO_ITEM, mov, movProd, alteraPreco, true);
        }

        public void callInputDescAcrescMovimento(
            Movimento mov
            )
        {
            // Movement-level discount or surcharge; no item is passed, and the price-change flag
            // is false.
            this.callInput(Input_View.TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO, mov, null, false, true);
        }

        /// <summary>
        /// The starting value defaults to zero; confirmation hands the paid amount to the receipt
        /// screen.
        /// </summary>
        public void callInputPgtoCreditoCliente(Movimento mov, decimal valorInicial = 0)
        {
            callInput(Input_View.TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE, mov, valorInicial);
        }

        /// <summary>
        /// Uses the shared search parameter, so changes made to that field apply to the next
        /// search.
        /// </summary>
        public void callInputSearchProduto()
        {
            openInputSearchProduto(
                Input_View.TIPO_INPUT.SEARCH_PRODUTO,
                Input_View.TIPO_SEARCH.PRODUTOS,
                superBuscaProdutoParameter
                );
        }
        /// <summary>
        /// Plain client search; confirmation sets the client on the sale screen.
        /// </summary>
        internal void callInputSearchCliente()
        {
            callInput(Input_View.TIPO_INPUT.SEARCH_CLIENTE, Input_View.TIPO_SEARCH.CLIENTES);
        }

        internal void callInputSearchClienteToDelivery()
        {
            callInput(Input_View.TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY, Input_View.TIPO_SEARCH.CLIENTES);
        }

        internal void callInputEditClienteToDelivery(Cli_For cliente, bool enableCadastroAreaEntrega = false)
        {
            callInput(Input_View.TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY, Input_View.TIPO_SEARCH.CLIENTES, cliente, enableCadastroAreaEntrega);
        }

        internal void callInputEditCliente(Cli_For cliente)
        {
            callInput(Input_View.TIPO_INPUT.EDITAR_CLI_FOR, Input_View.TIPO_SEARCH.CLIENTES, cliente);
        }

        internal void callInputEditCliente_To_Delivery(Cli_For cliente)
        {
            callInput(Input_View.TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY, Input_View.TIPO_SEARCH.CLIENTES, cliente);
        }

        internal void callInputEditCliente_Gerar_Credito(Cli_For cliente)
        {
            callInput(Input_View.TIPO_INPUT.EDITAR_CLI_FOR_GERAR_CREDITO, Input_View.TIPO_SEARCH.CLIENTES, cliente);
        }

        internal void callInputSearchClienteGerarCredito()
        {
            callInput(Input_View.TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO, Input_View.TIPO_SEARCH.CLIENTES);
        }

        /// <summary>
        /// The couvert search builds its own parameter with only the last flag set, leaving the
        /// shared field untouched.
        /// </summary>
        public void callInputSearchProdutoCouvert()
        {
            openInputSearchProduto(
                Input_View.TIPO_INPUT.SEARCH_PRODUTO_COUVERT,
                Input_View.TIPO_SEARCH.PRODUTOS,
                new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, true)
                );
        }

        /// <summary>
        /// The two complement prompts differ only in type; confirmation calls fillObsAdicional with
        /// false here and true for the kit item.
        /// </summary>
        public void callInputObsParaAdicionais()
        {
            callInput(Input_View.TIPO_INPUT.INFORMA_OBS_ADICIONAL, "Informe um complemento para os adicionais");
        }
        /// <summary>
        /// Complement for a kit item; the confirm handler passes true to fillObsAdicional.
        /// </summary>
        public void callInputObsParaItemKit()
        {
            callInput(Input_View.TIPO_INPUT.INFORMA_OBS_ITEM_KIT, "Informe um complemento para o item do kit");
        }
        /// <summary>
        /// The current observation of the movement is shown so it can be edited.
        /// </summary>
        public void callInputObsParaMovimento(Movimento mov)
        {
            callInput(Input_View.TIPO_INPUT.INFORMA_OBS_MOVIMENTO, "Informe uma observação para o movimento", mov.Observacao);
        }
        public void callInputObsParaPedido(Movimento mov, Input_View.TIPO_INPUT inputPedido)
        {
            callInput(inputPedido, "Informe uma observação para o movimento", mov.Observacao);
        }

        /// <summary>
        /// Passes the flag to the overload that can reuse the open input instead of building a new
        /// one.
        /// </summary>
        public void callInputObsParaCliente(bool configNewInputView)
        {
            callInput(Input_View.TIPO_INPUT.VERIFICA_OBS_CLIENTE, "Observação do cliente", configNewInputView);
        }

        /// <summary>
        /// Prompt with no title; confirmation calls fillTipoAdicional on the sale screen.
        /// </summary>
        public void callInputSelecionaTipoAdicional()
        {
            callInput(Input_View.TIPO_INPUT.SELECIONA_TIPO_ADICIONAL);
        }
        public void callInputConfirmaCancelarDelivery()
        {
            callInput(Input_View.TIPO_INPUT.CONFIRMA_CANCELAR_DELIVERY);
        }
        /// <summary>
        /// The authorizing employee is carried along so the cancellation records who allowed it.
        /// </summary>
        public void callInputJustificarCancelNFCe(Funcionario f)
        {
            callInput(Input_View.TIPO_INPUT.JUSTIFICAR_CANCELAMENTO_NFCE, "Informe justificativa para cancelamento da NFCe", f);
        }
        /// <summary>
        /// Quantity prompt without the comma key.
        /// </summary>
        public void callInputQtde(decimal dcmSpinEdit, string texto1, string texto2, Input_View.TIPO_INPUT input, string mask)
        {
            this.callInput(dcmSpinEdit, texto1, texto2, input, mask, incluiVirgula: false);
        }
        public void callInputRetiradaComConta()
        {
            callInput(Input_View.TIPO_INPUT.RETIRADA_COM_CONTA);
        }
        public void callInputReservaMesa()
        {
            callInput(Input_View.TIPO_INPUT.RESERVA_MESA);
        }
        public void callInputLiberaReservaMesa()
        {
            callInput(Input_View.TIPO_INPUT.LIBERA_RESERVA_MESA);
        }
        /// <summary>
        /// Weight prompt starting at zero with the comma key enabled; the mask comes from the
        /// caller.
        /// </summary>
        public void callInputInformaPesoBalanca(string mask)
        {
            // Confirmation fills the quantity and adds the item with qtdeProduto.
            this.callInput(0, "Informar peso", "Informe o peso do produto", Input_View.TIPO_INPUT.INFORMA_PESO_BALANCA, mask, incluiVirgula: true);
        }
        public void callInputInformaPrecoProduto(string mask)
        {
            this.callInput(0, "Informar valor", "Informe o valor do produto", Input_View.TIPO_INPUT.INFORMA_VALOR_PRODUTO, mask, incluiVirgula: true);
        }
        /// <summary>
        /// Receipt value with two decimals ("n2"), without the comma key.
        /// </summary>
        public void callInputValor(decimal dcmSpinEdit)
        {
            this.callInput(dcmSpinEdit, "Informar valor", "Informe o valor", Input_View.TIPO_INPUT.RECEBIMENTO_VALOR, "n2");
        }
        /// <summary>
        /// Whole-number prompt ("f0") for the table or comanda number; the printing flag is kept
        /// for the confirm step.
        /// </summary>
        public void callInputSelecaoMesaOuComanda(decimal dcmSpinEdit = 0, bool imprimeItensComanda = false)
        {
            this.callInput(dcmSpinEdit, "Selecionar mesa ou comanda", "Informe o número da mesa ou comanda", Input_View.TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA, "f0", imprimeItensComanda: imprimeItensComanda);
        }

        /// <summary>
        /// Destination number for moving items or joining tables. On confirmation, DisplayText is
        /// parsed with int.Parse.
        /// </summary>
        public void callInputSelecaoMesaParaMoverItens_JuntarMesas()
        {
            this.callInput(0, "Selecionar mesa/comanda", "Informe o número da mesa/comanda de destino", Input_View.TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA_PARA_MOVER_ITENS_JUNTAR_MESAS, "f0");
        }

        public void callInputInformaQtdePessoas(decimal dcmSpinEdit)
        {
            this.callInput(dcmSpinEdit, "Quantidade de pessoas na mesa", "Informe o número de pessoas na mesa", Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS, "f0");
        }
        /// <summary>
        /// Starts at 1; on confirmation the integer is passed to callMoverOuJuntarItens.
        /// </summary>
        internal void callInputInformaQtdePessoasParaMoverOuJuntarItens()
        {
            this.callInput(1, "Informe a quantidade de pessoas transferidas", "Quantidade de pessoas transferidas para mesa destino", Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_MOVER_ITENS, "f0");
        }
        /// <summary>
        /// Cash entry prompt starting at 1, while the withdrawal prompt starts at 0.
        /// </summary>
        internal void callInputEntradaCaixa()
        {
            this.callInput(1, "Entrada de caixa", "Informe o valor", Input_View.TIPO_INPUT.ENTRADA_CAIXA, "n2", incluiVirgula: true);
        }
        /// <summary>
        /// Cash withdrawal prompt; confirmation passes the decimal value to mesaView.retiradaCaixa.
        /// </summary>
        internal void callInputRetiradaCaixa()
        {
            this.callInput(0, "Retirada de caixa", "Informe o valor", Input_View.TIPO_INPUT.RETIRADA_CAIXA, "n2", incluiVirgula: true);
        }
        /// <summary>
        /// The client's name goes into the title, and the client is stored on the input so the
        /// GERAR_CREDITO_CLIENTE confirmation knows whom to credit.
        /// </summary>
        internal void callInputGerarCreditoCliente(Cli_For cliente)
        {
            callInput(0, "Gerar crédito para:\n" + cliente.Nome, "Informe o valor", Input_View.TIPO_INPUT.GERAR_CREDITO_CLIENTE, "n2", incluiVirgula: true, selCliente: cliente);
        }
        /// <summary>
        /// Starts from the movement's current freight value.
        /// </summary>
        public void callInputInformaValorFrete(Movimento obj)
        {
            this.callInput(obj.getValor_Frete, "Informar valor de frete", "Informe o valor do frete", Input_View.TIPO_INPUT.INFORMA_VALOR_FRETE, "n2", incluiVirgula: true);
        }

        /// <summary>
        /// Starts from the current freight; confirmation marks the movement as delivery with the
        /// typed value.
        /// </summary>
        public void callInputSolicitaValorDelivery(Movimento obj)
          => this.callInput(obj.getValor_Frete, "Informar valor do delivery", "Informe o valor do delivery", Input_View.TIPO_INPUT.SOLICITA_VALOR_DELIVERY, "n2", incluiVirgula: true);

        /// <summary>
        /// Asks for the number of people before closing the bill. The close flag is turned off here
        /// and turned back on by the confirmation, so cancelling leaves the bill open.
        /// </summary>
        public void callInputInformaQtdePessoasParaRecebimento(decimal dcmSpinEdit)
        {
            // Reset before the prompt, so only the INFORMA_QTDE_PESSOAS_PARA_RECEBIMENTO
            // confirmation goes on to close the bill.
            vendaRapidaView.efetuarFechamento = false;
            // When a table split is active, the wording refers to the split movement instead of
            // the table.
            var titulo = vendaRapidaView.desmembramentoMesaAtivo ? "Quantidade de pessoas para o movimento desmembrado" : "Quantidade de pessoas na mesa";
            var info = vendaRapidaView.desmembramentoMesaAtivo ? "Informe o número de pessoas para o movimento desmembrado" : "Confirme o número de pessoas na mesa";
            this.callInput(dcmSpinEdit, titulo, info, Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_RECEBIMENTO, "f0");
        }

        /// <summary>
        /// Public entry for the password prompt of a known employee.
        /// </summary>
        public void callInputPassword(
            string titulo,
            Funcionario func,
            Input_View.TIPO_INPUT tipoInput
            )
        {
            this.callInput(titulo, func, tipoInput);
        }

        /// <summary>
        /// Public entry for the user-and-password prompt; isPermissaoNegativa is passed through
        /// unchanged.
        /// </summary>
        public void callInputUserAndPassword(string titulo, Input_View.TIPO_INPUT tipoInput, Tela permissao, BLL.Tipo tipoPermissao, bool isPermissaoNegativa = false)
        {
            this.callInput(titulo, tipoInput, permissao, tipoPermissao, isPermissaoNegativa);
        }

        /// <summary>
        /// The TEF prompt takes its title and permission from Tela.Cancelar_TEF.
        /// </summary>
        public void callInputTEF(Movimento mov, FormaPagamento fpg, decimal valorPag, bool trocoEmCredito, bool clienteAtraso, bool obrigaCxAberto, decimal troco = 0)
        {
            this.callInput(Tela.Cancelar_TEF.Nome, Input_View.TIPO_INPUT.GERAR_TEF, Tela.Cancelar_TEF, BLL.Tipo.Normal, mov, fpg, valorPag, trocoEmCredito, clienteAtraso, obrigaCxAberto, troco);
        }
        #endregion

        #region Obtem retorno componente input

        /// <summary>
        /// Restores the normal layout: clears the status, hides the input layer and shows the
        /// screens. Both confirm and cancel call it first, so a handler that opens another prompt
        /// leaves that new prompt visible.
        /// </summary>
        public void showLayoutTelas()
        {
            clearResult();
            layInput.Visibility = Visibility.Collapsed;
            grpUserControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same layout restore, then closes the selected-item panel of the sale screen, which must
        /// exist.
        /// </summary>
        public void showLayoutTelasAfterCancelamento()
        {
            clearResult();
            layInput.Visibility = Visibility.Collapsed;
            grpUserControl.Visibility = Visibility.Visible;
            vendaRapidaView.callCloseSelectedItem();
        }

        /// <summary>
        /// Applies the client from the observation step to the sale screen as a delivery with a
        /// zero fee, then runs the normal confirmation. That confirmation dispatches again on the
        /// current type, so the client is passed to the sale screen a second time. Exceptions are
        /// rethrown unchanged to the caller.
        /// </summary>
        public void confirmObsCliente()
        {
            try
            {
                // false is passed as the second argument, as in the delivery client cases.
                vendaRapidaView.informaCliente(inputView.selCliente, false);
                // Zero delivery value; the typed-fee path goes through SOLICITA_VALOR_DELIVERY
                // instead.
                vendaRapidaView.setMovimentoAsDelivery(0);
                // Also restores the layout and resets the barcode field.
                confirmAndCloseInput();
            }
            catch { throw; }
        }

        //Confirma a entrada de dados nos componentes de input, close para avançar para próxima tela 
        public void confirmAndCloseInput()
        {
            #region tryCatch
            // Only the product quantity prompt leaves this true; the finally block passes it to
            // setTxtBarCode.
            bool blnDecimalSeparator = false;
            // Runs before the switch so that cases which open another prompt end with the new
            // prompt shown.
            showLayoutTelas();
            try
            {
                // Sends the value entered in the overlay to the screen that asked for it. Types
                // not listed here only get the layout restore and the barcode reset.
                switch (inputView.Tipo)
                {
                    // Quantity of the product being added, filled through the classification
                    // screen.
                    case Input_View.TIPO_INPUT.INFORMA_QTDE_PRODUTO:
                        vendaRapidaView.classifcMercView.fillQtde();
                        blnDecimalSeparator = true;
                        break;

                    case Input_View.TIPO_INPUT.RECEBIMENTO_VALOR:
                        // Each receipt case first makes sure the receipt panel is loaded before
                        // recebUI is used.
                        vendaRapidaView.verifTelaRecebimentoIsLoaded();
                        vendaRapidaView.recebUI.fillValor();
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA:
                        mesaView.abreMesaOuComandaInformada(inputView.imprimeItensComanda);
                        break;

                    // Paired cases: the direct type and its LIBERA authorization type share one
                    // handler. Nothing happens when the input reports Permitido as false.
                    case Input_View.TIPO_INPUT.CANCELAMENTO_RECEBIMENTO:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_RECEBIMENTO:
                        // Permitido carries the result of the permission or password check made in
                        // the overlay.
                        if (inputView.Permitido)
                        {
                            vendaRapidaView.verifTelaRecebimentoIsLoaded();
                            vendaRapidaView.recebUI.callRemoveFinanceiro(inputView.selFuncionario);
                        }
                        break;

                    case Input_View.TIPO_INPUT.CANCELAMENTO_TODOS_RECEBIMENTOS:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_TODOS_RECEBIMENTOS:
                        if (inputView.Permitido)
                        {
                            vendaRapidaView.verifTelaRecebimentoIsLoaded();
                            vendaRapidaView.recebUI.callRemoveTodosFinanceiros(inputView.selFuncionario);
                        }
                        break;

                    case Input_View.TIPO_INPUT.CANCELAMENTO_COMISSAO_MOVIMENTO:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_MOVIMENTO:
                        if (inputView.Permitido)
                            vendaRapidaView.cancelaComissaoMovimento(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LOGIN:
                        if (inputView.Permitido)
                            loginView.efetuaLogin(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA:
                        if (inputView.Permitido)
                            vendaRapidaView.fechaMesaNaoEfetivada(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_ULTIMO_ITEM:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_QUALQUER_ITEM:
                        if (inputView.Permitido)
                            vendaRapidaView.cancelaItem(inputView.selFuncionario, inputView.permissaoTela);
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS:
                        vendaRapidaView.fillQtdePessoasNaMesa();
                        break;

                    case Input_View.TIPO_INPUT.SEARCH_PRODUTO:
                        vendaRapidaView.callAddItem(inputView.selProduto);
                        break;

                    case Input_View.TIPO_INPUT.SEARCH_PRODUTO_COUVERT:
                        mesaView.habilitaCouvert(inputView.selProduto);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_HABILITAR_PRODUTO_COUVERT:
                        mesaView.callHabilitaCouvert(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_DESABILITAR_PRODUTO_COUVERT:
                        mesaView.callDesabilitaCouvert(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.CANCELAMENTO_COMISSAO_ITEM:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_ITEM:
                        if (inputView.Permitido)
                            vendaRapidaView.cancelaComissaoItem(inputView.selFuncionario);
                        break;

                    // Turns the close flag back on, which
                    // callInputInformaQtdePessoasParaRecebimento had turned off, before the count
                    // is filled.
                    case Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_RECEBIMENTO:
                        vendaRapidaView.efetuarFechamento = true;
                        vendaRapidaView.fillQtdePessoasNaMesa();
                        break;

                    // Weight and price prompts share one path: the quantity is filled into the
                    // variable first, then the item is added with qtdeProduto.
                    case Input_View.TIPO_INPUT.INFORMA_PESO_BALANCA:
                    case Input_View.TIPO_INPUT.INFORMA_VALOR_PRODUTO:
                        // setVariavel: true fills the quantity into the variable that addItem
                        // reads on the next line.
                        vendaRapidaView.classifcMercView.fillQtde(setVariavel: true);
                        vendaRapidaView.addItem(qtdeProduto);
                        break;

                    // Both authorizations lead to the join-tables routine with the authorizing
                    // employee.
                    case Input_View.TIPO_INPUT.LIBERA_JUNTAR_MESAS:
                    case Input_View.TIPO_INPUT.LIBERA_MOVER_PEDIDO_BALCAO_PARA_MESA:
                        if (inputView.Permitido)
                            vendaRapidaView.callJuntarMesas(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_MESA_EM_CONFERENCIA:
                        if (inputView.Permitido)
                            vendaRapidaView.setaMesaEmConferencia(inputView.selFuncionario, true);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_MESA_ASSOCIADA_EM_CONFERENCIA:
                        if (inputView.Permitido)
                            vendaRapidaView.setaMesaAndComandasEmConferencia(inputView.selFuncionario, true);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA:
                        if (inputView.Permitido)
                            vendaRapidaView.setaMesaEmConferencia(inputView.selFuncionario, false);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA_ASSOCIADA:
                        if (inputView.Permitido)
                            vendaRapidaView.setaMesaAndComandasEmConferencia(inputView.selFuncionario, false);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_MOVER_ITENS:
                        if (inputView.Permitido)
                            vendaRapidaView.callMoverItens(inputView.selFuncionario);
                        break;

                    // The number is read from the displayed text; with the "f0" mask this is a
                    // whole number.
                    case Input_View.TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA_PARA_MOVER_ITENS_JUNTAR_MESAS:
                        // int.Parse throws on text that is not an integer; the exception is caught
                        // below and shown.
                        vendaRapidaView.selecionaMesaUI.fillInformaNumeroMesaOuComanda(int.Parse(inputView.spinEdit.DisplayText));
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_MOVER_ITENS:
                        vendaRapidaView.callMoverOuJuntarItens(int.Parse(inputView.spinEdit.DisplayText));
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_QTDE_ADICIONAL:
                        vendaRapidaView.fillQtdeAdicional();
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_OBS_ADICIONAL:
                        vendaRapidaView.fillObsAdicional(false);
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_OBS_ITEM_KIT:
                        vendaRapidaView.fillObsAdicional(true);
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_OBS_MOVIMENTO:
                        vendaRapidaView.fillObsMovimento();
                        break;

                    // All order observation variants save the text and then let the sale screen
                    // continue with the action named by the type.
                    case Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO:
                    case Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_EM_ESPERA:
                    case Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_FECHAR:
                    case Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO:
                    case Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA:
                        vendaRapidaView.saveObsPedidoAndSelectComportamento(inputView.Tipo);
                        break;

                    case Input_View.TIPO_INPUT.SELECIONA_TIPO_ADICIONAL:
                        vendaRapidaView.fillTipoAdicional();
                        break;

                    // Reprints the selected item in the configured print areas as REIMPRIMIR.
                    case Input_View.TIPO_INPUT.LIBERA_REIMPRIMIR_ITEM:
                        if (inputView.Permitido)
                            MovimentoBLL.imprimeItemNasAreasDeImpressao(vendaRapidaView.selObject, vendaRapidaView.selMov_Prod, BLL.TIPO_IMPRESSAO_ITEM.REIMPRIMIR, Login.get.Gourmet.AreasImpressao, false);
                        break;

                    // Plain client selections: the chosen client is passed to the sale screen with
                    // the default second argument.
                    case Input_View.TIPO_INPUT.SEARCH_CLIENTE:
                    case Input_View.TIPO_INPUT.VERIFICA_OBS_CLIENTE:
                    case Input_View.TIPO_INPUT.EDITAR_CLI_FOR:
                        vendaRapidaView.informaCliente(inputView.selCliente);
                        break;

                    // Delivery client selections are passed with false.
                    case Input_View.TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY:
                    case Input_View.TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY:
                    case Input_View.TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY:
                        vendaRapidaView.informaCliente(inputView.selCliente, false);
                        // Unless the fee is configured as SOLICITA_VALOR, the movement becomes a
                        // delivery with a zero fee. Otherwise a fee prompt opens, and its
                        // confirmation completes the delivery.
                        if (!Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega.Equals((int)Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.SOLICITA_VALOR))
                            vendaRapidaView.setMovimentoAsDelivery(0);
                        else
                            callInputSolicitaValorDelivery(vendaRapidaView.selObject);
                        break;

                    case Input_View.TIPO_INPUT.APLICA_DESCONTO_ITEM:
                        vendaRapidaView.aplicaDescontoItem();
                        break;

                    case Input_View.TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO:
                        vendaRapidaView.aplicaDescAcrescMovimento();
                        break;

                    case Input_View.TIPO_INPUT.ENTRADA_CAIXA:
                        mesaView.entradaCaixa(inputView.spinEdit.getDecimalValue());
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_ENTRADA_CAIXA:
                        if (inputView.Permitido)
                            mesaView.callEntradaCaixa(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.RETIRADA_CAIXA:
                        mesaView.retiradaCaixa(inputView.spinEdit.getDecimalValue());
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_RETIRADA_CAIXA:
                        if (inputView.Permitido)
                            mesaView.callRetiradaCaixa(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_ABRIR_GAVETA:
                        if (inputView.Permitido)
                            mesaView.abrirGaveta(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_RESUMO_CAIXA:
                        if (inputView.Permitido)
                            Financeiro_Caixa_MovBLL.printResumoCaixa(inputView.selFuncionario);
                        break;

                    // After authorization, the justification prompt opens and carries the
                    // authorizing employee.
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_NFCE:
                        if (inputView.Permitido)
                            callInputJustificarCancelNFCe(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CFE:
                        if (inputView.Permitido)
                            vendaRapidaView.cancelaCFe(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_TAXA_DELIVERY:
                        if (inputView.Permitido)
                            vendaRapidaView.callCancelarTaxaDelivery(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY:
                        if (inputView.Permitido)
                            vendaRapidaView.callCancelarDelivery(inputView.selFuncionario);
                        break;

                    // After a client is chosen, the credit value prompt opens for that client.
                    case Input_View.TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO:
                    case Input_View.TIPO_INPUT.EDITAR_CLI_FOR_GERAR_CREDITO:
                        // selCliente of the current input is carried into the new prompt's title
                        // and its client field.
                        callInputGerarCreditoCliente(inputView.selCliente);
                        break;

                    case Input_View.TIPO_INPUT.GERAR_CREDITO_CLIENTE:
                        // The credit value is parsed from the displayed text with the current
                        // culture.
                        mesaView.gerarCreditoCliente(decimal.Parse(inputView.spinEdit.DisplayText), inputView.selCliente);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_GERAR_CREDITO_CLIENTE:
                        if (inputView.Permitido)
                            mesaView.callGerarCreditoCliente(inputView.selFuncionario);
                        break;

                    // Pays with client credit; the amount comes from the credit panel inside the
                    // overlay.
                    case Input_View.TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE:
                        vendaRapidaView.verifTelaRecebimentoIsLoaded();
                        // valorPago is cast to decimal before being passed to the receipt panel.
                        vendaRapidaView.recebUI.efetuaPagamentoBD((decimal)inputView.credClienteUI.valorPago);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CONSULTAR_MOVIMENTOS:
                        if (inputView.Permitido)
                            mesaView.buscaVendas();
                        break;

                    case Input_View.TIPO_INPUT.JUSTIFICAR_CANCELAMENTO_NFCE:
                        vendaRapidaView.cancelaNFCe(inputView.txtObs.Text, inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_DESEFETIVAR_MOVIMENTO:
                        if (inputView.Permitido)
                            vendaRapidaView.desefetivarMovimento(inputView.selFuncionario);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY_TELA_GERENCIAR_DELIVERY:
                        if (inputView.Permitido)
                            deliveryManagementView.cancelaDelivery(inputView.selFuncionario);
                        break;

                    // The delivery is cancelled only when the answer is Sim; any other answer does
                    // nothing.
                    case Input_View.TIPO_INPUT.CONFIRMA_CANCELAR_DELIVERY:
                        if (inputView.simNaoInformado.Equals(SimNao.Sim))
                            deliveryManagementView.callCancelaDelivery();
                        break;

                    case Input_View.TIPO_INPUT.GERAR_TEF:
                        vendaRapidaView.verifTelaRecebimentoIsLoaded();
                        vendaRapidaView.recebUI.salvaPagamento();
                        break;

                    case Input_View.TIPO_INPUT.RETIRADA_COM_CONTA:
                        mesaView.retiradaCaixaComContaPaga(inputView.selFornecedor, inputView.selPlanoConta, inputView.txtDescricao.Text, inputView.txtValorTotal.getDecimalValue());
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_RETIRADA_CAIXA_COM_CONTA:
                        if (inputView.Permitido)
                            mesaView.callRetiradaCaixaComContaPaga(inputView.selFuncionario);
                        break;

                    // After authorization, the order flow starts again through the observation
                    // gate, using the current movement.
                    case Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO:
                        if (inputView.Permitido)
                            callNewPedido(vendaRapidaView.selObject);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_ACESSAR_PEDIDO_EM_ESPERA:
                        if (inputView.Permitido)
                            callTelaPedidosEmEspera(vendaRapidaView.selObject);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_AO_BUSCAR_VENDA:
                        if (inputView.Permitido)
                            callOpenBuscarVendas(vendaRapidaView.selObject);
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_LANCAMENTO:
                        if (inputView.Permitido)
                            vendaRapidaView.closeAndRetornaInicio();
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_INICIO:
                        if (inputView.Permitido)
                            vendaRapidaView.callLogin();
                        break;

                    // Opens the sale screen for the table selected on the table screen; Permitido
                    // is not checked here.
                    case Input_View.TIPO_INPUT.LIBERA_ABRIR_MESA:
                        callVendaRapidaUI(mesaView.selObject);
                        break;

                    // Re-runs the initial setup of the sale screen with its selected table.
                    case Input_View.TIPO_INPUT.LIBERA_ABRIR_MESA_SEARCH_COMANDA:
                        vendaRapidaView.configInicial(vendaRapidaView.selMesa);
                        break;

                    // Reached from callOpenNewPedido's password prompt and opens the empty order.
                    case Input_View.TIPO_INPUT.LIBERA_ABRIR_PEDIDO:
                        callVendaRapidaUI();
                        break;

                    // Both repeat variants use the typed value, as a quantity or as a weight.
                    case Input_View.TIPO_INPUT.INFORMA_QTDE_REPETIR_PRODUTO:
                    case Input_View.TIPO_INPUT.INFORMA_PESO_BALANCA_REPETIR_PRODUTO:
                        callInformaQtdeRepetirProduto();
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CONSULTA_NOTAS_EM_CONTINGENCIA:
                        if (inputView.Permitido)
                            this.callTelaNotasContingencia();
                        break;

                    // Both reservation types end in the sale screen's reservation check.
                    case Input_View.TIPO_INPUT.RESERVA_MESA:
                    case Input_View.TIPO_INPUT.LIBERA_RESERVA_MESA:
                        vendaRapidaView.checkReservaMesa();
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_PERMISSAO_RESERVAR_MESA:
                    case Input_View.TIPO_INPUT.LIBERA_PERMISSAO_EDITAR_RESERVA_MESA:
                        if (inputView.Permitido)
                            callInputReservaMesa();
                        break;

                    // After authorization, the overlay itself starts the reservation release.
                    case Input_View.TIPO_INPUT.LIBERA_PERMISSAO_FINALIZAR_RESERVA_MESA:
                        if (inputView.Permitido)
                            inputView.callLiberaReservaMesa();
                        break;

                    case Input_View.TIPO_INPUT.INFORMA_VALOR_FRETE:
                        vendaRapidaView.informaValorFretePrerecebimento(inputView.spinEdit.getDecimalValue());
                        break;

                    case Input_View.TIPO_INPUT.SOLICITA_VALOR_DELIVERY:
                        vendaRapidaView.setMovimentoAsDelivery(inputView.spinEdit.getDecimalValue());
                        break;

                    case Input_View.TIPO_INPUT.LIBERA_CANCELAR_TRANSITO_DELIVERY:
                        if (inputView.Permitido)
                            vendaRapidaView.callCancelTransitoDelivery();
                        break;

                    // The authorization result is passed as the flag that enables delivery area
                    // editing for the stored delivery client.
                    case Input_View.TIPO_INPUT.CADASTRAR_AREA_ENTREGA:
                        this.callInputEditClienteToDelivery(this.clienteDelivery, inputView.Permitido);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from any case are shown in the status bar and not rethrown.
                setResult(ex);
            }
            finally
            {
                // Runs even after an error, so the barcode field of an existing sale screen is
                // always reset.
                if (vendaRapidaView != null)
                    this.vendaRapidaView.setTxtBarCode(false, true, true, blnDecimalSeparator);
            }
            #endregion
        }
        #endregion

        #region acoes
        /// <summary>
        /// Repeats the selected item with the quantity typed in the overlay. A non-fractional
        /// product is created again with its related items in one transaction. A fractional one
        /// goes through addItem. The item list and total are then refreshed and the selected-item
        /// panel closed. Validation errors propagate to confirmAndCloseInput.
        /// </summary>
        private void callInformaQtdeRepetirProduto()
        {
            try
            {
                // Throws when the selected item cannot be repeated, before anything is created.
                Movimento_ProdutoBLL.isValidForRepetirItem(vendaRapidaView.selMov_Prod);
                // Decides between the transactional copy and the normal add path.
                var isFracionado = vendaRapidaView.selMov_Prod.Produto.Fracionado;
                // The non-fractional path passes the typed quantity with no price table.
                if (!isFracionado)
                    Movimento_ProdutoBLL.createMovProdWithRelacionadosTransaction(vendaRapidaView.selMov_Prod, vendaRapidaView.selObject, null, vendaRapidaView.principal.inputView.spinEdit.getDecimalValue(), isOpenQuanTemp: true, tabela_preco: null, forceAddItemRoot: false);
                else
                    vendaRapidaView.addItem(vendaRapidaView.principal.inputView.spinEdit.getDecimalValue());
                // The refresh runs for both paths.
                vendaRapidaView.fillItens();
                vendaRapidaView.fillValorTotalVenda();
                vendaRapidaView.callCloseSelectedItem();
            }
            catch { throw; }
        }

        /// <summary>
        /// Opens the contingency documents window as a modal dialog owned by this window.
        /// </summary>
        public void callTelaNotasContingencia()
        {
            using (var f = new ContingenciaUI(false, false, Keys.TIPO.Responsavel_Tecnico))
            {
                f.Owner = this;
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Closes the input overlay without applying the value. Some types restore the theme they
        /// came from, and a cancelled item discount recalculates the commission. The barcode field
        /// is always reset with the decimal separator off.
        /// </summary>
        public void cancelAndCloseInput()
        {
            showLayoutTelas();
            try
            {
                // Types not listed only get the layout restore and the barcode reset.
                switch (inputView.Tipo)
                {
                    case Input_View.TIPO_INPUT.CANCELAMENTO_RECEBIMENTO:
                    case Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_RECEBIMENTO:
                        this.changeTheme(Entity.Enumerators.Theme.Green);
                        break;

                    // Cancelling an item discount still recalculates the selected item's
                    // commission.
                    case Input_View.TIPO_INPUT.APLICA_DESCONTO_ITEM:
                        vendaRapidaView.recalculaComissaoItemSelecionado();
                        break;

                    // The movement observation returns to the TealAccordion theme instead of the
                    // default.
                    case Input_View.TIPO_INPUT.INFORMA_OBS_MOVIMENTO:
                        this.changeTheme(Entity.Enumerators.Theme.TealAccordion);
                        break;
                }
            }
            catch (Exception ex)
            {
                setResult(ex);
            }
            finally
            {
                // Always false here, unlike the confirm path, which sets it for product quantity.
                if (vendaRapidaView != null)
                    this.vendaRapidaView.setTxtBarCode(false, true, true, blnDecimalSeparator: false);
            }
        }
        #endregion
        #region timer
        /// <summary>
        /// Creates the idle-clear timer once. The interval and Tick handler are set only when the
        /// configured minutes are positive; for example, 5 gives a five-minute interval. With 0 or
        /// less, the timer exists without a handler, and runTimer never starts it.
        /// </summary>
        public void configTimer()
        {
            // Later calls return without changes, so a change in configuration does not reach an
            // existing timer.
            if (timer == null)
            {
                timer = new DispatcherTimer();
                // Configured minutes between automatic clears.
                int iMinTimer = Login.get.Gourmet.Intervalo_Em_Minutos_Para_Limpar;
                // Without this guard, a zero interval would make the timer fire continuously.
                if (iMinTimer > 0)
                {
                    timer.Interval = new TimeSpan(0, iMinTimer, 0);
                    timer.Tick += new EventHandler(OnTimedEvent);
                }
            }
        }

        /// <summary>
        /// Restarts the idle countdown from zero when clearing is enabled, the interval is positive
        /// and the timer exists. Stop followed by Start resets the elapsed time.
        /// </summary>
        public void runTimer()
        {
            if (Login.get.Gourmet.Permite_Limpar_Pedido
                    && Login.get.Gourmet.Intervalo_Em_Minutos_Para_Limpar > 0
                    && timer != null)
            {
                // Stopping first makes the next tick come a full interval from now.
                timer.Stop();
                timer.Start();
            }
        }

        /// <summary>
        /// Fires after the idle interval. The order is cleared by opening a fresh sale screen only
        /// when the screen is loaded and the extra-options, conference, receipt, selected-item and
        /// table-selection panels and the input overlay are all closed, and a salesperson or a
        /// table has been chosen. Otherwise the countdown restarts. Exceptions are shown with an
        /// "Erro:" prefix.
        /// </summary>
        public void OnTimedEvent(Object sender, EventArgs e)
        {
            try
            {
                // Stays false unless every condition in the nested checks holds.
                bool limparTela = false;
                // Each nested check stops at the first open panel, leaving limparTela false.
                if (vendaRapidaView.IsLoaded)
                    if (!vendaRapidaView.layOutrasOpcoes.Visibility.Equals(System.Windows.Visibility.Visible))
                        if (!vendaRapidaView.layMesaEmConferencia.Visibility.Equals(System.Windows.Visibility.Visible)
                                && !vendaRapidaView.layClassMercadReceb.Children.Contains(vendaRapidaView.recebUI))
                            if (!vendaRapidaView.laySelectedItem.Visibility.Equals(System.Windows.Visibility.Visible))
                                if (vendaRapidaView.selecionaMesaUI == null
                                        || !vendaRapidaView.selecionaMesaUI.Visibility.Equals(System.Windows.Visibility.Visible))
                                    if (!inputView.Visibility.Equals(Visibility.Visible) || !inputView.IsVisible)
                                        limparTela = !vendaRapidaView.selVendedor.Codigo.Equals(0) || !vendaRapidaView.selMesa.Ide.Equals(Guid.Empty);
                // When nothing is open and the order has a salesperson or a table, the screen is
                // cleared.
                if (limparTela)
                {
                    // The timer is stopped here; it runs again only when runTimer is called.
                    timer.Stop();
                    callVendaRapidaUI();
                }
                else
                    runTimer();
            }
            catch (Exception ex)
            {
                // The countdown is not restarted after an error.
                setResult("" +
                    "Erro: " + ex.getExceptionMessage());
            }
        }
        #endregion

        #region config e checagem de registro e liberação
        /// <summary>
        /// Loads the Gourmet configuration, then fills the footer with branch, serial, version
        /// name, database source and today's date. The sequence, financial, print and release items
        /// are hidden until setIconsFooter shows them. Errors are shown but not rethrown, so the
        /// constructor continues.
        /// </summary>
        public void setConfig()
        {
            try
            {
                #region verifica se as configurações dentro do gourmet estão OK, caso não retorn caminho inválido ----------------------
                // If this throws, the footer stays unfilled and the message is shown.
                Gourmet_ConfigBLL.setConfig();
                #endregion
                // The application version is copied into the login context.
                Login.get.AppVersion = MibeVio.App.Version;
                this.bFilial.Content = "Filial " + Login.get.Filial.Codigo.ToString();
                this.bSerial.Content = KeysBLL.getSerial().Serie;
                this.bVersion.Content = MibeVio.App.Version_CodeName;
                this.bDatabase.Content = ArqID.getArqIdDataSource();
                this.bData.Content = DateTime.Now.ToShortDateString();
                // These footer items stay hidden until a movement is passed to setIconsFooter.
                this.bSeq.IsVisible = false;
                this.bFinanceiro.IsVisible = false;
                this.bPrint.IsVisible = false;
                this.bLiberar.IsVisible = false;
            }
            catch (Exception ex)
            {
                // Errors here are not rethrown, so the constructor goes on with the default
                // configuration state.
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Validates the general and technical-responsible serials and then checks seats. When the
        /// number of networks for the technical-responsible key is not greater than the active
        /// users count, the active users window opens and the current user is not registered. For
        /// example, 2 networks and 2 active users open the window, while 3 and 2 register the
        /// current user. Exceptions close the splash and are rethrown.
        /// </summary>
        public void validSerial()
        {
            // Cleared when the seat limit is reached, so the current user is not inserted.
            bool blnShowSerial = true;
            // Can be called when no splash is showing, so one is opened first.
            if (!DXSplashScreen.IsActive)
                DXSplashScreen.Show<MibeVio.SplashScreen_View>();
            DXSplashScreen.SetState("Validando Serial...");
            try
            {
                KeysBLL.validSerial();
                KeysBLL.validSerial(Keys.TIPO.Responsavel_Tecnico);
                #region checa se responsavel tecnico possui soh um caixa com o mesmo serial ativo
                // The comparison is "not greater than", so an equal count also opens the window.
                if (!(KeysBLL.countRedes(Keys.TIPO.Responsavel_Tecnico, 0) >
                        Usuarios_AtivosBLL.countItems(Keys.TIPO.Responsavel_Tecnico)))
                {
                    blnShowSerial = false;
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    // Modal window listing the active users, shown after the splash is closed.
                    var telaUsuariosAtivos = new Usuarios_AtivosUI(Keys.TIPO.Responsavel_Tecnico);
                    telaUsuariosAtivos.ShowDialog();
                }
                #endregion
                // Registers this workstation as an active user only when a seat was free.
                if (blnShowSerial)
                    Usuarios_AtivosBLL.insertCurrent(Keys.TIPO.Responsavel_Tecnico, 0, "");
            }
            catch (Exception)
            {
                // The splash is closed before rethrowing, so the caller's error is not hidden
                // behind it.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                throw;
            }
        }

        /// <summary>
        /// Checks the registration countdown. Any value of -1 or more closes the splash and opens
        /// the registration window with that value; values below -1 skip it. Either kind of
        /// exception shows the message with a shutdown notice and shuts the application down.
        /// </summary>
        public void checandoRegistro()
        {
            if (!DXSplashScreen.IsActive)
                DXSplashScreen.Show<MibeVio.SplashScreen_View>();
            DXSplashScreen.SetState("Checando Registro...");
            try
            {
                // The registration count, read from KeysBLL.
                int registro = KeysBLL.countDiasParaRegistro();
                // Example: -1 opens the window and -2 does not.
                if (!(registro < -1))
                {
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    RegistroUI telaRegistro = new RegistroUI(registro);
                    telaRegistro.ShowDialog();
                }
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                setResult(ex.getExceptionMessage() + " " +
                    "\nO sistema será encerrado.");
                // Business exceptions and other exceptions are handled the same way.
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                setResult(ex.getExceptionMessage() + " " +
                    "\nO sistema será encerrado.");
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Checks the usage release. Values above 7 do nothing. Values of 7 or less close the
        /// splash and show the warning when the negative-permission check for the expiry notice
        /// returns true, or always when the value is negative. Either kind of exception shows the
        /// message and shuts down. The splash is closed at the end in every case.
        /// </summary>
        public void checandoLiberacao()
        {
            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState("Verificando liberação de uso");
            try
            {
                // Days of release, read from KeysBLL.
                int liberacao = KeysBLL.countDias_Liberacao();
                // Example: 3 with the check returning false shows nothing, while -2 always shows
                // the warning.
                if (!(liberacao > 7))
                {
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                    // A negative value forces the warning even when the check returns false.
                    if (CommonBLL.valPermissaoNegativaBoolean(Tela.Nao_Exibir_Aviso_Vencimento, BLL.Tipo.Normal) || liberacao < 0)
                    {
                        // The warning receives the day count unchanged.
                        var liberacaoView = new Liberacao_AvisoUI(liberacao); //0, no last day, < 0 vencido
                        liberacaoView.ShowDialog();
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                setResult(ex.getExceptionMessage() + " " +
                    "\nO sistema será encerrado.");
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                setResult(ex.getExceptionMessage() + " " +
                    "\nO sistema será encerrado.");
                System.Windows.Application.Current.Shutdown();
            }
            // Runs after either path, so the splash is closed even when no dialog opened.
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }
        #endregion

        /// <summary>
        /// Shows footer details for a movement: sequence, document situation and number, financial
        /// posting, and release. Each item is shown only when its condition holds, but every text
        /// is still built, so Dados_NFe and Liberou_User are read even for an empty movement.
        /// </summary>
        public void setIconsFooter(Movimento selObject)
        {
            // An empty Ide hides the sequence; the tooltip still gets the Ide text, which the
            // double-click handler copies.
            this.bSeq.IsVisible = !selObject.Ide.Equals(Guid.Empty);
            this.bSequencia.ToolTip = selObject.Ide.ToString();
            this.bSequencia.Content = selObject.Sequencia.ToString();
            // The print item appears only when a document number above zero exists.
            this.bPrint.IsVisible = selObject.Dados_NFe.Numero_Nota > 0 ? true : false;
            this.bPrt.Content = selObject.Dados_NFe.NFe_Situacao + " - " + selObject.Dados_NFe.Numero_Nota.ToString();
            this.bFinanceiro.IsVisible = selObject.EfetivadoFinanceiro;
            this.bFinanc.Content = "Efetivado em " + selObject.EfetivadoFinanceiroData.ToShortDateString() + " por " + selObject.EfetivadoFinanceiroPor.ToString();
            this.bLiberar.IsVisible = selObject.Liberou_Saida;
            this.bLiberarVenda.Content = "Saída liberada por " + selObject.Liberou_User.Apelido;
        }


        /// <summary>
        /// Copies the tooltip text, which is the movement Ide, to the clipboard.
        /// </summary>
        private void bSequencia_ItemDoubleClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            Clipboard.SetText(this.bSequencia.ToolTip.ToString());
        }
        #region TempoContingencia

        #region ReutilizableCode
        /// <summary>
        /// The &amp;&amp; conditions bind before ?:. When the sale screen is visible with a loaded
        /// movement that is in the list (or no list is given), the result is whether that movement
        /// is finished; in every other case it is true. Example: movement X is open and not
        /// finished; a list containing X gives false, and a list without X gives true.
        /// </summary>
        public bool isValidChangeStatusDelivery(List<Movimento> movimentos = null)
            => this.vendaRapidaView != null && this.vendaRapidaView.IsVisible && !this.vendaRapidaView.selObject.Ide.isEmpty() && (movimentos == null || movimentos.Any(i => i.Ide.Equals(this.vendaRapidaView.selObject.Ide))) ? this.vendaRapidaView.selObject.Ide.isNotEmpty() && this.vendaRapidaView.selObject.isEfetivado() : true;

        /// <summary>
        /// Updates the remaining-time label and reports whether contingency mode is still active.
        /// Remaining time is the configured hours minus the time since HoraModoContingencia.
        /// Example: a 2-hour setting started 90 minutes ago shows "00:30h" and returns true. When
        /// the mode is off or the time has run out, it resets the start date, hides the label and
        /// returns false.
        /// </summary>
        public bool modoContingencia()
        {
            // The configured contingency length in hours.
            TimeSpan horasEmContingencia = TimeSpan.FromHours(Login.get.Gourmet.Timer_Modo_Contingencia);
            TimeSpan horasPassadas = (DateTime.Now - HoraModoContingencia);
            TimeSpan temp = horasEmContingencia - horasPassadas;
            // The label is written before the checks, on every call.
            this.bContingencia.Content = temp.ToString(@"hh\:mm") + "h";
            // Covers both the mode never having been started and the time having run out.
            if (HoraModoContingencia == new DateTime(1900, 1, 1) || temp <= TimeSpan.Zero)
            {
                HoraModoContingencia = new DateTime(1900, 1, 1);
                this.bContingencia.IsVisible = false;
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Altera sendo executado ou aborta contingencia
        /// </summary>
        public void toggleModoContingencia()
        {
            // Configured length, used only for the initial label.
            TimeSpan horasEmContingencia = TimeSpan.FromHours(Login.get.Gourmet.Timer_Modo_Contingencia);
            try
            {
                // Throws ExceptionFP when no length is configured; the message is shown below and
                // nothing changes.
                isValidModoContingencia();
                // Off: the mode starts now with the full configured time shown and the one-minute
                // timer running. On: it ends at once and the timer stops.
                if (HoraModoContingencia == new DateTime(1900, 1, 1))
                {
                    HoraModoContingencia = DateTime.Now;
                    this.bContingencia.IsVisible = true;
                    this.bContingencia.Content = horasEmContingencia.ToString(@"hh\:mm") + "h";
                    setTimer();
                }
                else
                {
                    // Switching off manually restores the "off" date at once, without waiting for
                    // the countdown.
                    HoraModoContingencia = new DateTime(1900, 1, 1);
                    this.bContingencia.IsVisible = false;
                    stopTimer();
                }
            }
            catch (Exception ex)
            {
                setResult(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Rejects a zero contingency length; toggleModoContingencia calls it before changing
        /// anything.
        /// </summary>
        public void isValidModoContingencia()
        {
            if (Login.get.Gourmet.Timer_Modo_Contingencia == 0)
                throw new ExceptionFP("Tempo em contingência não configurado.");
        }
        #endregion

        #region Timer
        /// <summary>
        /// Creates and starts a new one-minute timer that refreshes the contingency label through
        /// modoContingencia.
        /// </summary>
        private void setTimer()
        {
            aTimer = new DispatcherTimer();
            aTimer.Tick += new EventHandler(aTimer_Tick);
            // One-minute ticks match the hh:mm precision of the label.
            aTimer.Interval = new TimeSpan(0, 1, 0);
            aTimer.Start();
        }
        /// <summary>
        /// Stops the timer that the last setTimer call created.
        /// </summary>
        private void stopTimer()
        {
            aTimer.Stop();
        }
        /// <summary>
        /// Each tick recomputes the remaining time and hides the label once it reaches zero.
        /// </summary>
        private void aTimer_Tick(object source, EventArgs e)
        {
            modoContingencia();
        }
        #endregion
        #endregion
        /// <summary>
        /// Opens the sale screen for the movement's Ide.
        /// </summary>
        public void fillMovimento(Movimento mov)
            => this.callVendaRapidaUI(mov.Ide);

        /// <summary>
        /// Yes/No question over this window with an empty caption; returns true only when Yes is
        /// clicked.
        /// </summary>
        public bool callMensagemYesNo(string mensagem)
                => DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this),
                                                            string.Empty,
                                                            mensagem,
                                                            System.Windows.MessageBoxButton.YesNo,
                                                            System.Windows.MessageBoxImage.Question,
                                                            System.Windows.MessageBoxResult.None,
                                                            System.Windows.MessageBoxOptions.None)
                            .Equals(System.Windows.MessageBoxResult.Yes);

        /// <summary>
        /// Information box with an OK button over this window, using the same empty caption.
        /// </summary>
        public bool callMensagemInformacao(string mensagem)
            => DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this),
                                                                        string.Empty,
                                                                        mensagem,
                                                                        System.Windows.MessageBoxButton.OK,
                                                                        System.Windows.MessageBoxImage.Asterisk,
                                                                        System.Windows.MessageBoxResult.None,
                                                                        System.Windows.MessageBoxOptions.None)
                .Equals(System.Windows.MessageBoxResult.Yes);

        /// <summary>
        /// Sends or reprints the fiscal document of a saved movement. An empty or pending situation
        /// loads the items once, sends through the send dialog and takes back the updated movement.
        /// An authorized NFC-e or CF-e is reprinted. Any other situation throws. Afterwards, the
        /// client credit receipt check runs for the current cash session.
        /// </summary>
        public void sendDfe(Movimento selMovimento, Movimento_NFe.MODELO modeloDfe, bool printSeq = false)
        {
            // A movement that has not been saved cannot be sent.
            if (selMovimento.Ide.isNotEmpty())
            {
                selMovimento.setTipo_NFe_Emissao = modeloDfe;
                // An empty situation is treated the same as PENDENTE.
                if (selMovimento.Dados_NFe.NFe_Situacao.isEmpty()
                            || selMovimento.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription()))
                {
                    // Items_Carregados is set before filling, so the items are loaded only once
                    // per movement object.
                    if (!selMovimento.Items_Carregados)
                    {
                        selMovimento.Items_Carregados = true;
                        MovimentoBLL.fillProdutosToGourmet(selMovimento);
                    }
                    // modoContingencia() is evaluated here, which also refreshes the contingency
                    // label. The dialog closes itself when done, and printing follows the
                    // NaoImprimirNFCeAuto setting.
                    var sendNFe = new SaidaUI_EnviarNFe(selMovimento, autoclose: true, naoimprimir: Login.get.Gourmet.NaoImprimirNFCeAuto, print_chave_acesso: false, modoContingencia(), multiNf: false, printSeq, enviarEmailAutomatico: false, forceCloseOnEnd: false); //envia NFCe, ja imprimindo
                    sendNFe.ShowDialog();
                    // The dialog's copy of the movement replaces the local reference, so the
                    // credit check below sees the result of sending.
                    selMovimento = sendNFe.selObject;
                }
                else if (new string[] { Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription(), Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription() }.Contains(selMovimento.Dados_NFe.NFe_Situacao))
                {
                    // Authorized documents of other models are not reprinted.
                    if (selMovimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.NFCe))
                        TicketBLL.printNfce(selMovimento, false);
                    else
                    if (selMovimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.CFe))
                        TicketBLL.printCfe(selMovimento, false);
                }
                else
                    throw new ExceptionFP("Documento fiscal deve estar autorizado para impressão");
                // Runs after sending or reprinting, with the current cash movement from the login.
                MovimentoBLL.checkPrintComprovanteCreditoCliente(selMovimento, Login.get.CaixaMov);
            }
            else
                throw new ExceptionFP("Encontre ou grave uma sequência antes");
        }

        /// <summary>
        /// Finishes the returned deliveries in one transaction and then sends their fiscal
        /// documents. The splash is hidden on any outcome and exceptions are rethrown.
        /// </summary>
        public void callConfirmRetornoDelivery(List<Movimento> listMovimentos)
        {
            try
            {
                // The splash stays up while the deliveries are being finished.
                App.setSplashScreen("Efetivando entregas...", true);
                // The list returned by the transaction replaces the input, so documents are sent
                // from the updated movements.
                listMovimentos = MovimentoBLL.efetivarDeliveryTransaction(listMovimentos, false, true);
                sendDfeFromMovimentos(listMovimentos);
            }
            catch
            {
                // On failure the splash is hidden here and again in finally; both run.
                App.hideSplashScreen();
                throw;
            }
            finally
            {
                // Reached on success and on failure alike.
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// For each finished movement, NFC-e is tried before CF-e. A document is sent rallenorlly
        /// only if the branch is set to print that model rallenorlly, or a payment method asks
        /// for it to be sent.
        /// </summary>
        void sendDfeFromMovimentos(List<Movimento> listMovimentos)
        {
            // Situations that still allow sending: empty and PENDENTE. This local list shadows the
            // status field.
            var status = new List<string>() { string.Empty, Movimento_NFe.SITUACAO.PENDENTE.toStringDescription() };
            // Movements that are not finished, or whose document is already past those situations,
            // are skipped.
            foreach (Movimento m in listMovimentos)
            {
                // Only one model is sent per movement; CF-e is considered only when the NF-C-e
                // condition fails.
                if (m.Efetivado && status.Contains(m.NFCe.NFe_Situacao) &&
                        (Login.get.Gourmet.ImprimeMovAuto.Equals((int)Entity.Enumerators.TipoImpressaoRallenorMovimento.SOMENTE_NFCE) ||
                                m.FinanceiroOnlyAtivos.Where(i => i.Forma_Pagamento.SelfSendNfce).Any()))
                    this.sendDfe(m, Movimento_NFe.MODELO.NFCe, true);
                else
                    if (m.Efetivado && status.Contains(m.CFe.NFe_Situacao) &&
                            (Login.get.Gourmet.ImprimeMovAuto.Equals((int)Entity.Enumerators.TipoImpressaoRallenorMovimento.SOMENTE_CFE) ||
                                    m.FinanceiroOnlyAtivos.Where(i => i.Forma_Pagamento.SelfSendCfe).Any()))
                    this.sendDfe(m, Movimento_NFe.MODELO.CFe, true);
            }
        }

        /// <summary>
        /// Prints the check ticket for each movement, reloading each by Ide. An empty list shows
        /// "Nenhum item encontrado.". The first failure stops the loop and is shown, so later
        /// movements are not printed; for example, cancelling the printer dialog on the second of
        /// three prints only the first.
        /// </summary>
        public void printConferenciaFromList(List<Movimento> listMovimentos)
        {
            try
            {
                // Thrown so the catch below shows the empty-list message.
                if (!listMovimentos.Any())
                    throw new ExceptionFP("Nenhum item encontrado.");

                // The reloaded movement is passed to printing instead of the list item.
                foreach (var i in listMovimentos)
                    this.printConferencia(MovimentoBLL.get(i.Ide));
            }
            catch(Exception e)
            {
                this.setResult(e);
            }
        }

        /// <summary>
        /// Keeps a single delivery monitor: an open one is activated, and otherwise a new one is
        /// created, stored in monitorDeliveryUi and shown as a modeless window. Errors are shown in
        /// the status bar.
        /// </summary>
        public void callMonitorDelivery()
        {
            try
            {
                // Searches all of the application's open windows, not only those owned by this
                // one.
                var monitorAberto = System.Windows.Application.Current.Windows.OfType<MonitorDeliveryUI>().FirstOrDefault();
                if (monitorAberto == null)
                {
                    // The new monitor is also kept in the monitorDeliveryUi field.
                    using (var novoMonitor = monitorDeliveryUi = new MonitorDeliveryUI(this))
                    {
                        monitorDeliveryUi.Show();
                    }
                }
                else
                    monitorAberto.Activate();
            }
            catch (Exception e)
            {
                this.setResult(e);
            }
        }

        /// <summary>
        /// Centers the window horizontally on the primary screen, only in semi-maximized mode and
        /// only when the window is narrower than the screen. Example: a 1920 screen and a 1280
        /// window give Left = 320. The vertical position is not changed.
        /// </summary>
        public void centerOnScreen()
        {
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double windowWidth = this.Width;

            // Both conditions must hold; otherwise the position stays as it is.
            if (Login.get.Gourmet.Modo_AberturaGourmet.Equals((int)Entity.Configs.Gourmet_Config.MODO_ABERTURA.ABERTURA_SEMI_MAXIMIZADO)
                    && windowWidth < screenWidth)
            {
                // Half of the free width goes on each side.
                var left = (screenWidth - windowWidth) / 2;
                this.Left = left;
            }
        }

        /// <summary>
        /// Public overload that shows any control in the input layer. A Venda_RapidaUI is not
        /// hosted there; the existing sale screen is shown in the main layer instead, and the
        /// instance passed in is not used. Unlike the private overload, it changes neither the
        /// theme nor the status text.
        /// </summary>
        public void configInputView(UserControl userControl)
        {
            this.grpUserControl.Visibility = Visibility.Collapsed;
            this.layInput.Visibility = Visibility.Visible;
            this.layInput.Children.Clear();
            // For a sale screen the input layer is left empty and hidden again by
            // showVendaRapidaUI.
            if (userControl is Venda_RapidaUI)
                this.showVendaRapidaUI();
            else
                this.layInput.Children.Add(userControl);
        }

        /// <summary>
        /// Puts the existing sale screen back in the main layer. Its auxiliary panels are closed
        /// first, and the input layer is hidden.
        /// </summary>
        public void showVendaRapidaUI()
        {
            this.grpUserControl.Visibility = Visibility.Visible;
            this.layInput.Visibility = Visibility.Collapsed;
            // Closes the sale screen's auxiliary panels before re-hosting it.
            this.vendaRapidaView.callCloseTelasAuxiliares();
            this.grpUserControl.Children.Clear();
            this.grpUserControl.Children.Add(vendaRapidaView);
        }

        /// <summary>
        /// Changes the operation of the current movement. The stock check flag is the inverse of
        /// ProdSemEstoque. If the movement ends up finished, the next screen follows AposEfetivar:
        /// INICIO returns to the table screen, MANTER_MESA reopens the movement with
        /// finished-movement buttons, and FINALIZAR_MESA reopens the sale screen for its table.
        /// Other values only restore the layout. An unfinished movement returns to the sale screen.
        /// Errors are shown.
        /// </summary>
        public void callChangeOperacao(int codOperacao)
        {
            try
            {
                // The final argument true is passed unchanged to changeOperacao.
                MovimentoBLL.changeOperacao(this.vendaRapidaView.selObject, OperacaoBLL.get(codOperacao), !Login.get.Gourmet.ProdSemEstoque, true);
                // Efetivado is read after the change, since changing the operation may finish the
                // movement.
                if (this.vendaRapidaView.selObject.Efetivado)
                {
                    this.showLayoutTelas();
                    // Each AposEfetivar value leads to a different screen; values not listed leave
                    // just the restored layout.
                    if (Login.get.Gourmet.AposEfetivar.Equals((int)Entity.Configs.Gourmet_Config.APOS_EFETIVAR.INICIO))
                        this.callMesaSearch();
                    else
                    if (Login.get.Gourmet.AposEfetivar.Equals((int)Entity.Configs.Gourmet_Config.APOS_EFETIVAR.MANTER_MESA))
                    {
                        this.callVendaRapidaUI(this.vendaRapidaView.selObject.Ide);
                        this.vendaRapidaView.fillBotoes(COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO);
                    }
                    else if (Login.get.Gourmet.AposEfetivar.Equals((int)Entity.Configs.Gourmet_Config.APOS_EFETIVAR.FINALIZAR_MESA))
                        this.callVendaRapidaUI(this.vendaRapidaView.selObject.Movimento_Mesa.Mesa);
                }
                else
                    this.showVendaRapidaUI();
            }
            catch (Exception e)
            {
                // Only the message text is shown; the current screen stays as it is.
                this.setResult(e.getExceptionMessage());
            }
        }
    }
}
