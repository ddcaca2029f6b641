/*
 * Shows and edits the bank movements of one account over a date range in a grid, imports OFX
 * statements, and turns a movement into a receivable or payable entry. updateLinq reloads the
 * opening balance and the movement list from ContaBancariaMovBLL and rebinds the grid. refreshLinq
 * recomputes final balances over the list already in memory. Grid events save the data: new rows
 * are saved when the row is validated, and existing rows are saved when a cell value changes. The
 * newItem field is shared by row initialization, validation, account generation and deletion, so
 * it holds whichever row was handled last.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.WindowsUI;
using Entity;
using MibeVio.Financeiro.ContaPagarUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
	/// <summary>
	/// Interaction logic for ContaBancariaMovUI.xaml
	/// </summary>
	public partial class ContaBancariaMovUI : ThemedWindow
	{
		private ContaBancariaView winPai;
		Entity.ContaBancaria contaBancaria;
		/// <summary>
		/// Grid item source; each reload replaces it with a new collection.
		/// </summary>
		private ObservableCollection<Entity.ContaBancariaMov> lo = new ObservableCollection<Entity.ContaBancariaMov>();
		private Entity.ContaBancariaMov newItem = new Entity.ContaBancariaMov();
		/// <summary>
		/// Balance before the start date, kept so refreshLinq can recompute running balances
		/// without querying it again.
		/// </summary>
		private decimal saldoInicial = 0;

		public ContaBancariaMovUI(Entity.ContaBancaria contabancaria, ContaBancariaView pai)
		{
			this.contaBancaria = contabancaria;
			this.winPai = pai;

			initializeWindow();
		}

		private void initializeWindow()
		{
			// User and bridge checks run before InitializeComponent; the permission check and the
			// access log come after it.
			App.valCurrentUserActive();
			CommonBLL.verifBlockedByModoBridge();

			InitializeComponent();

			CommonBLL.valPermissao(Tela.ContaBancariaMov, Tipo.Consulta);
			LogBLL.save(Tipo.Consulta, Tela.ContaBancariaMov.logAcessou(), Tela.ContaBancariaMov);

			this.Title = string.Format("Movimentação conta: {0} - {1}", this.contaBancaria.Codigo, this.contaBancaria.Nome);

			// Default range is the last seven days plus today, e.g. the 3rd to the 10th when today
			// is the 10th.
			this.txtSearch_DataIN.EditValue = DateTime.Now.Date.AddDays(-7);
			this.txtSearch_DataFN.EditValue = DateTime.Now.Date;

			updateLinq();
		}
		private void biBuscar_ItemClick(object sender, RoutedEventArgs e)
		{
			updateLinq();
		}
		public void updateLinq()
		{
			try
			{
				// The opening balance and the list are both read for the same start date, so
				// balances shown in the grid continue from this value.
				this.saldoInicial = ContaBancariaMovBLL.getSaldo_Inicial(this.txtSearch_DataIN.getDateTimeValue(), this.contaBancaria);
				this.lo = new ObservableCollection<Entity.ContaBancariaMov>(ContaBancariaMovBLL.list(this.contaBancaria, this.txtSearch_DataIN.getDateTimeValue(), this.txtSearch_DataFN.getDateTimeValue()));
				this.grid.ItemsSource = lo;
				this.grid.RefreshData();
			}
			catch (Exception ex)
			{
				// Load errors go to the status bar instead of propagating.
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}
		public void refreshLinq()
		{
			// Passes the current list with the stored opening balance; the returned collection
			// becomes the new item source.
			this.lo = ContaBancariaMovBLL.recalculeSaldoFinal(this.lo, this.txtSearch_DataIN.getDateTimeValue(), this.txtSearch_DataFN.getDateTimeValue(), this.contaBancaria, this.saldoInicial);
			this.grid.ItemsSource = lo;
			this.grid.RefreshData();
		}
		private void grid_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			try
			{
				// Keeps a reference to the new row's object so view_ValidateRow can save the same
				// instance.
				this.newItem = this.view.Grid.GetRow(e.RowHandle) as Entity.ContaBancariaMov;
				// A fresh Guid gives the row its identity before it is saved; the other cells
				// start at today, zero and empty text.
				this.grid.SetCellValue(e.RowHandle, this.colIde, Guid.NewGuid());
				this.grid.SetCellValue(e.RowHandle, this.colContaBancaria__Ide, this.contaBancaria.Ide);
				this.grid.SetCellValue(e.RowHandle, this.colData, DateTime.Today.Date);
				this.grid.SetCellValue(e.RowHandle, this.colValor, 0);
				this.grid.SetCellValue(e.RowHandle, this.colReferencia, string.Empty);
				this.grid.SetCellValue(e.RowHandle, this.colDescricao, string.Empty);
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void updateItem(int rowHandle)
		{
			// The rowHandle argument is ignored; the selected row is matched by Ide in lo, and a
			// blank entity is used when nothing matches.
			var item = this.lo.Where(i => i.Ide.Equals(((ContaBancariaMov)this.grid.SelectedItem).Ide)).FirstOrDefault() ?? new Entity.ContaBancariaMov();

			// Final balance is previous balance plus value, e.g. 100 + (-30) = 70; after saving,
			// the whole list is reloaded.
			item.SaldoFinal = item.SaldoAnterior + item.Valor;
			ContaBancariaMovBLL.save(item);

			this.updateLinq();
		}

		private void view_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				// The new-item row is skipped here because view_ValidateRow saves it.
				if (!e.RowHandle.Equals(GridControl.NewItemRowHandle))
					updateItem(e.RowHandle);
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void view_ValidateRow(object sender, GridRowValidationEventArgs e)
		{
			try
			{
				if (e.RowHandle.Equals(GridControl.NewItemRowHandle))
				{
					ContaBancariaMovBLL.save(newItem);
					// Adds the saved item to the list only if an equal item is not already
					// present.
					if (!lo.Any(i => i.Equals(newItem)))
						lo.Add(newItem);
				}
			}
			catch (Exception ex)
			{
				// A failed save cancels the row edit so the unsaved row is discarded.
				this.view.CancelRowEdit();
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void btnGerarConta_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.bStatus.Content = string.Empty;

				// The button lives inside a grid row, so its row is found from the clicked element
				// in the visual tree.
				int rowHandle = this.view.GetRowHandleByTreeElement(sender as DependencyObject);
				object objRow = this.view.Grid.GetRow(rowHandle);
				newItem = objRow as Entity.ContaBancariaMov ?? throw new Util.Exceptions.ExceptionFP("Só é possível Gerar Conta depois de inserido o registro de movimentação bancária.");

				// Validação de registro vazio
				if (newItem.Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Só é possível Gerar Conta depois de inserido o registro de movimentação bancária.");

				// The sign picks the target: 250 opens the receivables form and -80 opens the
				// payables form; zero throws.
				if (newItem.Valor.isGreaterThanZero())
				{
					using (Recebiveis_LancUI ccli = new Recebiveis_LancUI(
						ContaBancariaMovBLL.convertToFinanceiro_Conta(newItem,
							Financeiro_Conta.TIPO.CONTASRECEBER, true), true))
					{
						ccli.Owner = this;
						ccli.ShowDialog();
					}
				}
				else if (newItem.Valor.isLessThanZero())
				{
					using (ContaPagar_LancUI cli = new ContaPagar_LancUI(
						ContaBancariaMovBLL.convertToFinanceiro_Conta(newItem,
							Financeiro_Conta.TIPO.CONTA_PAGAR, true), true))
					{
						cli.Owner = this;
						cli.ShowDialog();
					}
				}
				else throw new Util.Exceptions.ExceptionFP("Valor não pode ser zero");

				// Reloads after the dialog closes so any links created there are shown.
				this.updateLinq();
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Delete)) deleteMovimento();
		}

		private void deleteMovimento()
		{
			try
			{
				this.grid.validRegistroSelecionado();
				// Only the first selected row is deleted.
				int rowHandle = this.grid.GetSelectedRowHandles().GetValue(0).ToString().toInt();

				object objRow = this.view.Grid.GetRow(rowHandle);

				newItem = objRow as Entity.ContaBancariaMov ?? throw new Util.Exceptions.ExceptionFP("Não foi possível localizar o movimento bancário.");
				//Validação de regras de negócio
				CommonBLL.valPermissao(Tela.ContaBancariaMov, Tipo.Excluir);
				LogBLL.save(Tipo.Consulta, Tela.ContaBancariaMov.logAcessou(), Tela.ContaBancariaMov);

				MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), "Deseja APAGAR o movimento?\n\nEssa operação não poderá ser revertida.", "Apagar Movimento bancário", MessageBoxButton.YesNo);
				if (result == MessageBoxResult.Yes)
				{
					// If a linked account's destination is not this movement, the movement is
					// deleted without undoing settlements. Otherwise the user chooses whether
					// settlements are undone.
					if (newItem.ContaBancariaMovFinanceiroConta.Where(i => !i.Financeiro_Conta.Ide_Destino.Equals(newItem.Ide)).Any())
						ContaBancariaMovBLL.delTransaction(newItem, false);
					else
					{
						result = WinUIMessageBox.Show(Window.GetWindow(this), "Deseja DESFAZER as quitações?\nSomente quitações efetuadas durante a associação serão desfeitas.\nEssa operação não poderá ser revertida.", "Desfazer quitações das movimentações", MessageBoxButton.YesNo);
						ContaBancariaMovBLL.delTransaction(newItem, result.Equals(MessageBoxResult.Yes));
					}

					// The grid row is removed directly; the list is not reloaded from the
					// database.
					this.view.DeleteRow(rowHandle);
					this.bStatus.Content = "Movimento removido";
				}
			}
			catch (Util.Exceptions.ExceptionFP ex)
			{
				// Only ExceptionFP is caught here; other exceptions leave the key handler.
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void view_ValidateCell(object sender, GridCellValidationEventArgs e)
		{
			try
			{
				this.bStatus.Content = string.Empty;

				// Existing rows only: Valor rejects empty or zero, and edits to any other column
				// are committed right away.
				if (!e.RowHandle.Equals(GridControl.NewItemRowHandle))
				{
					if (e.Column.Equals(this.grid.Columns["Valor"]))
					{
						// The null check runs first because unboxing a null value to decimal
						// throws.
						if (e.Value == null || ((decimal)e.Value).isZero())
							throw new Util.Exceptions.ExceptionFP("Valor não pode ser zero");
					}
					else this.view.CommitEditing();
				}
			}
			catch (Exception ex)
			{
				// An invalid value cancels the whole row edit and restores the previous values.
				this.view.CancelRowEdit();
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void biImportar_ItemClick(object sender, ItemClickEventArgs e) => callImportar();

		private void callImportar()
		{
			// The outer finally closes the splash screen on every path, including errors and
			// cancelled dialogs.
			try
			{
				try
				{
					OpenFileDialog openFileDialog = new OpenFileDialog();

					var result = openFileDialog.ShowDialog();
					// ShowDialog returns a nullable bool that is true only when a file was chosen.
					if ((bool)result)
					{
						var fileExtension = Path.GetExtension(openFileDialog.FileName);
						DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);

						//Caso formato seja ofx
						if (fileExtension.ToLowerInvariant().Equals(".ofx"))
						{
							ContaBancariaMovBLL.importOFX(openFileDialog.FileName, this.contaBancaria);

							DXSplashScreen.SetState("Recarregando informações da tela.");
							this.updateLinq();

							this.bStatus.Content = "Importação concluída.";
						}
					}
				}
				catch (Exception ex)
				{
					this.bStatus.Content = ex.getExceptionMessage();
				}
			}
			finally
			{
				// Close cover if it is active.
				if (DXSplashScreen.IsActive) DXSplashScreen.Close();
			}
		}

		private void biAssociarConta_ItemClick(object sender, ItemClickEventArgs e) => callAssociar();

		private void callAssociar()
		{
			try
			{
				// A row must be selected; after the search window closes, the list is reloaded to
				// show new associations.
				this.grid.validSelectedRow();
				Entity.ContaBancariaMov reg = (Entity.ContaBancariaMov)this.grid.SelectedItem;
				FinanceiroContaSearchUI frm = new FinanceiroContaSearchUI(reg);
				frm.ShowDialog();

				this.updateLinq();
			}
			catch (Exception ex)
			{
				// Shows the complete exception message, unlike the other handlers.
				this.bStatus.Content = ex.getCompleteExceptionMessage();
			}
		}

		private void view_RowUpdated(object sender, RowEventArgs e)
		{
			// After a row update, the list is rebound and balances are recomputed in memory from
			// saldoInicial.
			this.grid.ItemsSource = lo;
			this.refreshLinq();
		}
	}
}
