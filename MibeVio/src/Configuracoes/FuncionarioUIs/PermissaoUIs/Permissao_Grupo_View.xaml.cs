/*
 * Lists permission groups in a grid shown inside the Principal window's frame and runs create,
 * edit, delete and copy from toolbar items. The list comes from an instant-feedback LINQ source
 * whose filter is the name text that updateLinq stores in strNome; the constructor and the search
 * button both call updateLinq. Edit, delete and copy first require exactly one selected row and
 * read its values through "Permissao_Grupo." column paths. New and edit open PermissaoGrupoUI
 * without blocking, and copy opens Permissao_GrupoUI_Copy. Status messages go to the parent
 * window's bResult, so winPai must be set before any of these run.
 */
using System;
using System.Windows;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using BLL;
using Entity;
using Entity.Enumerators;
using static Entity.Keys;
using Util.Exceptions;

namespace MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs
{
    /// <summary>
    /// Lógica interna para Permissao_Grupo_View.xaml
    /// </summary>
    public partial class Permissao_Grupo_View
    {
        #region Atributos

        private Funcionario_View winFunc;
        private Principal winPai;
        /// <summary>
        /// Name filter read by linq_GetQueryable. Only updateLinq assigns it, so typing in the
        /// search box does not change the list until the search runs.
        /// </summary>
        private string strNome;
        #endregion

        #region Construtores
        public Permissao_Grupo_View(Funcionario_View fv, Principal p)
        {
            App.valCurrentUserActive(TIPO_SERIAL._0);
            this.InitializeComponent();
            this.winFunc = fv;
            this.winPai = p;
            this.strNome = string.Empty;

            this.updateLinq();
        } 
        #endregion

        #region Métodos
        /// <summary>
        /// Throws ExceptionFP unless exactly one row is selected: 0 rows gives "Selecione um
        /// registro.", and 2 or more gives "Selecione apenas um registro".
        /// </summary>
        private void validSelectedRow()
        {
            if (this.gridControl.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione um registro.");
            if (this.gridControl.GetSelectedRowHandles().Length > 1)
                throw new ExceptionFP("Selecione apenas um registro");
        }

        private void callNew()
        {
            try
            {
                this.setStatusBar(string.Empty);
                PermissaoGrupoUI window = new PermissaoGrupoUI();
                // Show does not block, so this method returns at once and the list changes only on
                // the next updateLinq.
                window.Show();
            }
            catch (Exception ex)
            {
                this.setStatusBar(ex.getExceptionMessage());
            }
        }

        private void callEdit()
        {

            try
            {
                this.validSelectedRow();
                this.setStatusBar(string.Empty);
                // An ExceptionFP from validSelectedRow is caught by the general catch below, so
                // its message still reaches the status bar.
                Guid ide = this.gridControl.getValueFromRow<Guid>(this.tblGruposPermissoes, "Permissao_Grupo.Ide");

                PermissaoGrupoUI window = new PermissaoGrupoUI(ide);
                window.Show();
            }
            catch (Exception ex)
            {
                this.setStatusBar(ex.getExceptionMessage());
            }
        }

        private void callDelete()
        {
            try
            {
                // Bridge mode, the selection and the delete permission are all checked before the
                // confirmation box, so a refused delete never prompts.
                CommonBLL.verifBlockedByModoBridge();
                this.validSelectedRow();
                this.setStatusBar(string.Empty);
                CommonBLL.valPermissao(Tela.Grupo_Permissoes, Tipo.Apagou);

                Guid ide = this.gridControl.getValueFromRow<Guid>(this.tblGruposPermissoes, "Permissao_Grupo.Ide");
                int codigo = this.gridControl.getValueFromRow<int>(this.tblGruposPermissoes, "Permissao_Grupo.Codigo");
                string nome = this.gridControl.getValueFromRow<string>(this.tblGruposPermissoes, "Permissao_Grupo.Nome");

                if (WinUIMessageBox.Show(Window.GetWindow(this), string.Format("Grupo de permissões: {0} - {1}", codigo, nome), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.Warning).Equals(MessageBoxResult.OK))
                {
                    // The entity is fetched again by Ide before deletion, and the log records the
                    // Ide and name rather than the code shown in the prompt.
                    Permissao_GrupoBLL.del(Permissao_GrupoBLL.get(ide));
                    LogBLL.save(Tipo.Apagou, Tela.Grupo_Permissoes.logApagou(string.Format("{0} - {1}", ide, nome)), Tela.Grupo_Permissoes);

                    // Rebuilds the grid source so the removed group leaves the list.
                    this.updateLinq();
                }
            }
            catch (ExceptionFP fpexception)
            {
                this.setStatusBar(fpexception.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        } 
        #endregion

        #region Status
        /// <summary>
        /// Writes to the parent window's status control, since this page has none of its own.
        /// </summary>
        private void setStatusBar(string msg = "")
        {
            this.winPai.bResult.Content = msg;
        }
        #endregion

        #region Eventos
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Replaces this page in the parent frame with the employee list view.
                this.winPai.documentFrame.Navigate(new Funcionario_View(this.winPai, ViewTipo.List));
            }
            catch (Exception ex)
            {
                this.setStatusBar(ex.getExceptionMessage());
            }
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callNew();
        }

        private void biEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callEdit();
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callDelete();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.updateLinq();
        }

        public void getGridSource()
        {
            LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
            linq.KeyExpression = "Ide";
            linq.GetQueryable += new EventHandler<GetQueryableEventArgs>(linq_GetQueryable);
            linq.DismissQueryable += new EventHandler<GetQueryableEventArgs>(linq_DismissQueryable);
            this.gridControl.ItemsSource = linq;
        }

        public void updateLinq()
        {
            try
            {
                // Throws when the current user is marked as not allowed to view permission groups;
                // in that case the grid source is left as it was.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarGrupoPermissao, Tipo.Buscou);
                // Captured before the source is built, because the grid queries asynchronously and
                // reads strNome later.
                this.strNome = this.txtSearch_Nome.Text;
                this.gridControl.ShowLoadingPanel = true;

                this.getGridSource();

            }
            catch (ExceptionFP fpexception)
            {
                this.setStatusBar(fpexception.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally
            {
                // The finally clears the panel right away, while the async Started and Completed
                // handlers show it during the actual load.
                this.gridControl.ShowLoadingPanel = false;
            }
        }

        private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext db = new ormDataContext();
            e.QueryableSource = Permissao_GrupoBLL.list(this.strNome);
            // Tag carries the context to linq_DismissQueryable, which disposes it.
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

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }

        /// <summary>
        /// Double-clicking a row opens that group for editing.
        /// </summary>
        private void tblCanais_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.callEdit();
        } 
        #endregion

        private void biGrupoCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.setStatusBar("");

                this.validSelectedRow();

                var ide = this.gridControl.getValueFromRow<Guid>(this.tblGruposPermissoes, "Permissao_Grupo.Ide");

                // getJoin loads the group with its related data. The copy window's constructor
                // throws in Bridge mode or for a default group, and that message ends up in the
                // status bar below.
                var win = new Permissao_GrupoUI_Copy(BLL.Permissao_GrupoBLL.getJoin(ide));
                win.Show();
            }
            catch (Exception ex)
            {
                // Every exception, ExceptionFP included, goes to the status bar here rather than
                // to a message box.
                this.winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
