/*
 * Edits the note of one budget entry. The constructor shows the plan name and base month and
 * preloads the current note. Confirming, by button or F2, copies the typed text into the budget,
 * saves it and closes the window.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using static Entity.Extensions;

namespace MibeVio.Financeiro.BudgetUIs
{
    /// <summary>
    /// Lógica interna para BudgetObsUI.xaml
    /// </summary>
    public partial class BudgetObsUI : ThemedWindow
    {

        #region properties

        private Budget budget = new Budget();

        #endregion properties

        #region construtores

        public BudgetObsUI(Budget budget)
        {
            InitializeComponent();
            this.budget = budget;
            lblSubTitleObs.Text = "Plano: " + budget.PlanoConta.Nome + " em " + budget.MesBase.ToString("MM/yyyy");
            txtObs.EditValue = budget.Nota;
            txtObs.focusAndSelectAll();
        }

        #endregion construtores

        #region metodos

        /// <summary>
        /// Closes only when the save succeeds. On error the message shows in the status bar and the
        /// typed note stays in the box. Nota is assigned before saving, so budget keeps the new
        /// text even if the save fails.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                budget.Nota = txtObs.DisplayText.ToString();
                BudgetBLL.save(budget);
                Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion metodos

        #region commands

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion commands

        #region eventos

        /// <summary>
        /// F2 confirms the same way as the button. Escape closes without saving.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2)) confirmForm();
            else if (e.Key.Equals(Key.Escape)) Close();
        }

        #endregion eventos
    }
}
