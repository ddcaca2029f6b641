/*
 * A WPF user control that lists Operacao records in a DevExpress grid, loads them page by page,
 * and lets the user pick one. The constructor connects the grid to an InfiniteSource, applies
 * Theme1 and passes itself to principal.configInputView. For each page the grid requests,
 * FetchRows calls OperacaoBLL.list with the static filters, the grid's sort and skip count, and a
 * page size taken from the logged-in user's Linhas, or 50. Confirming by button or double-click
 * validates the selected row and sends its Codigo to principal.callChangeOperacao. Back switches
 * to Theme0 and returns to the screen layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Entity.Enumerators;
using static Util.Extensions.EnumExtension;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for OperacaoSearchUI.xaml
    /// </summary>
    public partial class OperacaoSearchUI : UserControl
    {
        /// <summary>
        /// These filters are static, so every instance and the static FetchRows share them. Nothing
        /// here assigns searchCriteria or TIPO, and ENTRADA_SAIDA is fixed to the description of
        /// Entrada_e_Saída.
        /// </summary>
        private static string searchCriteria = String.Empty;
        private static string TIPO = String.Empty;
        private static string ENTRADA_SAIDA = Util.Extensions.EnumExtension.toStringDescription(Operacao.ENTRADA_SAIDA.Entrada_e_Saída);

        private Principal principal;
        private bool buttonResized = false;


        public OperacaoSearchUI(Principal principal)
        {
            InitializeComponent();
            
            this.principal = principal;

            updateGrid();

            changeTheme(Theme.Theme1);

            principal.configInputView(this);
        }


        /* FUNCOES INICIAIS */
        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            Uri uri = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + "PDV_Default.xaml", UriKind.RelativeOrAbsolute);
            ResourceDictionary resourceDictionaryDefault = new ResourceDictionary() { Source = uri };

            Uri uriNew = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + Entity.Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute);
            ResourceDictionary resourceDictionaryNew = new ResourceDictionary() { Source = uriNew };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDictionaryDefault);
            this.Resources.MergedDictionaries.Add(resourceDictionaryNew);

            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            changeTheme(Theme.Theme0);
            principal.showLayoutTelas();
        }

        /* FUNCOES */
        public void updateGrid()
        {
            try
            {
                // Each call creates a new source and ties its disposal to Unloaded. Calling
                // updateGrid again adds one more Unloaded handler for the new source.
                var source = new InfiniteSource();
                source.ElementType = typeof(Operacao);

                this.Unloaded += delegate
                {
                    source.Dispose();
                };

                source.FetchRows += delegate (object o, FetchRowsEventArgs e)
                {
                    // Runs once for each page the grid asks for and copies the rows and the
                    // more-rows flag into the event arguments.
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                // Errors while setting up the source are shown on principal.bResult and are not
                // rethrown.
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // e.Skip is the offset of the page. The page size is User.Linhas when a user is logged
            // in and that value is set, otherwise 50.
            List<Operacao> source = BLL.OperacaoBLL.list(searchCriteria, ENTRADA_SAIDA, TIPO, e.getOrderBy(""), e.Skip, Login.get.User?.Linhas ?? 50, false);
            object[] array = source.ToArray();
            // More rows are expected only after a full page. With a page size of 50, 50 rows
            // trigger another fetch and 37 rows end the list. When the total is an exact multiple
            // of the page size, one more fetch returns no rows.
            bool hastMoreRows = source.Count == (Login.get.User?.Linhas ?? 50);
            return new FetchRowsResult(array, hastMoreRows);
        }

        /* FUNCOES DE CONTROLE */
        private void callConfirmar()
        {
            try
            {
                // An exception from validating the selection, reading Codigo or changing the
                // operation is shown through principal.setResult, and the control stays open.
                gridControl.validSelectedRow();
                var codigo = gridControl.getIntValueFromSelectedItem("Codigo");
                principal.callChangeOperacao(codigo);
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            callConfirmar();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        /// <summary>
        /// A double-click confirms in the same way as the confirm button.
        /// </summary>
        private void tableView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callConfirmar();
        }
    }
}
