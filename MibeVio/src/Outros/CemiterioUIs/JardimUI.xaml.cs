/*
 * Edits a Jardim record and its list of Jazigo entries in a DevExpress ribbon window. The window
 * keeps the section in selectedObject. Typing the code of an unsaved section loads the stored one
 * with its entries. Entries are added one at a time or as a numbered range, edited in place, or
 * soft-deleted by setting Status to DELETED, all in memory on selectedObject.Jazigo. After each
 * such change the grid is rebound to the non-deleted entries. saveForm persists the section and
 * its entries through JardimBLL.saveTransaction, and closing the window tells the parent view to
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Entity;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using DAL.Repositorys;
using DevExpress.Xpf.Editors;
using static Util.Enumerators.Registro;

namespace MibeVio.Outros.CemiterioUIs
{
    /// <summary>
    /// Lógica interna para JardimUI.xaml
    /// </summary>
    public partial class JardimUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        public Jardim obj;
        private Jardim_View formPai;
        /// <summary>
        /// The section being edited. Every grid edit works on its Jazigo list, and clearForm
        /// replaces it with a new, empty Jardim.
        /// </summary>
        public Jardim selectedObject = new Jardim();
        /// <summary>
        /// Empty list bound to the grid by clearForm; inserted entries go to selectedObject.Jazigo,
        /// not here.
        /// </summary>
        private List<Jazigo> listJazigo = new List<Jazigo>();
        /// <summary>
        /// Static, so one value is shared by every open JardimUI window; it is set by callEdit and
        /// txtCodigoIndividual_LostFocus.
        /// </summary>
        public static Jazigo selJazigo = new Jazigo();

        public void Dispose()
        {

        }

        /// <summary>
        /// Opens an existing section. initializeWindow ends in clearForm, which resets
        /// selectedObject, so o is assigned only afterwards and fillForm then loads it into the
        /// fields and grid.
        /// </summary>
        public JardimUI(Jardim o, Jardim_View pai)
        {
            initializeWindow();
            selectedObject = o;
            fillForm(selectedObject);
            formPai = pai;
        }

        /// <summary>
        /// Opens the window for a new section; formPai is refreshed when the window closes.
        /// </summary>
        public JardimUI(Jardim_View pai)
        {
            selectedObject = new Jardim();
            formPai = pai;
            initializeWindow();
        }

        private void initializeWindow()
        {
            // The controls exist only after InitializeComponent, so it must run first. The user,
            // mode and permission checks and the access log follow, and an exception from any of
            // them leaves the constructor before clearForm runs.
            InitializeComponent();
            App.valCurrentUserActive(Keys.TIPO_SERIAL.NUMERO);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Jardim, Tipo.USUARIO);
            LogBLL.save(Tipo.USUARIO, Entity.Tela.Jardim.logAcessou(), Entity.Tela.Jardim);

            clearForm();
        }

        private void clearForm()
        {
            try
            {
                selectedObject = new Jardim();
                txtCodigo.Focus();
                txtCodigo.Text = string.Empty;
                txtCodigo.IsEnabled = true;
                txtNome.Text = string.Empty;
                bStatus.Content = string.Empty;
                chkOssuario.IsChecked = false;

                // Individual codes and built entries are the default modes of the jazigo editor.
                chkIndividual.IsChecked = true;
                chkColetivo.IsChecked = false;
                chkLiberaVenda.IsChecked = false;
                chkConstruido.IsChecked = true;

                txtValor.Text = string.Empty;
                txtCodigoJazigoColetivoInicial.Text = string.Empty;
                txtCodigoJazigoColetivoFinal.Text = string.Empty;
                txtCodigoJazigoIndividual.Text = string.Empty;
                txtOcupantes.Text = string.Empty;
                txtData_Construcao.Text = string.Empty;

                lygColetivo.Visibility = Visibility.Collapsed;
                listJazigo = new List<Jazigo>();
                gcJazigo.ItemsSource = listJazigo;
                gcJazigo.RefreshData();
            }
            catch (Exception x)
            {
                bStatus.Content = x.getExceptionMessage();
            }
        }

        /// <summary>
        /// Clears only the jazigo editor fields after an insert; the mode checkboxes and the
        /// section fields keep their values.
        /// </summary>
        private void clearJazigos()
        {
            txtValor.Text = string.Empty;
            txtCodigoJazigoColetivoInicial.Text = string.Empty;
            txtCodigoJazigoColetivoFinal.Text = string.Empty;
            txtCodigoJazigoIndividual.Text = string.Empty;
            txtOcupantes.Text = string.Empty;
            txtData_Construcao.Text = string.Empty;
        }

        /// <summary>
        /// Does nothing for a Jardim with an empty Ide, such as the result for an unknown code.
        /// Disabling txtCodigo locks the code of a loaded section, and newCodigo_Click then does
        /// nothing.
        /// </summary>
        private void fillForm(Jardim o)
        {
            if (!o.Ide.Equals(Guid.Empty))
            {
                // This binding reads selectedObject, not o; fillListJazigos below rebinds the grid
                // to the entries of o.
                gcJazigo.ItemsSource = selectedObject.Jazigo.Where(i => !i.Status.Equals((int)Status.DELETED)).ToList();
                gcJazigo.RefreshData();
                txtCodigo.Text = o.Codigo.ToString();
                txtNome.Text = o.Nome;
                txtCodigo.IsEnabled = false;
                chkOssuario.IsChecked = o.Ossuario;

                fillListJazigos(o);
            }
        }

        /// <summary>
        /// Binds the grid to the non-deleted entries of obj as a query without ToList, unlike the
        /// other bindings in this window.
        /// </summary>
        private void fillListJazigos(Jardim obj)
        {
            gcJazigo.ItemsSource = obj.Jazigo.Where(i => !i.Status.Equals((int)Status.DELETED));
        }

        /// <summary>
        /// Runs when the code box loses focus, and only while a code is typed and the section is
        /// still unsaved (empty Ide). The section is looked up by code, then read again by its Ide
        /// to bring its Jazigo list with it.
        /// </summary>
        private void fillForm()
        {
            if (!String.IsNullOrEmpty(txtCodigo.Text) && selectedObject.Ide.Equals(Guid.Empty))
            {
                Jardim obj = JardimBLL.get(txtCodigo.getIntValue());
                obj = JardimBLL.getWithJazigo(obj.Ide);

                // A found section becomes selectedObject, and the grid in fillForm(Jardim) is
                // bound to selectedObject.Jazigo. An unknown code keeps the section being typed.
                if (!obj.Ide.Equals(Guid.Empty))
                    selectedObject = obj;
                fillForm(obj);
            }
        }

        /// <summary>
        /// close picks between save and close (F2, Salvar) and save and stay (F3, Salvar e
        /// continuar).
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                // The save is not saved if isValid throws. ExceptionFP is shown in the status
                // bar and any other exception in a message box; the finally block hides the
                // splash.
                selectedObject.Codigo = txtCodigo.getIntValue();
                selectedObject.Nome = txtNome.Text;
                selectedObject.Ossuario = chkOssuario.IsChecked.Value;

                JardimBLL.isValid(selectedObject);
                App.setSplashScreen("Salvando Jardim e Jazigos...", true);
                JardimBLL.saveTransaction(selectedObject);
                // Locking the code after a save stops newCodigo_Click from replacing it.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";

                if (close)
                    Close();
            }
            catch (ExceptionFP xb)
            {
                bStatus.Content = xb.getExceptionMessage();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.getExceptionMessage());
            }
            finally
            { App.hideSplashScreen(); }
        }

        /// <summary>
        /// Lets the parent list view reload so it shows what was saved here.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateLinq();
        }

        #region events

        /// <summary>
        /// Offers the next code only while the code box is enabled, that is, for a section that is
        /// not loaded and not yet saved.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = (JardimBLL.nextCodigo()).ToString();
                txtNome.Focus();
            }
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays, F5 clears, Delete soft-deletes the selected
            // entry, and Enter loads it for editing.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
            else if (e.Key == Key.Delete)
            {
                try
                {
                    // delJazigo rethrows its errors, so they are reported here: ExceptionFP in the
                    // status bar, any other exception in a message box.
                    delJazigo();
                }
                catch (ExceptionFP x)
                { bStatus.Content = x.getExceptionMessage(); }
                catch (Exception x)
                { MessageBox.Show(x.getExceptionMessage()); }
            }
            else if (e.Key == Key.Return)
            {
                callEdit();
            }

        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.Text.Length > 0)
                txtNome.Focus();
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void txtCodigoIndividual_LostFocus(object sender, RoutedEventArgs e)
        {
            // A code that matches no live entry gives a new Jazigo with an empty Ide, which
            // fillFormJazigo ignores, so the values already typed stay for a new insert.
            JardimUI.selJazigo = selectedObject.Jazigo.FirstOrDefault(i => i.Codigo == txtCodigoJazigoIndividual.Text && !i.Status.Equals((int)Status.DELETED)) ?? new Jazigo();
            fillFormJazigo(JardimUI.selJazigo);
        }

        #endregion events

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        /// <summary>
        /// Fills obj from the editor fields and validates it, but does not add it to the list; the
        /// caller does that after this returns. A positive contador becomes the code, as in the
        /// range loop; otherwise the individual code box is used. Ide is regenerated and Status set
        /// to NEW even when obj is an entry that already exists.
        /// </summary>
        public void insereJazigo(Jazigo obj, int contador = 0)
        {
            obj.Ide = JazigoBLL.ideGen(obj);
            if (contador > 0)
                obj.Codigo = contador.ToString();
            else
                obj.Codigo = txtCodigoJazigoIndividual.Text;

            obj.Valor = txtValor.getDecimalValue();
            obj.Data_Construcao = (txtData_Construcao.getDateTimeValue());
            obj.Ocupantes = (txtOcupantes.getIntValue());
            obj.Construcao_Concluida = chkConstruido.IsChecked.Value;
            obj.Liberado_Para_Venda = chkLiberaVenda.IsChecked.Value;
            obj.Status = (int)Status.NEW;

            // If this throws, the exception reaches the status bar through btnInserirJazigo_Click,
            // and a new entry is not added.
            JazigoBLL.isValid(obj);
        }

        private void btnInserirJazigo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both range boxes filled means a range insert; otherwise the individual code is
                // used.
                if (!string.IsNullOrEmpty(txtCodigoJazigoColetivoInicial.Text) && !string.IsNullOrEmpty(txtCodigoJazigoColetivoFinal.Text))
                {
                    int initial = txtCodigoJazigoColetivoInicial.getIntValue();
                    int last = txtCodigoJazigoColetivoFinal.getIntValue();

                    // Example: 5 to 3 is rejected here, and 0 to 3 is rejected by the next check.
                    if (initial > last)
                        throw new Exception("Codigo inicial deve ser menor que o final");

                    if (initial <= 0)
                        throw new Exception("Codigo inicial deve ser maior que 0");
                    int count = 0;

                    App.setSplashScreen("Verificando Jazigos", true);
                    // Runs from last down to initial, so 3 to 5 makes codes "5", "4", "3" in that
                    // order. A code already in the list, deleted or not, is reused and
                    // overwritten, so a deleted entry comes back with Status NEW.
                    for (int i = last; i >= initial; i--)
                    {
                        count++;
                        App.setSplashScreen($"Inserindo Jazigos: {count} de {last}", false);
                        // Codes are compared as strings, so i.ToString() matches only codes
                        // written without leading zeros.
                        Jazigo obj = selectedObject.Jazigo.Find(o => o.Codigo.Equals(i.ToString())) ?? new Jazigo();
                        insereJazigo(obj, i);

                        if (selectedObject.Jazigo.Find(o => o.Codigo.Equals(obj.Codigo)) == null)
                            selectedObject.Jazigo.Add(obj);
                    }
                }
                else
                {
                    // Looks up by the displayed code, so a matching entry is updated in place and
                    // keeps its position in the list.
                    Jazigo obj = selectedObject.Jazigo.Find(i => i.Codigo.Equals(txtCodigoJazigoIndividual.DisplayText)) ?? new Jazigo();
                    insereJazigo(obj);

                    // A found entry is the same object and is matched by Ide, so only a new entry
                    // is added.
                    if (selectedObject.Jazigo.Find(i => i.Ide.Equals(obj.Ide)) == null)
                        selectedObject.Jazigo.Add(obj);
                }

                // The grid gets a filtered copy, so DELETED entries stay in selectedObject.Jazigo
                // for the save but are not shown.
                gcJazigo.ItemsSource = selectedObject.Jazigo.Where(i => !i.Status.Equals((int)Status.DELETED)).ToList();
                App.hideSplashScreen();
                gcJazigo.RefreshData();
                clearJazigos();
            }
            catch (Exception x)
            {
                // Any error, including validation from insereJazigo, goes to the status bar.
                // Entries already inserted earlier in a range stay in the list.
                bStatus.Content = x.getExceptionMessage();
                App.hideSplashScreen();
            }


        }

        /// <summary>
        /// Individual and Coletivo act as one choice. Checking one unchecks the other, swaps the
        /// visible layout and clears the other mode's codes, which decides the branch taken in
        /// btnInserirJazigo_Click.
        /// </summary>
        private void chkIndividual_Checked(object sender, RoutedEventArgs e)
        {
            chkColetivo.IsChecked = false;
            lygColetivo.Visibility = Visibility.Collapsed;
            lyiIndividual.Visibility = Visibility.Visible;
            txtCodigoJazigoColetivoInicial.Text = string.Empty;
            txtCodigoJazigoColetivoFinal.Text = string.Empty;
        }

        private void chkColetivo_Checked(object sender, RoutedEventArgs e)
        {
            chkIndividual.IsChecked = false;
            lyiIndividual.Visibility = Visibility.Collapsed;
            lygColetivo.Visibility = Visibility.Visible;
            txtCodigoJazigoIndividual.Text = string.Empty;
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        /// <summary>
        /// Construido and LiberaVenda also exclude each other. A built entry shows the date and
        /// occupant fields, and the value is cleared on each switch.
        /// </summary>
        private void chkConstruido_Checked(object sender, RoutedEventArgs e)
        {
            chkLiberaVenda.IsChecked = false;
            lyiData_Construcao.Visibility = Visibility.Visible;
            lyiNocupantes.Visibility = Visibility.Visible;
            txtData_Construcao.Focus();

            txtValor.Text = string.Empty;
        }

        /// <summary>
        /// An entry released for sale carries no date or occupants, so those fields are cleared and
        /// hidden.
        /// </summary>
        private void chkLiberaVenda_Checked(object sender, RoutedEventArgs e)
        {
            chkConstruido.IsChecked = false;
            txtOcupantes.Text = string.Empty;
            txtData_Construcao.Text = string.Empty;
            txtValor.Text = string.Empty;

            lyiData_Construcao.Visibility = Visibility.Collapsed;
            lyiNocupantes.Visibility = Visibility.Collapsed;
            txtValor.Focus();
        }

        private void tableViewJazigos_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// Soft delete: the entry stays in selectedObject.Jazigo with Status DELETED, so saveForm
        /// still passes it on, and the grid is rebuilt without it.
        /// </summary>
        private void delJazigo()
        {
            try
            {
                validSelectedRow();

                int currentRow = tableViewJazigos.FocusedRowHandle;
                if (currentRow == -1)
                    throw new ExceptionFP("Selecione um registro.");

                // The entry is found by the Ide in the grid row, not by row position, because the
                // grid shows a filtered copy of the list.
                Guid cell_Ide = gcJazigo.getValueFromRow<Guid>(tableViewJazigos, "Ide");

                Jazigo obj = selectedObject.Jazigo.FirstOrDefault(i => i.Ide == cell_Ide);
                // Focus moves to the row above the deleted one; deleting row 0 leaves currentRow
                // at -1.
                currentRow--;

                if (obj != null)
                {
                    obj.Status = (int)Status.DELETED;
                    gcJazigo.ItemsSource = selectedObject.Jazigo.Where(i => !i.Status.Equals((int)Status.DELETED)).ToList();
                    gcJazigo.RefreshData();
                    tableViewJazigos.FocusedRowHandle = currentRow;
                    gcJazigo.SelectItem(currentRow);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void cellRefresh(int c)
        {
            if (c != 0 && c < gcJazigo.VisibleRowCount)
                gcJazigo.SelectItem(c);
        }

        /// <summary>
        /// Loads the selected grid entry into the individual editor. Checking chkIndividual
        /// switches to the individual layout, so pressing Inserir afterwards updates that entry by
        /// its code.
        /// </summary>
        private void callEdit()
        {
            try
            {
                validSelectedRow();
                bStatus.Content = String.Empty;
                Guid cell_Ide = gcJazigo.getValueFromRow<Guid>(tableViewJazigos, "Ide");
                JardimUI.selJazigo = selectedObject.Jazigo.FirstOrDefault(i => i.Ide == cell_Ide) ?? new Jazigo();
                fillFormJazigo(JardimUI.selJazigo);
                chkIndividual.IsChecked = true;
                txtCodigoJazigoIndividual.Focus();
            }
            catch (ExceptionFP x)
            {
                bStatus.Content = x.getExceptionMessage();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.getExceptionMessage());
            }
        }

        /// <summary>
        /// Exactly one selected row is required; none or several raise ExceptionFP, which the
        /// callers show in the status bar.
        /// </summary>
        private void validSelectedRow()
        {
            if (gcJazigo.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione um registro.");

            if (gcJazigo.GetSelectedRowHandles().Length > 1)
                throw new ExceptionFP("Selecione apenas um registro");

        }

        /// <summary>
        /// Fills the editor only for an entry with a non-empty Ide. The two state checkboxes are
        /// set before the date, value and occupants because their Checked handlers clear those
        /// fields.
        /// </summary>
        private void fillFormJazigo(Jazigo obj)
        {
            if (!obj.Ide.Equals(Guid.Empty))
            {
                txtCodigoJazigoIndividual.EditValue = obj.Codigo;
                chkLiberaVenda.IsChecked = obj.Liberado_Para_Venda;
                chkConstruido.IsChecked = obj.Construcao_Concluida;
                txtData_Construcao.EditValue = obj.Data_Construcao;

                // A date that displays as this fixed text is shown as empty instead.
                if (txtData_Construcao.Text == "01/01/1900 00:00:00")
                    txtData_Construcao.EditValue = string.Empty;

                txtValor.EditValue = obj.Valor;
                txtOcupantes.EditValue = obj.Ocupantes;
            }
        }

    }
}
