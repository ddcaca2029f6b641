/*
 * Lookup dialog that lists price tables in a grid fed by a LinqInstantFeedbackSource. The user
 * picks one row by double-click, Enter or the Selecionar button; the record is then reloaded
 * through TabelaPrecoBLL.get, stored in selectedObject, and DialogResult is set true. Escape hides
 * the window without setting a result.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using BLL;
using DevExpress.Xpf.Printing;

namespace MibeVio.Estoque.TabelaPrecoUIs
{
	/// <summary>
	/// Interaction logic for TabelaPrecoUISearch.xaml
	/// </summary>
	public partial class TabelaPrecoUISearch : DXWindow, IDisposable
	{
		/// <summary>
		/// Starts as an empty TabelaPreco, so a caller finding no selection reads a blank object,
		/// not null.
		/// </summary>
		public TabelaPreco selectedObject { get; private set; }
		/// <summary>
		/// Forwarded as the first argument of TabelaPrecoBLL.listAll.
		/// </summary>
		private bool showCostPrice = false; 

		public TabelaPrecoUISearch(bool showcostprice = false)
		{
			InitializeComponent();
			selectedObject = new TabelaPreco();
			showCostPrice = showcostprice;
			callBuscar();
		}

		/// <summary>
		/// Raised when the source needs data; the context goes into Tag so linq_DismissQueryable
		/// can dispose it.
		/// </summary>
		void linq_GetQueryable(object sender, GetQueryableEventArgs e)
		{
			ormDataContext db = new ormDataContext();
			e.QueryableSource = TabelaPrecoBLL.listAll(showCostPrice, false, true).AsQueryable();
			e.Tag = db;
		}

		/// <summary>
		/// Paired with linq_GetQueryable: disposes the context stored in its Tag.
		/// </summary>
		void linq_DismissQueryable(object sender, GetQueryableEventArgs e)
		{
			((ormDataContext)e.Tag).Dispose();
		}

		private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
		{
			gridControl.ShowLoadingPanel = false;
		}

		/// <summary>
		/// The loading panel is shown while the grid's async operation runs and hidden again on
		/// completion.
		/// </summary>
		private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
		{
			gridControl.ShowLoadingPanel = true;
		}

		public void Dispose() { }

		private void callBuscar()
		{
			// "Ide" is the row key, the same column read back in selectedRowDataGrid.
			var dataSource = new LinqInstantFeedbackSource { KeyExpression = "Ide" };
			dataSource.GetQueryable += linq_GetQueryable;
			dataSource.DismissQueryable += linq_DismissQueryable;
			gridControl.ItemsSource = dataSource;
            gridControl.selectFirstItem();
		}

		private void selectedRowDataGrid()
		{
			try
			{
				// Exactly one row must be selected; none or several gives a status message.
				if (gridControl.View.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro");
                var uid = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
				// The record is reloaded by Ide rather than taken from the grid row.
				selectedObject = TabelaPrecoBLL.get(uid);
				this.DialogResult = true;
				this.Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

		private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) { selectedRowDataGrid(); }

		private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return) selectedRowDataGrid();
		}

		private void btnFechar_Click(object sender, RoutedEventArgs e) { Close(); }

		private void btnSelecoinar_Click(object sender, RoutedEventArgs e) { selectedRowDataGrid(); }

		/// <summary>
		/// Escape hides the window only when its style is not None, leaving DialogResult unset.
		/// </summary>
		private void DXWindow_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Escape))
				if (WindowStyle != WindowStyle.None) Hide();
		}
	}
}
