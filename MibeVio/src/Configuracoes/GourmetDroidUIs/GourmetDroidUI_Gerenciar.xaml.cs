/*
 * Lists the Gourmet Droid device records of one branch in a paged grid and lets the user authorize
 * or block a selected device. updateGrid stores the status filter and attaches a new
 * InfiniteSource whose FetchRows requests pages through FetchRows, which reads that filter and the
 * branch code from fields. Sort columns become an ORDER BY string in customOrderBy. Both the
 * authorize and block actions validate the selection first, write the new status, then rebuild the
 * grid.
 */
using System;
using System.Windows;
using Entity;
using Util.Exceptions;
using System.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using static Entity.Keys;
using BLL;

namespace MibeVio.Configuracoes.GourmetDroidUIs
{
    public partial class GourmetDroidUI_Gerenciar
    {
        string strStatus = string.Empty;
        /// <summary>
        /// Status filter shared between updateGrid, which sets it, and FetchRows, which reads it on
        /// every page request; null means no filter.
        /// </summary>
        STATUS? filtroStatus = null;
        #region Variaveis
        /// <summary>
        /// Cod Empresa que terá acesso ao Droid
        /// </summary>
        int FilialCod = 0;
        #endregion
        #region Métodos
        #region Construtores
        public GourmetDroidUI_Gerenciar(int filial)
        {
            // The constructor only delegates, so all setup lives in InitializeWindow.
            InitializeWindow(filial);
        }
        #endregion
        public void InitializeWindow(int filial)
        {
            // The serial and permission checks run before InitializeComponent, so a failing check
            // throws before any UI is built.
            App.valCurrentUserActive(TIPO_SERIAL.Gourmet);
            BLL.CommonBLL.valPermissao(Tela.Configuracao_Droid, BLL.Tipo.Selecionar);
            InitializeComponent();

            // Must be set before updateGrid, because FetchRows passes FilialCod to the query.
            FilialCod = filial;

            bLicencas.Content = string.Format("Licenças: {0}", KeysBLL.countRedes(TIPO.Configuracoes_Droid_Rede));
            updateGrid();
        }

        #region Grid
        void updateGrid(STATUS? status = null)
        {
            // Called with no argument this resets the filter to null, so any plain reload shows
            // every status.
            filtroStatus = status;
            var mySource = new InfiniteSource() { ElementType = typeof(Usuarios_Ativos_Log) };
            // Each call adds another Unloaded handler, so every source created while the window is
            // open is disposed when it unloads.
            Unloaded += (o, e) => mySource.Dispose();
            mySource.FetchRows += (o, e) =>
            {
                var res = FetchRows(e);
                e.Result = res.Rows;
                e.HasMoreRows = res.HasMoreRows;
            };

            gControl.ItemsSource = mySource;
        }
        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var rows = BLL.Usuarios_Ativos_LogBLL.listAllDroid(customOrderBy(e), e.Skip, Login.get.User.Linhas, FilialCod, filtroStatus);

            // A full page means more may follow: with Linhas = 50, 50 rows returned asks for
            // another page, while 30 ends the scroll.
            return new FetchRowsResult(rows.ToArray(), rows.Count == Login.get.User.Linhas, null);
        }
        string customOrderBy(FetchRowsEventArgs e)
        {
            // Builds a comma-separated list in sort order, for example Nome ascending then Data
            // descending gives "<mapped Nome> ASC, <mapped Data> DESC", with names mapped by
            // getCustomOrderByName.
            if (e.SortOrder.Length > 0)
            {
                var ret = string.Empty;
                foreach (var column in e.SortOrder)
                {
                    var name = MovimentoBLL.getCustomOrderByName(column.PropertyName);
                    var spacer = string.IsNullOrEmpty(ret) ? string.Empty : ", ";
                    ret += column.Direction == System.ComponentModel.ListSortDirection.Ascending ? spacer + name + " ASC" : spacer + name + " DESC";
                }

                return ret;
            }
            else
                return string.Empty;
        }
        void validSelectedRow()
        {
            bStatus.Content = "";

            // Rejects both zero and several selected rows, so the actions below always act on one
            // record.
            if (gControl.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro.");
        }
        #endregion
        #endregion
        #region Eventos
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            // Runs after each asynchronous load and clears the message again once rows appear.
            bStatus.Content = gControl.VisibleRowCount.Equals(0) ? "Nenhum registro localizado" : string.Empty;
        }
        private void autorizarDroid()
        {
            this.validSelectedRow();

            // Id and branch are taken from the grid row, not from FilialCod.
            var ide = gControl.getValueFromRow<Guid>(tableView1, "Ide");
            var filial = gControl.getValueFromRow<int>(tableView1, "Filial__Codigo");

            BLL.Usuarios_Ativos_LogBLL.updateUALogDroid(ide, Usuarios_Ativos_Log.STATUS.Ativo, filial);
            // Reloads without a filter, so an active Ativos or Inativos view is dropped after the
            // change.
            this.updateGrid();
        }
        private void desautorizarDroid()
        {
            this.validSelectedRow();

            var ide = gControl.getValueFromRow<Guid>(tableView1, "Ide");
            var filial = gControl.getValueFromRow<int>(tableView1, "Filial__Codigo");

            BLL.Usuarios_Ativos_LogBLL.updateUALogDroid(ide, Usuarios_Ativos_Log.STATUS.Bloqueado, filial);
            this.updateGrid();
        }

        private void biBuscaRapida_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reload with no status filter.
            updateGrid();
        }

        private void BiAtivos_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateGrid(STATUS.Ativo);
        }

        private void BiInativos_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateGrid(STATUS.Bloqueado);
        }

        private void BiDesautorizar_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = "";
            try
            {
                this.desautorizarDroid();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP carries validation messages such as the selection check and goes to
                // the status bar, while any other error opens a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.getExceptionMessage());
            }
        }

        private void BiAutorizar_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = "";
            try
            {
                this.autorizarDroid();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.getExceptionMessage());
            }
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
