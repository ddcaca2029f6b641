/*
 * A DevExpress dialog for choosing one Filial. The text-filter constructor runs a search at once:
 * the grid is fed by an InfiniteSource whose static FetchRows pages through FilialBLL.list with
 * the shared searchCriteria. The id-set constructor loads every Filial, keeps only the given ids
 * and hides the search bar. A selection by button, double-click or Enter takes the single selected
 * row's first-column code, loads that Filial into filialSelected, sets DialogResult to true and
 * hides the window.
 */
using BLL;
using DevExpress.Xpf.Core; 
using DevExpress.Xpf.Data; 
using DevExpress.Xpf.Grid; 
using DevExpress.Xpf.WindowsUI; 
using Entity; 
using System; 
using System.Collections.Generic; 
using System.Data; 
using System.Linq; 
using System.Windows;
using System.Windows.Controls; 
using System.Windows.Documents; 
using System.Windows.Input; 
using Util.Exceptions; 
using Util.Extensions; 

namespace MibeVio.Configuracoes 
{ 
     /// <summary> 
     /// Lógica interna para FilialUI_Search.xaml 
     /// </summary> 
     public partial class FilialUI_Search : ThemedWindow, IDisposable 
     { 
          #region "Atributos"

          /// <summary>
          /// Static because the static FetchRows reads it, so it is shared by every open window of
          /// this type, and the most recent search sets the criteria for all later fetches.
          /// </summary>
          private static string searchCriteria;
          /// <summary>
          /// Starts as an empty Filial and is replaced only after a row is chosen successfully.
          /// </summary>
          public Filial filialSelected { get; private set; }
          /// <summary>
          /// Records that the previous Up key release already happened on row 0, so leaving the
          /// grid takes two Up presses there.
          /// </summary>
          private bool firstRow = false;
          private HashSet<int> filiais;

          #endregion

          #region "Construtor"

          public FilialUI_Search(string filtro)
          {
               initializeWindow(filtro);
               callBuscar();
          }


          public FilialUI_Search(HashSet<int> filiais)
          {
               this.filiais = filiais;
               initializeWindow(string.Empty);
               // Everything is loaded here and filtered in memory by the id set, with no paging
               // and no search box.
               gridControl.ItemsSource = FilialBLL.listAll().filterByIds(filiais);
               gridControl.RefreshData();
               lycBuscar.Visibility = Visibility.Collapsed;
               // The ContextIdle priority lets pending layout and binding finish first, so
               // VisibleRowCount counts the loaded rows before the first one is selected.
               Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate
               {
                    if (gridControl.VisibleRowCount.isGreaterThanZero())
                         gridControl.selectFirstItem();
               }));
          }


          private void initializeWindow(string filtro)
          {
               InitializeComponent();
               txtBuscar.Text = filtro;
               filialSelected = new Filial();
          }

          #endregion

          #region "Métodos"

          private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
          {
               if (e.Key.Equals(Key.Escape))
                    Close();
          } 


          public void updateGrid()
          {
               try
               {
                    // The editor's Text is used here, overriding the EditValue-based value that
                    // callBuscar has just stored.
                    searchCriteria = txtBuscar.Text;
                    InfiniteSource infiniteSource = new InfiniteSource();
                    infiniteSource.ElementType = typeof(Filial);
                    // Every call adds another Unloaded handler, and each one disposes its own
                    // source.
                    Unloaded += delegate(object o, RoutedEventArgs e) { infiniteSource.Dispose(); };
                    infiniteSource.FetchRows += delegate(object o, FetchRowsEventArgs e)
                    {
                         FetchRowsResult result = FetchRows(e);
                         e.Result = result.Rows;
                         e.HasMoreRows = result.HasMoreRows;
                    };
                    gridControl.ItemsSource = infiniteSource;
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate
                    {
                         if (gridControl.VisibleRowCount.isGreaterThanZero())
                              gridControl.selectFirstItem();
                    }));
               }
               catch (Exception e)
               {
                    bStatus.Content = e.getExceptionMessage();
               }
          }


          private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
          {
               // The page size is the logged-in user's Linhas, or a default Funcionario's Linhas
               // when nobody is logged in; e.Skip is the offset and the ordering follows the
               // grid's sort.
               List<Filial> list = FilialBLL.list(searchCriteria,
                   e.getOrderBy(), e.Skip, Login.get?.User?.Linhas ?? new Funcionario().Linhas); 
               object[] rows = list.ToArray();
               // A full page means more rows may exist. With a page size of 50, a page of 50 rows
               // requests another fetch, while a page of 37 ends the scroll.
               return new FetchRowsResult(rows, list.Count == (Login.get?.User?.Linhas ?? new Funcionario().Linhas), null);
          }


          public void Dispose() { }


          private void btnBuscar_Click(object sender, RoutedEventArgs e)
          {
               callBuscar();
          }


          private void selectedRowDataGrid()
          {
               try
               {
                    // Exactly one selected row is required; none or several raise the message
                    // shown in the catch block.
                    if (this.tableView.Grid.GetSelectedRowHandles().Length != 1)
                         throw new ExceptionFP("Selecione um registro");

                    // The code is parsed from the display text of column 0, so this relies on the
                    // column order.
                    string codigo = gridControl.GetCellDisplayText(int.Parse(this.tableView.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView.Grid.Columns[0]).ToString();

                    if (codigo != null)
                         filialSelected = FilialBLL.get(int.Parse(codigo));

                    DialogResult = true;
                    this.Hide();
               }
               catch (Exception e)
               {
                    // On any failure the window stays open and filialSelected keeps its previous
                    // value.
                    MessageBox.Show(e.getExceptionMessage());
               }
          }


          private void callBuscar()
          {
               // A null EditValue becomes an empty criteria string.
               if (txtBuscar.EditValue == null)
                    searchCriteria = string.Empty;
               else
                    searchCriteria = txtBuscar.EditValue.ToString();

               updateGrid();
          }

          #endregion

          #region "Eventos"

          private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();


          private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();


          private void TableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => selectedRowDataGrid();


          private void gridControl_KeyUp(object sender, KeyEventArgs e)
          {
               // Enter selects the row, and a second Up at row 0 moves focus back to the search
               // box; any other key resets the flag.
               if (e.Key.Equals(Key.Enter))
                    selectedRowDataGrid();
               else if (e.Key.Equals(Key.Up) && this.tableView.FocusedRowHandle.isZero() && firstRow)
               {
                    firstRow = false;
                    txtBuscar.focusAndSelectAll();
               }
               else if (e.Key.Equals(Key.Up) && this.tableView.FocusedRowHandle.isZero())
                    firstRow = true;
               else
                    firstRow = false;
          }


          /// <summary>
          /// Handled in PreviewKeyDown, so Enter and Down act before the editor processes them;
          /// Down moves into the grid's first row.
          /// </summary>
          private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
          {
               if (e.Key.Equals(Key.Enter))
                    callBuscar();
               else if (e.Key.Equals(Key.Down))
                    gridControl.selectFirstItem();
          }
          
          #endregion
     } 
} 
