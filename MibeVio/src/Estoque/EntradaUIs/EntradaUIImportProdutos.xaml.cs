/*
 * A window that lists entry movements matching a date range, branch, operation, customer and
 * sequence, then copies the products of the chosen rows into the movement given to the
 * constructor. The constructor keeps that target movement and takes the customer filter from it,
 * and initializeWindow checks the user and permission, logs the access, takes the branch from the
 * login and sets a default date range. updateLinq reloads the grid from the filters, and the
 * import handler loads each selected row's movement by its Ide, imports its products into the
 * target and closes the window. Each filter keeps a selected object that lookup dialogs or losing
 * focus replace, and its fill method copies that object into the code box and name label.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using DevExpress.Xpf.Ribbon;

using Util;
using Entity;
using Entity.Configs;
using BLL;
using Util.Extensions;
namespace MibeVio.Estoque.EntradaUIs
{
	public partial class EntradaUIImportProdutos : DXRibbonWindow
	{
		/// <summary>
		/// Grid source, replaced with a new list on every search.
		/// </summary>
		private List<Movimento> movs = new List<Movimento>();

		/// <summary>
		/// The movement that receives the imported products; set only in the constructor.
		/// </summary>
		private Movimento selMovimento;
		private Cli_For selCliente;
		private Filial selFilial;
		private Operacao selOperacao;

		/// <summary>
		/// Read from the filter boxes on each search and passed on to the query.
		/// </summary>
		private DateTime dataIN;
		private DateTime dataFN;
		private int sequencia;
		
		public EntradaUIImportProdutos(Movimento movimento)
		{
			selMovimento = movimento;
			selCliente = movimento.Cli_For;
			selOperacao = new Operacao();
			initializeWindow();
		}
		
		#region [ INITIALIZE ]
		#region [ PRIVATE ]
		private void initializeWindow()
		{
			InitializeComponent();
			App.valCurrentUserActive();
			// No try here, so a failed user or permission check throws out of the constructor
			// before any logging or filling.
			CommonBLL.valPermissao(Tela.ImportarProdutosMovimento, Tipo.Alterar);
			
			LogBLL.save(Tipo.Abrir, Tela.ImportarProdutosMovimento.logAcessou(), Tela.ImportarProdutosMovimento);
			
			selFilial = Login.get.Filial;
			fillFilial();
			fillOperacao();
			fillCliente();
			
			// Default window of the last 30 days, from midnight 30 days ago to midnight today.
			this.txtSearch_DataIN.EditValue = DateTime.Now.Date.AddDays(-30);
			this.txtSearch_DataFN.EditValue = DateTime.Now.Date;
		}
		
		public void updateLinq()
		{
			string tipo = Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription();
			Movimento.TIPO_BUSCA_MOVIMENTO status = Movimento.TIPO_BUSCA_MOVIMENTO.TODOS;
			dataIN = txtSearch_DataIN.getDateTimeValue();
			dataFN = txtSearch_DataFN.getDateTimeValue();
			sequencia = txtSearch_Seq.getIntValue();
			
			// Only ENTRADA movements, in any status. The codes come from the selected objects, so
			// a code that is typed but not yet committed by a LostFocus handler is ignored.
			movs = MovimentoBLL.listMovimentosComProdutos(dataIN, dataFN, tipo, status, selFilial.Codigo, selCliente.Ide, selOperacao.Codigo, true, sequencia);
			this.grid.ItemsSource = movs;
			this.grid.RefreshData();
			// Clears the selection so that an import acts only on rows the user picked from this
			// result.
			this.tableView1.DataControl.UnselectAll();
		}
		#endregion
		
		#region [ BUTTONEDIT ]
		private void btnBuscar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				updateLinq();
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}
		
		private void btnImportar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.tableView1.Grid.validSelectedRow();
				
				// Each row is imported in turn. If one fails, the rows before it stay imported,
				// and the window stays open showing the message.
				foreach (int row in this.tableView1.Grid.GetSelectedRowHandles())
				{
					Movimento mov = MovimentoBLL.get(grid.getValueFromRow<Guid>(tableView1, "Ide", row));
					MovimentoBLL.importProdutosMovimento(mov, selMovimento);
				}
				this.Close();
			}
			catch (Exception ex)
			{
				this.bStatus.Content = ex.getExceptionMessage();
			}
		}
		#endregion
		
		#region [ OPERACAO ]
		private void fillOperacao()
		{
			// A zero code shows as an empty box instead of "0".
			this.txtOperacao.EditValue = selOperacao.Codigo.isZero() ? string.Empty : selOperacao.Codigo.ToString();
			this.lblOperacao__Nome.Label = this.selOperacao.Nome;
		}

		private void callSearchOperacao(string start_filtro)
		{
			try
			{
				using (Configuracoes.OperacaoUIs.OperacaoSearchUI search = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()))
				{
					search.ShowDialog();

					// Whatever the dialog returns becomes the new filter, and it is shown at once.
					selOperacao = search.selectedObject;
					fillOperacao();
				}
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getCompleteExceptionMessage();
			}
		}
		
		private void searchOperacao_Click(object sender, RoutedEventArgs e)
		{
			callSearchOperacao(this.txtOperacao.DisplayText);
		}

		private void TxtOperacao_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchOperacao(this.txtOperacao.DisplayText);
		}

		private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				if (this.txtOperacao.DisplayText.isNotEmpty())
				{
					// Checks that the logged-in user may use this operation. If that fails, the
					// old selection stays and the error goes to the status bar.
					FuncionarioBLL.validOperacao(Login.get.User, this.txtOperacao.getIntValue());
					this.selOperacao = OperacaoBLL.get(this.txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.ENTRADA);
				}
				else
					this.selOperacao = new Operacao();
				this.fillOperacao();
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getExceptionMessage();
			}
		}
		#endregion
		
		#region [ CLIENTE ]
		private void fillCliente()
		{
			this.txtCliente.EditValue = selCliente.Codigo.isZero() ? string.Empty : selCliente.Codigo.ToString();
			this.lblCliente__Nome.Label = this.selCliente.Nome;
		}
		private void callSearchCliente(string start_filtro)
		{
			try
			{
				using (CRM.Cliente_SearchUI search = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.ENTRADA))
				{
					search.ShowDialog();
					
					selCliente = search.selectedObject;
					fillCliente();
				}
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getExceptionMessage();
			}
		}
		private void TxtCliente_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSearchCliente(this.txtCliente.DisplayText);
		}

		private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				// An empty box resets the customer filter to a new Cli_For.
				if (this.txtCliente.DisplayText.isNotEmpty())
					selCliente = Cli_ForBLL.get(this.txtCliente.getLongValue());
				else
					selCliente = new Cli_For();
				
				this.fillCliente();
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getExceptionMessage();
			}
		}
		
		private void searchCliente_Click(object sender, RoutedEventArgs e)
		{
			callSearchCliente(this.txtCliente.DisplayText);
		}
		#endregion
		
		#region [ FILIAL ]
		private void callFilialSearch(string start_filtro)
		{
			try
			{
				using (Configuracoes.FilialUI_Search search = new Configuracoes.FilialUI_Search(start_filtro))
				{
					search.ShowDialog();

					selFilial = search.filialSelected;
					fillFilial();
				}
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getCompleteExceptionMessage();
			}
		}

		private void TxtFilial_Codigo_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callFilialSearch(this.txtFilial_Codigo.DisplayText);
		}
		
		private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				// Passing false loads the branch whose code is typed in the box.
				this.fillFilial(false);
			}
			catch (Exception exc)
			{
				this.bStatus.Content = exc.getExceptionMessage();
			}
		}
		
		private void searchFilial_Click(object sender, RoutedEventArgs e)
		{
			callFilialSearch(this.txtFilial_Codigo.DisplayText);
		}
		
		/// <summary>
		/// false looks up the branch by the typed code, and true replaces it with a new Filial.
		/// Both cases then refresh the box and label.
		/// </summary>
		private void fillFilial(bool search)
		{
			if (!search)
				this.selFilial = FilialBLL.get(this.txtFilial_Codigo.getIntValue());
			else
				this.selFilial = new Filial();
			fillFilial();
		}
		private void fillFilial()
		{
			this.txtFilial_Codigo.EditValue = selFilial.Codigo.isZero() ? string.Empty : selFilial.Codigo.ToString();
			this.lblFilial__Nome.Label = this.selFilial.Nome;
		}
		#endregion
		#endregion
		
	}
}
