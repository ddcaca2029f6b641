/*
 * Exports a Movimento's XML, and optionally a PDF, into a folder the user picks. Clicking export
 * checks the permission and the destination, copies the folder and the PDF flag into fields, and
 * starts a BackgroundWorker. DoWork writes the main XML. It also writes a cancellation XML when
 * the document is cancelled and is not an NFSe, then the PDF if it was requested. Each step is
 * appended to strHistory, and every ReportProgress copies that text to the label on the UI thread.
 * When the worker completes, it re-enables the export button and shows the open-destination
 * button.
 */
using BLL;
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel;
using System.Windows;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using System.IO;
using System.Text;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using System.Diagnostics;
using MibeVio.Comercial.MdfeUIs;

namespace MibeVio.Comercial
{
	public partial class SaidaUI_ExportarNFe : DXWindow
	{
		/// <summary>
		/// Its handlers are attached once in the constructor. Calling RunWorkerAsync while it is
		/// busy throws InvalidOperationException, which the generic catch in btnExportar_Click
		/// turns into a history message.
		/// </summary>
		readonly BackgroundWorker worker = new BackgroundWorker();
		private Movimento selMov;

		#region "Variables"
		/// <summary>
		/// These are set on the UI thread before RunWorkerAsync and only read by worker_DoWork.
		/// </summary>
		string strHistory = "";
		string strDestino = "";
		bool blnPDF = false;
		#endregion

		public SaidaUI_ExportarNFe(Movimento obj)
		{
			InitializeComponent();

			selMov = obj;
			gpbNFe_Status.Visibility = Visibility.Hidden;
			btnAbrirDestino.Visibility = Visibility.Hidden;
			lblHistorico.Text = string.Empty;
			strHistory = string.Empty;

			worker.DoWork += worker_DoWork;
			worker.WorkerReportsProgress = true;
			worker.ProgressChanged += OnProgressChanged;
			worker.RunWorkerCompleted += worker_RunWorkerCompleted;

			//validar visibilidade do checkbox de  pdf
			List<int> listNfs = new List<int>() { Movimento_NFe.MODELO.NFe.toInt(), Movimento_NFe.MODELO.MDFE.toInt(), Movimento_NFe.MODELO.NFSe.toInt()};
			// Only the NFe, MDFe and NFSe models get the PDF checkbox; every other model has it
			// hidden.
			if (listNfs.Contains(selMov.Dados_NFe.Modelo))
				chkExportarPDF.Visibility = Visibility.Visible;
			else
				chkExportarPDF.Visibility = Visibility.Hidden;
		}

		private void validForm()
		{
			// The permission check runs first, so a user without the right stops here before the
			// destination is even checked.
			CommonBLL.valPermissao(Tela.NFe_ExportXML, Tipo.Alterar);

			if(string.IsNullOrEmpty(txtDestino.Text))
			{
				throw new ExceptionFP("Escolha um destino para salvar o XML");
			}
		}

		private void btnLocalizar_Click(object sender, RoutedEventArgs e)
		{
			var fbd = new System.Windows.Forms.FolderBrowserDialog();
			var result = fbd.ShowDialog();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				txtDestino.Text = fbd.SelectedPath;
			}
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				string valAmbiente = "";
				string nomeArquivo = selMov.getNomeXmlFileExport();
				// CFe files get an "AD" prefix: with destination C:\out and name N, the XML
				// becomes C:\out\ADN.xml.
				if(selMov.Dados_NFe.isCfe())
					valAmbiente = "AD";

				strHistory += "2>   Salvando XML na pasta destino" + Environment.NewLine;

				string NFeXML = "";
				// An NFSe uses its authorization XML. Other types use getXML_Full when an access
				// key exists and ask NFeBLL.getXML when it is empty.
				if (selMov.Dados_NFe.isNFSe())
					NFeXML = selMov.Dados_NFe.XML_Autorizacao;
				else
					NFeXML = selMov.Dados_NFe.Chave_Acesso.isEmpty() ? NFeBLL.getXML(selMov) : selMov.Dados_NFe.getXML_Full;


				// Encoded as UTF-8, so accented characters are kept.
				MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(NFeXML));
				// FileMode.Create replaces any file with the same name in the destination.
				using (FileStream fileStream = new FileStream(strDestino + "\\" + valAmbiente + nomeArquivo + ".xml", FileMode.Create, FileAccess.Write))
				{
					Byte[] bytes = new Byte[memoryStream.Length];
					memoryStream.Read(bytes, 0, (int)memoryStream.Length);
					fileStream.Write(bytes, 0, bytes.Length);
					memoryStream.Close();
				}

				//Cancelamento
				worker.ReportProgress(10);
				// The prefix is "Cancelamento_Digest_", or "ADC" for model 59, and it is followed
				// by the same base name as the main XML.
				if (selMov.Dados_NFe.Cancelado && !selMov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFSe.toInt()))
				{
					string nomeArquivoCanc = "Cancelamento_Digest_";
					
					if(selMov.Dados_NFe.Modelo == 59)
						nomeArquivoCanc = "ADC";
					memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(selMov.Dados_NFe.getXML_Full_Canc));
					using (FileStream fileStream = new FileStream(strDestino + "\\" + nomeArquivoCanc + nomeArquivo + ".xml", FileMode.Create, FileAccess.Write))
					{
						Byte[] bytes = new Byte[memoryStream.Length];
						memoryStream.Read(bytes, 0, (int)memoryStream.Length);
						fileStream.Write(bytes, 0, bytes.Length);
						memoryStream.Close();
					}
				}

				//PDF
				if (blnPDF)
				{
					strHistory += "2>   Salvando PDF na pasta destino" + Environment.NewLine;
					worker.ReportProgress(10);
					XtraReport report;
					// Chooses the report by model: MDFe, then NFSe, and any other model gets the
					// NFe report.
					if (selMov.Dados_NFe.Modelo == Movimento_NFe.MODELO.MDFE.toInt())
						report = new MdfeReport(selMov);
					else if (selMov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFSe.toInt()))//Nfse
						report = new NFSeReport(selMov);
					else //Nfe
						report = new NFe_Report(selMov);

					MemoryStream ms = new MemoryStream();
					report.ExportToPdf(ms);
					// ExportToPdf leaves the position at the end of the stream, so it is rewound
					// before the bytes are read out.
					ms.Seek(0, SeekOrigin.Begin);
					
					using (FileStream fileStream = new FileStream(strDestino + "\\" + nomeArquivo + ".pdf", FileMode.Create, FileAccess.Write))
					{
						Byte[] bytes = new Byte[ms.Length];
						ms.Read(bytes, 0, (int)ms.Length);
						fileStream.Write(bytes, 0, bytes.Length);
						ms.Close();
					}

					strHistory += "3>   Arquivo gerado com sucesso: " + valAmbiente + strDestino + "\\" + nomeArquivo + ".pdf" + Environment.NewLine;
					worker.ReportProgress(20);
				}

				strHistory += "3>   Arquivo gerado com sucesso: " + valAmbiente + strDestino + "\\" + nomeArquivo + ".xml" + Environment.NewLine;
				worker.ReportProgress(20);
				strHistory += "4>   Agora clique no botão Abrir Destino" + Environment.NewLine;
				worker.ReportProgress(30);

				worker.ReportProgress(100);
			}
			catch(ExceptionFP f)
			{
				strHistory += "=== ERROR ===" + Environment.NewLine + f.getExceptionMessage();
				worker.ReportProgress(100);
			}
			catch (Exception f)
			{
				strHistory += "=== ERROR ===" + Environment.NewLine + f.getExceptionMessage();
				worker.ReportProgress(100);
			}
		}

		/// <summary>
		/// BackgroundWorker raises this on the thread that started it, so controls can be updated
		/// here; the percentage is ignored.
		/// </summary>
		private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			lblHistorico.Text = strHistory;
			scrollViewer1.ScrollToEnd();
			App.DoEvents();
		}

		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			btnExportar.IsEnabled = true;
			btnAbrirDestino.Visibility = Visibility.Visible;
		}

		private void btnExportar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// If validForm throws, strDestino and blnPDF keep their previous values and the
				// worker is not started.
				validForm();
				gpbNFe_Status.Visibility = Visibility.Visible;
				btnExportar.IsEnabled = false;
				btnAbrirDestino.Visibility = Visibility.Hidden;
				strHistory = "1>   Preparando pedido de XML" + Environment.NewLine;
				lblHistorico.Text = strHistory;
				strDestino = txtDestino.Text;
				blnPDF = chkExportarPDF.IsChecked.Value;
				App.DoEvents();


				worker.RunWorkerAsync();
			}
			catch(ExceptionFP f)
			{
				strHistory += "=== ERROR ===" + Environment.NewLine + f.getExceptionMessage();
				lblHistorico.Text = strHistory;
			}
			catch (Exception f)
			{
				strHistory += "=== ERROR ===" + Environment.NewLine + f.getExceptionMessage();
				lblHistorico.Text = strHistory;
			}
			// The button stays disabled while the worker runs; worker_RunWorkerCompleted
			// re-enables it when the export finishes.
			btnExportar.IsEnabled = !worker.IsBusy;
			btnAbrirDestino.Visibility = Visibility.Visible;
			App.DoEvents();
		}

		private void btnAbrirDestino_Click(object sender, RoutedEventArgs e)
		{
			// strDestino stays empty until a click gets past validation, so this does nothing
			// before the first export attempt.
			if (string.IsNullOrEmpty(strDestino))
				return;
			Process.Start(strDestino);
		}

		private void btnFechar_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
