/*
 * Imports customers from a delimited text file. The form checks the path and separator, copies
 * them into fields and starts a BackgroundWorker. DoWork logs in, splits each line, maps the
 * fields onto a Cli_For and saves it through Cli_ForBLL. Per-line failures are collected in erros
 * with their line number and the import goes on, while an exception outside a line's own try ends
 * the loop. RunWorkerCompleted re-enables the button and either shows erros in ResultStory or
 * reports completion in the status bar.
 */
using BLL;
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
    /// Interação lógica para Import_ClienteUI.xam
    /// </summary>
    public partial class Import_ClienteUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {

        private readonly BackgroundWorker worker = new BackgroundWorker();
        private String strDestino = String.Empty;
        private String strCaracter = String.Empty;
        /// <summary>
        /// DoWork writes this before each ReportProgress call and OnProgressChanged reads it on the
        /// UI thread.
        /// </summary>
        private String strHistory = String.Empty;
        /// <summary>
        /// DoWork replaces this with a new list on each run, so errors from an earlier import do
        /// not carry over.
        /// </summary>
        private List<string> erros = new List<string>();
        /// <summary>
        /// The 1-based number of the current line, used in every error message, including those
        /// from the outer catch.
        /// </summary>
        private int item = 1;

        public Import_ClienteUI()
        {
            InitializeComponent();
            // WorkerReportsProgress must be true, or the ReportProgress calls in DoWork throw
            // InvalidOperationException.
            pgbProgresso.StyleSettings = new DevExpress.Xpf.Editors.ProgressBarMarqueeStyleSettings();
            lliProgresso.Visibility = Visibility.Hidden;
            worker.DoWork += worker_DoWork;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }


        /// <summary>
        /// Throws ExceptionFP for the first failing check, in this order: no path, no separator, a
        /// path that does not exist.
        /// </summary>
        private void validForm()
        {
            if (String.IsNullOrEmpty(txtDestino.Text)) throw new ExceptionFP("Localize o arquivo a ser importado");
            if (String.IsNullOrEmpty(txtCaracter.Text)) throw new ExceptionFP("Informe o caracter usado para importação");
            if (!File.Exists(txtDestino.Text)) throw new ExceptionFP("Arquivo não existe");
        }
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                lliProgresso.Visibility = Visibility.Visible;
                // Disabling the button stops RunWorkerAsync being called while the worker is busy,
                // which would throw; RunWorkerCompleted re-enables it.
                btnImportar.IsEnabled = false;
                // Control values are copied into fields because DoWork runs on a worker thread,
                // where reading WPF controls throws.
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
                // Logs in once for the whole file, before any line is saved.
                BLL.FuncionarioBLL.startLogin(BLL.FilialBLL.get(1), BLL.FuncionarioBLL.getComPermissao(1), MibeVio.App.Version, null);
                erros = new List<String>();
                //Abrir arquivo
                var linhas = File.ReadAllLines(strDestino);
                var maximo = linhas.Length;
                item = 1;
                //Percorrer linha a linha do arquivo
                foreach (var texto in linhas)
                {
                    //gravar cliente
                    var campos = texto.Split(char.Parse(strCaracter));
                    strHistory = "Importando linha " + item + " de " + maximo;
                    worker.ReportProgress(50);
                    //Leitura Cliente
                    if(campos.Length > 2)
                    {
                        // Only lines with more than two fields, whose first field parses as a
                        // long, get here; any other line gets a format message in erros.
                        long codigoCliente = 0;
                        if (long.TryParse(campos[0].ToString(), out codigoCliente))
                        {
                            try
                            {
                                // Each line becomes a new record with a new Guid. Columns 0 to 9
                                // are always read, and columns from 10 on only when the line has
                                // them.
                                Entity.Cli_For cli = new Entity.Cli_For();
                                cli.Ide = Guid.NewGuid();

                                //padrão importação
                                cli.Codigo = long.Parse(campos[0].ToString());//0
                                // Text columns go through formatString with that column's length
                                // limit; Obs in column 19 is the only text column stored whole.
                                cli.Nome = formatString(campos[1].ToString(), 60);//1
                                cli.CNPJ = formatString(campos[2].ToString(), 30);//2
                                cli.Inscricao = formatString(campos[3].ToString(), 30);//3
                                cli.Endereco = formatString(campos[4].ToString(), 50);//4
                                cli.Numero = formatString(campos[5].ToString(), 10);//5
                                cli.Complemento = formatString(campos[6].ToString(), 30);//6
                                cli.Bairro = formatString(campos[7].ToString(), 50);//7
                                cli.Cidade = formatString(campos[8].ToString(), 50);//8
                                cli.UF = formatString(campos[9].ToString(), 2);//9

                                if (campos.Length > 10) cli.CEP = formatString(campos[10].ToString(), 10);//10
                                if (campos.Length > 11) cli.Fone1 = formatString(campos[11].ToString(), 30);//11
                                if (campos.Length > 12) cli.Fone2 = formatString(campos[12].ToString(), 30);//12
                                if (campos.Length > 13)
                                {
                                    var nasci = campos[13].ToString();
                                    DateTime val;
                                    // A date that does not parse is skipped without error and
                                    // Nascimento is not assigned.
                                    if (DateTime.TryParse(nasci, out val)) cli.Nascimento = DateTime.Parse(nasci);//13
                                }
                                if (campos.Length > 14) cli.Tipo = formatString(campos[14].ToString(), 1);//14 

                                if (campos.Length > 15)
                                {
                                    cli.FisicaJuridica = formatString(campos[15].ToString(), 1);//15
                                    //validar IE
                                    cli.Tipo_IE = (!(!string.IsNullOrEmpty(campos[3].ToString()) && cli.FisicaJuridica.Equals("F") == false) ? 
                                        ((char)Entity.Cli_For.TIPO_IE.N).ToString() :
                                        campos[3].ToString().ToUpper().Equals("ISENTO") ? ((char)Entity.Cli_For.TIPO_IE.I).ToString() : 
                                        ((char)Entity.Cli_For.TIPO_IE.C).ToString());
                                } 

                                if (campos.Length > 16) cli.Fantasia = formatString(campos[16].ToString(), 50);//16 
                                if (campos.Length > 17) cli.Email = formatString(campos[17].ToString(), 50);//17 
                                if (campos.Length > 18) cli.Contato = formatString(campos[18].ToString(), 50);//18 
                                if (campos.Length > 19) cli.Obs = campos[19].ToString();//19 
                                if (campos.Length > 20) cli.EmailNFe = formatString(campos[20].ToString(), 50);//20 
                                if (campos.Length > 21) cli.NomeContador = formatString(campos[21].ToString(), 50);//21 
                                if (campos.Length > 22) cli.EmailContador = formatString(campos[22].ToString(), 50);//22
                                if (campos.Length > 23) cli.Limite_Credito = campos[23].ToString().toDecimal();//23
                                Cli_ForBLL.saveWithValidPermission(cli, Entity.Cli_For.VALIDACAO_CADASTRO_CLIENTE.NAO_VALIDAR);
                            }
                            catch(Exception ex)
                            {
                                erros.Add("Linha " + item + ": " + ex.getExceptionMessage());
                            }
                        }
                       else erros.Add("Linha " + item + " não possui Código de Cliente no formato correto");
                    }
                    else erros.Add("Linha " + item + " não está no formato correto");
                    // Every line counts, rejected ones too, so the numbers in the error messages
                    // match the file's line numbers.
                    item++;
                }
                worker.ReportProgress(100);
            }
            catch(ExceptionFP ex)
            {
                // An exception that escapes the per-line handling, such as an unreadable file,
                // stops the remaining lines; item tells which line was reached.
                erros.Add("Linha " + item + " " + ex.getExceptionMessage());
                worker.ReportProgress(100);
            }
            catch(Exception ex)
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
        /// The percentage in e is ignored: the bar is the marquee set in the constructor, and only
        /// the label text changes.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lliProgresso.Label = strHistory;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. Failures are read from erros, which DoWork
        /// fills, and a non-empty list opens ResultStory as a modal dialog.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnImportar.IsEnabled = true;
            lliProgresso.Visibility = Visibility.Hidden;
            if (erros.Count > 0)
            {
                ResultStory leCliente = new ResultStory(erros);
                leCliente.ShowDialog();
            }
            else bStatus.Content = "Processo finalizado";
        }
    }
}
