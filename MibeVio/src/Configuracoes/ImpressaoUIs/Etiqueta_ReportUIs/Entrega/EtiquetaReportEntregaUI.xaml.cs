/*
 * A ribbon window creates or edits an EtiquetaReport record of the Entrega type, which holds a
 * name, a preview flag and a report design stored as bytes. Construction checks the active user
 * and the insert permission, logs the access and clears the form. The second constructor then
 * loads an existing record into the fields and into selReport. The design reaches selReport either
 * from the stored bytes or from a .repx file the user picks, and the designer buttons open a
 * report bound to ten mocked movements. Saving writes the fields back, serializes selReport only
 * when one is loaded and, when the window closes, refreshes the parent's grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using Entity;
using BLL;
using static Entity.Keys;
using System.Windows.Input;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Editors;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.LookAndFeel;

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Entrega {
   /// <summary>
   /// Interação lógica para EtiquetaReportEntregaUI.xam
   /// </summary>
   public partial class EtiquetaReportEntregaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow {

      #region Attributes & Properties

      /// <summary>
      /// Parent list, assigned only when a non-null view is passed, and refreshed when the window
      /// closes.
      /// </summary>
      EtiquetaReportEntregaView formPai;
      /// <summary>
      /// Record bound to the form, replaced by an empty one on every clear.
      /// </summary>
      EtiquetaReport selObject;
      /// <summary>
      /// The initial instance is discarded by clearForm, which sets this to null, so a new record
      /// has no design until a file is loaded.
      /// </summary>
      DevExpress.XtraReports.UI.XtraReport selReport = new DevExpress.XtraReports.UI.XtraReport();

      #endregion

      #region Methods   

      #region Initialize
      public EtiquetaReportEntregaUI(EtiquetaReportEntregaView pai) {
         this.initializeWindow(pai);
         this.selObject = new EtiquetaReport();
      }
      /// <summary>
      /// initializeWindow runs clearForm, which replaces selObject, so the given record has to be
      /// assigned after it and before fillForm.
      /// </summary>
      public EtiquetaReportEntregaUI(EtiquetaReport o, EtiquetaReportEntregaView pai) {
         this.initializeWindow(pai);
         this.selObject = o;
         fillForm(selObject);
      }

      private void initializeWindow(EtiquetaReportEntregaView pai = null) {
         App.valCurrentUserActive(default(TIPO_SERIAL));
         InitializeComponent();

         if (pai != null)
            this.formPai = pai;

         CommonBLL.valPermissao(Tela.Etiqueta_Report, Tipo.Insert);
         LogBLL.save(Tipo.Insert, Tela.Etiqueta_Report.logAcessou(), Tela.Etiqueta_Report);
         clearForm();

         // Registered on the TextEdit class, so it applies to every TextEdit in the application,
         // not only the ones in this window.
         EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
         {
            var txt = (TextEdit)s;
            // SelectAll is queued through the dispatcher so it runs after the focus change
            // completes rather than inside it.
            txt.Dispatcher.BeginInvoke(new SimpleDelegate(txt.SelectAll));
         }));
      }
      #endregion

      #region Actions

      private void clearForm() {
         bStatus.Content = string.Empty;
         this.selObject = new EtiquetaReport();
         txtNome.Text = string.Empty;
         txtNome.Focus();
         chkPreVisualizar.IsChecked = false;
         // While this is null, Edit reports that no model is selected, and saving leaves
         // selObject.Report untouched until a .repx file is loaded.
         selReport = null;
         txtReport.Text = string.Empty;
      }
      private void fillForm(EtiquetaReport o) {
         try {
            txtNome.Text = o.Nome;
            chkPreVisualizar.IsChecked = o.PreVisualizar;
            selReport = new XtraReport();
            // A failure here leaves name and preview filled but the design field empty, with the
            // error shown in the status bar; selReport is left null so saving keeps the stored
            // design.
            selReport.fromByteArray(o.Report);
            fillReport();
         } catch (Exception ex) {
            selReport = null;
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      /// <summary>
      /// Shows the loaded design's name, or empty text when no design is loaded.
      /// </summary>
      private void fillReport() => txtReport.Text = selReport != null ? selReport.Name : string.Empty;
      private void saveForm(bool close) {
         try
         {

            bStatus.Content = "Aguarde, salvando...";

            selObject.Nome = txtNome.Text;
            // IsChecked is a nullable bool, so a null value throws here and the message goes to
            // the status bar.
            selObject.PreVisualizar = (bool)chkPreVisualizar.IsChecked;
            selObject.Tipo = EtiquetaReport.TIPO.Entrega.toInt();

            // Skipped when no design is loaded, so an existing record keeps its stored bytes.
            if(selReport != null)
                selObject.Report = selReport.toByteArray();

            EtiquetaReportBLL.saveTransaction(selObject);

            bStatus.Content = "Gravado com sucesso!";

            // Reached only after a successful save; any exception keeps the window open and shows
            // its message.
            if(close)
                this.Close();
         
         } 
         catch (Exception ex) {
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      /// <summary>
      /// Throws ExceptionFP on null, and each caller catches it and shows it in the status bar.
      /// </summary>
      private void callEditReport(XtraReport rep) {

         if (rep == null)
            throw new ExceptionFP("Não foi possível editar o arquivo, selecione um modelo para edição");

         // Binds ten mocked movements so the designer has sample data, replacing rep's own
         // DataSource.
         rep.DataSource = MovimentoBLL.movimentosMocados(10);

         // Modal, so the reminder below appears only after the designer closes.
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

      private void searchReport_Click(object sender, RoutedEventArgs e) {

         try {
            string fullPath = CommonBLL.searchFile("repx");

            if (fullPath.isNotEmpty()) {
               // If this throws, selReport keeps its previous design; if it returns null,
               // selReport becomes null before the error is shown.
               selReport = DevExpress.XtraReports.UI.XtraReport.FromFile(fullPath, true);

               if(selReport == null)
                  throw new ExceptionFP("Não foi possível carregar o arquivo");

               fillReport();
            }

            
         } catch (Exception ex) {
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      
      private void newReport_Click(object sender, RoutedEventArgs e) {

         try {
            // The default report is only edited and is never assigned to selReport, so it has to
            // be saved from the designer and then loaded with the search button.
            XtraReport report = EtiquetaReportBLL.callDefaultReport();
            callEditReport(report);
            
         } catch (Exception ex) {
            bStatus.Content = ex.getExceptionMessage();
         }
      }     
      private void editReport_Click(object sender, RoutedEventArgs e) {
         try {
            callEditReport(selReport);
         } catch (Exception ex) {
            bStatus.Content = ex.getExceptionMessage();
         }
      }
      #endregion

      #region KeysEvents
      /// <summary>
      /// F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
      /// </summary>
      private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {

         if (e.Key.Equals(Key.F2))
            saveForm(true);
         else if (e.Key.Equals(Key.F3))
            saveForm(false);
         else if (e.Key.Equals(Key.F5))
            clearForm();
      }
      #endregion

      /// <summary>
      /// Lets the parent list show records saved from this window.
      /// </summary>
      private void DXRibbonWindow_Closed(object sender, EventArgs e) {
         if (this.formPai != null)
            formPai.updateGrid();
      }
      #endregion

      /// <summary>
      /// Delegate type for the queued TextEdit.SelectAll call.
      /// </summary>
      private delegate void SimpleDelegate();
   }
}
