using System;
using System.Windows;
using MibeVio.Estoque.UnidadesUI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Util.Exceptions;
using DevExpress.Data.Linq;

namespace MibeVio.Estoque.UnidadesUI
{
    /// <summary>
    /// Modal de busca de unidade
    /// </summary>
    public partial class Unidade_SearchUI : DXWindow, IDisposable
    {
        /// <summary>
        /// Unidade selecionada na busca
        /// </summary>
        public Unidades selectedObject { get; private set; }

        /// <summary>
        /// Captured when a search starts and read later by linq_GetQueryable, so text typed without
        /// searching does not change the grid.
        /// </summary>
        private string searchCriteria;

        /// <summary>
        /// Construtor da tela de busca de unidade
        /// </summary>
        public Unidade_SearchUI(
            string filtro
            )
        {
            InitializeComponent();

            // Starts as an empty Unidades, so the caller gets a non-null object even if the window
            // closes without a selection.
            selectedObject = new Unidades();

            txtBuscar.Text = filtro;
            gridControl.ShowLoadingPanel = false;
            txtBuscar.Focus();

            // filtro must not be null. Only a non-empty filter starts a search rallenorlly.
            if (filtro.Length > 0) this.callBuscar();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Linq de busca para o grid
        /// </summary>
        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            // One context per query, kept in Tag so linq_DismissQueryable can dispose the same
            // instance.
            var c = new ormDataContext();
            e.QueryableSource = UnidadeBLL.list(searchCriteria);
            e.Tag = c;
        }
        /// <summary>
        /// Liberar a memória depois da leitura da grid
        /// </summary>
        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        /// <summary>
        /// Evento que é disparado quando a operação de leitura é concluída
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }
        /// <summary>
        /// Evento que é disparado no começo da operação / inicio da leitura
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }
        /// <summary>
        /// Evento responsavel por iniciar a busca
        /// </summary>
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.callBuscar();
        }
        /// <summary>
        /// Método responsavel por iniciar a busca no grid
        /// </summary>
        private void callBuscar()
        {
            // A null editor value searches with an empty string.
            if (txtBuscar.EditValue == null) searchCriteria = string.Empty;
            else searchCriteria = txtBuscar.EditValue.ToString();

            gridControl.ShowLoadingPanel = true;
            // A new source on every search makes the grid query again with the current
            // searchCriteria. KeyExpression must name the entity's key property, Ide.
            DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
            linq.KeyExpression = "Ide";
            linq.GetQueryable += linq_GetQueryable;
            linq.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = linq;
        }
        /// <summary>
        /// Selecionar registro no grid e confirmar busca
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required; zero or several are reported in the status
                // bar.
                if (!(gridControl.GetSelectedRowHandles().Length == 1)) throw new ExceptionFP("Selecione um registro");

                // Column 0 is the Ide column in the XAML. Its display text is parsed as a Guid, so
                // moving that column breaks selection.
                var codigo = gridControl.GetCellDisplayText(
                    int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()),
                    gridControl.Columns[0]
                    ).ToString();

                if (codigo != null) selectedObject = UnidadeBLL.get(Guid.Parse(codigo));

                // Hide instead of Close keeps the window object, and selectedObject with it,
                // available to the caller.
                this.Hide();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages go to the status bar; any other error is shown in a message
                // box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Ação no caixa de texto para iniciar a busca
        /// </summary>
        private void txtBuscar_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return) this.callBuscar();
        }
        /// <summary>
        /// Selecionar registro e confirmar busca
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.selectedRowDataGrid();
        }
        /// <summary>
        /// Selecionar registro e confirmar busca
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return) this.selectedRowDataGrid();
        }
        /// <summary>
        /// Ação no botão fechar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Ação no botão selecionar
        /// </summary>
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }
    }
}
