/*
 * Dialog that lists the printers installed on the machine so the user can pick one. The grid is
 * filled from Impressoras.listImpressorasInstaladas on open and again on Buscar. Double-click,
 * Enter or the select button choose a row. The row's "Value" text goes into selObj and
 * DialogResult becomes true. Esc or Fechar close the dialog and leave selObj empty.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Data;
using BLL;
using Util;
using Util.Exceptions;
using System.Windows.Input;
using Entity;

namespace MibeVio.Configuracoes.ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for ImpressoraUI_Search.xaml
    /// </summary>
    public partial class ImpressoraUI_Search : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        public String selObj { get; private set; }
        public ImpressoraUI_Search()
        {
            InitializeComponent();
            this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(HandleEsc);
            // Starts empty, so a caller that reads it after a cancelled dialog gets an empty
            // string.
            selObj = string.Empty;
            callBuscar();
            gridControl.selectFirstItem();
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) this.Close();
        }

        public void Dispose()
        {
        }

        private void callBuscar()
        {
            gridControl.ItemsSource = Impressoras.listImpressorasInstaladas;
            gridControl.RefreshData();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.callBuscar();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is needed; zero or several raise ExceptionFP, which
                // shows in the status bar.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro");
                // The first selected row handle is turned into an int through its string form,
                // then the display text of that row's "Value" column is read.
                String value = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Value"]).ToString();
                this.selObj = value;
                this.DialogResult = true;
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.getExceptionMessage());
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
           if (e.Key == Key.Enter) this.selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }
    }
}
