/*
 * Country list screen whose grid loads rows on demand, one page per fetch, through a DevExpress
 * InfiniteSource. updateLinq captures the name search text, checks view permission and gives the
 * grid a new source. Each page request calls PaisBLL.list with that text, the grid's sort order,
 * the skip offset and the user's Linhas page size. New and edit open PaisUI with this view, and
 * delete confirms, logs, removes the record and reloads the grid. Any exception's message goes to
 * the parent window's bResult label instead of being thrown.
 */
using BLL;
using Entity;
using DevExpress.Data.Linq;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using MibeVio.CRM.ClienteUIs;
using System.Windows;

namespace MibeVio.CRM.PaisesUIs
{
    public partial class Pais_View : UserControl
    {
        public Pais selectedObject;

        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        Principal winPai;
        string strNome;
        public Pais_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            this.winPai = p;
            this.strNome = String.Empty;
            // Sets the process-wide DevExpress editor localizer, so the placeholder text below
            // applies to editors across the app, not just this grid.
            DevExpress.Xpf.Editors.EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public void updateLinq()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarPais, Tipo.View);
                // The text is captured here, so later page fetches keep using the search at the
                // time of the last Buscar or Enter, not the live text box.
                strNome = txtSearch_Nome.Text;

                var source = new InfiniteSource() { ElementType = typeof(Pais) };
                // Disposes the source when the view is unloaded.
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {
                    var fetch = FetchRows(e);
                    e.Result = fetch.Rows;
                    e.HasMoreRows = fetch.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }


        /// <summary>
        /// Returns one page and guesses whether more exist from its size. With Linhas 50, a page of
        /// 50 rows sets HasMoreRows and the grid asks again with Skip 50; a page of 37 ends
        /// loading. When the total is an exact multiple, one extra fetch returns zero rows.
        /// </summary>
        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {

            List<Pais> result = BLL.PaisBLL.list(this.strNome, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);

            var list = result.ToArray();
            return new FetchRowsResult(list, result.Count == Login.get.User.Linhas);
        }

        void validSelectedRow()
        {
            // Zero or several selected rows both throw, and the callers show the message in the
            // status label.
            if (gridControl.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                PaisUI win = new PaisUI(this);
                win.Show();

            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                //---
                Guid id = gridControl.getValueFromRow<Guid>(tableView1, "Ide", -1);
                // If the row yields an empty Guid, selectedObject keeps its earlier value.
                if (!id.Equals(Guid.Empty))
                    this.selectedObject = PaisBLL.get(id);

                // Reloads the record by its Ide so the edit window gets a fresh copy rather than
                // the one just fetched.
                PaisUI win = new PaisUI(BLL.PaisBLL.get(this.selectedObject.Ide), this);
                win.Show();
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

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Checks run in order: bridge-mode block, single selection, then delete
                // permission, all before any dialog appears.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                this.winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Pais, Tipo.Delete);
                Guid id = gridControl.getValueFromRow<Guid>(tableView1, "Ide", -1);
                int codigo = gridControl.getValueFromRow<int>(tableView1, "Codigo", -1);
                string codigoPais = gridControl.getValueFromRow<string>(tableView1, "Codigo__Pais", -1);
                string nome = gridControl.getValueFromRow<string>(tableView1, "Nome", -1);
                // The confirmation shows the row as "codigo - codigoPais - nome".
                MessageBoxResult resultConfirmation = WinUIMessageBox.Show(Window.GetWindow(this), "" + codigo + " - " + codigoPais + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (resultConfirmation == MessageBoxResult.OK)
                {
                    // Permission is checked again after the user confirms, right before the log
                    // entry and the delete.
                    CommonBLL.valPermissao(Tela.Pais, Tipo.Delete);

                    // The log entry is written before the delete, so a failing delete still leaves
                    // it recorded.
                    BLL.LogBLL.save(Tipo.Delete, Tela.Pais.logApagou(codigo.ToString()), Tela.Pais);

                    BLL.PaisBLL.del(id);
                    // Reloads the grid with a new source, using the current search text.
                    this.updateLinq();
                }
            }

            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the name box runs the same search as the Buscar button.
            if (e.Key == Key.Return)
                updateLinq();
        }


        private void btnBuscar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            updateLinq();
        }

    

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.winPai.documentFrame.Navigate(new Cliente_View(winPai));
        }

        private void biImportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            PaisUI_Import importInst = new PaisUI_Import();
            importInst.Show();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// Localizador para o search inteligente
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                // Replaces the find panel placeholder text; all other strings keep the base
                // defaults.
                AddString(EditorStringId.FindCtrlPlaceholderText, "Pesquisar por nome ou código");
            }

        }
    }
}
