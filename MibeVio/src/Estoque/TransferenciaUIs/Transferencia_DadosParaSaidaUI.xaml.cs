/*
 * Modal dialog that collects an operation of outgoing type and a client, holding the result in the
 * public fields selOperacao and selCli_For. Each field is filled either by typing a code and
 * leaving the box, or through a search dialog opened with the Down key or the search button.
 * fillOperacao and fillCliente then copy the choice back into the text box and name label. Confirm
 * sets DialogResult to true only when validForm passes. Otherwise its message appears in bStatus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Bars;
using BLL;
using MessageBox = System.Windows.MessageBox;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque.TransferenciaUIs
{
    /// <summary>
    /// Interaction logic for Transferencia_DadosParaSaidaUI.xaml
    /// </summary>
    public partial class Transferencia_DadosParaSaidaUI : ThemedWindow, IDisposable
    {
        
        /// <summary>
        /// Fresh instances mean "nothing chosen": Codigo 0 for the operation and Ide Guid.Empty for
        /// the client, both rejected by validForm.
        /// </summary>
        public Operacao selOperacao = new Operacao();
        public Cli_For selCli_For = new Cli_For();

        public Transferencia_DadosParaSaidaUI()
        {
            InitializeComponent();
        }

        private void validForm()
        {
            // Rules are checked in order (operation, client, then direction) and only the first
            // failure is reported.
            if (this.selOperacao.Codigo.Equals(0))
                throw new ExceptionFP("Operação é obrigatório");

            if (this.selCli_For.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Cliente é obrigatório");

            // Direction is compared as the description text of SAIDA, so a Mercantil entry
            // operation passes the lost-focus filter but fails here.
            if (!this.selOperacao.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()))
                throw new ExceptionFP("Operação informada deve ser do tipo \"Saída\"");
        }

        /*
        |--------------------------------------------------------------------------
        | Operação
        |--------------------------------------------------------------------------
        */

        private void callOperacaoSearch(String start_filtro)
        {
            // The search is limited to the SAIDA character and the Mercantil type. selectedObject
            // replaces selOperacao whatever the dialog returned.
            using (var c = new Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, ((char)Operacao.ENTRADA_SAIDA.SAIDA).ToString(), Operacao.TIPO.Mercantil.toStringDescription(), false))
            {
                var showDialog = c.ShowDialog();
                this.selOperacao = c.selectedObject;
                this.fillOperacao();
            }
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callOperacaoSearch(this.txtOperacao.DisplayText);
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = String.Empty;

            if (!String.IsNullOrEmpty(this.txtOperacao.DisplayText))
            {
                int value;

                // Non-numeric text resets the choice to an empty operation; numeric text loads it
                // by code.
                if(int.TryParse(this.txtOperacao.DisplayText, out value))
                    this.selOperacao = OperacaoBLL.get(int.Parse(this.txtOperacao.DisplayText));
                else
                    this.selOperacao = new Operacao();
            }
            else
                this.selOperacao = new Operacao();

            // Any operation whose Tipo is not the Mercantil description is dropped. For example,
            // typing the code of a non-mercantile operation clears the box.
            if (!this.selOperacao.Tipo.Equals(Operacao.TIPO.Mercantil.toStringDescription()))
                this.selOperacao = new Operacao();

            this.fillOperacao();
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callOperacaoSearch(this.txtOperacao.DisplayText);
        }

        private void fillOperacao()
        {
            this.txtOperacao.Text = this.selOperacao.Codigo.ToString();
            this.lblOperacao__Nome.Label = this.selOperacao.Nome;

            // Code 0 is shown as an empty box rather than "0".
            if (this.selOperacao.Codigo == 0)
                this.txtOperacao.Text = String.Empty;
        }

        private void fillCliente()
        {
            this.txtCliente.Text = this.selCli_For.Codigo.ToString();
            this.lblCliente__Nome.Label = this.selCli_For.Nome;

            if (this.selCli_For.Codigo == 0)
                this.txtCliente.Text = String.Empty;
        }

        private void callSearchCliente(String start_filtro)
        {
            // The client search is restricted to the Cliente type and the TRANSFERENCIA search
            // configuration. Its selectedObject is taken whatever the dialog returned.
            using (var c = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.TRANSFERENCIA))
            {
                var showDialog = c.ShowDialog();
                this.selCli_For = c.selectedObject;
                this.fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                this.callSearchCliente(this.txtCliente.Text);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(this.txtCliente.Text))
            {
                long value;

                // TryParse only checks the format; the lookup itself uses the text box's
                // getLongValue.
                if (long.TryParse(this.txtCliente.Text, out value))
                    this.selCli_For = Cli_ForBLL.get(this.txtCliente.getLongValue());
                else
                    this.selCli_For = new Cli_For();
            }
            else
                this.selCli_For = new Cli_For();

            this.fillCliente();
        }

        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The newly created client becomes the selection. ExceptionFP messages go to the
                // status bar; any other exception opens a message box.
                using (var c = new CRM.ClienteUI(true))
                {
                    var showDialog = c.ShowDialog();
                    this.selCli_For = c.selectedObject;
                    this.fillCliente();
                }
            }
            catch (ExceptionFP exc)
            {
                this.bStatus.Content = exc.getExceptionMessage();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCliente(this.txtCliente.Text);
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.validForm();
                // Setting DialogResult closes the modal window, so ShowDialog returns true to
                // whoever opened it.
                this.DialogResult = true;
            }
            catch (Exception exc)
            {
                this.bStatus.Content = exc.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }

        /// <summary>
        /// Empty body: there is nothing to release, but it lets the dialog be used in a using
        /// block.
        /// </summary>
        public void Dispose()
        {
            
        }

    }
}
