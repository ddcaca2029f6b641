/*
 * Lists fuel channel records in a DevExpress grid, filtered by a name from a search box, and lets
 * the user create, edit and delete them. Each updateLinq call copies the search text into strNome
 * and assigns the grid a new LinqInstantFeedbackSource, whose GetQueryable handler builds the
 * query from that copy. The grid's async start and finish events show and hide the loading panel.
 * Editing, by button or double click, and deleting both require exactly one selected row, read by
 * its "Ide" column. ExceptionFP messages go to the parent window's bResult, and any other
 * exception is shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Util.Exceptions;

namespace MibeVio.Outros.FuelUIs.Canal_AbastecimentoUIs {
    /// <summary>
    /// Interação lógica para Canal_Abastecimento_View.xaml
    /// </summary>
    public partial class Canal_Abastecimento_View : UserControl {

        #region Atributos
        /// <summary>
        /// Parent window: bResult shows status and error text, and documentFrame is used for
        /// navigation.
        /// </summary>
        Principal winPai;

        /// <summary>
        /// Snapshot of the search text taken in updateLinq, so typing alone does not change the
        /// grid's query until a search runs.
        /// </summary>
        string strNome;
        #endregion

        #region Inicio

        /// <summary>
        /// Checks the active user before building the UI, then loads the grid at once with an empty
        /// filter.
        /// </summary>
        public Canal_Abastecimento_View(Principal p) {
            App.valCurrentUserActive();
            InitializeComponent();
            
            winPai = p;
            strNome = string.Empty;

            updateLinq();
        }

        #endregion

        #region Controle

        /// <summary>
        /// Zero or several selected rows raise ExceptionFP, which callers catch and route to the
        /// status text.
        /// </summary>
        private void validSelectedRow() {
            if (tblCanais.Grid.GetSelectedRowHandles().Length == 0) throw new ExceptionFP("Selecione um registro.");
            if (tblCanais.Grid.GetSelectedRowHandles().Length > 1) throw new ExceptionFP("Selecione apenas um registro");
        }

        private void callEdit() {
            try {
                validSelectedRow();

                // "Ide" is the same column used as the grid source's KeyExpression.
                Guid guid = gridControl.getValueFromRow<Guid>(tblCanais, "Ide");
                Canal_AbastecimentoUI canal_AbastecimentoUI = new Canal_AbastecimentoUI(this, guid);
                canal_AbastecimentoUI.Show();
            } catch (ExceptionFP ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Eventos

        private void biHome_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // Replaces this view in the parent's frame with a new Fuel_View.
                winPai.documentFrame.Navigate(new Fuel_View(winPai));
            } catch (Exception ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        public void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                Canal_AbastecimentoUI canal_AbastecimentoUI = new Canal_AbastecimentoUI(this);
                canal_AbastecimentoUI.Show();
            } catch (ExceptionFP ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                validSelectedRow();

                // Clears any earlier status message before the permission check runs.
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Canal_Abastecimento, Tipo.Apagar);

                Guid guid = gridControl.getValueFromRow<Guid>(tblCanais, "Ide");
                // Codigo is only used for display, in the confirmation text and the log entry.
                int int_Codigo = gridControl.getValueFromRow<int>(tblCanais, "Codigo");

                MessageBoxResult messageResult = WinUIMessageBox.Show(
                    Window.GetWindow(this),
                    "Canal de abastecimento " + int_Codigo.ToString(),
                    "Tem certeza que deseja remover o item?",
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Warning,
                    MessageBoxResult.None);

                // Only OK deletes, while Cancel or closing the box leaves the record and grid
                // unchanged.
                if (messageResult == MessageBoxResult.OK) {
                    Canal_AbastecimentoBLL.delWithUnitOfWork(guid);
                    // Logs the removal with both Ide and Codigo, then reloads the grid so the
                    // deleted row disappears.
                    LogBLL.save(Tipo.Apagar, Tela.Canal_Abastecimento.logApagou(guid.ToString() + " - " + int_Codigo.ToString()), Tela.Canal_Abastecimento);
                    updateLinq();
                }
            } catch (ExceptionFP ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateLinq();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Builds a fresh source on each call and replaces the grid's previous ItemsSource with it.
        /// </summary>
        public void getGridSource() {
            LinqInstantFeedbackSource gridSource = new LinqInstantFeedbackSource();
            gridSource.KeyExpression = "Ide";
            gridSource.GetQueryable += linq_GetQueryable;
            gridSource.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = gridSource;
        }

        public void updateLinq() {
            try {
                // Copied before the source is created, because linq_GetQueryable reads strNome
                // rather than the text box.
                strNome = txtSearch_Nome.Text;
                gridControl.ShowLoadingPanel = true;
                getGridSource();
            } catch (ExceptionFP ex) {
                winPai.bResult.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void linq_GetQueryable(object sender, GetQueryableEventArgs e) {
            // The context is stored in e.Tag so that linq_DismissQueryable can dispose of it when
            // the grid releases the query.
            ormDataContext ordc = new ormDataContext();
            e.QueryableSource = Canal_AbastecimentoBLL.list(strNome);
            e.Tag = ordc;
        }

        /// <summary>
        /// Casts Tag back to the context that linq_GetQueryable created and disposes of it.
        /// </summary>
        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }

        /// <summary>
        /// Pairs with gridControl_AsyncOperationStarted to hide the panel when grid loading ends.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        /// <summary>
        /// A double click does the same as the Edit button, including the single-row check.
        /// </summary>
        private void tblCanais_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) {
            callEdit();
        }
        #endregion
    }
}
