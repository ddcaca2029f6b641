/*
 * Emails a fiscal document of a Movimento from a dialog. The constructor shows the PDF option only
 * for the NFCe model, loads the e-mail server list with a default entry, and fills in the
 * customer's address. Clicking send validates the form and copies the on-screen values into
 * fields. It then starts asyncWork on a thread pool thread through callInitialTask. asyncWork
 * builds the report, sends the mail, marks the document as e-mailed and saves it, writing its
 * steps to strHistory. Progress callbacks and asyncComplete copy that text to the label on the UI
 * thread.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
	public partial class SaidaUI_Enviar_EmailNFe : ThemedWindow
	{
		private Movimento mov;
		private bool enviarPdf;
		private Task initialTask;
		/// <summary>
		/// Static and replaced on every run by startInitialWork; the instance created here has no
		/// handler, so reports sent to it show nothing.
		/// </summary>
		private static IProgress<int> progressList = new Progress<int>();

		#region "XML Variables"
		string strHistory = string.Empty;
		string strEmailDest = string.Empty;
		/// <summary>
		/// Set from the combo box at click time and read by the worker; index 0 is the default
		/// entry inserted in the constructor.
		/// </summary>
		int intServidorEmailIndex = 0;
		List<Servidor_Email> listServidorEmail = new List<Servidor_Email>() ;
		#endregion

		public string strStatus = string.Empty;

		public SaidaUI_Enviar_EmailNFe(Movimento obj)
		{
			InitializeComponent();
			mov = obj;
			gpbNFe_Status.Visibility = Visibility.Hidden;

			//validar visibilidade do nome pdf
			if (obj.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()))
			{
				chkEnviarPdf.Visibility = Visibility.Visible;
				hiperLinkPdf.Visibility = Visibility.Visible;
			}
			else
			{
				chkEnviarPdf.Visibility = Visibility.Hidden;
				hiperLinkPdf.Visibility = Visibility.Hidden;
			}

			//inicializar variaveis
			lblHistorico.Text = string.Empty;
			strHistory = string.Empty;

			//carregar Servidores de Email
			listServidorEmail = Servidor_EmailBLL.listServidorEmail();
			// Inserting at position 0 keeps each combo box index equal to its list index, so the
			// default entry is selected first and asyncWork can index the list directly.
			listServidorEmail.Insert(0, new Servidor_Email() { Codigo = 0, Configuracao = "Padrão do E-Trade"});
			cbrServidor_Email.ItemsSource = listServidorEmail;
			cbrServidor_Email.DisplayMemberPath = "Configuracao";
			cbrServidor_Email.SelectedIndex = 0;

			//informar e-mail do cliente na tela
			txtEmail.Text = obj.Cli_For.getEmailNFe;

		}

		#region "Funcoes + asyncWork()"

		/// <summary>
		/// Returns the task already running, so a repeated call does not start a second send;
		/// startInitialWork clears initialTask when it finishes.
		/// </summary>
		public Task callInitialTask()
		{
			if (initialTask != null)
				return initialTask;

			initialTask = startInitialWork();
			return initialTask;
		}

		public async Task startInitialWork()
		{
			// Created inside this method, which the click handler calls on the UI thread, so each
			// Report call runs asyncProgress back on that thread; the percentage itself is
			// ignored.
			progressList = new Progress<int>(perc =>
			{
			  asyncProgress(perc);
			});

			//Aguarda a finalização da thread
			await Task.Run(() => asyncWork(progressList));
			asyncComplete();
			initialTask = null;
		}

		private void asyncProgress(int progress)
		{
			lblHistorico.Text = strHistory;
			scrollViewer1.ScrollToEnd();
			App.DoEvents();
		}

		public void asyncComplete()
		{
			lblHistorico.Text = strHistory;
			btnEnviar.IsEnabled = true;
			App.DoEvents();
		}

		void validForm()
		{
			if(string.IsNullOrEmpty(txtEmail.Text))
			{
				throw new ExceptionFP("E-mail é obrigatório");
			}

			if (cbrServidor_Email.SelectedIndex < 0)
			{
				throw new ExceptionFP("Selecione uma configuração de e-mail");
			}

			if (!mov.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
			{
				throw new ExceptionFP("A nota deve estar autorizada para enviar e-mail");
			}
		}

		/// <summary>
		/// Catches every exception and appends it to the history, so startInitialWork always
		/// reaches asyncComplete. Email_Enviado is set and saved only if sendEmailNf returns
		/// without throwing.
		/// </summary>
		async Task asyncWork(IProgress<int> progress)
		{
			try
			{
				strHistory += "2>   Enviando e-mail" + Environment.NewLine;
				progress.Report(40);
				Servidor_Email serv_Email = listServidorEmail[intServidorEmailIndex];

				XtraReport report;
				// Chooses the report by document type: NFe, then NFSe, and any other type gets the
				// MDFe report.
				if (mov.Dados_NFe.isNfe())
					report = new NFe_Report(mov);
				else if (mov.Dados_NFe.isNFSe())
					report = new NFSeReport(mov);
				else
					report = new Comercial.MdfeUIs.MdfeReport(mov);

				EmailNFeBLL.sendEmailNf(mov, strEmailDest, enviarPdf, report, serv_Email);

				mov.Dados_NFe.Email_Enviado = true;

				MovimentoBLL.saveNfeTransaction(mov, false);

				strHistory += "3>   E-mail enviado com sucesso" + Environment.NewLine;

				progress.Report(100);
			}
			catch (Exception f)
			{
				strHistory += "Error: " + f.getExceptionMessage();
				progress.Report(100);
			}
		}

		#endregion

		#region "Eventos"

		private void btnEnviar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				validForm();
				enviarPdf = chkEnviarPdf.IsChecked.Value;
				gpbNFe_Status.Visibility = Visibility.Visible;
				btnEnviar.IsEnabled = false;
				strHistory = "1>   Preparando envio do e-mail" + Environment.NewLine;
				lblHistorico.Text = strHistory;
				strEmailDest = txtEmail.Text;
				intServidorEmailIndex = cbrServidor_Email.SelectedIndex;
				App.DoEvents();
				callInitialTask();
			}
			catch (Exception f)
			{
				// A validation error goes to the status bar and leaves the button enabled, so no
				// task is started.
				btnEnviar.IsEnabled = true;
				bStatus.Content = f.getExceptionMessage();
				App.DoEvents();
			}
		}

		#endregion

		private void btnFechar_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
