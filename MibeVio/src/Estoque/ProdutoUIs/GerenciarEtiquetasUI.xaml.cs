/*
 * Shows in a grid the labels queued for the logged-in user, and reloads the grid after every print
 * or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Ribbon;
using Entity;
using Util.Extensions;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// The labels queued for the logged-in user (by EntradaUI, TransferenciaUI, EtiquetaUI_PrintFast and
    /// ProdutoUI_Reajuste): Imprimir opens EtiquetaUI_PrintFast with the selected ones and takes them off
    /// the queue when it closes; Excluir takes the selected ones off the queue.
    /// </summary>
    public partial class GerenciarEtiquetasUI : DXRibbonWindow
    {
        public GerenciarEtiquetasUI()
        {
            App.valCurrentUserActive();
            InitializeComponent();
            fillGrid();
        }

        /// <summary>
        /// This is async void so the constructor and the buttons can start it without waiting. Its
        /// own try/catch is therefore the only place its errors are handled. The grid is refilled
        /// from listByFuncionarioIde for Login.get.User.Ide.
        /// </summary>
        async void fillGrid()
        {
            try
            {
                gridControl.ItemsSource = await EtiquetaBLL.listByFuncionarioIde(Login.get.User.Ide);
                gridControl.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // The selected rows are loaded again by Ide, with prices, before printing. That
                // reloaded list is what delList removes once the print dialog closes, whatever
                // happened in the dialog.
                List<Etiqueta> lo = EtiquetaBLL.listParaImpressaoByIdeWithPrecos(gridControl.getListSelectedItensAndValidateRows<Etiqueta>().Select(i => i.Ide).ToList());
                new EtiquetaUI_PrintFast(lo).ShowDialog();
                EtiquetaBLL.delList(lo);
                fillGrid();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // The selected grid rows are removed from the queue directly, without being
                // reloaded first.
                EtiquetaBLL.delList(gridControl.getListSelectedItensAndValidateRows<Etiqueta>());
                fillGrid();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
