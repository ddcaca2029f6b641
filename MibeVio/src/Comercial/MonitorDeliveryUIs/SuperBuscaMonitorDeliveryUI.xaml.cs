/*
 * A themed dialog collects delivery-monitor search criteria: an operation, a salesperson and a
 * sequence number. The constructor fills the form from the caller's values, and the caller reads
 * the results back from the public fields. The salesperson is looked up as soon as it is typed or
 * searched. The operation and sequence are copied only when F3 or the search button closes the
 * window. Errors go to the status bar and leave the window open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Entity.Configs;
using Entity;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using Util;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes;
using DevExpress.XtraReports.UI;
using System.ComponentModel.DataAnnotations;
using DAL;
using Util.Extensions;

namespace MibeVio.Comercial.MonitorDeliveryUIs {
	/// <summary>
	/// Interaction logic for SuperBuscaMonitorDeliveryUI.xaml
	/// </summary>
	public partial class SuperBuscaMonitorDeliveryUI : ThemedWindow, IDisposable {
		Saida_Config saidaConfig = new Saida_Config();
		/// <summary>
		/// Public so the caller can read the chosen operation, salesperson and sequence after the
		/// window closes.
		/// </summary>
		public Operacao selOperacao = new Operacao();
		public Funcionario selVendedor = new Funcionario();
		public int codigoSequencia = 0;
		public SuperBuscaMonitorDeliveryUI(Operacao operacao, Funcionario funcionario, int sequencia) {
			ThemeManager.SetThemeName(this, Login.get.User.getTheme());
			InitializeComponent();
			selOperacao = operacao;
			selVendedor = funcionario;
			codigoSequencia = sequencia;
			fillForm();
			// Focus is queued at Loaded priority so it runs after the window's controls are
			// loaded, not during construction.
			this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => {
				ocOperacao.txtOperacao.focusAndSelectAll();
			}));
		}

		private void fillForm() {
			fillFuncionario();
			ocOperacao.Operacao = selOperacao;
			txtSequencia.EditValue = codigoSequencia.emptyIfZero();
		}

		private void biBuscar_ItemClick(object sender, ItemClickEventArgs e) {
			saveForm();
		}

		private void txtVendedor_LostFocus(object sender, RoutedEventArgs e) {
			verificaFuncionario();
		}

		/// <summary>
		/// Fetches the salesperson by the typed code; if the lookup throws, the previous
		/// salesperson is kept and the message is shown.
		/// </summary>
		void verificaFuncionario() {
			try {
				selVendedor = FuncionarioBLL.get(txtVendedor.getIntValue());
				fillFuncionario();
			} catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		void fillFuncionario() {
			txtVendedor.EditValue = selVendedor.Codigo.emptyIfZero();
			lblVendedor__Nome.Label = selVendedor.Nome;
		}

		private void searchVendedor_Click(object sender, RoutedEventArgs e) {
			try {
				callSearchFuncionario(txtVendedor.getStringValue());
			} catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		void callSearchFuncionario(String start_filtro) {
			using (FuncionarioUI_Search uiSearch = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false)) {
				uiSearch.ShowDialog();
				// Whatever the search dialog returns after it closes replaces the current
				// salesperson.
				selVendedor = uiSearch.selectedObject;
				fillFuncionario();
			}
		}

		public void Dispose() {
		}

		private void ThemedWindow_KeyUp(object sender, KeyEventArgs e) {
			if (e.Key.Equals(Key.F3)) {
				saveForm();
			} else if (e.Key.Equals(Key.F5)) {
				clearForm();
			}
		}

		/// <summary>
		/// Resets all three criteria and returns focus to the operation box so the user can start
		/// typing again.
		/// </summary>
		void clearForm() {
			selVendedor = new Funcionario();
			fillFuncionario();
			txtSequencia.EditValue = string.Empty;
			ocOperacao.Operacao = new Operacao();
			ocOperacao.txtOperacao.focusAndSelectAll();
		}

		private void biLimpar_ItemClick(object sender, ItemClickEventArgs e) {
			clearForm();
		}
		/// <summary>
		/// The salesperson is not read here because lookups already keep it current; if the
		/// sequence can't be read, Close is skipped.
		/// </summary>
		void saveForm() {
			try {
				selOperacao = ocOperacao.Operacao;
				codigoSequencia = txtSequencia.getIntValue();
				base.Close();
			} catch (Exception ex) {
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void txtVendedor_KeyUp(object sender, KeyEventArgs e) {
			// The Down arrow opens the salesperson search, using the typed text as its starting
			// filter.
			if (e.Key.Equals(Key.Down)) {
				callSearchFuncionario(txtVendedor.getStringValue());
			}
		}
	}
}
