/*
 * Modal picker for permission groups that fills a DevExpress grid through an instant-feedback LINQ
 * source, filtered by the text in txtBuscar, and exposes the chosen row as selObject. The
 * constructor seeds the filter and runs the first search; Return in the search box or the search
 * button runs it again. A row is chosen by double-click, Return in the grid or the select button.
 * Choosing one reloads the group by its Ide with getJoin and sets DialogResult, so the caller's
 * ShowDialog returns and the caller then reads selObject.
 */
using BLL;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.Linq;
using Util.Exceptions;

namespace MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs
{
    /// <summary>
    /// Lógica interna para Permissao_GrupoUI_Search.xaml
    /// </summary>
    public partial class Permissao_GrupoUI_Search : IDisposable
    {
        #region Atributos
        /// <summary>
        /// Set to an empty group in the constructor, so callers can read it even when no row was
        /// chosen.
        /// </summary>
        public Entity.Permissao_Grupo selObject { get; private set; }
        /// <summary>
        /// Snapshot of the search text taken in callBuscar. linq_GetQueryable reads it later, when
        /// the grid asks for data.
        /// </summary>
        string filtro;
        #endregion

        #region Metodos
        public Permissao_GrupoUI_Search(string filtro)
        {
            this.InitializeComponent();

            this.txtBuscar.EditValue = filtro;
            this.selObject = new Permissao_Grupo();
            this.callBuscar();
            this.txtBuscar.Focus();
        }

        private void callBuscar()
        {
            try
            {
                this.filtro = this.txtBuscar.Text;

                // A new source is built on each search. KeyExpression "Ide" names the key column,
                // and the grid pulls rows asynchronously through GetQueryable.
                LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
                linq.KeyExpression = "Ide";
                linq.GetQueryable += new EventHandler<GetQueryableEventArgs>(linq_GetQueryable);
                linq.DismissQueryable += new EventHandler<GetQueryableEventArgs>(linq_DismissQueryable);
                this.gridControl.ItemsSource = linq;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Listeners
        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext db = new ormDataContext();
            e.QueryableSource = Permissao_GrupoBLL.list(filtro);
            // The context is stored in Tag so that linq_DismissQueryable receives the same
            // instance and disposes it.
            e.Tag = db;
        }

        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = false;
        }

        /// <summary>
        /// Started and Completed bracket each asynchronous load, so the loading panel shows only
        /// while rows are being fetched.
        /// </summary>
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }
        #endregion


        #region Eventos

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.callBuscar();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
                // The message goes to the status bar, and the exception is then rethrown to
                // whoever raised the click.
                throw;
            }
        }

        /// <summary>
        /// Seleciana o registro da linha do datagrid. Atenção, pois está fazendo uma requisição diferente do select principal,
        /// para que sempre se tenha os campos objetos carregados em memória.
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                // Zero or several selected rows are rejected with a status-bar message instead of
                // picking one of them.
                if(gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                
                Guid ide = this.gridControl.getValueFromRow<Guid>(this.tableView1, "Ide");

                this.selObject = Permissao_GrupoBLL.getJoin(ide);

                // Setting DialogResult ends the caller's ShowDialog, after which callSearchGrupo
                // in the copy window reads selObject.
                this.DialogResult = true;
                this.Hide();
            }
            catch (ExceptionFP fpexception)
            {
                this.bStatus.Content = fpexception.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion

        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.callBuscar();

            // Down moves from the search box into the grid, so a row can be chosen with the
            // keyboard alone.
            if (e.Key == Key.Down)
                this.gridControl.selectFirstItem();
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        public void Dispose()
        {

        }
        #endregion
    }
}
