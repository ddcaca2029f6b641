/*
 * Imports payable and receivable entries from a delimited text file. After the same path and
 * separator checks, a BackgroundWorker reads every line and requires column B to hold a numeric
 * customer code. It builds a Financeiro_Conta from columns A to H and saves it with
 * Financeiro_ContaBLL.saveLancamento. When a chart-of-accounts code is missing, a default is
 * chosen by entry type, and the settlement columns decide the status. Errors for each line are
 * gathered in erros and shown in ResultStory when the worker completes.
 */
using DevExpress.Xpf.LayoutControl;
using Entity;
using MibeVio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace ImportarArquivoTexto
{
    /// <summary>
    /// Interação lógica para Import_RecebiveisUI.xam
    /// </summary>
    public partial class Import_RecebiveisUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {

        private readonly BackgroundWorker worker = new BackgroundWorker();
        private String strDestino = String.Empty;
        private String strCaracter = String.Empty;
        /// <summary>
        /// The worker thread writes this before each ReportProgress call, and the UI thread shows
        /// it in OnProgressChanged.
        /// </summary>
        private String strHistory = String.Empty;
        /// <summary>
        /// Reset at the start of each DoWork run; its count decides what RunWorkerCompleted shows.
        /// </summary>
        private List<string> erros = new List<string>();
        /// <summary>
        /// The 1-based number of the current line, used in every error message.
        /// </summary>
        private int item = 1;

        public Import_RecebiveisUI()
        {
            InitializeComponent();
            pgbProgresso.StyleSettings = new DevExpress.Xpf.Editors.ProgressBarMarqueeStyleSettings();
            lliProgresso.Visibility = Visibility.Hidden;
            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }


        private void validForm()
        {
            if (String.IsNullOrEmpty(txtDestino.Text)) throw new ExceptionFP("Localize o arquivo a ser importado");
            if (String.IsNullOrEmpty(txtCaracter.Text)) throw new ExceptionFP("Informe o caracter usado para importação");
            // The checks run in this order, and the first failure is shown in the status bar by
            // btnImportar_Click.
            if (!File.Exists(txtDestino.Text)) throw new ExceptionFP("Arquivo não existe");
        }
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                lliProgresso.Visibility = Visibility.Visible;
                // Disabled until RunWorkerCompleted, so RunWorkerAsync is not called on a busy
                // worker.
                btnImportar.IsEnabled = false;
                // Copied because DoWork runs off the UI thread and cannot read the text boxes.
                strDestino = txtDestino.Text;
                strCaracter = txtCaracter.Text;
                App.DoEvents();

                worker.RunWorkerAsync();

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect = false,
                DefaultExt = ".csv",
                Filter = "csv files(*.csv)|*.csv|txt files(*.txt)|*.txt",
                CheckFileExists = true,
                CheckPathExists = true
            };
            var result = ofd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtDestino.Text = ofd.FileName;
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strHistory = "Lendo arquivo txt/csv...";
                worker.ReportProgress(1);
                erros = new List<String>();
                //Abrir arquivo
                var linhas = File.ReadAllLines(strDestino);
                var maximo = linhas.Length;
                item = 1;
                //Percorrer linha a linha do arquivo
                foreach (var texto in linhas)
                {
                    var campos = texto.Split(char.Parse(strCaracter));
                    strHistory = "Importando linha " + item + " de " + maximo;
                    worker.ReportProgress(50);
                    // Logs in again for each line before the entry is built; Login.get later
                    // supplies the branch and user set on the entry.
                    BLL.FuncionarioBLL.startLogin(BLL.FilialBLL.get(1), BLL.FuncionarioBLL.getComPermissao(1), App.Version, null);
                    //Leitura Cliente
                    if (campos.Length > 2)
                    {
                        long codigoCliente = 0;
                        // Column B must parse as a long; toLong then converts the same text to
                        // look up the customer.
                        if (long.TryParse(campos[1].ToString(), out codigoCliente))
                        {
                            try
                            {
//--PADRAO DE CAMPOS USADO PARA IMPORTAÇÃO DE CONTAS A PAGAR/RECEBER--
//A = PagarReceber
//B = Cliente
//C = Vencimento
//D = Valor
//E = Quitacao(0)
//F = Valor_Quitado(0)
//G = Descricao
//H = PlanoContas

                                Entity.Financeiro_Conta val = new Entity.Financeiro_Conta();
                                // Columns A to H are read by index, so a line needs at least eight
                                // fields; with fewer, the exception is caught below and logged for
                                // that line.
                                val.Pagar_Receber = campos[0].ToString();//A
                                val.Cliente = BLL.Cli_ForBLL.get(campos[1].toLong());//B
                                // DateTime.Parse and decimal.Parse use the current culture, so
                                // dates and amounts in the file must follow the machine's regional
                                // format.
                                val.Vencimento = DateTime.Parse(campos[2].ToString());//C
                                val.Valor = decimal.Parse(campos[3].ToString());//D
                                // If columns E and F are empty, Quitacao and Valor_Quitado are not
                                // assigned, and the status check below gives A.
                                if (campos[4].Length > 0) val.Quitacao = DateTime.Parse(campos[4].ToString());//E
                                if (campos[5].Length > 0) val.Valor_Quitado = decimal.Parse(campos[5].ToString());//F
                                // A trailing " *" is added to every imported description.
                                val.Descricao = campos[6].ToString() + " *";//G
                                val.Plano_Conta = BLL.PlanoConta1BLL.get(campos[7].toInt());//H
                                // If column H gives a plan whose Codigo is zero, a fixed default
                                // plan is used for each entry type. An entry of neither type fails
                                // the line with an ExceptionFP, which is caught below.
                                if (val.Plano_Conta.Codigo.isZero())
                                {
                                    if (val.isPagarReceberTipoPagar()) val.Plano_Conta = BLL.PlanoConta1BLL.get(1);
                                    else if (val.isPagarReceberTipoReceber()) val.Plano_Conta = BLL.PlanoConta1BLL.get(10004);
                                    else throw new ExceptionFP($"Erro ao identificar tipo de conta, coluna A na linha {item}");
                                }

                                //padrão
                                if (val.isPagarReceberTipoPagar())
                                {
                                    // Payables get G and O, and receivables get P and C.
                                    val.Tipo = Entity.Financeiro_Conta.TIPO.G.toStringDescription();
                                    val.Tipo_Conta = Entity.Financeiro_Conta.TIPO_CONTA.O.toStringDescription();
                                }
                                else if (val.isPagarReceberTipoReceber())
                                {
                                    val.Tipo = Entity.Financeiro_Conta.TIPO.P.toStringDescription();
                                    val.Tipo_Conta = Entity.Financeiro_Conta.TIPO_CONTA.C.toStringDescription();
                                }

                                // Q needs both a settlement date after the cutoff and an amount
                                // above zero; a settlement date with column F at 0 still gives A.
                                if (val.Quitacao > new DateTime(1900,1,1) && val.Valor_Quitado > 0) val.Situacao = ((char)Entity.Financeiro_Conta.SITUACAO.Q).ToString();
                                else val.Situacao = ((char)Entity.Financeiro_Conta.SITUACAO.A).ToString();
                                // Emission date, original due date, final value and original
                                // settlement are copied from the imported values.
                                val.Emissao = val.Vencimento;
                                val.Vencimento_Original = val.Vencimento;
                                val.Valor_Final = val.Valor;
                                val.Quitacao_Original = val.Quitacao;
                                // Cash account 1, the logged-in branch and the logged-in user are
                                // set on every entry.
                                val.Caixa = BLL.CaixaBLL.get(1);
                                val.Filial = Entity.Login.get.copyFilial;
                                val.Vendedor = Entity.Login.get.copyUser;
                                BLL.Financeiro_ContaBLL.saveLancamento(val);
                            }
                            catch (Exception ex)
                            {
                                erros.Add("Linha " + item + ": " + ex.getExceptionMessage());
                            }
                        }
                        else erros.Add("Linha " + item + " não possui Código de Cliente no formato correto");
                    }
                    else erros.Add("Linha " + item + " não está no formato correto");
                    // Incremented for rejected lines too, so the numbers in the messages match the
                    // file.
                    item++;
                }
                worker.ReportProgress(100);
            }
            catch (ExceptionFP ex)
            {
                // Reached when an exception escapes the per-line try, such as an unreadable file
                // or a separator longer than one character; the remaining lines are skipped.
                erros.Add("Linha " + item + " " + ex.getExceptionMessage());
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                erros.Add("Linha " + item + " " + ex.getExceptionMessage());
                worker.ReportProgress(100);
            }
        }

        private String formatString(String val, int max)
        {
            if (val.Length > max) return val.Substring(0, max - 1);
            else return val;
        }

        /// <summary>
        /// Shows only strHistory; the percentage in e is not used.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lliProgresso.Label = strHistory;
        }

        /// <summary>
        /// Re-enables importing and shows the collected errors in a modal ResultStory, or reports
        /// completion.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnImportar.IsEnabled = true;
            lliProgresso.Visibility = Visibility.Hidden;
            if (erros.Count > 0)
            {
                ResultStory leReceb = new ResultStory(erros);
                leReceb.ShowDialog();
            }
            else bStatus.Content = "Processo finalizado";
        }
    }
}
