/*
 * Lists units in a DevExpress grid and hosts the list's actions: search, new, edit, delete, import
 * and going home. updateLinq stores the search box text in strNome and binds a fresh
 * LinqInstantFeedbackSource. That source's GetQueryable handler queries UnidadeBLL.list with the
 * text, and its DismissQueryable handler disposes the context opened for the query. Edit and
 * delete read the Guid key from column 0 of the single selected row, and caught failures put their
 * message in the parent window's bResult label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Linq;
using BLL;

using Entity;
using Util.Exceptions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Editors;
using DevExpress.Utils.Localization;

namespace MibeVio.Estoque.UnidadesUI
{
    public partial class Unidade_View : UserControl
    {
        /// <summary>
        /// Parent main window; the catch blocks write to its bResult label, and biHome uses its
        /// documentFrame.
        /// </summary>
        Principal winPai = null;
        #region Properties
        /// <summary>
        /// Nome a ser pesquisado
        /// </summary>
        string strNome;

        #endregion Properties
        #region Variables
        DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        #endregion Variables

        #region Initialize
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public Unidade_View(Principal p)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            // Assigned before updateLinq runs, since that method's catch block writes to winPai.
            winPai = p;

            this.updateLinq();

            // EditorLocalizer.Active is static, so this replacement applies to every DevExpress
            // editor in the application, not only this view.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                // The base table is filled first, so the one entry added next overrides its
                // default text while all other entries stay.
                base.PopulateStringTable();
                this.AddString(EditorStringId.FilterControlClear, "Pesquisar por descrição ou unidade");
            }
        }
        #endregion Initialize

        #region DataBase
        /// <summary>
        /// Atualiza o linq, DataSource, dos controles
        /// </summary>
        public void updateLinq()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarUnidade, Tipo.Extra);

                // The query reads strNome whenever the grid requests data, so the filter is the
                // text as it was at this call; typing alone does not change results.
                strNome = txtSearch_Nome.Text;

                gridControl.ShowLoadingPanel = true;
                // A new source on each call makes the grid discard its rows and query again with
                // the new strNome.
                DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                linq.KeyExpression = "Ide";
                linq.GetQueryable += linq_GetQueryable;
                linq.DismissQueryable += linq_DismissQueryable;
                gridControl.ItemsSource = linq;
            }
            catch (Exception ex)
            {
                // Hides the loading panel in case the failure came after it was turned on, since
                // no async operation will follow to hide it.
                gridControl.ShowLoadingPanel = false;
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Linq de busca para o grid
        /// </summary>
        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            var c = new ormDataContext();
            e.QueryableSource = UnidadeBLL.list(strNome);
            // The context travels in Tag so linq_DismissQueryable can dispose it once the grid
            // finishes with this query.
            e.Tag = c;
        }
        /// <summary>
        /// Liberar a memória depois da leitura da grid
        /// </summary>
        private void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        #endregion DataBase

        /// <summary>
        /// Valida se o registro, da grid, foi selecionado
        /// </summary>
        private void validSelectedRow()
        {
            // Zero or several selected rows both fail; callers catch the exception and show its
            // message.
            if (!(gridControl.GetSelectedRowHandles().Length == 1)) throw new Exception("Selecione um registro.");
        }

        #region Actions
        /// <summary>
        /// Abrir tela para adicionar um registro
        /// </summary>
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                UnidadeUI win = new UnidadeUI(this);
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Chamar edição do registro selecionado no grid
        /// </summary>
        private void callEdit()
        {
            try
            {
                this.validSelectedRow();
                // The first selected handle locates the row; column 0's display text must parse as
                // a Guid on the next line, or Guid.Parse throws and its message is shown.
                var idSelected = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();

                var win = new UnidadeUI(this, UnidadeBLL.get(Guid.Parse(idSelected)));
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Abrir tela para editar um registro
        /// </summary>
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEdit();
        }
        /// <summary>
        /// Evento executado quando a operação da grid é encerrada
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }
        /// <summary>
        /// Evento executado quando a operação da grid é iniciada
        /// </summary>
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }

        /// <summary>
        /// Duplo click no grid para editar
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.callEdit();
        }
        /// <summary>
        /// Excluir o registro selecionado no grid
        /// </summary>
        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Checks run in this order: blocking mode, a single selection, then delete
                // permission; any failure stops before the record is read or the prompt appears.
                CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                winPai.bResult.Content = string.Empty;

                CommonBLL.valPermissao(Tela.Unidade, Tipo.Delete);
                var idSelected = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[0]).ToString();
                // Columns 2 and 1 only feed the prompt text, e.g. values 7 and Caixa give "7 -
                // Caixa"; the record itself is found by the column 0 Guid.
                var Id = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[2]).ToString();
                var Nome = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns[1]).ToString();

                var rst = WinUIMessageBox.Show(Window.GetWindow(this), Id + " - " + Nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None);
                if (rst == MessageBoxResult.OK)
                {
                    // Deletes only after OK, then rebuilds the source so the removed row
                    // disappears from the grid.
                    UnidadeBLL.del(Guid.Parse(idSelected));
                    this.updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Ação no caixa de texto para realizar a busca por nome
        /// </summary>
        private void txtSearch_Nome_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return) this.updateLinq();
        }
        /// <summary>
        /// Executa a busca
        /// </summary>
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }
        /// <summary>
        /// Ação do menu home
        /// </summary>
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Replaces this view in the parent frame with the product list.
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }
        /// <summary>
        /// Abrir a tela para importar arquivo
        /// </summary>
        private void biImportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                UnidadeUI_Import win = new UnidadeUI_Import();
                // The import starts inside the constructor; ShowDialog blocks this view until the
                // window closes, and errors thrown by the constructor's checks land in the catch
                // below.
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion Actions
    }
}
