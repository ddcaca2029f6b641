/*
 * Shows a searchable, lazily paged grid of Operacao records and returns the one the user picks.
 * The records are filtered by a text criterion, an entry/exit value and a type. The constructor
 * stores the filters and calls callBuscar, which binds an InfiniteSource whose FetchRows handler
 * pulls one page at a time through OperacaoBLL.list. The filters sit in static fields because the
 * static FetchRows reads them, so every open instance shares one set of them. Choosing a row by
 * double click, Enter or the select button loads the full record into selectedObject and hides the
 * window with DialogResult true.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Configuracoes.OperacaoUIs
{
	
	public partial class OperacaoSearchUI : IDisposable
	{
		/// <summary>
		/// Starts as an empty Operacao, so a caller that reads it after Esc or close gets an object
		/// instead of null; it is replaced only when a row is chosen.
		/// </summary>
		public Operacao selectedObject { get; private set; }
		private static string ENTRADA_SAIDA = Operacao.ENTRADA_SAIDA.Saida.toStringDescription();
		private static string TIPO = string.Empty;
		private static string searchCriteria = string.Empty;

		public OperacaoSearchUI(string filtro, string entrada_saida, string tipo = "", bool autoSelecionarPrimeiro = false)
		{
			// The theme is applied before InitializeComponent and falls back to Black when no user
			// is logged in.
			ThemeManager.SetThemeName(this, Login.get.User?.getTheme() ?? Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.ThemeFuncionario.Black.toStringDescription());
			InitializeComponent();

			ENTRADA_SAIDA = entrada_saida;
			TIPO = tipo;
			Title += (ENTRADA_SAIDA.Equals(Operacao.ENTRADA_SAIDA.Entrada.toStringDescription()) ? " entrada" : " saída");
			txtBuscar.Text = filtro;
			selectedObject = new Operacao();
			this.callBuscar();
			// Deferred to Loaded priority so focus and selection act on controls that already
			// exist; the first row is auto-selected only when no filter text was passed, otherwise
			// the cursor goes to the search box.
			Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
			{
				if (autoSelecionarPrimeiro && filtro.isEmpty())
					gridControl.selectFirstItem();
				else
					txtBuscar.Focus();
			}));

			this.KeyUp += new KeyEventHandler(HandleEsc);
		}

		private void HandleEsc(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Escape))
			{
				e.Handled = true;
				Close();
			}
		}

		public void Dispose()
		{

		}

		private void callBuscar()
		{
			// Copies the box text into the shared static criterion when the search starts, so
			// later page fetches keep using it until the next search.
			searchCriteria = txtBuscar.EditValue == null ? string.Empty : txtBuscar.EditValue.ToString();

			// Each search builds a new source, which makes the grid start again from the first
			// page; the source's disposal is tied to Unloaded.
			InfiniteSource source = new InfiniteSource();
			source.ElementType = typeof(Operacao);
			this.Unloaded += (o, e) => {
				source.Dispose();
			};
			source.FetchRows += (o, e) => {
				FetchRowsResult result = FetchRows(e);
				e.Result = result.Rows;
				e.HasMoreRows = result.HasMoreRows;
			};
			gridControl.ItemsSource = source;
		}

		static FetchRowsResult FetchRows(FetchRowsEventArgs e)
		{
			List<Operacao> result = OperacaoBLL.list(
				searchCriteria,
				ENTRADA_SAIDA,
				TIPO,
				e.getOrderBy(),
				e.Skip,
				Login.get.User?.Linhas ?? 50);
			object[] resultRows = result.ToArray();
			// A full page means more rows may exist: with 50 lines per page, 50 rows returned
			// makes the grid fetch again from Skip 50, while 30 rows returned ends paging.
			return new FetchRowsResult(resultRows, result.Count == (Login.get.User?.Linhas ?? 50));
		}

		private void btnBuscar_Click(object sender, RoutedEventArgs e) => this.callBuscar();

		
		private void selectedRowDataGrid()
		{
			try
			{
				if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
					throw new ExceptionFP("Selecione um registro");
				// Takes the display text of the first column of the single selected row as the
				// record code and parses it, so that column must hold an integer.
				string selectedRowValue = gridControl.GetCellDisplayText(int.Parse((tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), tableView1.Grid.Columns[0]).ToString();
				if (selectedRowValue != null)
					selectedObject = OperacaoBLL.get(int.Parse(selectedRowValue));
				DialogResult = true;
				Hide();
			}
			catch (ExceptionFP ex)
			{
				// ExceptionFP carries a message meant for the user and goes to the status bar; any
				// other exception goes to a message box.
				bStatus.Content = ex.getExceptionMessage();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.getExceptionMessage());
			}
		}

		private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
				callBuscar();
			else if(e.Key.Equals(Key.Down))
			{
				// Marking Down as handled keeps the editor from acting on it and moves the user
				// straight into the grid.
				gridControl.selectFirstItem();
				e.Handled = true;
			}
		}


		private void gridControl_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Up on the top row (handle zero) returns focus to the search box, the reverse of
				// Down in txtBuscar_PreviewKeyDown.
				if (e.Key.Equals(Key.Up))
					if (tableView1.FocusedRowHandle.isZero())
						txtBuscar.Focus();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getCompleteExceptionMessage();
			}
		}

		private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => selectedRowDataGrid();

		private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) { if (e.Key == Key.Return) selectedRowDataGrid(); }

		private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();
		private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();
	}
}
