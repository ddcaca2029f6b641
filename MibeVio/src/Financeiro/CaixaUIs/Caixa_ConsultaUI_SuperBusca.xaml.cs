/*
 * Dialog that collects advanced-search criteria for cashbox movements: a cashbox, an employee and
 * an opening-date range. It is pre-filled from the caller's previous values, and the caller reads
 * the public fields after ShowDialog returns true. Code 0, Guid.Empty and 1900-01-01 each stand
 * for no selection. Dispose is empty and exists so callers can wrap the window in a using block.
 */
using BLL;
using Entity;
using MibeVio.Configuracoes.FuncionarioUIs;
using System;
using System.Windows;
using System.Windows.Input;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Interação lógica para Caixa_ConsultaUI_SuperBusca.xaml
    /// </summary>
    public partial class Caixa_ConsultaUI_SuperBusca : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        #region[ Variáveis ]
        /// <summary>
        /// Public results read by the caller after confirmation; the defaults mean no filter.
        /// </summary>
        public Caixa selCaixa = new Caixa();
        public Funcionario selFunc = new Funcionario();
        public DateTime dtAberturaIN = new DateTime(1900, 1, 1);
        public DateTime dtAberturaFN = new DateTime(1900, 1, 1);
        #endregion
        #region[ Contrutores ]
        public Caixa_ConsultaUI_SuperBusca(Int32 caixa, Funcionario func, DateTime dtIni, DateTime dtFim)
        {
            InitializeComponent();
            lePredefinicoes(caixa, func, dtIni, dtFim);
            txtCaixa.Focus();
        }
        #endregion
        #region[ Métodos ]
        /// <summary>
        /// Resets each field to its no-filter value and refreshes the text boxes to match.
        /// </summary>
        private void clearForm()
        {
            selCaixa = new Caixa();
            fillCaixa();

            selFunc = new Funcionario();
            fillFunc();

            txtSearch_AberturaIN.EditValue = null;
            txtSearch_AberturaFN.EditValue = null;
        }

        /// <summary>
        /// The dates are parsed from display text only on confirm, so typed but unconfirmed dates
        /// never reach the public fields. A validation failure keeps the dialog open and shows the
        /// message in the status bar.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                dtAberturaIN = App.getDateTimeEdit(txtSearch_AberturaIN.DisplayText);
                dtAberturaFN = App.getDateTimeEdit(txtSearch_AberturaFN.DisplayText);

                isValid();

                this.DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The order check runs only when both dates are set. Example: start 10/05 and end 01/05
        /// throws; start 10/05 with no end date passes.
        /// </summary>
        private void isValid()
        {
            if ((dtAberturaIN != new DateTime(1900, 1, 1)) && (dtAberturaFN != new DateTime(1900, 1, 1)))
            {
                if (dtAberturaIN > dtAberturaFN)
                    throw new Exception("A data inicial não pode ser maior que a data final");
            }
        }

        /// <summary>
        /// Pre-filled records are reloaded through the BLL, the cashbox by code and the employee by
        /// Ide, instead of reusing the caller's objects; sentinel values leave their controls
        /// empty.
        /// </summary>
        private void lePredefinicoes(Int32 caixa, Funcionario func, DateTime dtIni, DateTime dtFim)
        {
            if (caixa > 0)
            {
                selCaixa = CaixaBLL.get(caixa);
                fillCaixa();
            }

            if (func.Ide != Guid.Empty)
            {
                selFunc = FuncionarioBLL.get(func.Ide);
                fillFunc();
            }

            if (dtIni != new DateTime(1900, 1, 1))
                txtSearch_AberturaIN.EditValue = dtIni;
            if (dtFim != new DateTime(1900, 1, 1))
                txtSearch_AberturaFN.EditValue = dtFim;
        }
        #endregion
        #region[ CAIXA ]
        /// <summary>
        /// Code 0 means no cashbox, so the text box is blanked rather than showing "0".
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            if (selCaixa.Codigo == 0) txtCaixa.Text = String.Empty;
        }
        /// <summary>
        /// The dialog's result is ignored; whatever selectedObject holds becomes the selection, and
        /// the text typed so far is used as the starting filter.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search ui = new CaixaUI_Search(start_filtro))
            {
                Boolean? result = ui.ShowDialog();
                selCaixa = ui.selectedObject;
                fillCaixa();
            }
        }
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)//Down
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }
        /// <summary>
        /// Typed text is resolved by code on leaving the box. A lookup that comes back with code 0
        /// clears the text, and non-numeric or empty text resets to no cashbox.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtCaixa.Text))
            {
                int i;
                if (int.TryParse(txtCaixa.Text, out i))
                {
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
                    lblCaixa__Nome.Label = selCaixa.Nome;
                    if (selCaixa.Codigo == 0) txtCaixa.Text = String.Empty;
                }
                else
                {
                    selCaixa = new Caixa();
                    lblCaixa__Nome.Label = String.Empty;
                    txtCaixa.Text = String.Empty;
                }
            }
            else
            {
                selCaixa = new Caixa();
                lblCaixa__Nome.Label = String.Empty;
                txtCaixa.Text = String.Empty;
            }
        }
        #endregion
        #region[ FUNCIONARIO ]
        /// <summary>
        /// Same display rule as fillCaixa: code 0 shows an empty box.
        /// </summary>
        private void fillFunc()
        {
            txtFunc.Text = selFunc.Codigo.ToString();
            lblFunc__Nome.Label = selFunc.Nome;
            if (selFunc.Codigo == 0) txtFunc.Text = String.Empty;
        }
        private void callSearchFuncionario(string start_filtro)
        {
            using (FuncionarioUI_Search ui = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                Boolean? result = ui.ShowDialog();
                selFunc = ui.selectedObject;
                fillFunc();
            }
        }
        private void txtFunc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)//Down
            {
                callSearchFuncionario(txtFunc.Text);
            }
        }
        /// <summary>
        /// Same resolution as txtCaixa_LostFocus, but it always finishes through fillFunc, so the
        /// text is rewritten from the resolved employee.
        /// </summary>
        private void txtFunc_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtFunc.Text))
            {
                int i;
                if (int.TryParse(txtFunc.Text, out i))
                    selFunc = FuncionarioBLL.get(int.Parse(txtFunc.Text));
                else
                    selFunc = new Funcionario();
            }
            else
                selFunc = new Funcionario();

            fillFunc();
        }
        #endregion
        #region[ BUTTONS ]
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Setting DialogResult to false makes ShowDialog return false, so the caller keeps its
        /// previous criteria.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        private void searchFunc_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario(txtFunc.Text);
        }

        #endregion
        #region[ SHORT CUTS ]
        /// <summary>
        /// F2 confirms the same way as the Confirm button. Escape closes without setting
        /// DialogResult, which WPF reports to the caller as false.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                confirmForm();
            else if (e.Key == Key.Escape)
                Close();
        }

        public void Dispose()
        {
        }
        #endregion
    }
}
