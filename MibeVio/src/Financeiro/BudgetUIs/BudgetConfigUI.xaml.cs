/*
 * Edits the budget configuration, which holds two account plans: one for payables and one for
 * receivables. The constructor checks the active user, the blocking mode and admin permission,
 * then logs the access. It then loads the stored configuration into obj, which every handler below
 * reads and replaces. Each plan can be set in two ways: by typing a code and leaving the box, or
 * through a search dialog opened by the Down key or a button. Confirming logs and saves obj as it
 * stands.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity.Configs;
using System;
using System.Windows;
using System.Windows.Input;
using Entity;
using static Entity.Extensions;
using static Util.Extensions.StringExtension;
using static Util.Extensions.IntExtension;
using System.Windows.Controls;
using static Util.Tool;
using Util.Extensions;

namespace MibeVio.Financeiro.BudgetUIs
{
    /// <summary>
    /// Lógica interna para BudgetConfigUI.xaml
    /// </summary>
    public partial class BudgetConfigUI : ThemedWindow
    {
        #region properties

        private BudgetConfig obj = new BudgetConfig();

        #endregion properties

        #region construtores

        public BudgetConfigUI()
        {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.BudgetConfig, Tipo.Admin);
            LogBLL.save(Tipo.Acessou, Tela.BudgetConfig.logAcessou(), Tela.BudgetConfig);
            // This replaces the empty BudgetConfig from the field initializer, so the form always
            // shows what is stored, not defaults.
            obj = BudgetConfigBLL.get();
            fillForm();
            txtPlanoPagar.focusAndSelectAll();
        }

        #endregion construtores

        #region metodos

        private void fillForm()
        {
            fillPlanoPagar();
            fillPlanoRecebiveis();
        }

        #endregion metodos

        #region commands

        /// <summary>
        /// Saves the whole obj, including plans set by search or on lost focus. The window stays
        /// open after a successful save, and on error the message goes to the status bar.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LogBLL.save(Tipo.Gravou, Tela.BudgetConfig.logGravou("Configuração tela budget"), Tela.BudgetConfig);
                BudgetConfigBLL.save(obj);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion commands

        #region eventos

        #region planoPagar

        private void fillPlanoPagar()
        {
            // Shows the code only when it is not zero, so code 0 leaves the box empty while code
            // 15 shows "15". The name label is set either way.
            txtPlanoPagar.EditValue = obj.PlanoConta3Pagar.Codigo.isNotZero() ? obj.PlanoConta3Pagar.Codigo.ToString() : string.Empty;
            lblPlanoPagar__Nome.Label = obj.PlanoConta3Pagar.Nome;
        }

        /// <summary>
        /// Opens the plan search modally, seeded with the given text as its starting filter. After
        /// it closes, its selObject becomes the payables plan and both the box and the label are
        /// refilled from it.
        /// </summary>
        private void callSearchPlanoPagar(string start_filtro)
        {
            using (var ui = new PlanoConta3UISearch(start_filtro))
            {
                ui.ShowDialog();
                obj.PlanoConta3Pagar = ui.selObject;
                fillPlanoPagar();
            }
        }

        private void txtPlanoPagar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the search, filtered by what the user has typed so far.
            if (e.Key.Equals(Key.Down)) callSearchPlanoPagar(txtPlanoPagar.DisplayText);
        }

        /// <summary>
        /// Looks the plan up by the typed text converted to an integer, then rewrites the box from
        /// the result. The box therefore shows the stored code, or stays empty when the result has
        /// code 0.
        /// </summary>
        private void txtPlanoPagar_LostFocus(object sender, RoutedEventArgs e)
        {
            obj.PlanoConta3Pagar = PlanoConta3BLL.get(txtPlanoPagar.DisplayText.toInt());
            fillPlanoPagar();
        }

        private void searchPlanoPagar_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlanoPagar(txtPlanoPagar.Text);
        }

        #endregion planoPagar

        #region planoRecebiveis

        private void fillPlanoRecebiveis()
        {
            // Same display rule as the payables field: a zero code gives an empty box.
            txtPlanoRecebiveis.EditValue = obj.PlanoConta3Recebiveis.Codigo.isNotZero() ? obj.PlanoConta3Recebiveis.Codigo.ToString() : string.Empty;
            lblPlanoRecebiveis__Nome.Label = obj.PlanoConta3Recebiveis.Nome;
        }

        /// <summary>
        /// Same flow as the payables search, but the selection goes to PlanoConta3Recebiveis.
        /// </summary>
        private void callSearchPlanoRecebiveis(string start_filtro)
        {
            using (var ui = new PlanoConta3UISearch(start_filtro))
            {
                ui.ShowDialog();
                obj.PlanoConta3Recebiveis = ui.selObject;
                fillPlanoRecebiveis();
            }
        }

        private void txtPlanoRecebiveis_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchPlanoRecebiveis(txtPlanoRecebiveis.DisplayText);
        }

        private void txtPlanoRecebiveis_LostFocus(object sender, RoutedEventArgs e)
        {
            // Mirrors the payables lookup on leaving the box, for the receivables plan.
            obj.PlanoConta3Recebiveis = PlanoConta3BLL.get(txtPlanoRecebiveis.DisplayText.toInt());
            fillPlanoRecebiveis();
        }

        private void searchPlanoRecebiveis_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlanoRecebiveis(txtPlanoRecebiveis.Text);
        }

        #endregion planoRecebiveis

        #endregion eventos
    }
}
