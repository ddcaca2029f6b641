/*
 * A modal filter dialog for a receivables search. The constructor takes the current filter (client
 * id, employee id, sequence number, due-date and issue-date ranges), loads the client and employee
 * records and shows them in the editors. A zero sequence or a date of 1 January 1900 counts as
 * "not set" and leaves its editor empty. Client and employee selections are updated live as the
 * user types, leaves a box or picks from a search window. Confirm copies the sequence and dates
 * back into the public fields and closes with DialogResult true, after which the caller reads
 * those fields.
 */
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    public partial class Recebiveis_CarneRapidoUI_SuperBusca : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// These public fields are the dialog's result; the caller reads them after ShowDialog
        /// returns true.
        /// </summary>
        public int selSequencia = 0;
        public Entity.Funcionario selFuncionario = new Entity.Funcionario();
        public Entity.Cli_For selCliente = new Entity.Cli_For();
        /// <summary>
        /// 1900-01-01 is the "no date" marker; fillForm compares against this exact value to decide
        /// whether to fill an editor.
        /// </summary>
        public DateTime dtmVencIN = new DateTime(1900, 1, 1);
        public DateTime dtmVencFN = new DateTime(1900, 1, 1);
        public DateTime dtmEmiIN = new DateTime(1900, 1, 1);
        public DateTime dtmEmiFN = new DateTime(1900, 1, 1);

        /// <summary>
        /// Lets SelectAll be queued on the dispatcher as a parameterless call.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Empty on purpose of the interface only; it lets callers wrap the window in a using
        /// block.
        /// </summary>
        public void Dispose()
        {
        }

        public Recebiveis_CarneRapidoUI_SuperBusca(Guid ideCliente, DateTime vencin, DateTime vencfn, DateTime emiin, DateTime emifn, Guid ideFuncionario, int codSequencia)
        {
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());
            InitializeComponent();

            // Clearing first means fillForm only has to write the values that are set; the
            // arguments then replace the emptied selections.
            clearForm();
            
            selSequencia = codSequencia;
            selFuncionario = BLL.FuncionarioBLL.get(ideFuncionario);
            selCliente = Cli_ForBLL.get(ideCliente);
            dtmVencIN = vencin;
            dtmVencFN = vencfn;
            dtmEmiIN = emiin;
            dtmEmiFN = emifn;

            fillForm();

            //Classe que seleciona o texto quando a textbox recebe o foco
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
            new RoutedEventHandler((s, e) => ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll), null)));
        }

        /// <summary>
        /// Resets the selections to new, empty entities so the fill methods blank the code boxes.
        /// The public sequence and date fields are left alone; only Confirm rewrites them.
        /// </summary>
        private void clearForm()
        {
            selFuncionario = new Entity.Funcionario();
            fillFuncionario();

            selCliente = new Entity.Cli_For();
            fillCliente();

            txtSequencia.EditValue = null;
            txtSearch_VencimentoIN.EditValue = null;
            txtSearch_VencimentoFN.EditValue = null;
            txtSearch_EmissaoIN.EditValue = null;
            txtSearch_EmissaoFN.EditValue = null;
        }

        private void fillForm()
        {
            fillFuncionario();
            fillCliente();

            // Example: selSequencia 0 leaves txtSequencia empty, while 15 shows 15.
            if (!selSequencia.Equals(0)) txtSequencia.EditValue = selSequencia;
            if (dtmVencIN != new DateTime(1900, 1, 1)) txtSearch_VencimentoIN.EditValue = dtmVencIN;
            if (dtmVencFN != new DateTime(1900, 1, 1)) txtSearch_VencimentoFN.EditValue = dtmVencFN;
            if (dtmEmiIN != new DateTime(1900, 1, 1)) txtSearch_EmissaoIN.EditValue = dtmEmiIN;
            if (dtmEmiFN != new DateTime(1900, 1, 1)) txtSearch_EmissaoFN.EditValue = dtmEmiFN;
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // Client and employee are not read here because the LostFocus and search handlers
            // already keep selCliente and selFuncionario current.
            selSequencia = txtSequencia.getIntValue();
            dtmVencIN = txtSearch_VencimentoIN.getDateTimeValue();
            dtmVencFN = txtSearch_VencimentoFN.getDateTimeValue();
            dtmEmiIN = txtSearch_EmissaoIN.getDateTimeValue();
            dtmEmiFN = txtSearch_EmissaoFN.getDateTimeValue();

            this.DialogResult = true;
            this.Close();
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Returning false tells the caller to ignore the result, though selCliente and
            // selFuncionario may already hold a choice made before cancelling.
            this.DialogResult = false;
            this.Close();
        }

        #region Cliente
        /// <summary>
        /// Codigo 0 marks an empty client: its code box is blanked instead of showing "0".
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo == 0) txtCliente.Text = string.Empty;
        }

        private void callSearchCliente(string start_filtro)
        {
            // Whatever the search window exposes as selectedObject after it closes becomes the new
            // client selection.
            using (var ui_search = new CRM.Cliente_SearchUI(start_filtro, Entity.Cli_For.TIPO.CLIENTE, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.BUSCA_RECEBIVEIS))
            {
                ui_search.ShowDialog();
                this.selCliente = ui_search.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Down arrow opens the search, using the typed text as its starting filter.
            if (e.Key == System.Windows.Input.Key.Down)
            {
                this.callSearchCliente(this.txtCliente.Text);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty or non-numeric text resets to an empty client; for example "12a" clears the
            // box, while "12" loads client 12 by code.
            if (!string.IsNullOrEmpty(this.txtCliente.Text))
            {
                long result;
                if (long.TryParse(this.txtCliente.Text, out result)) selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
                else selCliente = new Entity.Cli_For();
            }
            else selCliente = new Entity.Cli_For();
            fillCliente();
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the client form; on close its selectedObject becomes the selection.
                // ExceptionFP messages go to the status bar, and any other error goes to a message
                // box.
                using (var ui_search = new CRM.ClienteUI(true))
                {
                    ui_search.ShowDialog();
                    this.selCliente = ui_search.selectedObject;
                    fillCliente();
                }
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                this.bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, EventArgs e)
        {
            this.callSearchCliente(this.txtCliente.Text);
        }
        #endregion

        #region Funcionario

        /// <summary>
        /// Parses the employee code as int, whereas the client code is parsed as long. For example
        /// "7" loads employee 7 and "abc" gives an empty employee. The fillFuncionario call after
        /// the branches runs in every case, so the box and label always match selFuncionario.
        /// </summary>
        private void verificaFuncionario()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtFuncionario.Text))
                {
                    int result;
                    if (int.TryParse(this.txtFuncionario.Text, out result))
                    {
                        selFuncionario = BLL.FuncionarioBLL.get(result);
                        fillFuncionario();
                    }
                    else selFuncionario = new Entity.Funcionario();
                }
                else selFuncionario = new Entity.Funcionario();

                fillFuncionario();
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                this.bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillFuncionario()
        {
            this.txtFuncionario.Text = selFuncionario.Codigo.ToString();
            this.lblFuncionario__Nome.Label = selFuncionario.Nome;
            // Same blanking rule as fillCliente: code 0 leaves the box empty.
            if (selFuncionario.Codigo.Equals(0)) txtFuncionario.Text = string.Empty;
        }

        private void callSearchFuncionario(string start_filtro)
        {
            // The enum value and flags passed here limit which employees the search offers.
            using (var ui_search = new Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro, true, Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                ui_search.ShowDialog();
                this.selFuncionario = ui_search.selectedObject;
                fillFuncionario();
            }
        }

        private void txtFuncionario_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Down) this.callSearchFuncionario(this.txtFuncionario.Text);
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                this.bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtFuncionario_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box validates the typed code, so a bad entry is cleared before Confirm.
            this.verificaFuncionario();
        }

        private void searchFuncionario_Click(object sender, EventArgs e)
        {
            this.callSearchFuncionario(this.txtFuncionario.Text);
        }
        #endregion

    }
}
