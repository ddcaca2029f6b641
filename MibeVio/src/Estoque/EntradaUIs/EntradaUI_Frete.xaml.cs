/*
 * Edits the freight data of one Movimento. The constructor keeps the movement in selObj, sets the
 * transporter panel from the carried-by combo, copies carrier, transporter, freight type and value
 * into the controls, and disables saving for an Efetivado movement. Save writes the controls back
 * into that same object, recalculates freight over its items, validates the NF-e transporter data
 * and closes, so the caller sees the changes through selObj. The transporter code is set by a
 * search dialog or parsed on focus loss, and fillTransportadora keeps the code and name together.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Entity;
using Util.CustomClasses;
using BLL;
using Util.Exceptions;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_Frete
    {
        public EntradaUI_Frete(Movimento o)
        {
            this.InitializeComponent();

            this.bStatus.Content = string.Empty;
            this.selObj = o;
            // Runs before fillForm so the panel starts collapsed; it is updated again when the
            // combo selection changes.
            this.fillTranspRealizado();
            this.fillForm();

            //Fechar com ESC
      
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
            // Registers a class-wide handler, so it affects every TextEdit, not just this
            // window's; BeginInvoke queues SelectAll to run after focus handling has finished.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler(delegate (object s, RoutedEventArgs e)
            {
                TextEdit txt = (TextEdit)s;
                txt.Dispatcher.BeginInvoke(new SimpleDelegate(txt.SelectAll));
            }));
        }

        private delegate void SimpleDelegate();

        public Entity.Movimento selObj;

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // Hides rather than closes, and leaves selObj unchanged.
            if (e.Key == Key.Escape)
                this.Hide();
        }

        private void txtTransportadora_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCliente(this.txtTransportadora.Text);
            }
        }

        private void txtTransportadora_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtTransportadora.Text))
            {
                long testValue;
                // Non-numeric text clears the field; a number is looked up by id, and a result
                // with Codigo 0 clears it too.
                if (long.TryParse(this.txtTransportadora.Text, out testValue))
                    fillTransportadora(Cli_ForBLL.get(this.txtTransportadora.getLongValue()));
                else
                    fillTransportadora(new Cli_For());
            }
            else
                fillTransportadora(new Cli_For());
        }

        private void searchTransportadora_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtTransportadora.Text);
        }

        private void callSearchCliente(string start_filtro)
        {
            using (MibeVio.CRM.Cliente_SearchUI search = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.TRANSPORTADORA,
                Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.ENTRADA_FRETE))
            {
                var res = search.ShowDialog();

                // The dialog result is not checked; whatever selectedObject holds is applied.
                fillTransportadora(search.selectedObject);
            }
        }

        private void fillForm()
        {
            // If setting the carrier raises SelectedIndexChanged, fillTranspRealizado clears the
            // transporter box, and the next line then writes the stored id back.
            cbTransp_Por.selectIndexFromStringValue(selObj.Transp_Por);
            // An id of 0 is shown as "0" here, unlike fillTransportadora, which shows an empty
            // box.
            txtTransportadora.Text = selObj.Transportadora_ID.ToString();
            lblTransp__Nome.Label = selObj.Transp_Nome;
            cbFrete_Tipo.selectIndexFromStringValue(selObj.Frete_Tipo.ToString());
            txtValor_Frete.EditValue = selObj.Valor_Frete;
            btnSalvar.IsEnabled = !this.selObj.Efetivado;
        }

        private void fillTransportadora(Cli_For t)
        {
            // Codigo 0 means no transporter, so both the code and the name are emptied.
            if (t.Codigo == 0)
            {
                this.txtTransportadora.Text = string.Empty;
                this.lblTransp__Nome.Label = string.Empty;
            }
            else
            {
                this.txtTransportadora.Text = t.Codigo.ToString();
                this.lblTransp__Nome.Label = t.Nome;
            }
        }

        private void validForm()
        {
            if (selObj.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();

                selObj.Transp_Por = ((ItemCombobox)this.cbTransp_Por.SelectedItem ?? new ItemCombobox()).Value.ToString();
                // Parsed as int, while LostFocus accepts any long; a value outside int range
                // throws and is shown by the generic catch.
                selObj.Transportadora_ID = string.IsNullOrEmpty(this.txtTransportadora.Text) ? 0 : int.Parse(this.txtTransportadora.Text);
                // The name comes from the label, which the lookups fill, not from the database.
                selObj.Transp_Nome = this.lblTransp__Nome.Label.ToString();
                selObj.Frete_Tipo = int.Parse(((ItemCombobox)this.cbFrete_Tipo.SelectedItem ?? new ItemCombobox()).Value.ToString());
                selObj.Valor_Frete = App.getDecimalTextBox(this.txtValor_Frete.DisplayText);

                // Runs after every freight field has been written so that it works on the edited
                // values; if it or the validation throws, the fields already assigned stay changed
                // in selObj.
                MovimentoBLL.calcFreteItens(selObj, false, false);
                selObj.validTransportadoraNfe();
                this.Close();
            }
            catch (ExceptionFP exFP)
            {
                this.bStatus.Content = exFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void cbTransp_Por_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillTranspRealizado();
        }

        private void fillTranspRealizado()
        {
            // Collapsed first and shown only for the "T" choice; choosing it also empties the
            // transporter box, so a code has to be entered again.
            this.llyTransportadora.Visibility = Visibility.Collapsed;

            if (((ItemCombobox)this.cbTransp_Por.SelectedItem ?? new ItemCombobox()).Value.Equals("T"))
            {
                this.txtTransportadora.Text = string.Empty;
                this.llyTransportadora.Visibility = Visibility.Visible;
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
