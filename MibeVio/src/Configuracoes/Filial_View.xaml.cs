/*
 * Lists branch (Filial) records in a DevExpress grid and opens per-branch windows from ribbon and
 * grid events. The grid is fed by a LinqInstantFeedbackSource: it raises GetQueryable when data is
 * needed, which checks a permission, supplies FilialBLL.listAll as a queryable and stores a new
 * ormDataContext in Tag so DismissQueryable can dispose it. Most handlers first require exactly
 * one selected row, read its code and pass the code or the loaded record to a new window. Most
 * handlers show caught exception messages in the parent's bResult instead of letting them escape,
 * and updateLinq is public so the windows given this control can reload the grid.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using Entity;
using MibeVio.Configuracoes.GourmetDroidUIs;
using MibeVio.Configuracoes.PartnerUIs;
using MibeVio.Estoque.MotivoCancelamentoUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes
{
    /// <summary>
    /// Interação lógica para Filial_View.xaml
    /// </summary>
    public partial class Filial_View : UserControl
    {
        /// <summary>
        /// Replaces the prompt of the lookup search field with a Portuguese text; it only takes
        /// effect once assigned to EditorLocalizer.Active in the constructor.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                // Base strings are loaded first, so only this one entry differs from the defaults.
                base.PopulateStringTable();
                AddString(EditorStringId.LookUpFormFindFields,"Pesquisar por nome ou código");
            }
        }

        Principal winPai;

        /// <summary>
        /// Shared by the constructor, updateLinq and both queryable handlers; the grid reads rows
        /// only through it.
        /// </summary>
        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();

        /// <summary>
        /// Written by validSenhaBridge; as a field, it keeps the last parsed value between calls.
        /// </summary>
        int senhaFilial;


        #region uiPadrao

        public Filial_View(Principal p)
        {
            // Runs before InitializeComponent, so if it throws the control is never built.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            winPai = p;
            // The key must name a unique column; Codigo is also the column the edit handler reads.
            linq.KeyExpression = "Codigo";
            linq.GetQueryable += linq_GetQueryable;
            linq.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = linq;

            // EditorLocalizer.Active is static, so every construction of this view replaces the
            // localizer for all DevExpress editors.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public void updateLinq()
        {
            // Refresh discards the loaded rows, so GetQueryable runs again.
            this.linq.Refresh();
        }

        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            try
            {
                // If this check throws, neither QueryableSource nor Tag is set, which is why
                // DismissQueryable tolerates a null Tag.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFilial, Tipo.Insert);
                var context = new ormDataContext();
                // AsQueryable wraps the in-memory list so the feed source can apply the grid's
                // sorting and filtering to it.
                e.QueryableSource = FilialBLL.listAll().AsQueryable();
                e.Tag = context;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Disposes the context GetQueryable stored in Tag; if GetQueryable threw before that, Tag
        /// is null and nothing is disposed.
        /// </summary>
        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag)?.Dispose();
        }

        private void validSelectedRow()
        {
            // Zero rows and multiple rows both fail.
            if (!(gridControl.GetSelectedRowHandles().Length == 1))
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Creating a branch is refused first by the bridge-mode check; the new window
                // receives this control and can reach updateLinq.
                CommonBLL.verifBlockedByModoBridge();
                var winProximo = new Filial_NewUI(this);
                winProximo.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        private void callEdit()
        {
            try
            {
                // The record is loaded again through getForEdit from the Codigo of the selected
                // row, rather than taken from the grid row.
                var winProximo = new FilialUI(FilialBLL.getForEdit(gridControl.getIntValueFromSelectedItemAndValidateRow("Codigo")), this);
                winProximo.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            // Hides the panel shown when the asynchronous operation started.
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-clicking a row behaves the same as the edit button.
            callEdit();
        }

        private void biWebServices_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Takes the first selected handle, reads the display text of column 0 and parses
                // it; for example, a cell showing "12" gives FilialBLL.get(12). A non-numeric
                // display text makes int.Parse throw, and the catch below reports it.
                var codigoSelected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();

                var winProximo = new FilialUI_WebServices(FilialBLL.get(int.Parse(codigoSelected)));
                winProximo.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biSerial_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Same code lookup as the web services handler, through column 0's display text.
                var codigoSelected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                var winProximo = new SerialUI(FilialBLL.get(int.Parse(codigoSelected)));

                winProximo.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biLicencaUso_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Same code lookup again; only the window opened differs.
                var codigoSelected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                var winProximo = new LiberacaoUIs.LiberacaoUI(FilialBLL.get(int.Parse(codigoSelected)));

                winProximo.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biBridgeAtivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Activation needs Insert permission and a branch bridge password but no selected
                // row.
                CommonBLL.valPermissao(Tela.Configuracao_Bridge, Tipo.Insert);
                validSenhaBridge();
                var w = new Bridge_AtivarUI(false);
                w.Show();
                // Runs as soon as Show returns.
                winPai.atualizaStatusBridge();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biBridgeGerenciar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Read permission, selection and password are checked in this order, so the first
                // one that fails supplies the message.
                CommonBLL.valPermissao(Tela.Configuracao_Bridge, Tipo.Read);
                validSelectedRow();
                validSenhaBridge();
                var codigoSelected = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                var w = new BridgeUI(int.Parse(codigoSelected));
                w.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void validSenhaBridge()
        {
            // Reads the password of the logged-in user's branch, not of the selected row. TryParse
            // yields 0 for null or non-numeric text, so "abc" is treated the same as no password
            // and throws.
            int.TryParse(FilialBLL.get(Login.get.Filial.Codigo).CryptoSenhaBridge, out this.senhaFilial);
            if (this.senhaFilial.Equals(0))
                throw new ExceptionFP("Senha não cadastrada na configuração da filial.");
            // On success the status text is cleared.
            winPai.bResult.Content = "";
        }

        private void biPartner_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                PartnerUI partnerUi = new PartnerUI();
                partnerUi.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void BiDroidGerenciar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // Reads Codigo from the selected item instead of parsing column 0's display text.
                int codigoFilial = gridControl.getIntValueFromSelectedItem("Codigo");
                var frm = new GourmetDroidUI_Gerenciar(codigoFilial);
                frm.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biMotivoCancelamento_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens in the parent's document frame; only ExceptionFP is caught here, so other
                // exceptions leave this handler.
                winPai.documentFrame.Navigate(new MotivoCancelamentoView(winPai));
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
