/*
 * Lists bank accounts in a DevExpress grid that loads rows page by page, and hosts the toolbar
 * actions for them. updateLinq checks read permission, copies the search box into the static
 * strNome filter and gives the grid a fresh InfiniteSource whose FetchRows pulls each page through
 * ContaBancariaBLL.list. Edit, delete and movement first require exactly one selected row through
 * validSelectedRow, then check permission before using that row's id. Child forms receive this
 * view so they can call updateLinq back. ExceptionFP messages go to the parent window's status bar
 * and any other exception to a MessageBox.
 */
using Entity;
using System;
using System.Windows;
using System.Collections.Generic;
using Util.Exceptions;
using System.Windows.Controls;
using BLL;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Linq;
using DevExpress.Xpf.WindowsUI;
using System.Data;
using MibeVio.Financeiro.Relatorios.ContaBancariaUIs;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
    public partial class ContaBancariaView : System.Windows.Controls.UserControl
    {

        private Principal winPai;
        /// <summary>
        /// Static, so it is shared by every instance: the static FetchRows reads it, and every
        /// fetch uses the filter last set by any instance's updateLinq.
        /// </summary>
        private static String strNome;

        public ContaBancariaView(Principal p)
        {
            //valida nsa tab usuario
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);

            InitializeComponent();
            winPai = p;
            strNome = String.Empty;
            updateLinq();
        }


        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(
    DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Rows start at offset e.Skip, the page size comes from the user's Linhas setting and
            // the ordering from the grid's current sort through getOrderBy.
            List<Entity.ContaBancaria> x = BLL.ContaBancariaBLL.list(strNome, Entity.Extensions.getOrderBy(e), e.Skip, Login.get.User.Linhas, true);
            object[] rows = x.ToArray();
            // A full page means more rows may follow. With Linhas 50, a 50-row page makes the grid
            // fetch again at Skip 50, while a 37-row page ends the scrolling. If the total is an
            // exact multiple, one more fetch returns 0 rows and stops it.
            bool hasMore = x.Count == Login.get.User.Linhas;
            return new DevExpress.Xpf.Data.FetchRowsResult(rows, hasMore, null);
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The new form gets this view as its parent.
                ContaBancariaUI obj = new ContaBancariaUI(this);
                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP carries messages meant for the user, so they go to the status bar;
                // unexpected exceptions get a dialog instead.
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }


        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Throws ExceptionFP unless exactly one row is selected, and the catch below shows
                // that message in the status bar.
                validSelectedRow();
                // Clears any earlier message once the selection is valid.
                winPai.bResult.Content = String.Empty;
                CommonBLL.valPermissao(Entity.Tela.ContaBancaria, BLL.Tipo.Apagar);
                // Cells are read by column position: column 0 must hold the Guid id because it is
                // parsed below, and columns 1 and 2 feed the prompt and the log, so reordering
                // grid columns changes what gets deleted and logged.
                String cod = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                String cod2 = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[1]).ToString();
                String cod3 = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[2]).ToString();

                // The prompt shows the second and third column values as "x - y" so the user can
                // see which record is meant.
                MessageBoxResult messageBoxResult = WinUIMessageBox.Show(Window.GetWindow(this), cod2 + " - " + cod3, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                if (messageBoxResult == MessageBoxResult.OK)
                {
                    // Guid.Parse throws FormatException if column 0's text is not a Guid, and that
                    // reaches the general catch as a MessageBox.
                    BLL.ContaBancariaBLL.del(Guid.Parse(cod));
                    LogBLL.save(BLL.Tipo.Apagar, Tela.ContaBancaria.logApagou(cod + " - " + cod2 + " - " + cod3), Tela.ContaBancaria);
                    // Reloads only after the delete and the log entry both succeed.
                    updateLinq();
                }
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter runs the search; other keys just type into the box.
            if (e.Key == Key.Return)
                updateLinq();
        }

        private void btnBuscar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            updateLinq();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void validSelectedRow()
        {
            // No selection and multiple selection give different messages.
            if (tableView1.Grid.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione um registro.");

            if (tableView1.Grid.GetSelectedRowHandles().Length > 1)
                throw new ExceptionFP("Selecione apenas um registro");
        }
        private void callEdit()
        {
            try
            {
                validSelectedRow();
                winPai.bResult.Content = String.Empty;
                CommonBLL.valPermissao(Entity.Tela.ContaBancaria, BLL.Tipo.Editar);
                String cod = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString();
                // The record is loaded again through the BLL by its id instead of taken from the
                // grid row, so the form edits the stored data.
                ContaBancariaUI obj = new ContaBancariaUI(BLL.ContaBancariaBLL.get(Guid.Parse(cod)), this);
                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void updateLinq()
        {

            try
            {
                // If this check throws, the grid keeps its previous source and the message goes to
                // the status bar.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarContaBancaria, BLL.Tipo.Ler);

                // The filter is captured only here, so typing without Enter or the search button
                // leaves the results unchanged.
                strNome = txtSearch_Nome.Text;

                DevExpress.Xpf.Data.InfiniteSource source = new DevExpress.Xpf.Data.InfiniteSource() { ElementType = typeof(Entity.ContaBancaria) };
                // Each call subscribes another Unloaded handler, and each one disposes its own
                // source when the control unloads.
                this.Unloaded += (o, e) => source.Dispose();
                // Copies the static FetchRows result into the event arguments the grid reads.
                source.FetchRows += (o, e) =>
                {
                    DevExpress.Xpf.Data.FetchRowsResult fetched = FetchRows(e);
                    e.Result = fetched.Rows;
                    e.HasMoreRows = fetched.HasMoreRows;
                };
                // Assigning a new source restarts loading from the first page with the current
                // filter.
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        private void biBancos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the bank list inside the main window's frame rather than as a separate
                // window.
                winPai.documentFrame.Navigate(new Banco_View(winPai, false));
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biRelatorio_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The report window opens with no row selection or permission check here.
                ContaBancariaRelUI obj = new ContaBancariaRelUI();
                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biMovimentar_ItemClick(object sender, ItemClickEventArgs e) => callMovimentar();

        private void callMovimentar()
        {
            try
            {
                validSelectedRow();
                winPai.bResult.Content = String.Empty;
                // Movements need the Editar permission on the ContaBancaria screen.
                CommonBLL.valPermissao(Entity.Tela.ContaBancaria, BLL.Tipo.Editar);

                // Unlike callEdit, the id comes through the Entity.Extensions helper, which gets
                // the grid and "Ide", not a column index.
                ContaBancariaMovUI obj = new ContaBancariaMovUI(BLL.ContaBancariaBLL.get(Entity.Extensions.getIdeFromSelectedItemAndValidateRow(gridControl, "Ide")), this);

                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEnviar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.bResult.Content = String.Empty;
                // Export is gated by the Exportar_Cnab screen permission and needs no selected
                // row.
                CommonBLL.valPermissao(Tela.Exportar_Cnab, BLL.Tipo.Editar);

                ExportarRemessaUI obj = new ExportarRemessaUI();

                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biReceber_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.bResult.Content = String.Empty;
                // Import is gated by the Importar_Cnab screen permission and also ignores the grid
                // selection.
                CommonBLL.valPermissao(Tela.Importar_Cnab, BLL.Tipo.Editar);

                ImportarRetornoUI obj = new ImportarRetornoUI();

                obj.Show();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
