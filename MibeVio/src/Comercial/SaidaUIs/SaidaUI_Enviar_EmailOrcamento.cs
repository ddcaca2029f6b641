/*
 * Emails a quote ticket as a PDF. The constructor does the setup: it fills the layout combo with
 * "Modelo Padrão" first, takes the address from the client's Email or else EmailNFe, loads the
 * saved subject and message, and lists the email servers behind a default entry with code 0.
 * btnEnviar_Click validates the form, optionally saves the subject and message, copies the form
 * values into fields and starts the worker. The worker generates the PDF, calls
 * MovimentoBLL.sendMailTicket and appends numbered lines to strHistory. Completion re-enables the
 * buttons.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Util;
using Util.Exceptions;
using Util.Extensions;


namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_Enviar_EmailOrcamento
    {
        /// <summary>
        /// Static, so it is shared by every instance, and each constructor overwrites it.
        /// </summary>
        private static Entity.Movimento mov;
        private Entity.Configs.Enviar_EmailOrcamento_Config configs = new Entity.Configs.Enviar_EmailOrcamento_Config();

        /// <summary>
        /// Started on each send click. The buttons stay disabled until it completes, which prevents
        /// a start while it is busy.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        private string strHistory = string.Empty;
        private string EmailDest = string.Empty;

        /// <summary>
        /// Assigned on the send click. The default entry has an empty Ide, which genTicketPDF
        /// treats as "use the operation's layout".
        /// </summary>
        private Entity.LayoutImpressao layTicketSelected = new LayoutImpressao();
        List<Entity.LayoutImpressao> listTickets = new List<Entity.LayoutImpressao>();
        List<Entity.Servidor_Email> listServidorEmail = new List<Entity.Servidor_Email>();
        Entity.Servidor_Email servEmail = new Entity.Servidor_Email();

        /// <summary>
        /// Appends to listTickets without clearing it, so it relies on being called once, from the
        /// constructor.
        /// </summary>
        private void loadLayTicketsForCombobox(Entity.Movimento obj)
        {
            // Index 0 is the default model. It carries no Ide and is selected initially.
            listTickets.Add(new Entity.LayoutImpressao { Nome = "Modelo Padrão" });
            listTickets.AddRange(BLL.LayoutImpressaoBLL.listTicket(Entity.LayoutImpressao.TIPO_IMPRESSAO_TICKET.SEM_IMG_LAYOUT));
            cbxModeloTicket.ItemsSource = listTickets;
            cbxModeloTicket.RefreshData();
            cbxModeloTicket.SelectedIndex = 0;

            // Find returns null when the operation's layout is not in the list, so the default
            // model is kept selected in that case.
            if (!obj.Operacao.Layout_Ticket.Ide.isEmpty())
                cbxModeloTicket.SelectedItem = listTickets.Find(delegate (Entity.LayoutImpressao i) { return i.Ide.Equals(obj.Operacao.Layout_Ticket.Ide); }) ?? listTickets[0];
        }

        public SaidaUI_Enviar_EmailOrcamento(Entity.Movimento obj)
        {
            InitializeComponent();

            mov = obj;
            lblHistorico.Text = string.Empty;
            strHistory = string.Empty;

            loadLayTicketsForCombobox(mov); // Carrega as impressões de tickets no combobox

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);



            // Email takes precedence over EmailNFe. If both are empty, the field starts empty and
            // validForm will block sending.
            txtEmail.Text = !string.IsNullOrEmpty(obj.Cli_For.Email) ? obj.Cli_For.Email : !string.IsNullOrEmpty(obj.Cli_For.EmailNFe) ? obj.Cli_For.EmailNFe : string.Empty;

            // Replaces the empty config created with the field, so saving later updates the loaded
            // record.
            configs = Enviar_EmailOrcamento_ConfigBLL.get();

            #region Assunto e Menssagem

            this.txtAssunto.Text = configs.Assunto;
            this.txtMensagem.Text = configs.Mensagem;


            
            #endregion

            #region CarregarServidorEmail
            listServidorEmail = Servidor_EmailBLL.listServidorEmail();
            // The inserted entry with Codigo 0 sits at index 0 and is the default selection.
            listServidorEmail.Insert(0, new Servidor_Email { Codigo = 0, Configuracao = "Padrão do E-Trade" });
            cbrServidor_Email.ItemsSource = listServidorEmail;
            cbrServidor_Email.SelectedIndex = 0;
            #endregion


            this.txtEmail.Focus();
        }


        /// <summary>
        /// Throws ExceptionFP, which btnEnviar_Click catches and shows in a MessageBox before
        /// anything is saved or sent.
        /// </summary>
        private void validForm()
        {
            if(string.IsNullOrEmpty(this.txtEmail.Text))
                throw new ExceptionFP("E-mail é obrigatório");

            if (cbrServidor_Email.SelectedIndex < 0)
                throw new ExceptionFP("Selecione uma configuração de e-mail");
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                MemoryStream msPDF = new MemoryStream();

                strHistory += "2>   Gerando PDF" + Environment.NewLine;
                worker.ReportProgress(40);
                msPDF = genTicketPDF();


                #region Enviar Email
                // ENVIO DE E-MAIL
                strHistory = strHistory + "3>   Enviando e-mail" + Environment.NewLine;
                worker.ReportProgress(60);
                MovimentoBLL.sendMailTicket(mov, EmailDest.Replace(',', ';'), msPDF.ToArray(), servEmail, assuntoEmail, mensagemEmail);

                strHistory = strHistory + "4>   E-mail enviado com sucesso" + Environment.NewLine;
                worker.ReportProgress(100);
                #endregion

            }
            catch (ExceptionFP f)
            {
                // Errors are appended without a newline, and reporting 100 makes the message
                // appear. Completion then re-enables the buttons.
                strHistory = strHistory + "Erro: " + f.Message;
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                strHistory = strHistory + "Error: " + ex.Message;
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Runs on the UI thread and shows the whole history each time, not just the new line.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblHistorico.Text = strHistory;
            scrollViewer1.ScrollToEnd();
            App.DoEvents();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reativa os botões
            btnEnviar.IsEnabled = btnFechar.IsEnabled = true;
        }

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation comes first, so an invalid form never saves the subject and message.
                this.validForm();

                // Salva as configurações deste formulário, se solicitado
                this.salvaConfiguracoes();

                //---------------------------------------------
                // Obtém as opções selecionadas nos formulário
                layTicketSelected = (Entity.LayoutImpressao)cbxModeloTicket.SelectedItemValue;
                //---------------------------------------------

                lblHistorico.Text = string.Empty;
                strHistory = string.Empty;


                // The as cast yields null if the selected item is not a Servidor_Email, and that
                // null is passed on to sendMailTicket.
                servEmail = cbrServidor_Email.SelectedItem as Entity.Servidor_Email;
                
                // Mostra o pop-up
                gpbNFe_Status.Visibility = Visibility.Visible;

                // Desativa o botão e inicia o envio assincrono
                btnEnviar.IsEnabled = btnFechar.IsEnabled = false;

                strHistory = "1>   Preparando envio do e-mail" + Environment.NewLine;
                lblHistorico.Text = strHistory;

                // The worker thread reads these fields because WPF controls can only be read on
                // the UI thread. They must be copied before RunWorkerAsync.
                EmailDest = txtEmail.Text;
                assuntoEmail = txtAssunto.Text;
                mensagemEmail = txtMensagem.Text;

                App.DoEvents();


                worker.RunWorkerAsync();

            }
            catch (ExceptionFP f)
            {
                MessageBox.Show(f.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void salvaConfiguracoes()
        {
            // IsChecked is a nullable bool, so the comparison with true treats an unset state as
            // unchecked.
            if(this.chkSalvarConfiguracoes.IsChecked == true)
            {
                this.configs.Assunto = this.txtAssunto.Text;
                this.configs.Mensagem = this.txtMensagem.Text;

                BLL.Configs.Enviar_EmailOrcamento_ConfigBLL.save(this.configs);
            }
        }


        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private MemoryStream genTicketPDF()
        {
            MemoryStream ms = new MemoryStream();

            // The "Modelo Padrão" entry has no Ide, so the ticket is generated with the
            // operation's own ticket layout.
            if (layTicketSelected.Ide.isEmpty())
            {
                ms = BLL.TicketBLL.generateTicketForPrint(mov, LayoutImpressaoBLL.get(mov.Operacao.Layout_Ticket__Ide)).genMemoryStream(true);
            }
            else
            {
                // The full layout is loaded again by Ide, rather than using the item held in the
                // combo list.
                Entity.LayoutImpressao layout = LayoutImpressaoBLL.get(layTicketSelected.Ide);
                
                ms = BLL.TicketBLL.generateTicketForPrint(mov, layout).genMemoryStream(true);
            }

            return ms;
        }


        /// <summary>
        /// Static fields, shared across instances, that are filled on the send click and read by
        /// the worker.
        /// </summary>
        private static string assuntoEmail = string.Empty;
        private static string mensagemEmail = string.Empty;
    }
}
