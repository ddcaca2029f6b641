using System;
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace Gourmet
{
    public partial class Input_View
    {
        /// <summary>
        /// The employee code and password typed in codeBox/passwordBox must belong to an employee
        /// who holds the permission asked for (permissaoTela, permissaoTipo; negated when
        /// permissaoNegativa), as LiberarPermissaoUI checks it; that employee becomes selFuncionario
        /// and the input is confirmed.
        /// </summary>
        private void checkPermissao(TextEdit codeBox, PasswordBoxEdit passwordBox)
        {
            if (codeBox.DisplayText.isEmpty())
            {
                codeBox.SelectAll();
                codeBox.Focus();
                throw new ExceptionFP("Digite o código do funcionário");
            }

            if (passwordBox.DisplayText.isEmpty())
            {
                passwordBox.SelectAll();
                passwordBox.Focus();
                throw new ExceptionFP("Digite a senha");
            }

            Funcionario funcionario = FuncionarioBLL.getComPermissao(codeBox.getIntValue());
            if (funcionario.Ide.isEmpty() || !funcionario.CryptoSenha.Equals(passwordBox.Text, StringComparison.CurrentCultureIgnoreCase))
            {
                passwordBox.EditValue = string.Empty;
                codeBox.SelectAll();
                codeBox.Focus();
                throw new ExceptionFP("Usuário ou senha incorretos");
            }

            if (permissaoNegativa ? !CommonBLL.valPermissaoNegativa(permissaoTela, permissaoTipo, funcionario) : !CommonBLL.valPermissao(permissaoTela, permissaoTipo, funcionario))
            {
                codeBox.Focus();
                throw new ExceptionFP("Usuário informado não possui a permissão solicitada");
            }

            selFuncionario = funcionario;
            principal.confirmAndCloseInput();
        }

        /// <summary>
        /// The password typed must be the one of selFuncionario, the employee the password-only
        /// input was opened for; then the input is confirmed.
        /// </summary>
        private void validaSenha()
        {
            if (!selFuncionario.CryptoSenha.Equals(txtPassword.Text, StringComparison.CurrentCultureIgnoreCase))
            {
                txtPassword.EditValue = string.Empty;
                txtPassword.Focus();
                throw new ExceptionFP("Senha incorreta");
            }
            principal.confirmAndCloseInput();
        }

        /// <summary>A quantity or value typed must be greater than zero.</summary>
        private void validQtde()
        {
            if (spinEdit.getDecimalValue() <= 0)
            {
                spinEdit.SelectAll();
                throw new ExceptionFP("Informe um valor maior que zero");
            }
        }

        /// <summary>A table takes at least one person; then the input is confirmed.</summary>
        private void validPessoasNaMesa()
        {
            if (spinEdit.getIntValue() < 1)
            {
                spinEdit.SelectAll();
                throw new ExceptionFP("Informe ao menos uma pessoa na mesa");
            }
            principal.confirmAndCloseInput();
        }
    }
}
