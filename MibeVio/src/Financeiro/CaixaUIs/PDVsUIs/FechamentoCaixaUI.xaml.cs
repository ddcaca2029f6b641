/*
 * Runs the dialog that closes a point-of-sale cash session. The register and the user who opened
 * the session are looked up from the movement record. Inputs are hidden for payment types the
 * register does not check, and the last saved balances are shown only with permission.
 * btnConfirmar is enabled only after validaSenha matches the password. Confirming (button or F2)
 * sends the eight counted amounts to Financeiro_Caixa_MovBLL.fecharTransaction and sets
 * DialogResult to true. Enter walks through the visible fields, F3 or a field button opens a
 * counting dialog, and in touch mode clicks open on-screen keyboards.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using Entity;
using BLL;
using Util.Extensions;

namespace MibeVio.Financeiro.CaixaUIs.PDVsUIs
{
	/// <summary>
	/// Interaction logic for FechamentoCaixaUI.xaml
	/// </summary>
	public partial class FechamentoCaixaUI : ThemedWindow
	{
		/// <summary>
		/// Movement record being closed; its Caixa and Abertura_Usuario__Ide keys pick selCaixa and
		/// selUser, and the whole record goes to fecharTransaction.
		/// </summary>
		public Financeiro_Caixa_Mov selObject;
		Caixa selCaixa;
		Funcionario selUser;
		/// <summary>
		/// Public so the caller can read it after the dialog ends; only confirmForm overwrites it,
		/// so on cancel it keeps its current value.
		/// </summary>
		public Boolean imprimir = true;
		/// <summary>
		/// When true, mouse clicks on the value and password fields open on-screen keyboards
		/// instead of relying on physical typing.
		/// </summary>
		bool modoTouch=false;

		/// <summary>
		/// Order matters here: selCaixa must be loaded before fillCaixa and defineTela, and
		/// defineTela must collapse rows before setaFocoFirstTxtVisivel picks the first visible
		/// field.
		/// </summary>
		public FechamentoCaixaUI(Financeiro_Caixa_Mov obj, Boolean touch = false)
		{
			this.InitializeComponent();
			DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
			// Without this permission the print checkbox cannot be changed, so imprimir ends up as
			// the checkbox's initial state.
			chkImprimir.IsEnabled = CommonBLL.valPermissaoBool(Tela.DesmarcarOpçãoImprimirPDV, Tipo.BO);
			selObject = obj;
			selCaixa = CaixaBLL.get(selObject.Caixa);
			selUser = FuncionarioBLL.get(selObject.Abertura_Usuario__Ide);
			modoTouch = touch;
			fillCaixa();
			defineTela();
			setaFocoFirstTxtVisivel();
			CaixaBLL.isvalidFecharCaixa(selCaixa);
			BLL.WinSpool.Driver.AcionaGavetaNF();

		}

		#region Métodos

		private void fillCaixa()
		{
			txtCaixa.Text = selCaixa.Codigo.ToString();
			lblCaixa__Nome.Label = selCaixa.Nome;

			// The balance display group is shown only to users with this permission; otherwise it
			// is collapsed and no balance is loaded.
			if (BLL.CommonBLL.valPermissaoBool(Tela.PodeVerSaldoNoFechamentoCaixa, Tipo.BO))
            {
				lygDisponivel.Visibility = Visibility.Visible;
				//Pega o Último Saldo Registrado
				Financeiro_Caixa caixa = Financeiro_CaixaBLL.getUltimo_SaldoByCaixa_Mov(selObject.Ide);

				// Each saved balance feeds its own read-only display field, one per payment type.
				txtVisualizaDinheiro.EditValue = caixa.Dinheiro;
				txtVisualizaCheque.EditValue = caixa.Cheque;
				txtVisualizaCartaoCred.EditValue = caixa.Cartao_Credito;
				txtVisualizaCartaoDeb.EditValue = caixa.Cartao_Debito;
				txtVisualizaCarteira.EditValue = caixa.Parcelamento_Carteira;
				txtVisualizaCarne.EditValue = caixa.Parcelamento_Carne;
				txtVisualizaBoleto.EditValue = caixa.Parcelamento_Boleto;
				txtVisualizaOutros.EditValue = caixa.Outros;
			}
            else
            {
				lygDisponivel.Visibility = Visibility.Collapsed;
			}


			
		}

		/// <summary>
		/// A false Confere_ flag collapses both the input row and its matching display row;
		/// Confere_Cartao controls the credit and the debit rows together.
		/// </summary>
		private void defineTela()
		{
			if (!selCaixa.Confere_Dinheiro)
			{
				layDinheiro.Visibility = layVisualizaDinheiro.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Cheque)
			{
				layCheque.Visibility = layVisualizaCheque.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Cartao)
			{
				layCartaoCred.Visibility = layCartaoDeb.Visibility = layVisualizaCartaoCred.Visibility = layVisualizaCartaoDeb.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Parcelamento_Boleto)
			{
				layBoleto.Visibility = layVisualizaBoleto.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Parcelamento_Carne)
			{
				layCarne.Visibility = layVisualizaCarne.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Parcelamento_Carteira)
			{
				layCarteira.Visibility = layVisualizaCarteira.Visibility = Visibility.Collapsed;
			}
			if (!selCaixa.Confere_Outros)
			{
				layOutros.Visibility = layVisualizaOutros.Visibility = Visibility.Collapsed;
			}
		}

		private void confirmForm()
		{
			try
			{
				bStatus.Content = "Aguarde...";

				// Arguments are positional: cash, cheque, credit, debit, boleto, carteira, carne,
				// others, which differs from the on-screen order of the last three, so keep this
				// order in step with fecharTransaction.
				Financeiro_Caixa_MovBLL.fecharTransaction(
					selObject,
					txtDinheiro.getDecimalValue(),
					txtCheque.getDecimalValue(),
					txtCartaoCred.getDecimalValue(),
					txtCartaoDeb.getDecimalValue(),
					txtBoleto.getDecimalValue(),
					txtCarteira.getDecimalValue(),
					txtCarne.getDecimalValue(),
					txtOutros.getDecimalValue()
					);

				imprimir = chkImprimir.IsChecked.Value;

				// Setting DialogResult on a window shown with ShowDialog closes it; if
				// fecharTransaction throws, this is skipped, the error shows in bStatus and the
				// window stays open.
				this.DialogResult = true;
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}
		#endregion

		#region Eventos

		#region Botões

		void btnCancelar_Click(object sender, RoutedEventArgs e)
		{
			// Explicit cancel result so the caller can tell this apart from a confirmed close.
			this.DialogResult = false;
			this.Close();
		}

		void btnConfirmar_Click(object sender, RoutedEventArgs e)
		{
			confirmForm();
		}
		#endregion

		#region Método de troca de foco do ENTER (RETORNA)
		private void setaFocoFirstTxtVisivel()
		{
			// Focus goes to the first visible field in this fixed order; if all are collapsed,
			// nothing receives focus.
			if (layDinheiro.Visibility.Equals(Visibility.Visible)) txtDinheiro.focusAndSelectAll();
			else if (layCheque.Visibility.Equals(Visibility.Visible)) txtCheque.focusAndSelectAll();
			else if (layCartaoCred.Visibility.Equals(Visibility.Visible)) txtCartaoCred.focusAndSelectAll();
			else if (layCartaoDeb.Visibility.Equals(Visibility.Visible)) txtCartaoDeb.focusAndSelectAll();
			else if (layBoleto.Visibility.Equals(Visibility.Visible)) txtBoleto.focusAndSelectAll();
			else if (layCarne.Visibility.Equals(Visibility.Visible)) txtCarne.focusAndSelectAll();
			else if (layCarteira.Visibility.Equals(Visibility.Visible)) txtCarteira.focusAndSelectAll();
			else if (layOutros.Visibility.Equals(Visibility.Visible)) txtOutros.focusAndSelectAll();
		}

		/// <summary>
		/// Enter moves focus forward; F3 opens the counting dialog for the field that raised the
		/// key.
		/// </summary>
		private void mudaFocoValores(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key.Equals(Key.Enter))
				{
					LayoutItem atual;
					// Children are scanned in layout order and the first visible ButtonEdit with a
					// higher TabIndex wins. For example, with the sender at TabIndex 2 and later
					// items at 3 and 5, the item at 3 is focused. This assumes the layout order
					// follows TabIndex order.
					foreach (var item in layValores.Children)
					{
						if (item.GetType().Equals(typeof(LayoutItem)))
						{
							atual = (LayoutItem)item;
							// IsVisible is false for collapsed rows, so fields hidden by
							// defineTela are skipped.
							if (atual.IsVisible && atual.Content.GetType().Equals(typeof(ButtonEdit)))
							{
								ButtonEdit txt = (ButtonEdit)atual.Content;
								if (!sender.Equals(txt) && txt.TabIndex > ((ButtonEdit)sender).TabIndex)
								{
									txt.focusAndSelectAll();
									return;
								}
							}
						}
					}
					//Se chegou aqui é que não encontrou nenhum txt após o txt dado, isto é, é o último campo, portanto manda o foco para o btnConfirmar
					if (btnConfirmar.IsEnabled) btnConfirmar.Focus();
					else txtSenha.Focus();
				}
				else if (e.Key.Equals(Key.F3)) callCalcularCampo(sender, e);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		#endregion

		#region Validação de Senha

		private void txtSenha_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key == Key.Enter) validaSenha();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		private void validaSenha()
		{
			try
			{
				// Upper-casing both sides makes the match case-insensitive; CryptoSenha is
				// compared directly against the typed text.
				if (selUser.CryptoSenha.ToUpper().Equals(txtSenha.Password.ToUpper()))
				{
					btnConfirmar.IsEnabled = true;
					btnConfirmar.Focus();
					bStatus.Content = string.Empty;
				}
				else
				{
					txtSenha.SelectAll();
					// The caller catches this message and shows it: txtSenha_KeyUp puts it in
					// bStatus and callTecladoSenha uses a message box.
					throw (new Exception("A senha está incorreta"));
				}
			}
			catch (Exception ex)
			{
				throw (ex);
			}
		}
        #endregion

        #region Troca de Foco dos TextBox's

        private void txtDinheiro_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtCheque_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtCartaoDeb_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtCartaoCred_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtBoleto_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtCarne_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtCarteira_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}

		private void txtOutros_KeyUp(object sender, KeyEventArgs e)
		{
			mudaFocoValores(sender, e);
		}
		#endregion

		#region Validação de Altura
		private void DXWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Minimum height is 590; otherwise the window height follows the layout, e.g.
			// ActualHeight 400 gives 700.
			if (layValores.ActualHeight <290) this.Height = 590;
			else this.Height = layValores.ActualHeight + 300;
		}
		#endregion

		#region Teclado Virtual
		private void callTecladoVirtual()
		{
			try
			{
				if (modoTouch) Common.startVirtualKeyboard();
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getExceptionMessage();
			}
		}

		/// <summary>
		/// Opens the numeric keypad with the "n2" format argument; the field's value changes only
		/// if the keypad returns true.
		/// </summary>
		private void callTecladoNumerico(ButtonEdit sender)
		{
			if (modoTouch)
			{

				MibeVio.KeyboardsUIs.Teclado_Numerico NumTeclado = new MibeVio.KeyboardsUIs.Teclado_Numerico("n2");
				NumTeclado.ShowDialog();
				if (NumTeclado.DialogResult == true) sender.EditValue = NumTeclado.Valor;
			}
		}

		private void callTecladoSenha()
		{
			if (modoTouch)
			{
				MibeVio.KeyboardsUIs.Teclado_Password teclado = new MibeVio.KeyboardsUIs.Teclado_Password();
				teclado.ShowDialog();
				if (teclado.DialogResult == true)
				{
					// The password is checked as soon as it is entered from the keypad, so touch
					// users never need Enter.
					txtSenha.Text = teclado.password;
					try
					{
						validaSenha();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.getExceptionMessage());
					}
				}
			}
		}

		#region Onde chama os tx 

		private void txtSenha_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoSenha();
		}

		private void txtDinheiro_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtCheque_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtCartao_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtBoleto_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtCarne_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtCarteira_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}

		private void txtOutros_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			callTecladoNumerico((ButtonEdit)sender);
		}
		#endregion

		#endregion

		#region Contagems
		private void callCalcularCampo(object sender, RoutedEventArgs e)
		{
			try
			{
				// Exact type checks are used, so subclasses of ButtonEdit or Button fall through
				// to the other-forms branch. Cash is recognised either by the field named
				// txtDinheiro (F3) or by a field button whose ButtonInfo is named btiDinheiro.
				if ((sender.GetType().Equals(typeof(ButtonEdit)) && ((ButtonEdit)sender).Name.Equals("txtDinheiro")) ||
					(sender.GetType().Equals(typeof(Button)) && ((ButtonInfo)((Button)sender).DataContext).Name.Equals("btiDinheiro"))
					)
					callContagemDinheiro();
				else
					callContagemOutrasForma(sender);
			}
			catch (Exception ex)
			{
				bStatus.Content = ex.getCompleteExceptionMessage();
			}
		}

		private void callContagemDinheiro()
		{
			using (MibeVio.Financeiro.CaixaUIs.CommonUIs.ContagemDinheiroUI contagem = new MibeVio.Financeiro.CaixaUIs.CommonUIs.ContagemDinheiroUI() { Owner = this })
			{
				// The cash field is only overwritten when the counting dialog returns true.
				if (contagem.ShowDialog().Value) txtDinheiro.EditValue = contagem.getValorTotal();
			}
		}

		private void callContagemOutrasForma(object sender)
		{
			using (MibeVio.Financeiro.CaixaUIs.CommonUIs.ContagemOutraFormaUI contagem = new MibeVio.Financeiro.CaixaUIs.CommonUIs.ContagemOutraFormaUI() { Owner = this })
			{
				//Mostra a contagem e verifica se apertou ok
				if (contagem.ShowDialog().Value)
				{
					//Se for chamado de dentro da label, é somente o ButtonEdit
					if (sender.GetType().Equals(typeof(ButtonEdit))) ((ButtonEdit)sender).EditValue = contagem.getValorTotal();
					else ((ButtonEdit)((ButtonInfo)((Button)sender).DataContext).GetValue(BaseEdit.OwnerEditProperty)).EditValue = contagem.getValorTotal();
				}
					
			}

		}

		private void calc_Click(object sender, RoutedEventArgs e) {
			callCalcularCampo(sender, e);
		}

		#endregion

		#region Impedir colocar mais de 9999999 no txts
		private void txt_EditValueChanging(object sender, EditValueChangingEventArgs e)
		{
			// Edits outside ±9,999,999 are cancelled, keeping the old value: 10000000 is rejected
			// and 9999999 is accepted.
			decimal valor = e.NewValue.ToString().toDecimal();
			if(valor>9999999 || valor < -9999999)
            {
				e.IsCancel = true;
				e.Handled = true;
            }
		}

        #endregion

        #region Contagem de Caixa - Chamada do BOT
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
			// F2 confirms only after the password has enabled btnConfirmar; Escape cancels just
			// like btnCancelar.
			if(e.Key.Equals(Key.F2) && btnConfirmar.IsEnabled) confirmForm();
			else if (e.Key.Equals(Key.Escape))
			{
				this.DialogResult = false;
				this.Close();
			}
		}

        #endregion

        #endregion
    }
}
