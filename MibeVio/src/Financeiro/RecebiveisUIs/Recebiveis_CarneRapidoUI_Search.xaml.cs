/*
 * A search dialog that reads an account id typed in two parts, a sequence of at least 15
 * characters and then a check digit, and loads the matching account into selObj for the parent
 * window. Pressing Enter in the first box checks its length and moves focus to the second box.
 * Enter in the second box checks that both boxes are filled, shows a splash screen, joins both
 * texts, turns the number into a Guid and fetches the account. On success or on a refused bridge
 * connection the parent's fillImagesBridge is called, and Escape in either box closes the dialog.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class Recebiveis_CarneRapidoUI_Search : DXWindow
    {
        private Recebiveis_CarneRapidoUI winPai;
        /// <summary>
        /// Read by the caller after the dialog closes; it is reset to an empty account when no
        /// account is found.
        /// </summary>
        public Financeiro_Conta selObj = new Financeiro_Conta();
        private string barCodeParte1 = String.Empty;
        public Recebiveis_CarneRapidoUI_Search(Recebiveis_CarneRapidoUI pai)
        {
            InitializeComponent();
            winPai = pai;
            txtSeq.EditValue = string.Empty;
            txtSeq.Focus();
        }
        private void isValid()
        {
            if (string.IsNullOrEmpty(txtSeq.EditValue?.ToString()))
                throw new ExceptionFP("Informe o Ide");
            if (string.IsNullOrEmpty(txtSeq2.EditValue?.ToString()))
                throw new ExceptionFP("Informe o dígito verificador");
        }
        private void confirmForm()
        {
            try
            {
                isValid();

                // This is set before the lookup, so a later failure does not change the result the
                // caller sees.
                this.DialogResult = true;

                if (!DXSplashScreen.IsActive)
                {
                    DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, owner: null, closingMode: SplashScreenClosingMode.Default);
                    DXSplashScreen.SetState("Carregando conta...");
                }


                Guid ide_parteUnica = Guid.Empty;

                // Combines the current text of the first box with the check digit box.
                string ide_parte1_parte2 = txtSeq.Text + txtSeq2.EditValue.ToString();
                if (ide_parte1_parte2 != null)
                {
                    if (BigInteger.TryParse(ide_parte1_parte2, out BigInteger b)) // This is a quick way to check if all chars in idecarne  are numbers
                        ide_parteUnica = new Guid(BigInteger.Parse(ide_parte1_parte2).ToByteArray()); // it converts the numbers in Guid
                }
                selObj = BLL.Financeiro_ContaBLL.old_get(ide_parteUnica);

                // An empty Ide is read as not found, so the caller gets a fresh blank account.
                if (selObj.Ide.Equals(Guid.Empty))
                    selObj = new Financeiro_Conta();

                winPai.fillImagesBridge(true);
            }
            catch (Exception error)
            {
                // The parent is told with false only in bridge mode when the message reports a
                // refused connection. Every other error just closes the splash screen and shows
                // the message.
                if (Login.get.ModoBridge && error.getExceptionMessage().Contains("O computador remoto recusou a conexão de rede"))
                    winPai.fillImagesBridge(false);
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(error.getExceptionMessage());
            }
        }
        private string GerarCNPJ()
        {
            var random = new Random();
            // Gera CNPJ aleatorio
            int N1 = random.Next(0, 10);
            int N2 = random.Next(0, 10);
            int N3 = random.Next(0, 10);
            int N4 = random.Next(0, 10);
            int N5 = random.Next(0, 10);
            int N6 = random.Next(0, 10);
            int N7 = random.Next(0, 10);
            int N8 = random.Next(0, 10);
            // The last four digits before the check digits are fixed at 0001.
            int N9 = 0;
            int N10 = 0;
            int N11 = 0;
            int N12 = 1;

            // This is the first check digit, using the weights 5,4,3,2,9,8,7,6,5,4,3,2. For eight
            // ones the sum is 44+2=46, 46%11=2, so id2=9.
            int id1 = N1 * 5 + N2 * 4 + N3 * 3 + N4 * 2 + N5 * 9 + N6 * 8 + N7 * 7 + N8 * 6 + N9 * 5 + N10 * 4 + N11 * 3 + N12 * 2;
            int id2 = id1 % 11;
            if (id2 < 2)
            {
                id2 = 0;
            }
            else
            {
                id2 = 11 - id2;
            }
            // The second check digit also weights id2. For eight ones the sum is 44+3+18=65,
            // 65%11=10, so id4=1, giving 11111111000191.
            int id3 = N1 * 6 + N2 * 5 + N3 * 4 + N4 * 3 + N5 * 2 + N6 * 9 + N7 * 8 + N8 * 7 + N9 * 6 + N10 * 5 + N11 * 4 + N12 * 3 + id2 * 2;
            int id4 = id3 % 11;
            if (id4 < 2)
            {
                id4 = 0;
            }
            else
            {
                id4 = 11 - id4;
            }
            return N1 + "" + N2 + "" + N3 + "" + N4 + "" + N5 + "" + N6 + "" + N7 + "" + N8 + "" + N9 + "" + N10 + "" + N11 + "" + N12 + "" + id2 + "" + id4;
        }

        private void confirmIde_Parte1()
        {
            try
            {
                // A short entry clears the box through the catch, so the user must type the first
                // part again.
                if (txtSeq.DisplayText.Length < 15) throw new ExceptionFP("Ide invalido, verifique essa primeira parte deve ter ao menos 15 números");

                barCodeParte1 = txtSeq.Text;

                //Seleciona Cod. do Comprovante para edição
                txtSeq2.SelectAll();
                txtSeq2.Focus();
            }
            catch (Exception error)
            {
                txtSeq.EditValue = string.Empty;
                MessageBox.Show(error.getExceptionMessage());
            }
        }

        private void txtSeq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                // Confirma IDE Parte 1 e passa para o dígito verificador
                confirmIde_Parte1();

            else if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void txtSeq2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                //Confirma Form de Busca e carrega a conta..
                confirmForm();
            else if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                this.Close();
            }
        }

    }
}
