/*
 * Lists Operacao records in a server-paged grid and runs create, edit and delete against them.
 * updateLinq checks view permission and copies the search text and the entry/exit choice into
 * fields. It then binds a new LinqInstantFeedbackSource keyed on Codigo. That source's
 * GetQueryable handler builds the query from those fields, and DismissQueryable releases what
 * GetQueryable stored. Errors are reported in the parent window's status bar. Edit and delete take
 * the record code from the first grid column of the single selected row.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Entity.Enumerators;
using System;
using System.Data.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Configuracoes.OperacaoUIs
{
	public partial class Operacao_View
	{
		private Principal winPai;
		private LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
		private string criteria = string.Empty;
		private string entrada_saida = string.Empty;

		public Operacao_View(Principal p)
		{
			App.valCurrentUserActive(Login.get.TipoSerial);
			InitializeComponent();
			winPai = p;
			txtSearch_Nome.Focus();
			// The loading panel stays hidden until a search binds a source; after that, the async
			// started and completed handlers toggle it.
			gridControl.ShowLoadingPanel = false;
		}


		public void updateLinq()
		{
			try
			{
				// Runs before anything is bound, so a user without view rights gets the message in
				// the parent's status bar and the grid keeps its previous source.
				CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarOperacao, Tipo.Visualizacao);
				// Captured here instead of being read inside the handler, so the query uses the
				// values present when the search was started.
				criteria = txtSearch_Nome.Text;
				entrada_saida = cbTipo.getStringValue();
				gridControl.ShowLoadingPanel = true;
				LinqInstantFeedbackSource source = new LinqInstantFeedbackSource
				{
					KeyExpression = "Codigo"
				};
				source.GetQueryable += this.linq_GetQueryable;
				source.DismissQueryable += this.linq_DismissQueryable;
				gridControl.ItemsSource = source;
			}
			catch (Exception e)
			{
				winPai.bResult.Content = e.getExceptionMessage();
			}
		}

		private void linq_GetQueryable(object sender, GetQueryableEventArgs e)
		{
			ormDataContext context = new ormDataContext();
			e.QueryableSource = OperacaoBLL.old_list(criteria, entrada_saida);
			// The context goes in Tag so linq_DismissQueryable, which receives the same event args
			// type, can dispose it when the grid releases the query.
			e.Tag = context;
		}

		private void linq_DismissQueryable(object sender, GetQueryableEventArgs e) => ((ormDataContext)e.Tag).Dispose();

		private void validSelectedRow()
		{
			// Edit and delete act on exactly one row; when zero or several rows are selected, this
			// message is raised.
			if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
				throw new Exception("Selecione um registro.");
		}

		private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				OperacaoUI wind = new OperacaoUI();
				wind.Show();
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
				this.validSelectedRow();
				string selectedRowText = gridControl.GetCellDisplayText(int.Parse((tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), tableView1.Grid.Columns[0]).ToString();

				// Opens the editor non-modally with the record loaded by the code in the first
				// column.
				OperacaoUI wind = new OperacaoUI(OperacaoBLL.get(int.Parse(selectedRowText)));
				wind.Show();
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => this.callEdit();

		private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) => this.gridControl.ShowLoadingPanel = false;

		private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) => this.gridControl.ShowLoadingPanel = true;

		private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => this.callEdit();

		private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
		{
			try
			{
				this.validSelectedRow();
				// The checks run in order: selection, then the bridge-mode block, then delete
				// permission, so the confirmation appears only when all three pass.
				CommonBLL.verifBlockedByModoBridge();
				CommonBLL.valPermissao(Tela.Operacao, Tipo.Exclusao);
				string selectedCodigoText = gridControl.GetCellDisplayText(int.Parse((tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), tableView1.Grid.Columns[0]).ToString();
				// Columns[1] supplies the name, which is used only for the confirmation text and
				// the log entry.
				string selectedNomeText = gridControl.GetCellDisplayText(int.Parse((tableView1.Grid.GetSelectedRowHandles().GetValue(0)).ToString()), tableView1.Grid.Columns[1]).ToString();
				MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), selectedCodigoText + " - " + selectedNomeText, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
				if (result == MessageBoxResult.OK)
				{
					OperacaoBLL.del(int.Parse(selectedCodigoText));
					// The log entry is written only after the delete succeeds, because a failing
					// delete jumps to the catch; updateLinq then rebinds the grid so the removed
					// row disappears.
					BLL.LogBLL.save(Tipo.Exclusao, Tela.Operacao.logApagou("Operação " + selectedCodigoText + " - " + selectedNomeText), Tela.Operacao);
					this.updateLinq();
				}
			}
			catch (Exception ex)
			{
				winPai.bResult.Content = ex.getExceptionMessage();
			}
		}

		private void btnBuscar_Click(object sender, RoutedEventArgs e) => this.updateLinq();

		private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the search box reruns the same search as the button.
			if (e.Key == Key.Return)
			{
				this.updateLinq();
			}
		}

	}
}
