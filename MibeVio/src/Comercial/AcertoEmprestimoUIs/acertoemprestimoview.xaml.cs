/*
 * Lists loan settlement movements for one direction, entry or exit, in a DevExpress grid that
 * loads pages on demand, and opens editors, measurement windows and reports for the selected row.
 * The constructor keeps the direction and the parent window. updateForSearch copies the search
 * fields into instance fields, and updateGrid binds an InfiniteSource whose FetchRows callback
 * reads those fields for every page it requests. Row actions branch on the row's "Tipo" column: 1
 * goes to measurement windows, any other value to settlement windows. Handler errors are caught
 * and written as text to the parent's bResult instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using BLL;
using Entity;
using Entity.Reports;
using MibeVio.Comercial.AcertoEmprestimoUIs.Medicao;
using MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs;
using MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs.MedicoesEmprestimoUIs;
using MibeVio.Estoque.EntradaUIs;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.AcertoEmprestimoUIs
{
    public partial class AcertoEmprestimoView : UserControl
    {
        #region Variaveis Globais

        #region Enums

        /// <summary>
        /// Instance fields belong to each view. FetchRows reads them, so every open view keeps
        /// its own filters and direction.
        /// </summary>
        Operacao.ENTRADA_SAIDA tipoEntradaOuSaida;

        #endregion

        #region Objects

        /// <summary>
        /// Parent window, used for the bResult status text and for documentFrame navigation back to
        /// the movement lists.
        /// </summary>
        Principal winPai;
        /// <summary>
        /// Set only by updateForSearch and read by FetchRows on each page request, so editing the
        /// search fields without searching again does not change later pages; until the first
        /// search it holds its default.
        /// </summary>
        DateRange selDateRange;

        #endregion

        #region Variables

        int selSearchSeq;

        #endregion

        #endregion  
 
        #region Init

        public AcertoEmprestimoView(Principal principal, Operacao.ENTRADA_SAIDA tipo)
        {
            // Runs before the fields are set and before InitializeComponent, so no control exists
            // yet when this check is made.
            App.valCurrentUserActive(Login.get.TipoSerial);

            tipoEntradaOuSaida = tipo;
            winPai = principal;

            initializeWindow();
        }




        #endregion

        #region Event_Control

        private void biAbrir_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                openAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Returns to the list matching this view's direction: SAIDA opens Saidas_View in
                // VENDA_PEDIDO mode, anything else opens Entradas_View.
                if (tipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA)) winPai.documentFrame.Navigate(new Saidas_View(winPai, Movimento.TIPO_TRATAMENTO_MOVIMENTO.VENDA_PEDIDO));
                else winPai.documentFrame.Navigate(new Entradas_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biImprimir_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Rows with Tipo 1 print the measurement note by their Sequencia; all other rows
                // print the settlement summary.
                if (gcMovEmprestimos.getValueFromRow<int>("Tipo", -1).Equals(1)) printMedicao(gcMovEmprestimos.getValueFromRow<int>("Sequencia", -1));
                else printAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                newAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biRelatoriosEmprestimos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The report window gets this view's direction so its filters match the listed
                // movements.
                AcertoEmprestimoRelatorioUI f = new AcertoEmprestimoRelatorioUI(tipoEntradaOuSaida);
                f.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                updateForSearch();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Basic

        private void initializeWindow()
        {

            InitializeComponent();

            // Only the entry view relabels the ribbon page; only the exit view shows the
            // measurement button, so new measurements start from the exit view.
            if (tipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA)) rpEmprestimo.Caption = "EMPRÉSTIMO ENTRADA";
            else biMedicao.IsVisible = true;
            // Both dates start at today, so a search without edits covers only the current day.
            txtSearch_DataFN.EditValue = txtSearch_DataIN.EditValue = DateTime.Now.Date;

        }

        private void newAcertoEmprestimo()
        {
            AcertoEmprestimoUI f = new AcertoEmprestimoUI(tipoEntradaOuSaida);
            f.Show();
        }

        private void openAcertoEmprestimo()
        {
            // Clears the previous message first, so a successful open leaves no stale error
            // behind.
            winPai.bResult.Content = string.Empty;
            validSelectedRow();
            // Reloads the movement through MovimentoEmprestimoBLL by its "Ide" Guid instead of
            // using the grid's row object.
            AcertoEmprestimoUI f = new AcertoEmprestimoUI(MovimentoEmprestimoBLL.get(gcMovEmprestimos.getValueFromRow<Guid>(tblViewMovEmprestimos, "Ide", -1)), tipoEntradaOuSaida);
            f.Show();
        }

        private void printAcertoEmprestimo()
        {
            winPai.bResult.Content = string.Empty;
            // When the permission check returns false nothing opens and the status stays empty;
            // the row check comes only after permission is granted.
            if (CommonBLL.valPermissaoFrase(Tela.PermiteImprimirResumoEmprestimo, Tipo.Script, Login.get.copyUser))
            {
                validSelectedRow();
                AcertoEmprestimoRelatorioUIResult f = new AcertoEmprestimoRelatorioUIResult(gcMovEmprestimos.getValueFromRow<Guid>(tblViewMovEmprestimos, "Ide", -1));
                f.Show();
            }
        }

        #endregion

        #region UpdateAll

        public void updateForSearch()
        {
            selDateRange = new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue());
            selSearchSeq = txtSearch_Seq.getIntValue();
            updateGrid();
            // Rebinding replaces the source, so the first row is selected again after every
            // search.
            gcMovEmprestimos.selectFirstItem();
        }

        #endregion

        #region Update

        public void updateGrid()
        {
            winPai.bResult.Content = string.Empty;
            try
            {
                // If this throws, the catch shows the message and the grid keeps its previous
                // ItemsSource, because the assignment below is never reached.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarEmprestimo, Tipo.Script);

                InfiniteSource source = new InfiniteSource { ElementType = typeof(MovimentoEmprestimo) };

                // Each call adds another Unloaded handler holding its own source, so every source
                // created by repeated searches is disposed when the view unloads.
                Unloaded += delegate(object o, RoutedEventArgs e)
                {
                    source.Dispose();
                };

                // The grid raises this for each page as the user scrolls; e.Skip is the number of
                // rows already loaded and e.SortOrder the current column sorting.
                source.FetchRows += delegate(object o, FetchRowsEventArgs e)
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gcMovEmprestimos.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region FetchRow

        /// <summary>
        /// Turns the grid's sort columns into an order clause, mapping each property through
        /// getCustomOrderByName; for example a Data ascending sort then a Sequencia descending sort
        /// gives "mappedData ASC, mappedSequencia DESC". With no sort columns it returns an empty
        /// string.
        /// </summary>
        private static string customOrderBy(FetchRowsEventArgs e)
        {
            if (e.SortOrder.Length > 0)
            {
                string result = string.Empty;
                foreach (SortDefinition item in e.SortOrder)
                {
                    string PropertyName = MovimentoEmprestimoBLL.getCustomOrderByName(item.PropertyName);
                    // The separator stays empty only while nothing has been appended, so the first
                    // column has no leading comma.
                    string SEPARADOR = result.isEmpty() ? string.Empty : ", ";
                    result += (item.Direction.Equals(ListSortDirection.Ascending)) ? SEPARADOR + PropertyName + " ASC" : SEPARADOR + PropertyName + " DESC";
                }
                return result;
            }
            return string.Empty;
        }

        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Filters by the captured date range and sequence, the direction's description text,
            // the built order clause and the skip offset.
            List<MovimentoEmprestimo> resultList = MovimentoEmprestimoBLL.list(selDateRange, selSearchSeq, tipoEntradaOuSaida.toStringDescription(), customOrderBy(e), e.Skip);
            object[] result = resultList.ToArray();
            // A page counts as full only when it has exactly the user's Linhas count; with Linhas
            // 50 and 120 matching rows, pages of 50, 50 and 20 are fetched and the short third
            // page ends loading.
            return new FetchRowsResult(result, resultList.Count == Login.get.User.Linhas);
        }

        #endregion

        #region Valid

        private void validSelectedRow()
        {
            // Anything other than exactly one selected row, none or several, throws ExceptionFP,
            // which the calling handler shows in bResult.
            if (!(tblViewMovEmprestimos.Grid.GetSelectedRowHandles().Length == 1))
                throw new ExceptionFP("Selecione um registro.");
        } 

        #endregion

        private void tblViewMovEmprestimos_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                // Double click uses the same Tipo branch as printing: 1 opens the measurement,
                // other values open the settlement editor.
                if (gcMovEmprestimos.getValueFromRow<int>("Tipo", -1).Equals(1)) openMedicao();
                else openAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biMedicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                newMedicao();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// This has its own catch, so print errors are shown here and never reach
        /// biImprimir_ItemClick's catch.
        /// </summary>
        private void printMedicao(int sequencia)
        {
            try
            {
                MedicoesEmprestimoNotaRelatorioPrint print = new MedicoesEmprestimoNotaRelatorioPrint(sequencia);
                print.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void newMedicao()
        {
            MedicaoUI print = new MedicaoUI();
            print.Show();
        }

        private void openMedicao()
        {
            // Opens an existing measurement from the focused row's Ide and Sequencia.
            MedicaoUI print = new MedicaoUI(gcMovEmprestimos.getValueFromRow<Guid>("Ide", -1), gcMovEmprestimos.getValueFromRow<int>("Sequencia", -1));
            print.Show();
        }

        private void biRelatoriosMedicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the same report window as the loan reports, passing the measurement report
                // code.
                AcertoEmprestimoRelatorioUI f = new AcertoEmprestimoRelatorioUI(tipoEntradaOuSaida, MenuReportItem.MedicaoEmprestimo.Codigo);
                f.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }


}
