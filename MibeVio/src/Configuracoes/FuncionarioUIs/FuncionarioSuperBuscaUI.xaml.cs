/*
 * A dialog for choosing whether a search covers only active employees, with the result exposed
 * through the public onlyAtivo field. Only Confirmar copies the checkbox into onlyAtivo, so
 * cancelling keeps the constructor's value even after Limpar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Entity;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
	public partial class FuncionarioSuperBuscaUI : IDisposable
	{
		public void Dispose()
		{
		}

		public bool onlyAtivo = true;

		public FuncionarioSuperBuscaUI(bool onlyAtivo) : base()
		{
			InitializeComponent();

			App.valCurrentUserActive(Keys.TIPO_SERIAL.MIBEVIO);

			this.onlyAtivo = onlyAtivo;
			chkSomenteAtivos.IsChecked = onlyAtivo;
		}

		private void BtnConfirmar_Click(object sender, RoutedEventArgs e)
		{
			this.onlyAtivo = chkSomenteAtivos.IsChecked.Value;
			Close();
		}

		private void BtnLimpar_Click(object sender, RoutedEventArgs e)
			=> clearForm();

		private void clearForm()
			=> chkSomenteAtivos.IsChecked = false;

		private void BtnCancelar_Click(object sender, RoutedEventArgs e)
			=> Close();
	}
}
