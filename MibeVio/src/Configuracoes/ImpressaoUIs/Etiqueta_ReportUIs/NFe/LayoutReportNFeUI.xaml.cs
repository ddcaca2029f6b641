/*
 * A themed window creates or edits an EtiquetaReport record of the NFe type, which holds a name, a
 * preview flag and a report design kept as bytes. Construction checks the active user and the
 * insert permission, logs the access and clears the form. The second constructor then loads an
 * existing record and its stored design. Clearing puts an empty XtraReport in selReport, so a new
 * record opens a blank design and saves that empty design unless a .repx file replaces it. The
 * designer buttons bind ten mocked movements as sample data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.LookAndFeel;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.XtraReports.UI;
using Entity;
using static Entity.Keys;
using BLL;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.NFe
{
   /// <summary>
   /// Interaction logic for LayoutReportNFeUI.xaml
   /// </summary>
   public partial class LayoutReportNFeUI : DevExpress.Xpf.Core.ThemedWindow
   {
      /// <summary>
      /// Parent view, assigned only when a non-null one is passed.
      /// </summary>
      LayoutReportNFeView formPai;
      EtiquetaReport selObject;
      /// <summary>
      /// Replaced in clearForm by a fresh empty XtraReport, so Edit opens a design, blank if none
      /// was loaded; it is null when a stored design failed to load.
      /// </summary>
      XtraReport selReport = new XtraReport();

      public LayoutReportNFeUI(LayoutReportNFeView pai)
      {
         this.initializeWindow(pai);
         this.selObject = new EtiquetaReport();
      }

      /// <summary>
      /// clearForm inside initializeWindow resets selObject, so the given record is assigned
      /// afterwards and then shown.
      /// </summary>
      public LayoutReportNFeUI(EtiquetaReport o, LayoutReportNFeView pai)
      {
         this.initializeWindow(pai);
         this.selObject = o;
         fillForm(selObject);
      }

      #region Methods   

      #region Initialize

      private void initializeWindow(LayoutReportNFeView pai = null)
      {
         App.valCurrentUserActive(default(TIPO_SERIAL));
         InitializeComponent();

         if (pai != null)
            formPai = pai;

         CommonBLL.valPermissao(Tela.Etiqueta_Report, Tipo.Insert);
         LogBLL.save(Tipo.Insert, Tela.Etiqueta_Report.logAcessou(), Tela.Etiqueta_Report);
         clearForm();      

         // As a class handler, this applies to every TextEdit in the application, not just the
         // ones in this window.
         EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
         {
            var txt = (TextEdit)s;
            // Queued on the dispatcher so SelectAll runs after the focus change completes.
            txt.Dispatcher.BeginInvoke(new SimpleDelegate(txt.SelectAll));
         }));

      }
      #endregion

      #region Actions

      private void clearForm()
      {
         bStatus.Content = string.Empty;
         this.selObject = new EtiquetaReport();
         txtNome.EditValue = string.Empty;
         txtNome.Focus();
         chkPreVisualizar.IsChecked = false;
         selReport = new XtraReport();
         txtReport.EditValue = string.Empty;
      }
      
      private void fillForm(EtiquetaReport etiquetaReport)
      {
         try
         {
            txtNome.EditValue = etiquetaReport.Nome;
            chkPreVisualizar.IsChecked = etiquetaReport.PreVisualizar;
            // A fresh instance receives the stored bytes; if loading throws, the name and preview
            // fields stay filled.
            selReport = new XtraReport();
            selReport.fromByteArray(etiquetaReport.Report);
            fillReport();
         }
         catch (Exception ex)
         {
            // With a null design, saving skips the Report bytes and so keeps the stored ones, and
            // Edit reports that no model is selected.
            selReport = null;
            bStatus.Content = ex.getExceptionMessage();
         }
      }

      /// <summary>
      /// Shows the loaded design's name, or empty text when selReport is null.
      /// </summary>
      private void fillReport() => txtReport.EditValue = selReport?.Name ?? string.Empty;
      private void saveForm(bool close)
      {
         try
         {

            bStatus.Content = "Aguarde, salvando...";

            selObject.Nome = txtNome.Text;
            // A null IsChecked throws here, and the catch shows the message in the status bar.
            selObject.PreVisualizar = (bool)chkPreVisualizar.IsChecked;
            selObject.Tipo = EtiquetaReport.TIPO.NFe.toInt();

            // Null only after a failed load or a file that returned no report; in those cases the
            // stored bytes are kept.
            if (selReport != null)
               selObject.Report = selReport.toByteArray();

            EtiquetaReportBLL.saveTransaction(selObject);

            bStatus.Content = "Gravado com sucesso!";

            // Reached only when the save succeeded.
            if (close)
               this.Close();

         }
         catch (Exception ex)
         {
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      /// <summary>
      /// Each caller catches the ExceptionFP thrown on null and shows it in the status bar.
      /// </summary>
      private void callEditReport(XtraReport rep)
      {

         if (rep == null)
            throw new ExceptionFP("Não foi possível editar o arquivo, selecione um modelo para edição");

         // Ten mocked movements give the designer sample data, replacing rep's own DataSource.
         rep.DataSource = MovimentoBLL.movimentosMocados(10);

         // Blocks until the designer closes, after which the reminder to load the file is shown.
         new ReportDesignTool(rep).ShowRibbonDesignerDialog(UserLookAndFeel.Default);

         bStatus.Content = "Não se esqueça de carregar o arquivo da etiqueta após criação ou edição";
      }
      #endregion
      #endregion

      #region Events

      #region ButtonEvents
      private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);
      private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);
      private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

      private void searchReport_Click(object sender, RoutedEventArgs e)
      {

         try
         {
            string fullPath = CommonBLL.searchFile("repx");

            if (fullPath.isNotEmpty())
            {
               // A throw keeps the previous design, while a null result clears it and reports the
               // error.
               selReport = DevExpress.XtraReports.UI.XtraReport.FromFile(fullPath, true);

               if (selReport == null)
                  throw new ExceptionFP("Não foi possível carregar o arquivo");

               fillReport();
            }


         }
         catch (Exception ex)
         {
            bStatus.Content = ex.getExceptionMessage();
         }
      }

      private void newReport_Click(object sender, RoutedEventArgs e)
      {

         try
         {
            // The returned report is not kept in selReport, so a new design must be saved from the
            // designer and then loaded with the search button.
            XtraReport report = EtiquetaReportBLL.callDefaultReport();
            callEditReport(report);

         }
         catch (Exception ex)
         {
            bStatus.Content = ex.getExceptionMessage();
         }
      }

      private void editReport_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            callEditReport(selReport);
         }
         catch (Exception ex)
         {
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      #endregion

      #region KeysEvents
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
      #endregion
      #endregion

      /// <summary>
      /// Delegate type for the queued SelectAll call.
      /// </summary>
      private delegate void SimpleDelegate();
   }
}
