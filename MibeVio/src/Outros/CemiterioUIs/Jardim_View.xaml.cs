/*
 * Lists garden records in a grid that loads asynchronously, filtered by a name search, and lets
 * the user create a record, open one for editing, or delete one after confirming. The constructor
 * checks the active user and view permission, logs the access, and binds an instant-feedback
 * source. Its GetQueryable handler builds the query from the stored search text, and its
 * DismissQueryable handler disposes the data context kept in the event tag. A search binds a fresh
 * source so the grid queries again with the new text. A second class is a screen whose gardens
 * button opens this list in the parent window's frame, and this list's home button returns to that
 * screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Entity;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.WindowsUI;
using System.Data.SqlClient;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Linq;
using static Entity.Extensions;
using Util.Exceptions;

namespace MibeVio.Outros.CemiterioUIs
{
    public partial class Jardim_View : UserControl
    {
        /// <summary>
        /// Replaces the placeholder text of lookup search boxes for DevExpress editors once the
        /// constructor assigns it to the static EditorLocalizer.Active.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                AddString(EditorStringId.LookUpSearch_NullText, "Pesquisar por nome ou código");
            }
        }
        Principal winPai;
        /// <summary>
        /// Initial grid source; updateLinq binds a new instance rather than changing this one.
        /// </summary>
        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        /// <summary>
        /// Search text captured when a search runs. GetQueryable reads this field and not the text
        /// box, so typing alone does not change the query.
        /// </summary>
        string strNome;
        public Jardim_View(Principal p)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            // Throws if the user lacks view permission, which skips the log entry and grid binding
            // below and lets the exception reach the caller.
            CommonBLL.valPermissao(Tela.Jardim, BLL.Tipo.Visualizar);
            LogBLL.save(BLL.Tipo.Acessar, Tela.Jardim.logAcessou(), Tela.Jardim);
            gridControl.ShowLoadingPanel = false;
            winPai = p;
            strNome = string.Empty;
            winPai.bResult.Content = string.Empty;
            // The grid identifies rows by the Ide column, which callEdit and deleteSelectRow also
            // read from the selected row.
            linq.KeyExpression = "Ide";
            linq.GetQueryable += linq_GetQueryable;
            linq.DismissQueryable += linq_DismissQueryable;
            gridControl.ItemsSource = linq;
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }
        public void updateLinq()
        {
            try
            {
                strNome = txtSearch_Nome.Text;
                gridControl.ShowLoadingPanel = true;
                // Binding a new source object makes the grid drop its cached rows and run
                // GetQueryable again with the updated strNome. For example, typing a name and
                // pressing Enter stores that name, and the fresh source queries with it.
                LinqInstantFeedbackSource l = new LinqInstantFeedbackSource() { KeyExpression = "Ide" };
                l.GetQueryable += linq_GetQueryable;
                l.DismissQueryable += linq_DismissQueryable;
                gridControl.ItemsSource = l;
                winPai.bResult.Content = String.Empty;
            }
            catch (Exception exec)
            {
                winPai.bResult.Content = exec.getExceptionMessage();
            }
        }
        /// <summary>
        /// Runs when the grid needs data. The context created here is stored in the tag so that the
        /// matching DismissQueryable call can dispose it.
        /// </summary>
        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ormDataContext c = new ormDataContext();
            e.QueryableSource = JardimBLL.list(strNome);
            e.Tag = c;

        }
        /// <summary>
        /// Depends on GetQueryable having put an ormDataContext in the tag before this cast.
        /// </summary>
        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }
        private void validSelectedRow()
        {
            // Requires exactly one selected row. With zero or several, the message ends up in the
            // parent window's result area.
            if (gridControl.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro.");

        }
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {

                JardimUI c = new JardimUI(this);
                c.Show();

            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void callEdit()
        {
            try
            {
                validSelectedRow();

                Guid id = gridControl.getValueFromRow<Guid>(tblJardim, "Ide");

                // Loads the record for the selected id from the data layer and opens the editor
                // window with this view.
                JardimUI O = new JardimUI(JardimBLL.getWithJazigo(id), this);


                O.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }
        /// <summary>
        /// The loading panel follows the grid's asynchronous loads, and updateLinq also turns it on
        /// as soon as it rebinds.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {

            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }
        private void deleteSelectRow()
        {
            try
            {

                // The checks run in order before any row value is read: mode block, single
                // selection, then delete permission. Any ExceptionFP lands in the catch below.
                CommonBLL.verifBlockedByModoBridge();
                validSelectedRow();
                winPai.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.Jardim, BLL.Tipo.Desativar);
                Guid id = gridControl.getValueFromRow<Guid>(tblJardim, "Ide");
                string Codigo = gridControl.getValueFromRow<string>(tblJardim, "Codigo");
                string Nome = gridControl.getValueFromRow<string>(tblJardim, "Nome");

                // Shows the row's code and name so the user confirms the exact record.
                MessageBoxResult r = WinUIMessageBox.Show(Window.GetWindow(this), $"{Codigo} - {Nome}",
                                                    "Tem certeza que deseja remover o item?",
                                                    MessageBoxButton.OKCancel,
                                                    MessageBoxImage.None,
                                                    MessageBoxResult.None);
                if (r == MessageBoxResult.OK)
                {
                    CommonBLL.valPermissao(Tela.Jardim, BLL.Tipo.Desativar);
                    // The deletion is logged before JardimBLL.del runs.
                    LogBLL.save(BLL.Tipo.Deletar, Tela.Jardim.logApagou(Codigo.ToString()), Tela.Jardim);

                    // The splash screen is hidden here after del and again in the catch, so an
                    // ExceptionFP thrown by del does not leave it visible.
                    App.setSplashScreen("Deletando Jardim");
                    JardimBLL.del(id);
                    App.hideSplashScreen();
                    // Rebinds the grid so it queries again and the deleted row is gone.
                    updateLinq();
                }

            }
            catch (ExceptionFP ex)
            {
                App.hideSplashScreen();
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }
        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            deleteSelectRow();
        }
        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the search button.
            if (e.Key == Key.Return) updateLinq();
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }
        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            winPai.documentFrame.Navigate(new MibeVio.Outros.CemiterioUIs.Cemiterio_View(winPai));
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key runs the same confirmed deletion as the toolbar button.
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                deleteSelectRow();
            }
        }
    }

    public partial class Cemiterio_View : UserControl
    {
        Principal winPai;
        public Cemiterio_View(Principal p)
        {
            InitializeComponent();
            // Stores the parent window so the button handlers can navigate its document frame.
            winPai = p;
        }

        private void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.valPermissao(Tela.Jardim, BLL.Tipo.Visualizar);
            LogBLL.save(BLL.Tipo.Acessar, Tela.Jardim.logAcessou(), Tela.Jardim);
        }

        private void biJardins_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Constructing Jardim_View runs its permission check, so a denied user sees the
                // message in the parent window instead of being navigated.
                winPai.documentFrame.Navigate(new Jardim_View(winPai));
            }
            catch(ExceptionFP ex2)
            {
                winPai.setResult(ex2.getExceptionMessage());
            }
            catch (Exception ex)
            {
                winPai.setResult(ex.getExceptionMessage());
            }
        }
    }
    
}
