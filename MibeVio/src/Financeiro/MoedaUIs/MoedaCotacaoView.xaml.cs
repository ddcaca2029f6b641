/*
 * Lists currency quotations in a DevExpress grid that loads rows page by page, and opens
 * MoedaCotacaoUI windows to add a record or edit the selected one. updateLinq checks the view
 * permission, copies the search box into the static strNome and binds a new InfiniteSource. That
 * source's FetchRows handler calls the static FetchRows, which pages through MoedaCotacaoBLL.list.
 * Handlers with a try block show errors in the parent Principal's bResult instead of rethrowing.
 * The home button goes back to the screen named by the ORIGEM value given to the constructor.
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
using static Entity.MoedaCotacao;

namespace MibeVio.Financeiro.MoedaUIs
{
    /// <summary>
    /// Interaction logic for MoedaCotacaoView.xaml
    /// </summary>
    public partial class MoedaCotacaoView : UserControl
    {
        private Principal winPai;

        /// <summary>
        /// Static so the static FetchRows can read it, which means every instance of this view
        /// shares it. The latest updateLinq call on any instance sets the filter all sources read.
        /// </summary>
        private static string strNome;

        /// <summary>
        /// Origin screen that biHome_ItemClick navigates back to.
        /// </summary>
        private Entity.MoedaCotacao.ORIGEM orig;

        public MoedaCotacaoView(Principal p, Entity.MoedaCotacao.ORIGEM origem)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            winPai = p;

            orig = origem;

            // strNome is reset to empty right after this, so any fetch that reads it later filters
            // with empty text until updateLinq runs again.
            updateLinq();

            strNome = string.Empty;
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                MoedaCotacaoUI UI = new MoedaCotacaoUI(this);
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
                // Checked before the lookup: if it throws, the catch shows its message and no
                // window opens.
                gridControl.validSelectedRow();

                // Reloads the record by the row's Ide Guid instead of using the grid row, and
                // passes this view so the window can refer back to it.
                MoedaCotacaoUI UI = new MoedaCotacaoUI(MoedaCotacaoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")), this);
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

                // The prompt names the row as MoedaTo__Code, then " x ", then MoedaFrom__Code;
                // only OK deletes.
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("MoedaTo__Code") + " x " +
                    gridControl.getStringValueFromSelectedItem("MoedaFrom__Code"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    // Fetches the record by the row's Ide and deletes by that record's Ide, then
                    // rebinds the grid so the removed row disappears.
                    BLL.MoedaCotacaoBLL.del(BLL.MoedaCotacaoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide")).Ide);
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
                // Runs first; if it throws, the grid keeps whatever source it had.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCotacaoMoeda, BLL.Tipo.Visualizar);

                strNome = txtSearch_Nome.Text;

                InfiniteSource ids = new InfiniteSource();

                ids.ElementType = typeof(MoedaCotacao);

                // Each call attaches its own handler, so every source built for this view is
                // disposed when the view unloads.
                this.Unloaded += delegate
                {
                    ids.Dispose();
                };

                // Adapts the grid's page request to the static FetchRows and copies back the rows
                // and the more-rows flag.
                ids.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                // A new source makes the grid load again from the first page with the current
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
            // e.Skip is the number of rows already loaded, the page size is the logged-in user's
            // Linhas, and the order comes from the grid's sort through getOrderBy.
            List<MoedaCotacao> tableResult = MoedaCotacaoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            MoedaCotacao[] types = tableResult.ToArray();

            // More rows are assumed only when a full page came back. With Linhas = 50, a page of
            // 50 asks for the next page with Skip 50, while a page of 37 ends loading. When the
            // total is an exact multiple, one last fetch returns zero rows.
            return new FetchRowsResult(types, tableResult.Count.Equals(Login.get.User.Linhas), null);
        }

        private void txtSearch_Nome_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the search box reloads with the new text.
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Any other ORIGEM value leaves the frame where it is.
            if(orig.Equals(ORIGEM.Recebivel))
                winPai.documentFrame.Navigate(new Recebiveis_View(winPai));
            else if (orig.Equals(ORIGEM.Moeda))
                winPai.documentFrame.Navigate(new MoedaView(winPai));
            else if (orig.Equals(ORIGEM.ContaPagar))
                winPai.documentFrame.Navigate(new ContaPagarUIs.ContaPagar_View(winPai));
        }

        private void biCotacoes_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The grid is not rebound here, so new quotations appear only after the next
                // search.
                MoedaCotacaoBLL.updateCotacoes();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
