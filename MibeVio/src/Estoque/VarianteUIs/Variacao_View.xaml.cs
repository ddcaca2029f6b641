/*
 * Two list screens, one for variations and one for variation types, each filling a DevExpress grid
 * through an InfiniteSource that pulls rows from the BLL page by page as the user scrolls. The
 * search text, and for variations the type chosen in the combo box, live in static fields because
 * the static FetchRows reads them on every page request. updateLinq captures the current text and
 * gives the grid a fresh source. Ribbon actions open the edit window for a new or the selected
 * row, delete the selected row after permission checks and a confirmation, and navigate the parent
 * Principal window back to the product list. Errors are shown in the parent's bResult.
 */
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Estoque.VarianteUIs
{
    /// <summary>
    /// Interaction logic for Variacao_View.xaml
    /// </summary>
    public partial class Variacao_View : UserControl
    {
        Principal winPai;
        /// <summary>
        /// Static so the static FetchRows can read it. It holds the text captured by the last
        /// updateLinq, not what is currently typed in the box.
        /// </summary>
        static string strNome;

        /// <summary>
        /// Type filter passed to VariacaoBLL.list. It is set from the combo box selection and reset
        /// to an empty instance by the hosting constructor.
        /// </summary>
        public static Entity.TipoVariacao tipoVariacao = new Entity.TipoVariacao();

        public static List<Entity.Variacao> listVariacaoes = new List<Entity.Variacao>();

        #region Constructor

        public Variacao_View()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Overload used when hosted in Principal. The parameterless constructor leaves winPai
        /// null, and the ribbon handlers and error reporting read winPai.
        /// </summary>
        public Variacao_View(Principal pai)
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.Variacao);

            InitializeComponent();

            winPai = pai;
            // The statics outlive any one control, so they are reset here to drop filters left by
            // an earlier instance.
            strNome = string.Empty;
            tipoVariacao = new Entity.TipoVariacao();

            var comboBoxSource = BLL.TipoVariacaoBLL.listAll();
            // A blank TipoVariacao is inserted at index 0 so the combo box offers an empty choice
            // above the stored types.
            comboBoxSource.Insert(0, new Entity.TipoVariacao());
            cbxTipoVariacao.ItemsSource = comboBoxSource;
            cbxTipoVariacao.RefreshData();

            updateLinq();
        }

        public void updateLinq()
        {
            try
            {
                // If this check throws, the catch reports it and the grid keeps its previous
                // source.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarVariacao, BLL.Tipo.Consultar);

                strNome = txtSearch_Nome.Text;

                // Each call builds a new source and registers another Unloaded handler, so every
                // source created here is disposed when the control unloads.
                InfiniteSource infinite = new InfiniteSource() { ElementType = typeof(Entity.Variacao) };

                this.Unloaded += (o, e) => infinite.Dispose();
                infinite.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = infinite;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // The page size is the user's Linhas setting, and e.Skip is the number of rows the
            // grid already holds.
            List<Entity.Variacao> items = BLL.VariacaoBLL.list(strNome, e.Skip, Entity.Login.get.User.Linhas, tipoVariacao);
            // A full page signals that more rows may follow. With Linhas = 50, a page of 50
            // triggers another fetch at Skip 50, and a page of 30 ends the list. When the total is
            // an exact multiple of 50, one final fetch returns zero rows.
            return new FetchRowsResult(items.ToArray(), items.Count == Entity.Login.get.User.Linhas, null);
        }

        #endregion Constructor

        #region Ribbon Methods

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                var ui = new VariacaoUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                // The Ide column of the selected row is used to reload the record from the BLL
                // before the window opens. The window is shown modeless, and nothing here
                // refreshes the grid afterwards.
                var ui = new VariacaoUI(BLL.VariacaoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
                ui.Show();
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
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                BLL.CommonBLL.verifBlockedByModoBridge();

                // Cleared first so an old message does not stay beside the outcome of this delete.
                winPai.bResult.Content = string.Empty;

                BLL.CommonBLL.valPermissao(Entity.Tela.Variacao, BLL.Tipo.Apagar);
            
                // The selected row's Nome becomes the message body, and the question becomes the
                // caption.
                MessageBoxResult msg = WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItemAndValidateRow("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (msg.Equals(MessageBoxResult.OK))
                {
                    // After the delete, updateLinq builds a new source so the removed row is no
                    // longer listed.
                    BLL.VariacaoBLL.delWithTransaction(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));

                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        #endregion Ribbon Methods

        /// <summary>
        /// Replaces this view in the parent's document frame with a new product list.
        /// </summary>
        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }

        /// <summary>
        /// Any key pressed in a combo box opens its drop-down list.
        /// </summary>
        private void ComboBoxEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ((ComboBoxEdit)sender).IsPopupOpen = true;
        }

        private void cbxTipoVariacao_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // FetchRows reads this field on every fetch, so pages the current source loads from
            // now on use the new type. A full reload happens only when updateLinq runs, for
            // example from the search button that receives focus here.
            tipoVariacao = (Entity.TipoVariacao)cbxTipoVariacao.SelectedItem;
            btnBuscar.Focus();
        }
    }

    public partial class TipoVariacao_View : UserControl
    {
        Principal winPai;
        static string strNome;

        #region Constructor

        public TipoVariacao_View()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Same setup as Variacao_View but without a type filter, plus a replacement editor
        /// localizer.
        /// </summary>
        public TipoVariacao_View(Principal pai)
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.Variacao);

            InitializeComponent();

            winPai = pai;
            strNome = string.Empty;

            // EditorLocalizer.Active is static, so assigning it changes the lookup search prompt
            // for DevExpress editors across the application, not only in this view.
            EditorLocalizer.Active = new LocalizerLookUpSearch();
            updateLinq();
        }

        public void updateLinq()
        {
            try
            {
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarTipoVariacao, BLL.Tipo.Consultar);

                strNome = txtSearch_Nome.Text;

                InfiniteSource infinite = new InfiniteSource() { ElementType = typeof(Entity.TipoVariacao) };

                this.Unloaded += (o, e) => infinite.Dispose();
                infinite.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = infinite;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Same paging rule as in Variacao_View: Linhas rows from e.Skip, filtered only by the
            // captured name text.
            List<Entity.TipoVariacao> items = BLL.TipoVariacaoBLL.list(strNome, e.Skip, Entity.Login.get.User.Linhas);
            return new FetchRowsResult(items.ToArray(), items.Count == Entity.Login.get.User.Linhas, null);
        }

        /// <summary>
        /// Keeps every default DevExpress editor string and overrides only the lookup search
        /// message.
        /// </summary>
        public class LocalizerLookUpSearch : EditorLocalizer
        {
            protected override void PopulateStringTable()
            {
                base.PopulateStringTable();
                AddString(EditorStringId.LookUpSearchMessage, "Pesquisar por nome ou código");
            }
        }

        #endregion Constructor

        #region Ribbon Methods

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                TipoVariacaoUI ui = new TipoVariacaoUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        void callEdit()
        {
            try
            {
                var ui = new TipoVariacaoUI(BLL.TipoVariacaoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
                ui.Show();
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
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                BLL.CommonBLL.verifBlockedByModoBridge();

                winPai.bResult.Content = string.Empty;

                BLL.CommonBLL.valPermissao(Entity.Tela.TipoVariacao, BLL.Tipo.Apagar);
            
                MessageBoxResult msg = WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);

                if (msg.Equals(MessageBoxResult.OK))
                {
                    // After the transactional delete, updateLinq rebuilds the source so the list
                    // reflects the removal.
                    BLL.TipoVariacaoBLL.delWithTransaction(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));

                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        #endregion Ribbon Methods

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            winPai.documentFrame.Navigate(new Produto_View(winPai));
        }
    }
}
