/*
 * Edits one currency record in a ribbon window opened from MoedaView, either blank for a new
 * record or filled from an existing Moeda. Both constructors run initializeWindow, which builds
 * the controls, checks the active user, the bridge mode and the Incluir permission, and writes an
 * access log entry. It then loads the currency list into cbMoedas and clears the fields. saveForm
 * copies the fields into selectedObject and saves it through MoedaBLL.saveTransaction, and closing
 * the window reloads the parent grid through formPai.updateLinq.
 */
using MibeVio.Financeiro.RecebiveisUIs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Entity;
using MibeVio;

namespace MibeVio.Financeiro.MoedaUIs
{
    /// <summary>
    /// Interaction logic for MoedaUI.xaml
    /// </summary>
    public partial class MoedaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Starts as a new Moeda for the create path; the edit constructor replaces it with the
        /// given object, so saves write to that instance.
        /// </summary>
        public Entity.Moeda selectedObject = new Entity.Moeda();

        private MoedaView formPai;

        public MoedaUI(MoedaView pai)
        {
            formPai = pai;

            initializeWindow();
        }

        public MoedaUI(Entity.Moeda obj, MoedaView pai)
        {
            // Must come before fillForm: initializeWindow ends with clearForm, so filling first
            // would blank the loaded values.
            initializeWindow();

            selectedObject = obj;

            formPai = pai;

            fillForm(selectedObject);
        }

        private void initializeWindow()
        {
            InitializeComponent();

            App.valCurrentUserActive();
            // These checks have no catch here, so if one throws, the constructor fails and the
            // caller's catch in MoedaView shows the message.
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Entity.Tela.Moeda, BLL.Tipo.Incluir);

            LogBLL.save(BLL.Tipo.Incluir, Entity.Tela.Moeda.logAcessou(), Entity.Tela.Moeda);

            cbMoedas.ItemsSource = Util.Collections.Currencies.Currency.AllCurrencies;
            cbMoedas.RefreshData();

            clearForm();
        }

        private void clearForm()
        {
            txtCodigo.EditValue = string.Empty;
            txtNome.EditValue = string.Empty;
            cbMoedas.EditValue = string.Empty;
            bStatus.Content = string.Empty;

            txtCodigo.Focus();
        }

        private void saveForm(bool close)
        {
            try
            {
                // Text fields take DisplayText, while the currency takes the combo's EditValue.
                selectedObject.Codigo = txtCodigo.DisplayText;
                selectedObject.Nome = txtNome.DisplayText;
                selectedObject.DataAlteracao = DateTime.Now;
                // A null EditValue makes ToString throw; the catch below puts that message in
                // bStatus and nothing is saved.
                selectedObject.Currency__Code = cbMoedas.EditValue.ToString();

                BLL.MoedaBLL.saveTransaction(selectedObject);

                bStatus.Content = "Gravado.";

                // Hides the window instead of closing it; with close false the form stays open
                // with the same selectedObject.
                if (close)
                {
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void fillForm(Entity.Moeda obj)
        {
            txtCodigo.EditValue = obj.Codigo;
            txtNome.EditValue = obj.Nome;
            cbMoedas.EditValue = obj.Currency__Code;

            txtNome.SelectAll();

            txtCodigo.Focus();
        }

        /// <summary>
        /// F2 saves and hides, F3 saves and stays open, F5 clears the fields.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
            {
                saveForm(true);
            }
            else if (e.Key.Equals(Key.F3))
            {
                saveForm(false);
            }
            else if (e.Key.Equals(Key.F5))
            {
                clearForm();
            }
        }

        private void win_Closed(object sender, EventArgs e)
        {
            // Refreshes the list that opened this window so saved changes show up.
            if (formPai != null)
                formPai.updateLinq(); 
        }

        public void Dispose()
        {

        }
    }
}
