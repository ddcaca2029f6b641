using System;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using Entity;
using Util.Exceptions;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;
using BLL;

namespace MibeVio.Configuracoes.CustomReportUIs
{
    public partial class CustomReportUIVisualizar
        : ThemedWindow
    {
        /// <summary>
        /// Instancia DataTable
        /// </summary>
        private DataTable dataTable;

        /// <summary>
        /// Instancia o custom report selecionado na tela de cadastro de Custom Report
        /// </summary>
        private CustomReport selObject;

        /// <summary>
        /// Inicializa nova instância da classe CustomReportUIVisualizar.
        /// </summary>
        /// <param name="selObject">Custom report selecionado na tela de cadastro de Custom Report</param>
        /// <param name="dataTable">Dados que serão exibidos no grid</param>
        public CustomReportUIVisualizar(CustomReport selObject, DataTable dataTable)
        {
            InitializeComponent();
            this.dataTable = dataTable;
            this.selObject = selObject;
        }

        /// <summary>
        /// Realizar o evento de exportar 
        /// </summary>
        private void callExportXls()
        {
            // The status is cleared first so a message from an earlier export never remains after
            // a new attempt.
            bStatus.Content = string.Empty;
            try
            {
                // Success is shown only when the export call returns true. A false result leaves
                // the status empty, and exceptions put their message in the status bar.
                if (CustomReportBLL.callExportXls(selObject.Nome, tableView1))
                    bStatus.Content = "Gerado com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Evento click do botão Export.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            callExportXls();
        }

        /// <summary>
        /// Evento que configura os dados do grid.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void ThemedWindow_ContentRendered(object sender, EventArgs e)
        {
            // Columns are rebuilt from the DataTable schema because each query can return a
            // different set of columns. Header and FieldName both take the raw column name, so the
            // binding matches exactly.
            gridControl.Columns.Clear();
            foreach (DataColumn column in dataTable.Columns)
            {
                GridColumn col = new GridColumn();

                col.Header = column.ColumnName;
                col.FieldName = column.ColumnName;

                // Each column opts out of best fit. The BestFitBehavior calls therefore leave
                // these generated columns at their default width.
                col.AllowBestFit = DefaultBoolean.False;

                gridControl.Columns.Add(col);
            }

            gridControl.ItemsSource = dataTable;
        }
    }

    /// <summary>
    /// Classe Behavior BestFit.
    /// </summary>
    public class BestFitBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Método chamado ao iniciar componente.
        /// </summary>
        protected override void OnAttached()
        {
            // Two hooks are needed. Loaded covers a grid that already has its source when shown,
            // and ItemsSourceChanged covers later reloads.
            base.AssociatedObject.ItemsSourceChanged += Grid_ItemsSourceChanged;
            base.AssociatedObject.Loaded += AssociatedObject_Loaded;
            base.OnAttached();
        }

        /// <summary>
        /// Método auxiliar chamado de componente encerrado.
        /// </summary>
        protected override void OnDetaching()
        {
            // Handlers are removed in reverse order of attachment so the behavior keeps no
            // reference to a grid it has left.
            base.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.AssociatedObject.ItemsSourceChanged -= Grid_ItemsSourceChanged;
            base.OnDetaching();
        }

        /// <summary>
        /// Evento loaded do objeto.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            ((TableView)base.AssociatedObject.View).BestFitColumns();
        }

        /// <summary>
        /// Evento que altera os tamanhos das colunas dependendo do conteúdo.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void Grid_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // Queued at Render priority so the best fit runs after the grid has built rows for the
            // new source. Calling it right away would size the columns against the old or empty
            // content.
            Dispatcher.BeginInvoke(new Action(() => ((TableView)base.AssociatedObject.View).BestFitColumns()), DispatcherPriority.Render);
        }
    }
}
