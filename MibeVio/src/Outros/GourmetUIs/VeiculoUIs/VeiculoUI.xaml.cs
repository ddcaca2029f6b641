/*
 * Window for creating and editing a delivery vehicle. Every constructor runs initializeWindow,
 * which fills the combos, checks permission, logs the access and clears the form. The editing
 * constructor then loads the given vehicle into the controls. The shared field obj flows through
 * the whole cycle: clearForm replaces it, leaving the code field looks it up through VeiculoBLL,
 * and saveForm copies the controls into it and stores it with VeiculoBLL.saveLog. When the window
 * closes, the parent list, if any, is refreshed.
 */
using Entity;
using BLL;
using DAL.Repositorys;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using System;
using System.Windows;
using static Entity.Extensions;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Outros.GourmetUIs.VeiculoUIs
{
    /// <summary>
    /// Interação lógica para VeiculoUI.xaml
    /// </summary>
    public partial class VeiculoUI : IDisposable
    {
        /// <summary>
        /// Set only by constructors that receive a parent and left null by the parameterless one,
        /// which is why the Closed handler checks it.
        /// </summary>
        Veiculo_View formPai;

        /// <summary>
        /// Parameterless delegate type used to queue TextEdit.SelectAll on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Vehicle being edited. The constructors, clearForm and fillForm() replace it, and
        /// saveForm writes into whichever instance it holds at that moment.
        /// </summary>
        public Entity.Veiculo obj;

        public VeiculoUI(Veiculo_View pai)
        {
            initializeWindow(pai);
            obj = new Entity.Veiculo();
        }

        public VeiculoUI(Entity.Veiculo o, Veiculo_View pai)
        {
            initializeWindow(pai);
            obj = o;
            // This must come after initializeWindow, because the clearForm call inside it would
            // otherwise reset obj and blank the controls.
            fillForm(obj);
        }

        public VeiculoUI()
        {
            obj = new Entity.Veiculo();
            initializeWindow();
        }

        private void initializeWindow(Veiculo_View pai = null)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();

            if (pai != null) formPai = pai;

            // The combos must be filled before clearForm sets SelectedIndex 0 on them.
            cbCombustivel.fillFrom_TIPO_COMBUSTIVEL();
            cbTipoVeiculo.fillFrom_TIPO_VEICULO();
            cbModalidade.Items.AddRange(Util.Enum<Veiculo.MODALIDADE>.toItemCombobox.ToArray());
            cbTipoRodado.Items.AddRange(Util.Enum<Veiculo.TIPO_RODADO>.toItemCombobox.ToArray());
            cbTipoCarroceria.Items.AddRange(Util.Enum<Veiculo.TIPO_CARROCERIA>.toItemCombobox.ToArray());

            // The access log entry is written only after the Insert permission check returns.
            CommonBLL.valPermissao(Tela.Veiculo, Tipo.Insert);
            LogBLL.save(Tipo.Insert, Tela.Veiculo.logAcessou(), Tela.Veiculo);

            clearForm();
            // RegisterClassHandler is static, so the handler applies to every TextEdit in the
            // application, and another copy is added each time this window is built. BeginInvoke
            // queues SelectAll so it runs after the focus change completes.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
                new RoutedEventHandler((s, e) => ((TextEdit)s).Dispatcher.BeginInvoke(
                    new SimpleDelegate(((TextEdit)s).SelectAll), null)));


        }

        private void clearForm()
        {
            bStatus.Content = String.Empty;

            // A new obj means that a save after clearing creates a vehicle instead of overwriting
            // the one last loaded.
            obj = new Entity.Veiculo();

            // Loading or saving a record locks the code field, and clearing is the only shown way
            // back to typing a new code.
            txtCodigo.IsEnabled = true;

            txtCodigo.Text = String.Empty;

            cbTipoVeiculo.SelectedIndex = 0;

            txtMarca.Text = String.Empty;

            txtModelo.Text = String.Empty;

            txtRNTC.Text = String.Empty;

            cbCombustivel.SelectedIndex = 0;

            txtPlaca.Text = String.Empty;

            txtUFPlaca.Text = String.Empty;

            txtAnoModelo.Text = String.Empty;

            txtAnoFabricacao.Text = String.Empty;

            cbModalidade.SelectedIndex = 0;

            cbTipoRodado.SelectedIndex = 0;

            cbTipoCarroceria.SelectedIndex = 0;

            txtRenavam.Text = String.Empty;

            txtCodigoInternoVeiculo.Text = String.Empty;

            txtCapacidadeM3.Text = String.Empty;

            txtCapacidadeKG.Text = String.Empty;

            txtTara.Text = String.Empty;

            txtCodigo.Focus();
        }

        private void fillForm()
        {
            try
            {
                if (!String.IsNullOrEmpty(txtCodigo.Text))
                {
                    // obj is replaced by whatever VeiculoBLL.get returns for the typed code before
                    // the controls are filled. An empty code field loads nothing and keeps obj as
                    // it is.
                    obj = VeiculoBLL.get(txtCodigo.getIntValue());
                    fillForm(obj);
                }

            }
            catch (Exception er)
            {
                // Rethrown unchanged so that txtCodigo_LostFocus decides between the status bar
                // and a message box.
                throw;
            }
        }

        private void fillForm(Entity.Veiculo o)
        {
            try
            {
                // A vehicle whose Codigo is 0 or below, such as a new instance, leaves the form
                // untouched.
                if (o.Codigo > 0)
                {
                    txtCodigo.EditValue = o.Codigo;

                    // Stored numeric codes are converted to text for selectIndexFromStringValue,
                    // while saveForm reads them back with getIntValue.
                    cbTipoVeiculo.selectIndexFromStringValue(o.Tipo.ToString());

                    txtMarca.EditValue = o.Marca;

                    txtModelo.EditValue = o.Modelo;

                    txtRNTC.EditValue = o.RNTC;

                    cbCombustivel.selectIndexFromStringValue(o.Combustivel.ToString());

                    txtPlaca.EditValue = o.Placa;

                    txtUFPlaca.EditValue = o.Placa_UF;

                    txtAnoModelo.EditValue = o.Ano_Modelo;

                    txtAnoFabricacao.EditValue = o.Ano_Fabricacao;

                    cbModalidade.selectIndexFromStringValue(o.Modalidade.ToString());

                    cbTipoRodado.selectIndexFromStringValue(o.TipoRodado.ToString());

                    cbTipoCarroceria.selectIndexFromStringValue(o.TipoCarroceria.ToString());

                    txtRenavam.EditValue = o.Renavam;

                    txtCodigoInternoVeiculo.EditValue = o.CodigoInternoVeiculo;

                    txtCapacidadeKG.EditValue = o.CapacidadeKG;

                    txtCapacidadeM3.EditValue = o.CapacidadeM3;

                    txtTara.EditValue = o.Tara;

                    // Locking the code after a load stops the key from being changed under the
                    // loaded record.
                    txtCodigo.IsEnabled = false;
                }

            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void validSaveForm()
        {
            // int.Parse accepts only integer text. "0" fails the required check with ExceptionFP,
            // while text such as "12a" throws FormatException, which the callers show in a message
            // box instead of the status bar.
            if (String.IsNullOrWhiteSpace(txtCodigo.Text) || int.Parse(txtCodigo.Text).Equals(0))
            {
                // Focus moves to the failing control before the throw, so the user lands on the
                // field named in the message.
                txtCodigo.Focus();
                throw new ExceptionFP("Código é obrigatório");
            }

            if (cbTipoVeiculo.SelectedIndex.Equals(-1))
            {
                cbTipoVeiculo.Focus();
                throw new ExceptionFP("O tipo do veículo é obrigatório");
            }
        }

        private void saveForm(bool close)
        {
            UnitOfWork transaction = null;

            try
            {
                // This text is set before validation, so it is still in the status bar if an error
                // other than ExceptionFP stops the save.
                bStatus.Content = "Aguarde salvando...";

                validSaveForm();

                obj.Codigo = txtCodigo.getIntValue();

                obj.Tipo = cbTipoVeiculo.getIntValue();

                obj.Marca = txtMarca.DisplayText;

                obj.Modelo = txtModelo.DisplayText;

                obj.RNTC = txtRNTC.DisplayText;

                obj.Combustivel = cbCombustivel.getIntValue();

                obj.Placa = txtPlaca.DisplayText;

                obj.Placa_UF = txtUFPlaca.DisplayText;

                obj.Ano_Modelo = txtAnoModelo.DisplayText;

                obj.Ano_Fabricacao = txtAnoFabricacao.DisplayText;

                obj.Modalidade = cbModalidade.getIntValue();

                obj.TipoRodado = cbTipoRodado.getIntValue();

                obj.TipoCarroceria = cbTipoCarroceria.getIntValue();

                obj.Renavam = txtRenavam.DisplayText;

                obj.CodigoInternoVeiculo = txtCodigoInternoVeiculo.DisplayText;

                obj.CapacidadeKG = txtCapacidadeKG.getDecimalValue();

                obj.CapacidadeM3 = txtCapacidadeM3.getDecimalValue();

                obj.Tara = txtTara.getDecimalValue();

                // The status text and the code lock change only after saveLog returns without
                // throwing.
                VeiculoBLL.saveLog(obj);

                // With the code locked, Save and Continue keeps updating the same record until
                // clearForm re-enables the field.
                txtCodigo.IsEnabled = false;

                bStatus.Content = "Gravado.";

                if (close) Close();

            }
            catch (Exception er)
            {
                if (transaction != null) transaction.Rollback();
                // Rethrown so the button and key handlers send the message to the status bar or a
                // message box.
                throw;
            }
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new code is requested only while the code field is editable, that is, while no
                // record has been loaded or saved.
                if (txtCodigo.IsEnabled)
                {
                    txtCodigo.Text = VeiculoBLL.nextCodigo().ToString();
                    cbTipoVeiculo.Focus();
                }

            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }


        #region Botões

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                saveForm(false);
            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                saveForm(true);
            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }
        #endregion

        #region Eventos

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
                if (e.Key == Key.F2)
                    saveForm(true);
                else if (e.Key == Key.F3)
                    saveForm(false);
                else if (e.Key.Equals(Key.F5))
                    clearForm();
            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }
        private void DXRibbonWindow_Closed(object sender, EventArgs e)
        {
            // The parent list is refreshed on every close, whether or not anything was saved.
            if (formPai != null) formPai.updateLinq();
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Leaving the code field looks up the typed code, so typing an existing vehicle's
                // code is enough to load it.
                fillForm();
            }
            catch (ExceptionFP fp)
            {
                bStatus.Content = fp.getExceptionMessage();
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }
        #endregion

        public void Dispose()
        {

        }


    }
}
