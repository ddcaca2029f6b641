/*
 * Shows the employee's code and name and, on request, gets a recovered password from
 * FuncionarioBLL.RecoveryPassword. It passes the branch, the employee, the typed support password
 * and the app version. The password row stays collapsed until a recovery succeeds, and any failure
 * collapses it again and shows the exception message in the status bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Entity;
using BLL;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
	public partial class FuncionarioRecuperarSenhaUI : IDisposable
	{
		public void Dispose()
		{
		}

		private Funcionario funcionario = new Funcionario();
		private Filial filial = new Filial();
		private string versionApp = string.Empty;

		public FuncionarioRecuperarSenhaUI(Filial filial, Funcionario funcionario, string versionApp) : base()
		{
			InitializeComponent();
			this.funcionario = funcionario;
			this.filial = filial;
			this.versionApp = versionApp;
			fillForm();
		}

		private void fillForm()
		{
			txtCodigo.Text = funcionario.Codigo.ToString();
			txtNome.Text = funcionario.Nome;
			llgSenha.Visibility = Visibility.Collapsed;
			txtSenhaSuporte.Focus();
		}

		private void BtnRecuperar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.bStatus.Content = string.Empty;
				llgSenha.Visibility = Visibility.Visible;
				txtSenha.EditValue = FuncionarioBLL.RecoveryPassword(filial, funcionario, txtSenhaSuporte.DisplayText, versionApp);
				txtSenha.Focus();
				txtSenha.SelectAll();
				// This copies the displayed text, so it must run after EditValue is set, and a
				// clipboard failure also collapses the password row.
				System.Windows.Clipboard.SetText(txtSenha.DisplayText);
				this.bStatus.Content = "Senha copiada para clipboard";
			}
			catch (Exception er)
			{
				llgSenha.Visibility = Visibility.Collapsed;
				this.bStatus.Content = er.getExceptionMessage();
			}
		}

		private void BtnFechar_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
