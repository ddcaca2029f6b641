/*
 * Runs a TEF payment for a sale on a BackgroundWorker and shows its progress in this control's
 * labels. The full constructor stores the sale, the payment method, the amount and the change
 * settings. It then calls InitializeWindow, which wires the worker events and starts the worker
 * straight away. worker_DoWork writes status text into shared string fields, and OnProgressChanged
 * copies that text to the screen on the UI thread. On success worker_RunWorkerCompleted raises
 * TerminouExecucao and closes with true. On error, the close happens from OnProgressChanged once
 * the worker is marked finished. The Cancel button asks for a manager password first.
 */
using BLL;
using ConstantManager;
using Entity;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Interfaces;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI_EnviarTEF : UserControl, IDisposable, IBuildable
    {
        // Set the user specified location where window is to be opened
        public WindowStartupLocation WindowStartupLocation { get; private set; } = WindowStartupLocation.CenterScreen;

        private WindowStyle windowStyle = WindowStyle.None;

        // Set the user defined style for window like Border, title
        public WindowStyle WindowStyle
        {
            // Each read of this property also sets the control's border thickness to 1, so reading
            // it has a visible side effect.
            get
            {
                this.BorderThickness = new Thickness(1.0);
                return windowStyle;
            }
            private set
            {
                windowStyle = value;
            }
        }

        // Set window resizemode to set window resizable to not resizable.
        public ResizeMode ResizeMode { get; private set; } = ResizeMode.NoResize;

        // Title of Window
        public string Title { get; private set; } = "Enviar TEF";

        // Width of window
        public double WindowWidth { get; private set; } = 555;

        // Height of window
        public double WindowHeight { get; private set; } = 427;

        public bool ShowIcon { get; set; } = false;

        public Entity.FormaPagamento selForma;
        public Entity.Movimento selMov;
        /// <summary>
        /// Started once, from InitializeWindow. Its handlers share the status, history and flag
        /// fields below.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Set only in worker_DoWork's catch blocks. Together with terminouExecucao it decides when
        /// OnProgressChanged closes the control after a failure.
        /// </summary>
        private bool retornouErro = false;
        /// <summary>
        /// Set in worker_RunWorkerCompleted. It stays false during the progress reports sent from
        /// inside DoWork.
        /// </summary>
        private bool terminouExecucao = false;
        /// <summary>
        /// When true, the payment is validated and recorded through MovimentoBLL. When false, only
        /// the TEF transaction for movimentoFinanceiroProcessTef is run.
        /// </summary>
        private bool gerarMovimentoFinanceiroNatela = true;
        private bool cliAtraso = false, caixaAberto = false;

        /// <summary>
        /// Condição para caso não tenha valor suficiente para o pagamento, seja imprimido o TEF ao fim da venda (na mesma via)
        /// </summary>
        private decimal totalTroco = 0.0m;
        private bool imprimirTEF = false;

        /// <summary>
        /// Last status line, shown in lblResult. Each step overwrites it instead of appending.
        /// </summary>
        public string strStatus = string.Empty;
        /// <summary>
        /// Accumulates numbered lines such as "1&gt;   Enviando TEF", and errors are appended to
        /// it. It is shown in lblHistorico.
        /// </summary>
        private string strHistory = string.Empty;
        /// <summary>
        /// Step counter used as the line prefix. The Cancel button increments it as well, so
        /// numbering continues across cancel attempts.
        /// </summary>
        private int passo = 0;
        /// <summary>
        /// Replaced by the value that efetuaPagamento returns on the MovimentoBLL path.
        /// </summary>
        private decimal valorPago = 0.0m;
        private Entity.Movimento_Financeiro.TIPO troco = Entity.Movimento_Financeiro.TIPO.TROCO;
        Entity.Movimento_Financeiro movimentoFinanceiroProcessTef = new Movimento_Financeiro();

        /// <summary>
        /// Raised on successful completion, on a cancel with a valid password, and on the
        /// error-close path in OnProgressChanged.
        /// </summary>
        public event EventHandler TerminouExecucao;

        /// <summary>
        /// Raised from inside worker_DoWork, so its handlers run on the worker thread, not the UI
        /// thread.
        /// </summary>
        public event EventHandler ExceptionRaised;

        public void Dispose()
        {
        }

        /// <summary>
        /// Every field must be assigned before InitializeWindow, because the worker starts
        /// immediately. The last argument is read only when gerarMovimentoFinanceiroNatela is
        /// false.
        /// </summary>
        public SaidaUI_EnviarTEF(Entity.Movimento mov, Entity.FormaPagamento fpg, decimal valorPag,
            Entity.Movimento_Financeiro.TIPO troco, bool clienteAtraso, bool obrigaCxAberto, decimal trocoValor = 0.0m, bool imprimir = false, bool gerarMovimentoFinanceiroNatela = true, Movimento_Financeiro movimentoFinanceiroProcessTef = null)
        {
            InitializeComponent();

            selMov = mov;
            selForma = fpg;
            strStatus = string.Empty;
            valorPago = valorPag;
            this.troco = troco;
            cliAtraso = clienteAtraso;
            caixaAberto = obrigaCxAberto;
            this.totalTroco = trocoValor;
            this.imprimirTEF = imprimir; //Se no cupom fiscal não tem troco, no comprovante precisa
            this.gerarMovimentoFinanceiroNatela = gerarMovimentoFinanceiroNatela;
            this.movimentoFinanceiroProcessTef = movimentoFinanceiroProcessTef;

            this.InitializeWindow();
        }

        /// <summary>
        /// Builds the UI only. No worker events are wired and nothing starts.
        /// </summary>
        public SaidaUI_EnviarTEF()
        {
            InitializeComponent();
        }

        private void InitializeWindow()
        {
            lblValor.Text = valorPago.ToString();
            this.strHistory = string.Empty;
            this.strStatus = string.Empty;

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // Call this only once per instance: a second call would add duplicate handlers and
            // start a worker that is already busy.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Progress values carry meaning: 10 starts the run, 80 means the transaction returned or
        /// failed (and disables Cancel), and 100 means finished.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                passo = 1;
                strStatus = "Enviando TEF...";
                strHistory = string.Format("{0}>   Enviando TEF", passo) + Environment.NewLine;
                worker.ReportProgress(10);

                if (gerarMovimentoFinanceiroNatela)
                {
                    // Validation runs before the payment, so a rejected amount throws before
                    // anything is recorded.
                    MovimentoBLL.validPagamentoTEF(selMov, valorPago);
                    valorPago = MovimentoBLL.efetuaPagamento(selMov, troco, cliAtraso, false, false, selForma, valorPago, caixaAberto, totalTroco, imprimirTEF, true);
                }
                else
                {
                    BLL.Tef.TransacaoVendaTefBLL.efetuar(movimentoFinanceiroProcessTef);
                }

                worker.ReportProgress(80);

                passo++;
                strStatus = "Operação Finalizada... ";
                strHistory = strHistory + string.Format("{0}>   A operação TEF foi finalizada", passo) + Environment.NewLine;
                worker.ReportProgress(100);
            }
            catch (ExceptionFP f)
            {
                retornouErro = true;

                // ExceptionFP messages are shown as they are, while other exceptions get an
                // "Error: " prefix.
                strStatus = Entity.Extensions.getExceptionMessage(f);
                strHistory = strHistory + "Erro: " + Entity.Extensions.getExceptionMessage(f);
                // Reporting 80 here disables the Cancel button after a failure too.
                worker.ReportProgress(80);
                if (ExceptionRaised != null)
                    ExceptionRaised(this, new EventArgs());
            }
            catch (Exception ex)
            {
                retornouErro = true;

                strStatus = "Error: " + Entity.Extensions.getExceptionMessage(ex);
                strHistory = strHistory + "Error: " + Entity.Extensions.getExceptionMessage(ex);
                worker.ReportProgress(80);
                if (ExceptionRaised != null)
                    ExceptionRaised(this, new EventArgs());
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblResult.Text = strStatus;
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();

            // 80 is reported after the transaction returns, after an error, and after a rejected
            // cancel password.
            if (e.ProgressPercentage == 80)
            {
                btnCancelar.IsEnabled = false;
            }

            App.DoEvents();

            if (retornouErro && terminouExecucao)
            {
                // Waits 10 × 500 ms = 5 seconds while pumping events, so the error stays visible.
                // The wait is skipped only when the branch's model is TECBAN_TECFACILv4_2 and no
                // TerminouExecucao handler is attached.
                if (!(Login.get.Filial.ModeloTEF.Equals(Entity.Enumerators.Tef.ModeloTef.TECBAN_TECFACILv4_2.toInt())) || TerminouExecucao != null)
                {
                    for (var i = 1; i <= 10; i++)
                    {
                        App.DoEvents();
                        System.Threading.Thread.Sleep(500);
                    }
                }

                if (TerminouExecucao != null)
                    TerminouExecucao(this, new EventArgs());

                // Closing is queued at Background priority. If the host Window already has a
                // DialogResult, it is not closed a second time.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new Action(() =>
                    {
                        if (this.Parent is Window)
                        {
                            if (!((Window)this.Parent).DialogResult.HasValue)
                                this.Close(false);
                        }
                        else
                            this.Close(false);
                    }));
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            terminouExecucao = true;
            // Clears the global running-TEF flag on success and on failure alike.
            Entity.Login.get.Executando_TEF = false;

            // On error, nothing closes here; OnProgressChanged handles it.
            if (!retornouErro)
            {
                if (TerminouExecucao != null)
                    TerminouExecucao(this, new EventArgs());

                this.Close(true);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            passo++;

            strStatus = "Abortando TEF... ";
            strHistory = strHistory + string.Format("{0}>   Solicitando cancelamento da operação TEF", passo) + Environment.NewLine;
            // Reporting 50 only refreshes the labels and leaves Cancel enabled.
            worker.ReportProgress(50);

            if (callLiberarPassword(Entity.Tela.Cancelar_TEF))
            {
                Entity.Login.get.Executando_TEF = false;

                if (TerminouExecucao != null)
                    TerminouExecucao(this, new EventArgs());
            }
            else
            {
                passo++;
                strStatus = "Senha inválida... ";
                strHistory = strHistory + string.Format("{0}>   Retomando operação TEF", passo) + Environment.NewLine;
                // A rejected password reports 80, which disables Cancel for the rest of the run.
                worker.ReportProgress(80);
            }


        }

        /// <summary>
        /// The barcode dialog always receives Tipo.Gerencial. The type argument reaches only the
        /// user-password dialog.
        /// </summary>
        private bool callLiberarPassword(Entity.Tela telaPermissao, Tipo type = Tipo.Gerencial, bool validaPermissaoNegativa = false)
        {
            bool retorno = false;

            //Se realmente for buscar a senha pelo código de barras...
            if (Login.get.PDV.UsarSenhaBarras)
            {
                //Abre a tela de senha com o código de barras...
                try
                {
                    var s = new Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa, Tipo.Gerencial);
                    s.ShowDialog();
                    retorno = s.blnValidado;
                }
                catch { throw; }
            }
            else
            {
                //Abre a tela de senha default do E-Trade...
                var s = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa);
                s.ShowDialog();
                retorno = s.blnValidado;
            }

            return retorno;
        }
    }
}
