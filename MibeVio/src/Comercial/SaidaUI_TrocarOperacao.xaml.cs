/*
 * Lets the user replace a movement's Operacao with another of the same entry/exit direction. The
 * constructor checks bridge operations and the screen permission, shows the current operation, and
 * disables OK for an effectuated movement. A new code can be typed and resolved on focus loss, or
 * picked through OperacaoSearchUI via the Down key or the search button. In every case the choice
 * lands in selectedObject, and fillOperacao mirrors it to the screen. OK validates, sets
 * DialogResult to true and hides the window, leaving selectedObject for the caller to read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;
using DevExpress.Xpf.Core;
using MibeVio.Configuracoes.OperacaoUIs;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI_TrocarOperacao : DXWindow, IDisposable
    {
        /// <summary>
        /// A new Operacao with Codigo 0 stands for "nothing chosen". Empty or non-numeric input
        /// resets it to that.
        /// </summary>
        public Operacao selectedObject;
        Operacao operacaoAnterior;


        public void Dispose()
        {
        }



        public SaidaUI_TrocarOperacao(int operacao, Movimento selObj)
        {

            // This runs before InitializeComponent, so the bridge check on the movement happens
            // before any control is built.
            MovimentoBLL.isValidOperacoesBridge(selObj);

            this.InitializeComponent();
            CommonBLL.valPermissao(Tela.Trocar_Operacao, Tipo.ALTERAR);
            this.selectedObject = new Operacao();
            this.mov = selObj;
            this.operacaoAnterior = OperacaoBLL.get(operacao);



            this.txtOperacao_Atual.Text = operacao.ToString();
            this.lblOperacao_Atual__Nome.Label = this.operacaoAnterior.Nome;
            // OK starts disabled for an effectuated movement. validForm repeats the check through
            // isNotEditable.
            this.btnOK.IsEnabled = !selObj.Efetivado;
        }



        /// <summary>
        /// Escape hides the window without setting DialogResult.
        /// </summary>
        private void DXWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Escape))
                this.Hide();
        }



        private void fillOperacao()
        {
            this.txtOperacao_Nova.Text = this.selectedObject.Codigo.ToString();
            this.lblOperacao_Nova__Nome.Label = this.selectedObject.Nome;

            // Codigo 0 means no operation, so the box is cleared instead of showing "0".
            if (this.selectedObject.Codigo == 0)
                this.txtOperacao_Nova.Text = String.Empty;
        }



        private void callSearchOperacao(string start_filtro)
        {
            // The search is limited to the current operation's Entrada_Saida and starts from the
            // typed text. It is disposed once its selection has been copied.
            using (OperacaoSearchUI search = new OperacaoSearchUI(start_filtro, this.operacaoAnterior.Entrada_Saida, "")) {
                search.ShowDialog();
                this.selectedObject = search.selectedObject;
                this.fillOperacao();
            }
        }



        private void txtOperacao_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Down) {
                this.callSearchOperacao(this.txtOperacao_Nova.Text);
            }
        }



        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(this.txtOperacao_Nova.Text)) {

                int result;
                // Only numeric text is looked up. The current Entrada_Saida is converted to a char
                // and cast to ENTRADA_SAIDA, so the lookup stays in the same direction.
                // Non-numeric text falls back to an empty Operacao.
                if (int.TryParse(this.txtOperacao_Nova.Text, out result))
                    this.selectedObject = OperacaoBLL.get(int.Parse(this.txtOperacao_Nova.Text), (Operacao.ENTRADA_SAIDA)Convert.ToChar(this.operacaoAnterior.Entrada_Saida));
                else
                    this.selectedObject = new Operacao();

            } else
                this.selectedObject = new Operacao();

            this.fillOperacao();

        }



        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchOperacao(this.txtOperacao_Nova.Text);
        }


        /// <summary>
        /// This placeholder is replaced by the constructor's movement before any handler runs.
        /// </summary>
        private Movimento mov = new Movimento();


        /// <summary>
        /// Checks run in this order: editability, then a non-empty code box, then the logged user's
        /// right to use the chosen code. Each failure throws ExceptionFP, which btnOK_Click shows
        /// as a message.
        /// </summary>
        private void validForm()
        {
            if (this.mov.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");

            if (String.IsNullOrEmpty(this.txtOperacao_Nova.Text)) {
                this.selectedObject = new Operacao();
                throw new ExceptionFP("Selecione uma operação");
            }


            // When there is no login or no user, a new Funcionario is validated in place of the
            // logged user.
            FuncionarioBLL.validOperacao(Login.get?.User ?? new Funcionario(), this.selectedObject.Codigo);
        }



        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try {
                this.validForm();
                // DialogResult is set before Hide, so the caller sees true only after validation
                // passed.
                this.DialogResult = true;
                this.Hide();
            } catch (Exception erro) {
                // On any failure the message is shown and the window stays open for another
                // attempt.
                System.Windows.MessageBox.Show(erro.Message);
            }
        }

        
        
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the title-bar close button, located by its template name PART_CloseButton,
            // leaving Escape and Cancel as the ways out.
            DXButton CloseButton = DevExpress.Xpf.Core.Native.LayoutHelper.FindElement(sender as FrameworkElement, frameworkElement => ((frameworkElement != null) && frameworkElement.Name == "PART_CloseButton")) as DXButton;
            if (CloseButton != null) {
                CloseButton.Visibility = Visibility.Collapsed;
            }

            this.txtOperacao_Nova.Focus();

        }
    }
}
