/*
 * Edits a carnê label layout: a name, a preview flag and an XtraReport design stored as bytes on
 * an EtiquetaReport. The design comes from the stored bytes, a .repx file the user picks, or the
 * default report opened in the designer. Saving serializes selReport back onto the same
 * EtiquetaReport and saves it through EtiquetaReportBLL. Access is checked and logged while the
 * window is built. F2, F3 and F5 match save-and-close, save-and-continue and clear.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using DevExpress.XtraReports.UI;
using DevExpress.LookAndFeel;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Carne
{
	public partial class LayoutReportCarneUI : ThemedWindow
	{
		/// <summary>
		/// saveForm writes into this entity. clearForm replaces it with a new instance, so saving
		/// after clearing fills a fresh EtiquetaReport instead of the one passed in.
		/// </summary>
		private Entity.EtiquetaReport etiquetaReport;

		/// <summary>
		/// A null value tells saveForm to keep the Report bytes already on the entity.
		/// </summary>
		private XtraReport selReport = new XtraReport();

		public LayoutReportCarneUI()
		{
			initializeWindow();
			etiquetaReport = new Entity.EtiquetaReport();
		}

		public LayoutReportCarneUI(Entity.EtiquetaReport etiquetaReport)
		{
			initializeWindow();
			this.etiquetaReport = etiquetaReport;
			// This assignment must come after initializeWindow, whose clearForm call replaces
			// etiquetaReport with a new instance.
			fillForm(this.etiquetaReport);
		}

		private void initializeWindow()
		{
			App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.MIBEVIO);

			InitializeComponent();
			BLL.CommonBLL.valPermissao(Entity.Tela.NaoPermiteVisualizarLayoutCarne, BLL.Tipo.Visualizar);
			BLL.LogBLL.save(BLL.Tipo.Visualizar, Entity.Tela.Etiqueta_Report.logAcessou(), Entity.Tela.Etiqueta_Report);

			clearForm();

			// This is a class handler, so it fires for every TextEdit of that type and not only
			// for this window's editors. BeginInvoke defers SelectAll until the focus change has
			// finished.
			EventManager.RegisterClassHandler(typeof(TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) =>
			{
				var editor = (TextEdit)s;
				editor.Dispatcher.BeginInvoke(new SimpleDelegate(editor.SelectAll));
			}));
		}

		private void clearForm()
		{
			bStatus.Content = string.Empty;
			etiquetaReport = new Entity.EtiquetaReport();
			txtNome.focusAndSelectAll();
			chkPreVisualizar.IsChecked = false;
			// After clearing, selReport is an empty report rather than null, so a later save
			// writes that empty design's bytes.
			selReport = new XtraReport();
			txtReport.EditValue = string.Empty;
		}

		private void fillForm(Entity.EtiquetaReport etiquetaReport)
		{
			try
			{
				txtNome.EditValue = etiquetaReport.Nome;
				chkPreVisualizar.IsChecked = etiquetaReport.PreVisualizar;
				selReport = new XtraReport();
				// If the stored bytes cannot be read, the catch shows the message while name and
				// preview flag stay filled, and leaves selReport null so saving keeps the stored
				// design.
				selReport.fromByteArray(etiquetaReport.Report);
				fillReport();
			}
			catch (Exception er)
			{
				selReport = null;
				bStatus.Content = er.getExceptionMessage();
			}
		}

		private void fillReport()
			=> txtReport.EditValue = selReport?.Name ?? string.Empty;

		private void saveForm(bool close)
		{
			try
			{
				etiquetaReport.Nome = txtNome.getStringValue();
				etiquetaReport.PreVisualizar = chkPreVisualizar.IsChecked.Value;
				// The type is always forced to CARNE, whatever the entity held before.
				etiquetaReport.Tipo = (int)Entity.EtiquetaReport.TIPO.CARNE;

				if (selReport != null)
					etiquetaReport.Report = selReport.toByteArray();

				BLL.EtiquetaReportBLL.saveTransaction(etiquetaReport);

				bStatus.Content = "Gravado com sucesso!";

				if (close) Close();
			}
			catch (Exception er)
			{
				bStatus.Content = er.getExceptionMessage();
			}
		}

		private void callEditReport(XtraReport xtraReport)
		{
			bStatus.Content = string.Empty;

			if (xtraReport == null)
			{
				throw new ExceptionFP("Não foi possível editar o arquivo, selecione um modelo para edição");
			}

			// Gives the designer sample data from financeiroMocadoCarne(10) to preview against.
			xtraReport.DataSource = BLL.Financeiro_ContaBLL.financeiroMocadoCarne(10);

			var reportTool = new ReportDesignTool(xtraReport);
			reportTool.ShowRibbonDesignerDialog(UserLookAndFeel.Default);

			// newReport_Click edits a report that is never assigned to selReport. Its design
			// reaches saveForm only after it is saved to a file and loaded through
			// searchReport_Click.
			bStatus.Content = "Não se esqueça de carregar o arquivo da etiqueta após criação ou edição";
		}

		private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
			=> saveForm(false);

		private void btnGravar_Click(object sender, RoutedEventArgs e)
			=> saveForm(true);

		private void btnLimpar_Click(object sender, RoutedEventArgs e)
			=> clearForm();

		private void searchReport_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var file = BLL.CommonBLL.searchFile("repx");

				if (file.isNotEmpty())
				{
					// If loading returns null, the throw below leaves selReport null, so a save
					// keeps the stored design.
					selReport = XtraReport.FromFile(file, true);

					if (selReport == null)
						throw new ExceptionFP("Não foi possível carregar o arquivo");

					fillReport();
				}
			}
			catch (Exception er)
			{
				bStatus.Content = er.getExceptionMessage();
			}
		}

		private void newReport_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				callEditReport(BLL.EtiquetaReportBLL.callDefaultReport());
			}
			catch (Exception er)
			{
				bStatus.Content = er.getExceptionMessage();
			}
		}

		private void editReport_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				callEditReport(selReport);
			}
			catch (Exception er)
			{
				bStatus.Content = er.getExceptionMessage();
			}
		}

		/// <summary>
		/// F2 saves and closes, F3 saves and stays open, and F5 clears the form.
		/// </summary>
		private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.F2))
				saveForm(true);
			else if (e.Key.Equals(Key.F3))
				saveForm(false);
			else if (e.Key.Equals(Key.F5))
				clearForm();
		}

		private delegate void SimpleDelegate();
	}
}
