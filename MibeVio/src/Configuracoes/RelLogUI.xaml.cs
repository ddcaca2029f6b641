/*
 * Shows the filter form for the log report and opens the result window with the chosen filters.
 * The constructor checks the serial type and the use permission, saves an access log entry, and
 * fills the screen combo, the date shortcuts and the branch fields from the logged-in user. Branch
 * and employee codes can be typed and resolved to a name when the field loses focus, or picked in
 * search dialogs opened by a button or the Down key. Printing validates the form, turns the fields
 * into filter values and hands them to RelLogUI_Result; any error goes to the status bar.
 */
using BLL;
using ConstantManager;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Enumerators;
using Entity.Enumerators.ConfiguracaoEnumerators;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Configuracoes {
    /// <summary>
    /// Lógica interna para RelLogUI.xaml
    /// </summary>
    public partial class RelLogUI : DXRibbonWindow {
        #region Constructor

        public RelLogUI() {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.BASICO);
            InitializeComponent();

            // The log entry is saved only after the permission check returns, so a check that
            // throws leaves no access record.
            CommonBLL.valPermissao(Tela.RelatorioLog, Tipo.Uso);
            LogBLL.save(Tipo.Uso, Tela.RelatorioLog.logAcessou(), Tela.RelatorioLog);

            var list = Tela.TelasOrderByNome;
            // A Tela named "Todas" is put first so the user can pick every screen; its Nome
            // reaches the report as the screen filter like any other entry.
            list.Insert(0, new Tela() { Nome = "Todas" });

            cbTela.ItemsSource = list;
            cbTela.DisplayMemberPath = "Nome";
            // Index 0 is the "Todas" entry inserted above.
            cbTela.SelectedIndex = 0;

            Extensions.fillShortcutData(cbShortcutData);

            // The form starts filtered by the logged-in user's branch.
            txtFilial.Text = Login.get.Filial.Codigo.ToString();
            lblFilial__Nome.Label = Login.get.Filial.Nome;
            cbTipo.Focus();

        }


        #endregion

        /// <summary>
        /// Picking a shortcut fills both the start and end date editors at once.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => Extensions.setDataEdits(cbShortcutData, txtDataIN, txtDataFN);

        /// <summary>
        /// Opens the branch search modally, pre-filtered with the typed text, and copies the chosen
        /// branch's code and name into the fields once the dialog closes.
        /// </summary>
        private void callFilialSearch(string start_filtro) {
            using (FilialUI_Search frm = new FilialUI_Search(start_filtro)) {
                frm.ShowDialog();
                txtFilial.Text = frm.filialSelected.Codigo.ToString();
                lblFilial__Nome.Label = frm.filialSelected.Nome;
            }
        }
        /// <summary>
        /// A numeric code is resolved to the branch name, so "12" shows branch 12's name; text such
        /// as "abc", or an empty field, clears both the code and the name.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!String.IsNullOrEmpty(txtFilial.Text)) {
                    int i;
                    if (int.TryParse(txtFilial.Text, out i))
                        lblFilial__Nome.Label = FilialBLL.get(int.Parse(txtFilial.Text)).Nome;
                    else {
                        txtFilial.Text = string.Empty;
                        lblFilial__Nome.Label = string.Empty;
                    }
                }
                else {
                    txtFilial.Text = string.Empty;
                    lblFilial__Nome.Label = string.Empty;
                }
            }
            catch (Exception ex) {
                // A failed lookup, such as an unknown code, is caught here so leaving the field
                // does not crash the form.
                ex.getExceptionMessage();
            }
        }
        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            callFilialSearch(txtFilial.Text);
        }

        private void callFuncionarioSearch(string start_filtro) {
            // Same pattern as the branch search, using the employee dialog in
            // TIPO_BUSCA_VENDEDOR.MIBEVIO mode.
            using (FuncionarioUIs.FuncionarioUI_Search frm = new FuncionarioUIs.FuncionarioUI_Search(start_filtro, false, FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false)) {
                frm.ShowDialog();
                this.txtFuncionario.Text = frm.selectedObject.Codigo.ToString();
                this.lblFuncionario__Nome.Label = frm.selectedObject.Nome;
            }
        }
        private void searchFuncionario_Click(object sender, RoutedEventArgs e) {
            callFuncionarioSearch(this.txtFuncionario.Text);
        }

        /// <summary>
        /// Same rules as the branch field: a numeric code is resolved to the employee name,
        /// anything else clears both fields.
        /// </summary>
        private void txtFuncionario_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!String.IsNullOrEmpty(this.txtFuncionario.Text)) {
                    int i;
                    if (int.TryParse(this.txtFuncionario.Text, out i))
                        this.lblFuncionario__Nome.Label = FuncionarioBLL.get(i).Nome;
                    else {
                        this.txtFuncionario.Text = string.Empty;
                        this.lblFuncionario__Nome.Label = string.Empty;
                    }
                }
                else {
                    this.txtFuncionario.Text = "";
                    this.lblFuncionario__Nome.Label = "";
                }
            }
            catch (Exception ex) {
                ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Throws ExceptionFP with a user message when either date is empty, then passes the typed
        /// branch to checkFilial with Qualquer_filial; btnImprimir_Click shows any of these errors.
        /// </summary>
        private void validForm() {
            if (string.IsNullOrEmpty(txtDataIN.Text))
                throw new ExceptionFP("Preencha a data inicial.");
            if (string.IsNullOrEmpty(txtDataFN.Text))
                throw new ExceptionFP("Preencha a data final.");
            Login.get.User.checkFilial(PermissaoAcessoFilial.Qualquer_filial, FilialBLL.get(txtFilial.getIntValue()));
        }

        /// <summary>
        /// Validation runs first, so the report is never opened with empty dates.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e) {
            try {
                validForm();

                RelLogUI_Result obj = new RelLogUI_Result(App.getDateTimeEdit(txtDataIN.DisplayText),
                    App.getDateTimeEdit(txtDataFN.DisplayText),
                    int.Parse(string.IsNullOrEmpty(txtFilial.Text) ? "0" : txtFilial.Text),
                    FuncionarioBLL.get(txtFuncionario.getIntValue()).Ide,
                    Convert.ToString(((System.Windows.Controls.ComboBoxItem)cbTipo.SelectedItem ?? new System.Windows.Controls.ComboBoxItem()).Tag),
                    ((Tela)cbTela.SelectedItem ?? new Tela()).Nome,
                    txtDescricao.Text);
                // Show is not modal, so the filter form stays usable and several result windows
                // can be open at once.
                obj.Show();
            }
            catch (Exception ex) {
                // Catches both the validation messages and lookup or parsing errors.
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }
        /// <summary>
        /// The Down key opens the same search as the button.
        /// </summary>
        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callFilialSearch(txtFilial.Text);
        }

        private void txtFuncionario_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callFuncionarioSearch(txtFuncionario.Text);
        }
    }
}
