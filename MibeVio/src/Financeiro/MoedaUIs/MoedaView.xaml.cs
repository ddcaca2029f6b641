/*
 * Lists currencies in a DevExpress grid that loads rows page by page. It opens MoedaUI windows for
 * new or selected records and deletes records after confirmation. updateLinq checks the view
 * permission, copies the search box into the static strNome and binds a new InfiniteSource whose
 * FetchRows handler pages through MoedaBLL.list using the user's row count. The home button
 * returns to Recebiveis_View or ContaPagar_View depending on origRecebiveis, and the quotation
 * button opens MoedaCotacaoView with ORIGEM.Moeda so its home button leads back here.
 */
using MibeVio.Financeiro.RecebiveisUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Entity;
using BLL;
using DevExpress.Xpf.Grid;
using MibeVio;
using DevExpress.Xpf.Data;

namespace MibeVio.Financeiro.MoedaUIs
{
    /// <summary>
    /// Interaction logic for MoedaView.xaml
    /// </summary>
    public partial class MoedaView : UserControl
    {
        private Principal winPai;

        /// <summary>
        /// Static so the static FetchRows can read it, which means every instance of this view
        /// shares it. The latest updateLinq call decides the filter for all sources.
        /// </summary>
        private static string strNome;

        /// <summary>
        /// Left false by the single-argument constructor, so that path's home button goes to
        /// ContaPagar_View.
        /// </summary>
        private bool origRecebiveis;

        public MoedaView(Principal p, bool origemRecebiveis)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;

            origRecebiveis = origemRecebiveis;

            // strNome is cleared right after this, so a later fetch that reads it filters with
            // empty text until updateLinq runs again.
            updateLinq();

            strNome = string.Empty;
        }

        /// <summary>
        /// Same setup as the other constructor, but without an origin flag.
        /// </summary>
        public MoedaView(Principal p)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;

            updateLinq();

            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                MoedaUI UI = new MoedaUI(this);
                UI.Show();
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
                // If this throws, the catch shows its message and no edit window opens.
                gridControl.validSelectedRow();

                // Reloads the record by the row's Ide Guid and passes this view so the window can
                // refresh this grid when it closes.
                MoedaUI UI = new MoedaUI(MoedaBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")), this);
                UI.Show();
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
                gridControl.validSelectedRow();

                winPai.bResult.Content = string.Empty;

                // The prompt shows Codigo, Nome and Currency__Code joined by " - "; only OK
                // deletes.
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " +
                    gridControl.getStringValueFromSelectedItem("Nome") + " - " +
                    gridControl.getStringValueFromSelectedItem("Currency__Code"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    // Passes the whole fetched entity to del, then rebinds the grid so the removed
                    // row disappears.
                    BLL.MoedaBLL.del(BLL.MoedaBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")));
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        public void updateLinq()
        {
            try
            {
                // Runs first; if it throws, the grid keeps its previous source.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarMoeda, BLL.Tipo.Visualizar);

                strNome = txtSearch_Nome.Text;

                InfiniteSource ids = new InfiniteSource();

                ids.ElementType = typeof(Moeda);

                // Each call adds its own handler, so every source created for this view is
                // disposed on unload.
                this.Unloaded += delegate
                {
                    ids.Dispose();
                };

                ids.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                // A new source makes the grid reload from the first page using the current
                // strNome.
                gridControl.ItemsSource = ids;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // e.Skip counts the rows already loaded, Linhas is the page size and getOrderBy turns
            // the grid's sort into the ordering argument.
            List<Moeda> tableResult = MoedaBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            Moeda[] types = tableResult.ToArray();

            // A full page means more may follow. With Linhas = 20, a page of 20 triggers a fetch
            // with Skip 20, while a page of 8 stops. An exact multiple costs one final empty
            // fetch.
            return new FetchRowsResult(types, tableResult.Count == Login.get.User.Linhas, null);
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box reloads the grid with the typed text.
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // True only when the two-argument constructor was given true.
            if (origRecebiveis)
                winPai.documentFrame.Navigate(new Recebiveis_View(winPai));
            else
                winPai.documentFrame.Navigate(new ContaPagarUIs.ContaPagar_View(winPai));
        }

        private void biMoedaCotacao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // ORIGEM.Moeda makes the quotation screen's home button navigate back to a new
                // MoedaView.
                winPai.documentFrame.Navigate(new MoedaCotacaoView(winPai, MoedaCotacao.ORIGEM.Moeda));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
