/*
 * Exports fiscal document XML files for one branch and period into a folder, optionally with PDF
 * reports, a zip and an e-mail to the accountant. exportForm validates the screen, copies every
 * choice into the fields and starts the BackgroundWorker. worker_DoWork then reads only those
 * fields, so they must all be set before RunWorkerAsync is called. Each step appends a numbered
 * line to strHistory and calls ReportProgress, and OnProgressChanged copies that text to the
 * screen on the UI thread. When the run ends, the export button is enabled again and the
 * open-destination button appears.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Editors;
using MibeVio.Configuracoes;
using Entity;
using Entity.Configs;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Printing;
using System.IO;
using Util.Exceptions;
using Util.Collections;
using Entity.Parameters.Reports.Comercial;
using static Entity.Movimento;
using Util.Extensions;
using MibeVio.Comercial.RelatorioUIs;
using static Entity.Movimento_NFe;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary> 
    /// Interação lógica para NFe_ExportXMLUI.xaml
    /// </summary>
    public partial class NFe_ExportXMLUI : DXRibbonWindow
    {
        #region Campos 
        /// <summary>
        /// Representa a filial selecionada.
        /// </summary> 
        private Filial selFilial;
        /// <summary>
        /// Status code read from cbStatus in exportForm and passed unchanged to every genXML call
        /// and report parameter.
        /// </summary>
        private int status = 0;
        /// <summary>
        /// Read from cbModelo. worker_DoWork compares it to 55, 65, CFe and NFSe, and any other
        /// value runs all four models in sequence. It is also passed to zipExportXML.
        /// </summary>
        private int modelo;
        /// <summary>
        /// Set from cbTipo: "E" gives ENTRADA and "S" gives SAIDA. ENTRADA also exports the
        /// destination-manifest XML in the NFe steps.
        /// </summary>
        private TIPO_MOVIMENTO tipo;
        /// <summary>
        /// Start of the period. In month mode it is day 1 of the chosen month and year.
        /// </summary>
        private DateTime datain;
        /// <summary>
        /// End of the period. In month mode it is the last day of the month, taken from datain plus
        /// one month minus one day.
        /// </summary>
        private DateTime datafn;
        /// <summary>
        /// Step counter used to prefix each history line. worker_DoWork resets it to 1, so its
        /// first step is numbered 2, after the "1&gt;" line written by exportForm.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// When true, the export folder is zipped after generation. The zip also runs whenever
        /// enviarEmail is true.
        /// </summary>
        private bool compactar = true;
        /// <summary>
        /// Set by the button handlers before exportForm runs, because validForm and worker_DoWork
        /// both read it.
        /// </summary>
        private bool enviarEmail = false;
        /// <summary>
        /// Runs the export away from the UI thread. Its events are wired once, in the constructor.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Running log shared by the UI thread (exportForm) and the worker. OnProgressChanged
        /// copies the whole text to lblHistorico each time.
        /// </summary>
        private string strHistory = string.Empty;
        /// <summary>
        /// Destination folder, always ending in a backslash once exportForm has normalized it. The
        /// generators, the zip and btnAbrirDestino_Click all use it.
        /// </summary>
        private string strDestino = string.Empty;
        private string strFullNameFile = string.Empty;
        /// <summary>
        /// Report option read from cbTipoRelatorio. The PDF reports are produced only when it
        /// equals NFE_NFCE.
        /// </summary>
        private TIPO_RELATORIO_EXPORT_NF tipoRelatorio;
        /// <summary>
        /// Chooses which date the reports filter by. It is restored from the saved configuration in
        /// the constructor.
        /// </summary>
        private TIPO_DATA_RELATORIO tipoDataRelatorio = TIPO_DATA_RELATORIO.EMISSAO;

        #endregion

        #region Inicialização
        /// <summary>		
        /// Contrutor da classe.		
        /// </summary>
        public NFe_ExportXMLUI()
        {
            // Must run first: every line below touches controls created by the XAML.
            InitializeComponent();

            // The permission check and the access log run before any control is filled.
            CommonBLL.valPermissao(Tela.NFe_ExportXML, Tipo.Abrir);
            LogBLL.save(Tipo.Abrir, Tela.NFe_ExportXML.logAcessou(), Tela.NFe_ExportXML);
            // An empty Filial has Codigo 0, which validForm treats as no branch chosen.
            selFilial = new Filial();
            cbStatus.fillFrom_SITUACAO_BUSCA_VENDA();
            cbTipoData.fillFrom_TIPO_DATA_RELATORIO();
            // Shows the panel for the current search mode and pre-fills the previous month and
            // year.
            fillTipoBusca();
            // The status panel stays hidden until an export starts or validation fails.
            gpbNFe_Status.Visibility = Visibility.Hidden;
            this.btnAbrirDestino.Visibility = Visibility.Hidden;
            lblHistorico.Text = string.Empty;
            strHistory = string.Empty;
            // Restores the folder and date type that exportForm saved on the last export.
            txtDestino.Text = NFe_ExportXML_ConfigBLL.get().CaminhoPadrao;
            cbTipoData.selectIndexFromIntValue(NFe_ExportXML_ConfigBLL.get().TipoRelatorioData);

            //iniciar Background Worker
            worker.DoWork += worker_DoWork;
            // Must be true, or each ReportProgress call in worker_DoWork throws
            // InvalidOperationException.
            worker.WorkerReportsProgress = true;
            // Started from the UI thread, these two events are raised back on it, so their
            // handlers can touch controls directly.
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // Puts the cursor in the branch field, whose Down key and LostFocus handlers drive
            // branch selection.
            txtFilial.Focus();
        }

        ///<summary>
        ///Valida o formulário
        ///</summary>
        private void validForm()
        {
            // Checks run in order, and the first failure throws an ExceptionFP. exportForm catches
            // it and shows the message in the history before any field is changed.
            if (selFilial.Codigo == 0)
                throw new ExceptionFP("Filial é obrigatório");
            // A non-empty path is also what exportForm relies on when it inspects the last
            // character.
            if (string.IsNullOrEmpty(txtDestino.Text))
                throw new ExceptionFP("Local de destino é obrigatório");
            // "0" selects month/year mode. exportForm and fillTipoBusca use the same value.
            if (cbTipoBusca.getStringValue().Equals("0"))
            {
                if (string.IsNullOrEmpty(txtAno.DisplayText))
                    throw new ExceptionFP("Ano é obrigatório");
            }
            else
            {
                // A value of 1900-01-01 from App.getDateTimeEdit is treated as "no date typed".
                if (App.getDateTimeEdit(txtDataIN.DisplayText) == new DateTime(1900, 1, 1))
                    throw new ExceptionFP("Data inicial é obrigatório");

                if (App.getDateTimeEdit(txtDataFN.DisplayText) == new DateTime(1900, 1, 1))
                    throw new ExceptionFP("Data final é obrigatório");

                // Only the date parts are compared, so equal start and end dates are accepted as a
                // one-day range.
                if (App.getDateTimeEdit(txtDataFN.DisplayText).Date < App.getDateTimeEdit(txtDataIN.DisplayText).Date)
                    throw new ExceptionFP("Data final deve ser superior a data inicial");
            }

            // E-mail checks apply only to the send button path.
            if (this.enviarEmail)
            {
                // One of the two accountant addresses is enough. The worker sends to both and
                // shows both in the history.
                if (string.IsNullOrEmpty(selFilial.Contador_Email) && string.IsNullOrEmpty(selFilial.Contador_Email2))
                    throw new ExceptionFP("Informe um e-mail da contabilidade no cadastro da Filial");

                // When the branch forces sending by link, a backup URL must exist.
                if (selFilial.ForcarEnvioLink && string.IsNullOrEmpty(selFilial.XmlBackupUrl))
                    throw new ExceptionFP("Está configurado na filial para enviar e-mail por link, mas não tem link configurado");
            }
        }

        /// <summary>
        /// Gera o pdf do relatório de NF-e/NF-Ce
        /// </summary>
        /// <param name="modeloNota"></param>
        private void genReport(MODELO modeloNota)
        {
            // Built from the shared fields set by exportForm. SkipValidacao is set because
            // validForm has already checked the inputs. The PDF is rendered into memory, then
            // written to strDestino as rel_ plus the model name.
            RelNfeEmitidaParameter parameter = new RelNfeEmitidaParameter(selFilial, new DateRange(datain, datafn), tipo, modeloNota, status, tipoDataRelatorio)
            {
                SkipValidacao = true
            };

            // documento .PDF
            NFeReportSource printablePDF = new NFeReportSource(parameter);

            //'cria um stream na memória para receber os dados de pdf
            MemoryStream memoryStream = new MemoryStream();

            //'gera os dados pdf na memória a partir da estrututa do relatório
            printablePDF.ExportToPdf(memoryStream);

            //'posiciona o ponteiro de memoryStream no primeiro byte
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            //'cria um arquivo com o conteúdo da memoryStream como base para o caminho de armazenamento
            //'e a extensão solicitada
            string nomeArquivo = @"\rel_" + modeloNota.ToString() + ".pdf";

            // FileMode.Create overwrites a report left by an earlier run in the same folder. The
            // whole buffer is copied, which assumes the PDF fits in an int-sized length.
            using (FileStream outStrem = new FileStream(strDestino + nomeArquivo, FileMode.Create, FileAccess.Write))
            {
                byte[] outData = new byte[memoryStream.Length];
                memoryStream.Read(outData, 0, (int)memoryStream.Length);
                outStrem.Write(outData, 0, (int)outData.Length);
                memoryStream.Close();
            }
        }

        /// <summary>
        /// Always uses SAIDA, whatever movement type was chosen on screen.
        /// </summary>
        private void genReportPorRecebimento(MODELO modeloNota)
        {
            // Same parameter fields as genReport except the movement type, which is fixed.
            RelNfePorTipoRecebimentoParameter parameter = new RelNfePorTipoRecebimentoParameter(selFilial, new DateRange(datain, datafn), TIPO_MOVIMENTO.SAIDA, modeloNota, status, tipoDataRelatorio)
            {
                SkipValidacao = true
            };

            // documento .PDF
            var printablePDF = new RelVendasPorRecebimentoAgrupadoPorCaixaSource(parameter);

            //'cria um stream na memória para receber os dados de pdf
            MemoryStream memoryStream = new MemoryStream();

            //'gera os dados pdf na memória a partir da estrututa do relatório
            printablePDF.ExportToPdf(memoryStream);

            //'posiciona o ponteiro de memoryStream no primeiro byte
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            //'cria um arquivo com o conteúdo da memoryStream como base para o caminho de armazenamento
            //'e a extensão solicitada
            string nomeArquivo = @"\relPorRecebimento_" + modeloNota.ToString() + ".pdf";

            // Written as relPorRecebimento_ plus the model, replacing any file of that name.
            using (FileStream outStrem = new FileStream(strDestino + nomeArquivo, FileMode.Create, FileAccess.Write))
            {
                byte[] outData = new byte[memoryStream.Length];
                memoryStream.Read(outData, 0, (int)memoryStream.Length);
                outStrem.Write(outData, 0, (int)outData.Length);
                memoryStream.Close();
            }
        }

        /// <summary>
        /// Uses the chosen movement type. The file name includes it, so an entry run and an exit
        /// run into the same folder produce different files.
        /// </summary>
        private void genReportPorCFOP(MODELO modeloNota)
        {
            // Uses the shared fields set by exportForm, with validation skipped as in genReport.
            RelNfePorCfopParameter parameter = new RelNfePorCfopParameter(selFilial, new DateRange(datain, datafn), tipo, modeloNota, status, tipoDataRelatorio)
            {
                SkipValidacao = true
            };

            // documento .PDF
            NFe_CFOP_ReportUI_Source printablePDF = new NFe_CFOP_ReportUI_Source(parameter);

            //'cria um stream na memória para receber os dados de pdf
            MemoryStream memoryStream = new MemoryStream();

            //'gera os dados pdf na memória a partir da estrututa do relatório
            printablePDF.ExportToPdf(memoryStream);

            //'posiciona o ponteiro de memoryStream no primeiro byte
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            //'cria um arquivo com o conteúdo da memoryStream como base para o caminho de armazenamento
            //'e a extensão solicitada
            string nomeArquivo = @"\relPorCFOP_" + tipo.ToString() + "_" + modeloNota.ToString() + ".pdf";

            // Same in-memory to file copy as the other report methods.
            using (FileStream outStrem = new FileStream(strDestino + nomeArquivo, FileMode.Create, FileAccess.Write))
            {
                byte[] outData = new byte[memoryStream.Length];
                memoryStream.Read(outData, 0, (int)memoryStream.Length);
                outStrem.Write(outData, 0, (int)outData.Length);
                memoryStream.Close();
            }

        }

        /// <summary>
        /// The tipo parameter defaults to SAIDA and hides the field of the same name. The branch
        /// comes from Login.get.Filial, not from selFilial.
        /// </summary>
        private void genReportNfseEmitidas(MODELO modeloNota, TIPO_MOVIMENTO tipo = TIPO_MOVIMENTO.SAIDA)
        {
            // Parameter built from the logged-in branch and the shared period, status and date
            // type.
            var parameter = new RelNfseParameter(Login.get.Filial, new DateRange(datain, datafn), tipo, modeloNota, status, tipoDataRelatorio)
            {
                SkipValidacao = true
            };

            // Listing report for NFS-e, written as relListagem plus the model name.
            NFSeReportSource printablePDF = new NFSeReportSource(parameter);

            //'cria um stream na memória para receber os dados de pdf
            MemoryStream memoryStream = new MemoryStream();

            // Renders into memory first, then copies to the destination file below.
            printablePDF.ExportToPdf(memoryStream);

            //'posiciona o ponteiro de memoryStream no primeiro byte
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            //'cria um arquivo com o conteúdo da memoryStream como base para o caminho de armazenamento
            //'e a extensão solicitada
            string nomeArquivo = @"\relListagem" + modeloNota.ToString() + ".pdf";

            // FileMode.Create replaces an earlier listing in the same folder.
            using (FileStream outStrem = new FileStream(strDestino + nomeArquivo, FileMode.Create, FileAccess.Write))
            {
                byte[] outData = new byte[memoryStream.Length];
                memoryStream.Read(outData, 0, (int)memoryStream.Length);
                outStrem.Write(outData, 0, (int)outData.Length);
                memoryStream.Close();
            }
        }
        #endregion

        #region Acoes
        /// <summary>
        /// Processo  em 2o plano de exportação dos XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every exception is caught here and appended to the history, so RunWorkerCompleted
            // still runs with no error set and re-enables the export button. A failure in any step
            // skips all later steps, including the zip and the e-mail.
            try
            {
                // The "1>" line was already written by exportForm.
                passo = 1;

                // The value 55 selects the NFe-only branch.
                if (this.modelo == 55)
                {
                    passo++;
                    // The value 20 passed to ReportProgress is not read by OnProgressChanged. Each
                    // call only triggers a refresh of the label from strHistory.
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos NFe " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfe
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.NFe, tipoDataRelatorio);

                    // For entries, the destination-manifest XML is written to the same folder.
                    if (tipo.Equals(TIPO_MOVIMENTO.ENTRADA))
                        ManifestoDestinatarioBLL.genXML(selFilial, new DateRange(datain, datafn), strDestino);

                    // The report trio (listing, by payment type, by CFOP) runs only for the
                    // NFE_NFCE report option. The same pattern repeats in every branch.
                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.NFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFe);
                    }
                }
                else if (this.modelo == 65)
                {
                    // The value 65 selects the NFCe-only branch.
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos NFCe " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfce
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.NFCe, tipoDataRelatorio);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.NFCe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFCe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFCe);
                    }
                }
                else if (this.modelo == (int)MODELO.CFe)
                {
                    // The CFe branch matches by casting the enum, unlike the two literal
                    // comparisons above.
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos CF-e " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas os cf-e
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.CFe, tipoDataRelatorio);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.CFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.CFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.CFe);
                    }
                }
                else if (this.modelo == (int)MODELO.NFSe)
                {
                    // The NFS-e branch exports for Login.get.Filial, not for the branch chosen on
                    // screen.
                    passo++;
                    strHistory += string.Format("{0} >   Gerando arquivos NFS-e{1}", passo, Environment.NewLine);
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfs-e
                    Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, strDestino, MODELO.NFSe, tipoDataRelatorio);

                    // NFS-e adds a fourth report, genReportNfseEmitidas, to the usual three.
                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NF-e emitidas{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReport(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas por tipo de recebimento{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas agrupadas por CFOP{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportNfseEmitidas(MODELO.NFSe);
                    }
                }
                else
                {
                    // Any other model value exports NFe, NFCe, CFe and NFS-e in sequence into the
                    // same folder. Each model has its own report block, so one run can write
                    // twelve reports.
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos NFe " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfe
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.NFe, tipoDataRelatorio);

                    // As in the NFe-only branch, entries also export the manifest XML.
                    if (tipo.Equals(TIPO_MOVIMENTO.ENTRADA))
                        ManifestoDestinatarioBLL.genXML(selFilial, new DateRange(datain, datafn), strDestino);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.NFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NF-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFe);
                    }

                    // NFCe pass of the all-models sequence.
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos NFCe " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfce
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.NFCe, tipoDataRelatorio);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.NFCe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFCe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de NFC-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFCe);
                    }

                    // CFe pass of the all-models sequence.
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Gerando arquivos CF-e " + Environment.NewLine;
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas os cf-e
                    Movimento_NFeBLL.genXML(selFilial, tipo, status, datain, datafn, strDestino, MODELO.CFe, tipoDataRelatorio);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e emitidas " + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReport(MODELO.CFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e emitidas por tipo de recebimento" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.CFe);

                        passo++;
                        strHistory = strHistory + passo.ToString() + ">   Gerando relatório de CF-e de saida emitidas agrupadas por CFOP" + Environment.NewLine;
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.CFe);
                    }

                    // The NFS-e pass again uses the logged-in branch.
                    passo++;
                    strHistory += $"{passo} >   Gerando arquivos NFS-e{Environment.NewLine}";
                    worker.ReportProgress(20);

                    //gera os XML contendo apenas as nfs-e
                    Movimento_NFeBLL.genXML(Login.get.Filial, tipo, status, datain, datafn, strDestino, MODELO.NFSe, tipoDataRelatorio);

                    if (tipoRelatorio == TIPO_RELATORIO_EXPORT_NF.NFE_NFCE)
                    {
                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NF-e emitidas{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReport(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas por tipo de recebimento{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportPorRecebimento(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas agrupadas por CFOP{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportPorCFOP(MODELO.NFSe);

                        passo++;
                        strHistory += string.Format("{0} >   Gerando relatório de NFS-e emitidas{1}", passo, Environment.NewLine);
                        worker.ReportProgress(20);

                        genReportNfseEmitidas(MODELO.NFSe);
                    }
                }

                // Zipping runs whenever an e-mail is requested, even if the compress box is
                // unchecked.
                if (compactar || enviarEmail)
                {
                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   Compactando arquivos " + Environment.NewLine;
                    worker.ReportProgress(20);

                    // Receives the model and report option as well as the folder.
                    BotXmlBLL.zipExportXML(strDestino, modelo, tipoRelatorio);
                }

                if (enviarEmail)
                {
                    passo++;
                    // The message is written before sending, so the user sees it while sendMailXML
                    // blocks this thread.
                    strHistory = strHistory + passo.ToString() + ">   Enviando e-mail para " + selFilial.Contador_Email + " " + selFilial.Contador_Email2 + Environment.NewLine +
                        "Pode demorar alguns instantes dependendo da velocidade da sua internet, aguarde que iremos avisar aqui quando o e-mail for enviado." + Environment.NewLine;
                    worker.ReportProgress(20);

                    // Sends using the branch, report option and period. A failure jumps to the
                    // catch, and "E-mail enviado" is not written.
                    BotXmlBLL.sendMailXML(strDestino, selFilial, tipoRelatorio, datain, datafn);

                    passo++;
                    strHistory = strHistory + passo.ToString() + ">   E-mail enviado" + Environment.NewLine;
                    worker.ReportProgress(20);
                }

                passo++;
                strHistory = strHistory + passo.ToString() + ">   Processo concluído. Localize os arquivos pelo botão Abrir destino " + Environment.NewLine;
                worker.ReportProgress(20);


                // The final report pushes the completed history to the screen.
                worker.ReportProgress(100);
            }
            catch (ExceptionFP ex)
            {
                // The error text is appended after the steps already done, so the log shows where
                // the run stopped.
                strHistory = strHistory + "=== ERROR ===" + Environment.NewLine + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory = strHistory + "=== ERROR ===" + Environment.NewLine + ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Mostra o processo da exportação
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Replaces the label with the whole history and scrolls to the end, so the latest step
            // stays visible.
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        /// <summary>
        /// Opcoes habilitadas após conclusão do processo de exportação
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after success and after caught errors alike, since worker_DoWork lets no
            // exception escape.
            this.btnExportar.IsEnabled = true;
            this.btnAbrirDestino.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Order matters: validate, copy the controls into the fields, save the configuration,
        /// prepare the UI, normalize the path, then start the worker. Any exception before
        /// RunWorkerAsync leaves the worker idle and shows the message instead.
        /// </summary>
        private void exportForm()
        {
            try
            {
                // Throws before any field is changed when input is invalid.
                validForm();

                // Must be read before the worker starts, since worker_DoWork branches on it.
                modelo = cbModelo.getIntValue();

                //informa o tipo de movimentação solicitada
                if (cbTipo.getStringValue().Equals("E"))
                    tipo = TIPO_MOVIMENTO.ENTRADA;
                else if (cbTipo.getStringValue().Equals("S"))
                    tipo = TIPO_MOVIMENTO.SAIDA;
                else
                    throw new ExceptionFP("Não foi possível identificar o tipo de movimentação");


                //se for por periodo, buscar primeiro e ultimo dia do mes
                if (cbTipoBusca.getStringValue().Equals("0"))
                {
                    // The combo value is used directly as the month number. A value outside 1 to
                    // 12, or a non-numeric year in int.Parse, throws and is reported by the
                    // generic catch.
                    int mes = cbMes.getIntValue();
                    datain = new DateTime(int.Parse(txtAno.DisplayText), mes, 1);
                    // Example: month 4 gives datain day 1 of month 4. AddMonths(1) gives day 1 of
                    // month 5, and AddDays(-1) gives day 30 of month 4.
                    datafn = datain.AddMonths(1).AddDays(-1);
                }
                else
                {
                    datain = App.getDateTimeEdit(txtDataIN.DisplayText);
                    datafn = App.getDateTimeEdit(txtDataFN.DisplayText);
                }

                //informa o status da nota
                status = cbStatus.getIntValue();

                //informa se deve compactar o arquivo
                compactar = chkCompactar.IsChecked.Value;

                // The combo holds the enum's description text, which is mapped back to the enum
                // value.
                tipoRelatorio = EnumExtension.getValueFromDescription<TIPO_RELATORIO_EXPORT_NF>(cbTipoRelatorio.getStringValue());

                // Cast from the combo's integer value. The same integer is saved below so the
                // constructor can restore it.
                tipoDataRelatorio = (TIPO_DATA_RELATORIO)cbTipoData.getIntValue();

                //salvar pasta usada
                NFe_ExportXML_ConfigBLL.save(new NFe_ExportXML_Config()
                {
                    CaminhoPadrao = txtDestino.DisplayText,
                    TipoRelatorioData = cbTipoData.getIntValue()
                });

                //habilita status
                this.gpbNFe_Status.Visibility = Visibility.Visible;
                // Disabling the button prevents a second RunWorkerAsync while the worker is busy,
                // which would throw InvalidOperationException.
                btnExportar.IsEnabled = false;
                this.btnAbrirDestino.Visibility = Visibility.Hidden;
                // The history is reset only here. A validation error earlier appends to the
                // previous run's text instead.
                strHistory = "1>   Capturando arquivos de XML" + Environment.NewLine;
                lblHistorico.Text = strHistory;

                // The path is taken from Text, while the saved configuration used DisplayText.
                strDestino = txtDestino.Text;

                // Safe to index because validForm rejected an empty path. Example: "C:\xml"
                // becomes "C:\xml\".
                if (!strDestino.Substring(strDestino.Length - 1).Equals(@"\"))
                    strDestino += @"\";

                // Lets the UI repaint the status panel before the worker starts.
                App.DoEvents();

                worker.RunWorkerAsync();
            }
            catch (ExceptionFP ex)
            {
                // Both catch blocks show the panel so the message is visible even on the first
                // attempt.
                gpbNFe_Status.Visibility = Visibility.Visible;
                strHistory = strHistory + "=== ERROR ===" + Environment.NewLine + ex.getExceptionMessage();
                lblHistorico.Text = strHistory;
            }
            catch (Exception ex)
            {
                gpbNFe_Status.Visibility = Visibility.Visible;
                strHistory = strHistory + "=== ERROR ===" + Environment.NewLine + ex.getExceptionMessage();
                lblHistorico.Text = strHistory;
            }

            // Flushes pending UI updates, such as the error text, before returning to the event
            // loop.
            App.DoEvents();
        }
        #endregion

        #region Eventos

        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {
            // Must be set before exportForm, since validForm and the worker read the flag.
            enviarEmail = false;

            exportForm();
        }

        private void btnEnviarEmail_Click(object sender, RoutedEventArgs e)
        {
            // Turns on the e-mail checks in validForm and the zip and send steps in the worker.
            enviarEmail = true;

            exportForm();
        }

        private void btnAbrirDestino_Click(object sender, RoutedEventArgs e)
        {
            // Opens the folder of the last export. The button only becomes visible after a run
            // completes.
            System.Diagnostics.Process.Start(strDestino);
        }

        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnLocalizar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the Windows Forms folder dialog. The destination changes only when the user
            // confirms with OK.
            using (System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = folder.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    txtDestino.Text = folder.SelectedPath;
                }
            }
        }

        ///<summary>
        ///Busca de filial
        ///</summary>
        private void callFilialSearch(string start_filtro)
        {
            // Replaces selFilial with the dialog's selection, then refreshes the code and name
            // shown.
            using (FilialUI_Search ui = new FilialUI_Search(start_filtro))
            {
                ui.ShowDialog();
                selFilial = ui.filialSelected;
                fillFilial();
            }
        }

        ///<summary>
        ///Botao de busca da filial
        ///</summary> 
        private void txtFilial_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Down arrow opens the branch search, using the typed text as the initial filter.
            if (e.Key == Key.Down)
                callFilialSearch(txtFilial.Text);
        }

        ///<summary>
        ///Evento de saida da caixa de texto da filial
        ///</summary> 
        private void txtFilial_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clears the status bar text whenever the branch field loses focus.
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtFilial.Text))
            {
                int val;
                // Numeric text loads the branch by code. Anything else resets to an empty Filial,
                // which fillFilial then shows as a blank field.
                if (int.TryParse(txtFilial.Text, out val))
                    selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
                else
                    selFilial = new Filial();
            }
            else
                selFilial = new Filial();

            fillFilial();
        }

        ///<summary>
        ///botao de busca de filial
        ///</summary> 
        private void searchFilial_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.Text);
        }

        ///<summary>
        ///Preeenche o tipo de busca
        ///</summary> 
        private void fillTipoBusca()
        {
            // Both panels are collapsed first, so exactly one is visible afterwards.
            llyData.Visibility = Visibility.Collapsed;
            llyPeriodo.Visibility = Visibility.Collapsed;
            if (cbTipoBusca.getStringValue().Equals("0"))
            {
                llyPeriodo.Visibility = Visibility.Visible;
                // Defaults to the previous month. In January that is index 11 in the previous
                // year; otherwise it is index Month-2, which is the previous month when the list
                // starts at January with index 0.
                cbMes.SelectedIndex = DateTime.Now.Month == 1 ? 11 : DateTime.Now.Month - 2;
                txtAno.EditValue = DateTime.Now.Month == 1 ? DateTime.Now.AddYears(-1).Year : DateTime.Now.Year;
            }
            else
                llyData.Visibility = Visibility.Visible;
        }

        ///<summary>
        ///Evento para trocar o modo de busca
        ///</summary> 
        private void cbTipoBusca_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Switching the mode re-runs fillTipoBusca, which resets the month and year defaults.
            fillTipoBusca();
        }

        ///<summary>
        ///Preenche os dados da filial selecionada
        ///</summary> 
        private void fillFilial()
        {
            // A code of 0 means no branch, so the field is shown empty rather than as "0".
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            if (selFilial.Codigo == 0)
                txtFilial.Text = string.Empty;
        }
        #endregion
    }
}
