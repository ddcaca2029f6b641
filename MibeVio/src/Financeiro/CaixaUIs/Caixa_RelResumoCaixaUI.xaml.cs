/*
 * Prints a summary of one cash register to a thermal printer. The constructor checks the user,
 * checks the usage permission, logs the access, and defaults to the user's default register. The
 * register can be changed by typing a code, which is resolved on lost focus, or by a search dialog
 * opened with the Down arrow or the search button. fillCaixa then syncs the textbox and name label
 * from selCaixa.
 */
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Lógica interna para Caixa_RelResumoCaixaUI.xaml
    /// </summary>
    public partial class Caixa_RelResumoCaixaUI : DXWindow
    {
        private Caixa selCaixa;

        public Caixa_RelResumoCaixaUI()
        {
            InitializeComponent();

            App.valCurrentUserActive();
            // The permission check runs before the access is logged.
            CommonBLL.valPermissao(Tela.RelatorioResumoCaixaPdvGourmetNoFechamento, Tipo.Utilizar);
            LogBLL.save(Tipo.Utilizar, Tela.RelatorioResumoCaixaPdvGourmetNoFechamento.logAcessou(), Tela.RelatorioResumoCaixaPdvGourmetNoFechamento);

            selCaixa = Login.get.User.CaixaPadrao;

            fillCaixa();
            // A code above zero means the user has a fixed default register, so the textbox is
            // locked to it.
            if (selCaixa.Codigo > 0)
                txtCaixa.IsEnabled = false;
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // Prints whatever selCaixa holds, including an empty Caixa with code 0.
            Financeiro_CaixaBLL.printTermica_ResumoCaixa(selCaixa);
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void callSearchCaixa(String start_filtro)
        {
            using (CaixaUI_Search win = new CaixaUI_Search(start_filtro))
            {
                win.ShowDialog();
                selCaixa = win.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!String.IsNullOrEmpty(txtCaixa.Text))
            {
                int i;

                // Non-numeric text such as "abc" gives a new empty Caixa with code 0, and
                // fillCaixa then clears the textbox.
                if (Int32.TryParse(txtCaixa.Text, out i))
                    selCaixa = CaixaBLL.get(Int32.Parse(txtCaixa.Text));
                else
                    selCaixa = new Caixa();
            }
            else
                selCaixa = new Caixa();

            fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;

            // Code 0 is shown as an empty box instead of "0".
            if (selCaixa.Codigo == 0)
                txtCaixa.Text = String.Empty;
        }
    }
}
