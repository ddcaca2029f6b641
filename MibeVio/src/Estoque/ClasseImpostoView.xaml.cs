/*
 * Lists tax classes in a paged DevExpress grid and opens the windows that create, edit, clone and
 * delete them, or moves the main frame to related tax screens. updateGrid builds a fresh
 * InfiniteSource whose static FetchRows callback pulls one page at a time from ClasseImpostoBLL,
 * filtered by the text copied into searchCriterio. Actions on an existing record read the id from
 * the grid's selected row. Most handlers catch failures and show the message in the main window's
 * bResult label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Editors;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.LayoutControl;
using Entity;
namespace MibeVio.Estoque
{
    public partial class ClasseImpostoView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Main window hosting this view; its bResult label receives error text and its
        /// documentFrame is used for navigation.
        /// </summary>
        Principal principalUI;
        public ClasseImpostoView(Principal _principalUI)
        {
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);
            InitializeComponent();
            principalUI = _principalUI;
            // updateGrid reads txtSearchCriterio and sets gridControl, so it has to follow
            // InitializeComponent.
            updateGrid();
            // EditorLocalizer.Active is static, so this changes the look-up popup search prompt
            // for DevExpress editors everywhere in the process, not only here.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
        }

        public void updateGrid()
        {
            try
            {
                // Throws when the user is barred from viewing tax classes; the catch then shows
                // the message and the grid keeps its previous source.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarClasseImposto, BLL.Tipo.Visualizacao);
                // FetchRows is static and cannot reach the text box, so the filter goes through
                // this static field, which every open instance of this view shares; the latest
                // call wins.
                searchCriterio = txtSearchCriterio.Text;
                var source = new DevExpress.Xpf.Data.InfiniteSource()
                {
                    ElementType = typeof(Entity.ClasseImposto)
                };
                // Each call adds one more Unloaded handler for the source it creates, so every
                // source built here is disposed when the view unloads.
                this.Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) =>
                {
                    var fetchRowsResult = FetchRows(e);
                    e.Result = fetchRowsResult.Rows;
                    e.HasMoreRows = fetchRowsResult.HasMoreRows;
                };
                gridControl.ItemsSource = source;

            }
            catch (Exception e)
            {
                principalUI.bResult.Content = e.getExceptionMessage();
            }
        }



        static private string searchCriterio;
        /// <summary>
        /// Fetches one page: skips e.Skip rows and takes the user's Linhas count in the grid's sort
        /// order. HasMoreRows is true only for a full page, e.g. with Linhas 50 a page of 50 asks
        /// for another fetch and a page of 37 ends scrolling.
        /// </summary>
        static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            List<Entity.ClasseImposto> data = BLL.ClasseImpostoBLL.list(searchCriterio, e.getOrderBy(), e.Skip, Entity.Login.get.User.Linhas);
            object[] res = data.ToArray();
            return new DevExpress.Xpf.Data.FetchRowsResult(res, data.Count.Equals(Entity.Login.get.User.Linhas));
        }
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ClasseImpostoUI winClasseImpostoUI = new ClasseImpostoUI();
                winClasseImpostoUI.Show();
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shared by the edit button and double-click: resolves the selected row's id, loads the
        /// full record and opens it in a non-modal editor.
        /// </summary>
        private void editItem()
        {
            try
            {
                ClasseImpostoUI winClasseImpostoUI = new ClasseImpostoUI(BLL.ClasseImpostoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow()));
                winClasseImpostoUI.Show();
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            editItem();
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editItem();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Removal permission is checked before the confirmation dialog appears.
                BLL.CommonBLL.valPermissao(Entity.Tela.ClasseImposto, BLL.Tipo.Remocao);
                if (WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    BLL.ClasseImpostoBLL.del(gridControl.getIdeFromSelectedItemAndValidateRow());
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biICMSUFs_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                principalUI.documentFrame.Navigate(new ImpostoUIs.ICMS_UFs_View(principalUI));
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        private void biTabelaSimplesNacional_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ImpostoUIs.TabelaSimplesNacionalUI win = new ImpostoUIs.TabelaSimplesNacionalUI();
                win.Show();
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biTabelaSimplesNacionalFaturamento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ImpostoUIs.TabelaSimplesNacionalFaturamentoUI win = new ImpostoUIs.TabelaSimplesNacionalFaturamentoUI();
                win.Show();
            }
            catch (Exception ex)
            {
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            principalUI.documentFrame.Navigate(new Produto_View(principalUI));
        }

        private void txtSearchCriterio_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

        private void biClonarClasseImposto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                gridControl.validSelectedRow();
                if (WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja clonar a classe de imposto?", MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes))
                {
                    DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>();
                    // The record returned by the clone transaction opens in the editor, not the
                    // selected row.
                    ClasseImpostoUI winClasseImpostoUI = new ClasseImpostoUI(BLL.ClasseImpostoBLL.cloneClasseImpostoTransaction(BLL.ClasseImpostoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow())));
                    // The splash is closed here and again in the catch, so a failed clone does not
                    // leave it on screen.
                    if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                        DevExpress.Xpf.Core.DXSplashScreen.Close();
                    winClasseImpostoUI.Show();
                }
            }
            catch (Exception ex)
            {
                if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                    DevExpress.Xpf.Core.DXSplashScreen.Close();
                principalUI.bResult.Content = ex.getExceptionMessage();
            }
       }


        /// <summary>
        /// Keeps every default editor string and overrides only the look-up popup search prompt.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                AddString(EditorStringId.LookUp_Popup_SearchText, @"Pesquisar por nome ou código");
            }
        }
       
    }
}
