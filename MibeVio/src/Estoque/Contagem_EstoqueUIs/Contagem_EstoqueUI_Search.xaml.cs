/*
 * Searches stock-count movements and returns the one the user picks. Buscar validates the date
 * range, copies the dates and sequence into fields, and binds the grid to a DevExpress
 * InfiniteSource. That source's FetchRows handler pages results from MovimentoBLL.listContagens
 * and sorts them with the text built by customOrderBy. The Selecionar button or a double click
 * loads the full Movimento by its Ide, fills in its Filial and an Operacao with Estoque set,
 * stores it in selObj and closes with DialogResult true.
 */
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Core;
using System.Linq;
using DevExpress.Xpf.Data;
using Util.Exceptions;

namespace MibeVio.Estoque.Contagem_EstoqueUIs
{
    /// <summary>
    /// Interaction logic for Contagem_EstoqueUI_Search.xaml
    /// </summary>
    public partial class Contagem_EstoqueUI_Search : IDisposable
    {
        /// <summary>
        /// Starts as an empty Movimento and is replaced only when a row is chosen, so callers
        /// should read it only after DialogResult is true.
        /// </summary>
        public Movimento selObj { get; private set; }
        private string CONTAGEM = string.Empty;
        /// <summary>
        /// These three values are what FetchRows sends to the query. They change only in
        /// updateGrid, so editing the boxes has no effect on paging until Buscar is clicked again.
        /// </summary>
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        private Int32 intSequencia;
        public virtual ObservableCollection<MovimentoWrapper> items { get; set; }

        private delegate void SimpleDelegate();

        public Contagem_EstoqueUI_Search()
        {
            InitializeComponent();
            selObj = new Movimento();
            gridControl.ShowLoadingPanel = false;
            CONTAGEM = 'C'.ToString();
            txtSearch_DataIN.EditValue = DateTime.Now.Date;
            txtSearch_DataFN.EditValue = DateTime.Now.Date;
            dtmDataIN = DateTime.Now.Date;
            dtmDataFN = DateTime.Now.Date;
            intSequencia = 0;

            // A class handler applies to every TextEdit in the application, and each new window of
            // this type registers one more. SelectAll is queued on the dispatcher so it runs after
            // the current focus handling has finished.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => {
                DevExpress.Xpf.Editors.TextEdit editor = s as DevExpress.Xpf.Editors.TextEdit;
                editor.Dispatcher.BeginInvoke(new SimpleDelegate(editor.SelectAll));
            }));
        }

        public void Dispose()
        {
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        private void validForm()
        {
            // A date of 1 Jan 1900 is treated as not filled in.
            if (txtSearch_DataIN.getDateTimeValue() == new DateTime(1900, 1, 1))
                throw new ExceptionFP("Data inicial é obrigatória");

            if (txtSearch_DataFN.getDateTimeValue() == new DateTime(1900, 1, 1))
                throw new ExceptionFP("Data final é obrigatória");

            // Equal start and end dates pass, so a single day can be searched.
            if (txtSearch_DataIN.getDateTimeValue() > txtSearch_DataFN.getDateTimeValue())
                throw new ExceptionFP("Data inicial deve ser menor do que a final!");
        }
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region DataGrid

        private void btnSelecionar_Click(object sender, RoutedEventArgs e)
        {
            selectedRowDataGrid();
        }

        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Each page asks for Login.get.User.Linhas rows starting at e.Skip, using the values
            // captured by the last updateGrid.
            List<Movimento> result = MovimentoBLL.listContagens(dtmDataIN, dtmDataFN, Movimento.TIPO_BUSCA_MOVIMENTO.Contagem_Data, customOrderBy(e), e.Skip, Login.get.User.Linhas, Login.get.Filial.Codigo, intSequencia);
            object[] rows = result.ToArray();
            // More rows are assumed only when a full page came back. With Linhas = 50, a page of
            // 50 triggers another fetch and a page of 37 ends paging.
            return new FetchRowsResult(rows, result.Count == Login.get.User.Linhas);
        }

        /// <summary>
        /// Maps each grid sort column to a query column and joins them. For example, [A ascending,
        /// B descending] gives "colA ASC, colB DESC". No sort gives an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length > 0)
            {
                string str = string.Empty;
                foreach (var item in e.SortOrder)
                {
                    string coluna = MovimentoBLL.getCustomOrderByName(item.PropertyName);
                    string virgula = string.IsNullOrEmpty(str) ? string.Empty : ", ";
                    str += item.Direction == ListSortDirection.Ascending ? virgula + coluna + " ASC" : virgula + coluna + " DESC";
                }
                return str;
            }
            return string.Empty;
        }

        public void updateGrid()
        {
            try
            {
                validForm();

                // The values are copied only after validForm passes, so a failed search keeps the
                // previous range for any further fetches.
                dtmDataIN = txtSearch_DataIN.getDateTimeValue();
                dtmDataFN = txtSearch_DataFN.getDateTimeValue();
                intSequencia = txtSearch_Seq.getIntValue();

                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Movimento) };

                // Each search adds one more handler, so every source created in this window is
                // disposed when it unloads.
                this.Unloaded += (o, e) => { source.Dispose(); };

                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }
        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required; zero or several are rejected with a status
                // message.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                // The Ide is read from the display text of the Ide column. A parse failure is not
                // an ExceptionFP, so it ends up in a message box.
                Guid Ide = Guid.Parse(gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]));
                selObj = MovimentoBLL.getMovimentoByContagemEstoque(Ide);
                selObj.Filial = FilialBLL.get(selObj.Filial__Codigo);
                selObj.Operacao = new Operacao() { Estoque = true };
                // Setting DialogResult needs the window to have been opened with ShowDialog.
                this.DialogResult = true;
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion
    }
}
