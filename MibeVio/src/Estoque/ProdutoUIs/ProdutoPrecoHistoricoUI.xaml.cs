/*
 * Shows a product's price history for one price table over a chosen date range, both as a grid and
 * as a chart. Each range button replaces dateRange and reloads through fillGridGrafico, which also
 * writes the range back into the date editors. Double-clicking a row or pressing Enter opens the
 * sale or purchase movement behind that price, if it belongs to the logged-in branch. Escape
 * closes the window, and errors are shown in the status bar.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using BLL;
using Util;
using Util.Collections;
using Util.Extensions;

namespace MibeVio.Estoque.ProdutoUIs
{
    public partial class ProdutoPrecoHistoricoUI
    {
        public ProdutoPrecoHistoricoUI(Produto produto, ProdutoPreco produtoPreco)
        {
            InitializeComponent();

            this.produto = produto;
            this.produtoPreco = produtoPreco;

            lblTitle.Text = "Histórico preços tabela: " + produtoPreco.TabelaPreco.Nome;
            // The default view covers the last 90 days, with both ends at midnight of the day.
            dateRange = new DateRange(DateTime.Now.Date.AddDays(-90), DateTime.Now.Date);
            this.fillGridGrafico();

            txtDataIN.Focus();

            PreviewKeyDown += HandleEsc;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these defaults are always
        /// replaced by the constructor arguments.
        /// </summary>
        Produto produto = new Produto();
        ProdutoPreco produtoPreco = new ProdutoPreco();
        DateRange dateRange = new DateRange(DateTime.Now, DateTime.Now);

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        List<ProdutoPrecoHistorico> lo = new List<ProdutoPrecoHistorico>();
        private void fillGridGrafico()
        {
            try
            {
                // Writing the range back keeps the editors in step with whichever button was
                // pressed, so BtnOk later reads the current range.
                txtDataIN.EditValue = dateRange.StartDate;
                txtDataFN.EditValue = dateRange.EndDate;
                lo = ProdutoPrecoHistoricoBLL.listAllMovimentos(produto, produtoPreco, dateRange);
                grid.ItemsSource = lo;
                grid.RefreshData();
                // The chart is built from the same list already bound to the grid, so both views
                // show one query result.
                chart.DataSource = ProdutoPrecoHistoricoBLL.getGroupByPreco(lo);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void Btn90Dias_Click(object sender, RoutedEventArgs e)
        {
            dateRange = new DateRange(DateTime.Now.Date.AddDays(-90), DateTime.Now.Date);
            this.fillGridGrafico();
        }

        private void BtnUmAno_Click(object sender, RoutedEventArgs e)
        {
            dateRange = new DateRange(DateTime.Now.Date.AddDays(-365), DateTime.Now.Date);
            this.fillGridGrafico();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Uses the editors' values as typed, so the user can set a custom range; the first row
            // is then selected so Enter works at once.
            dateRange = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
            this.fillGridGrafico();
            grid.selectFirstItem();
        }

        private void BtnTodoPeriodo_Click(object sender, RoutedEventArgs e)
        {
            // The range starts at Tool.getDefaultDateTime() to cover the whole recorded history.
            dateRange = new DateRange(Tool.getDefaultDateTime(), DateTime.Now.Date);
            this.fillGridGrafico();
        }

        private void openWindowMovimento()
        {
            try
            {
                // Reads the movement id from the selected row's Movimento__Ide column.
                Guid ideMovimento = grid.getGuidValueFromSelectedItem("Movimento__Ide");
                Movimento movimento = MovimentoBLL.get(ideMovimento);

                // Movements from another branch are ignored without any message.
                if (movimento.Filial.Codigo.Equals(Login.get.Filial.Codigo))
                {
                    // The type string is matched against the enum descriptions. Any other value
                    // throws, and the catch below shows that message in the status bar.
                    if (movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()))
                    {
                        Comercial.SaidaUI frmSaida = new Comercial.SaidaUI(movimento);
                        frmSaida.Show();
                    }
                    else if (movimento.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                    {
                        EntradaUIs.EntradaUI frmEntrada = new EntradaUIs.EntradaUI(movimento);
                        frmEntrada.Show();
                    }
                    else
                        throw new Exception("Não foi possível localizar o tipo de movimento.");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            openWindowMovimento();
        }

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter gives the same result as a double-click.
            if (e.Key == Key.Return)
                openWindowMovimento();
        }
    }
}
