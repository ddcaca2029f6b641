/*
 * Runs the table reservation steps of the input panel: it shows the reservation layout, edits the
 * reservation's observation through the shared observation editor, and saves or releases the
 * reservation of the table selected in the sale view. The same partial class also sends the edit
 * button to reservation or client editing by the current Tipo, adds delivery areas with their fee,
 * and fills the search field list before opening the product super search. Tipo and the layout
 * helpers decide which part is active. Errors from the inner steps are rethrown up to the event
 * handlers, which pass them to principal.setResult.
 */
using BLL;
using DevExpress.Xpf.Editors;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Financeiro;
using MibeVio.GeneralUIs;
using Entity;
using Entity.Configs;
using Gourmet.InputView;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Input_View.xaml
    /// </summary>
    public partial class Input_View : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Sets up the reservation layout. The date always starts as today, and fillDados loads the
        /// stored reservation only when the selected table has one. isLiberar makes the data
        /// read-only and shows the edit button. Otherwise the fields stay editable and the
        /// on-screen keyboard is shown.
        /// </summary>
        private void showOnlyReservaMesa(bool fillDados = true, bool isLiberar = false)
        {
            try
            {
                this.txtDataReservaMesa.EditValue = DateTime.Now.ToShortDateString();
                this.layReservaMesa.Visibility = System.Windows.Visibility.Visible;
                this.btnConfirmar.Visibility = Visibility.Visible;

                // The configured default pre-block time is held in minutes. In hour format it is
                // shown divided by 60, so 120 shows as 2 with the label "horas". In minute format
                // it is shown as is.
                if (Login.get.Gourmet.FormatoTempoPreBloqueio.Equals(Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA.HORAS.toInt()))
                {
                    this.txtPreBloquearReservaMesa.EditValue = Login.get.Gourmet.TempoPadraoPreBloqueio / 60;
                    this.lblFormatoPreBloquearReservaMesa.Content = "horas";
                }
                else
                {
                    this.txtPreBloquearReservaMesa.EditValue = Login.get.Gourmet.TempoPadraoPreBloqueio;
                    this.lblFormatoPreBloquearReservaMesa.Content = "min";
                }

                // Both conditions must hold. A table whose Reserva__Ide is Guid.Empty has no
                // reservation to load.
                if (!principal.vendaRapidaView.selMesa.Reserva__Ide.Equals(Guid.Empty) & fillDados)
                    fillDadosReservaMesa();

                if (isLiberar)
                {
                    this.btnEditar.Visibility = System.Windows.Visibility.Visible;
                    this.layInfoReserva.IsEnabled = false;
                    this.titleReservaMesa.Content = "Liberar reserva de mesa";
                }
                else
                {
                    this.titleReservaMesa.Content = "Reserva de mesa";
                    this.layInfoReserva.IsEnabled = true;
                    this.KeyboardReserva.Visibility = System.Windows.Visibility.Visible;
                }

                // Focus is queued at Background priority so it runs after the layout change has
                // been processed. A fresh open focuses the date. A return from the observation
                // editor (fillDados false) focuses the observation.
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    if (fillDados)
                        this.txtDataReservaMesa.Focus();
                    else
                        this.txtObsReservaMesa.Focus();
                }));

            }
            catch { throw; }
        }
        /// <summary>
        /// Goes back from the observation sub-input to the reservation form. It passes fillDados
        /// false so the values already typed are not overwritten by the stored reservation.
        /// </summary>
        private void retornaAoTipoReservaMesa()
        {
            try
            {
                hideAllLayouts();
                showOnlyReservaMesa(false, false);
                this.Tipo = TIPO_INPUT.RESERVA_MESA;
            }
            catch { throw; }
        }
        /// <summary>
        /// Checks the date first and then the hour. It throws ExceptionFP on the first one that
        /// does not parse.
        /// </summary>
        private void validFieldsReservaMesa()
        {
            DateTime vData;
            if (!DateTime.TryParse(this.txtDataReservaMesa.DisplayText, out vData))
                throw new ExceptionFP("Insira uma data válida");

            DateTime vHora;
            if (!DateTime.TryParse(this.txtHoraReservaMesa.DisplayText, out vHora))
                throw new ExceptionFP("Insira uma hora válida");
        }
        /// <summary>
        /// Loads the table's reservation by Reserva__Ide, validates the fields and builds the date
        /// and time. If the loaded reservation's Ide is empty, it creates a new one. Otherwise it
        /// updates the loaded one and saves it on the table.
        /// </summary>
        private void callAddReservaMesa()
        {
            try
            {
                Mesa mesa = principal.vendaRapidaView.selMesa;
                this.selMesaReserva = MesaReservaBLL.get(mesa.Reserva__Ide);

                validFieldsReservaMesa();
                var data = DateTime.Parse(this.txtDataReservaMesa.DisplayText);
                // The hour text is split on ':' and added to the parsed date. For example "19:30"
                // on a date at midnight gives 19:30 of that day. Text without a ':' part makes
                // hrs[1] fail.
                var vHora = this.txtHoraReservaMesa.DisplayText; // Formato HH:mm
                var hrs = vHora.Split(':');
                data = data.AddHours(hrs[0].toInt());
                data = data.AddMinutes(hrs[1].toInt());
                var preBloqueio = this.txtPreBloquearReservaMesa.getIntValue();
                int qtdPessoas = this.txtQtdePessoasReservaMesa.getIntValue();
                var obs = this.txtObsReservaMesa.Text;

                if (this.selMesaReserva.Ide.Equals(Guid.Empty))
                {
                    this.selMesaReserva = new MesaReserva()
                    {
                        Ide = Guid.NewGuid(),
                        Data = data,
                        PreBloqueio = preBloqueio,
                        QtdePessoa = qtdPessoas,
                        Obs = obs
                    };
                }
                else
                {
                    this.selMesaReserva.Data = data;
                    this.selMesaReserva.PreBloqueio = preBloqueio;
                    this.selMesaReserva.QtdePessoa = qtdPessoas;
                    this.selMesaReserva.Obs = obs;
                }

                // addReservaMesa returns the updated table, which replaces the sale view's
                // selected table. This keeps its reservation link current.
                principal.vendaRapidaView.selMesa = MesaReservaBLL.addReservaMesa(mesa, this.selMesaReserva);

                principal.confirmAndCloseInput();
                principal.setResult("Reserva da mesa efetuada");
            }
            catch { throw; }
        }
        /// <summary>
        /// Releases the selected table's reservation and stores the table that is returned. The
        /// input is closed only when closeInput is true. The sale view's reservation state is then
        /// checked again before the result message is shown.
        /// </summary>
        public void callLiberaReservaMesa(bool closeInput = false)
        {
            try
            {
                Mesa mesa = principal.vendaRapidaView.selMesa;
                principal.vendaRapidaView.selMesa = MesaReservaBLL.liberarReservaMesa(mesa);

                if (closeInput)
                    principal.confirmAndCloseInput();

                principal.vendaRapidaView.checkReservaMesa();
                principal.setResult("Reserva da mesa liberada");
            }
            catch { throw; }
        }
        /// <summary>
        /// In touch mode a click on the observation opens the full observation editor. The event is
        /// always marked handled, so the click never reaches the field itself. As an event handler,
        /// it shows errors instead of rethrowing them.
        /// </summary>
        private void txtObsReservaMesa_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (Login.get.Gourmet.ModoTouch)
                    callInputObsReservaMesa();

                e.Handled = true;
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
        /// <summary>
        /// Switches Tipo to the reservation observation mode before swapping layouts. It copies the
        /// current observation into the shared txtObs and limits it to 100 characters.
        /// confirmObsReservaMesa copies the text back.
        /// </summary>
        private void callInputObsReservaMesa()
        {
            try
            {
                this.Tipo = TIPO_INPUT.INFORMA_OBSERVACAO_PARA_RESERVA_MESA;
                hideAllLayouts();
                showOnlyAlphaObs("Informe a observação sobre a reserva");
                this.txtObs.MaxLength = 100;
                this.txtObs.EditValue = this.txtObsReservaMesa.DisplayText;
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.txtObs.Focus();
                }));
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Copies the edited observation back to the reservation field, then restores the
        /// reservation form.
        /// </summary>
        private void confirmObsReservaMesa()
        {
            this.txtObsReservaMesa.EditValue = this.txtObs.Text;
            retornaAoTipoReservaMesa();
        }
        /// <summary>
        /// A user with Update permission on the reservation screen goes straight to the reservation
        /// input. Anyone else gets a credential prompt whose Tipo marks it as the permission step
        /// for editing the reservation.
        /// </summary>
        private void confirmReservaMesa()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.MesaReserva, BLL.Tipo.Update, Login.get.User))
                    principal.callInputReservaMesa();
                else
                    principal.callInputUserAndPassword("Editar reserva da mesa", TIPO_INPUT.LIBERA_PERMISSAO_EDITAR_RESERVA_MESA, Tela.MesaReserva, BLL.Tipo.Update);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the permission check, the client access check and the row selection check before
        /// reading the selected row's Ide. Any exception from them goes up to btnEditar_Click. The
        /// client form is opened with a purpose that matches the current search type. Other Tipo
        /// values open nothing.
        /// </summary>
        private void callEditarCliente()
        {
            try
            {
                CommonBLL.valPermissao(Tela.ClienteFornecedor, BLL.Tipo.Select);
                Cli_ForBLL.isValidAcessarPessoa(this.selCliente);
                validSelectedRow();
                Cli_For cliFor = Cli_ForBLL.get(this.gridControl.getValueFromRow<Guid>(this.tableView1, "Ide"));
                // Set before the form opens, so the client edit is enabled for it.
                enableUpdateCliente = true;
                switch (Tipo)
                {
                    case TIPO_INPUT.SEARCH_CLIENTE:
                        new CadastrarClienteUI(principal, this, CadastrarClienteUI.FINALIDADE.SOMENTE_CADASTRO, "", CadastrarClienteUI.USAR_COMO.NOME, "", false, cliFor);
                        break;
                    case TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY:
                        new CadastrarClienteUI(principal, this, CadastrarClienteUI.FINALIDADE.DEFINIR_DELIVERY, "", CadastrarClienteUI.USAR_COMO.NOME, "", false, cliFor, true);
                        break;
                    case TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO:
                        new CadastrarClienteUI(principal, this, CadastrarClienteUI.FINALIDADE.GERAR_CREDITO, "", CadastrarClienteUI.USAR_COMO.NOME, "", false, cliFor);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the last result first, then sends the click by Tipo. Reservation release goes to
        /// the permission flow, and the three client search modes go to client editing. Errors show
        /// as their message.
        /// </summary>
        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                switch (this.Tipo)
                {
                    case TIPO_INPUT.LIBERA_RESERVA_MESA:
                        confirmReservaMesa();
                        break;
                    case TIPO_INPUT.SEARCH_CLIENTE:
                    case TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY:
                    case TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO:
                        callEditarCliente();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The value returned by the resize helper is stored back in buttonResized for later
            // loads.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void fillEnderecoByAreaEntrega(AreaEntrega areaEntrega)
        {
            this.txtUF.EditValue = areaEntrega.UF;
            this.txtCidade.EditValue = areaEntrega.Cidade;
            this.cbBairro.EditValue = areaEntrega.Bairro;
        }
        /// <summary>
        /// Reloads every delivery area. The district combo's source is their Bairro names.
        /// listAreaEntrega is also what callAddAreaEntrega searches for an existing fee.
        /// </summary>
        private void refreshCbAreaEntrega()
        {
            listAreaEntrega = AreaEntregaBLL.list();
            this.cbBairro.ItemsSource = listAreaEntrega.Select(i => i.Bairro).ToList();
            this.cbBairro.RefreshData();
        }
        /// <summary>
        /// Needs a district. An area that matches on district, city and state passes its current
        /// fee to the fee dialog. With no match, a new AreaEntrega supplies the default fee.
        /// </summary>
        public void callAddAreaEntrega()
        {
            try
            {
                var bairro = this.cbBairro.DisplayText;
                var cidade = this.txtCidade.DisplayText;
                var uf = this.txtUF.DisplayText;

                if (bairro.isEmpty())
                    throw new Exception("Selecione o bairro");

                var areaEntrega = listAreaEntrega.Where(i => i.Bairro.Equals(bairro) && i.Cidade.Equals(cidade) && i.UF.Equals(uf)).FirstOrDefault() ?? new AreaEntrega();
                using (var InformarTaxaEntregaUI = new InformarTaxaEntregaUI(areaEntrega.Valor))
                {
                    InformarTaxaEntregaUI.ShowDialog();

                    // Only a confirmed dialog creates the area if it is missing. The combo is then
                    // refreshed and the address fields are filled from the area that was returned.
                    if (InformarTaxaEntregaUI?.DialogResult == true)
                    {
                        decimal valorTaxaEntrega = InformarTaxaEntregaUI != null ? InformarTaxaEntregaUI.valorTaxaEntrega : 0;

                        var create = AreaEntregaBLL.createNewAreaEntregaIfNotExists(uf, cidade, bairro, valorTaxaEntrega);
                        refreshCbAreaEntrega();
                        fillEnderecoByAreaEntrega(create);
                    }
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnInsertAreaEntrega_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // enableEdicaoAreaEntrega skips the permission check. Without permission, the
                // current client is kept on principal so the delivery client is still known after
                // the credential prompt.
                if (enableEdicaoAreaEntrega || CommonBLL.valPermissao(Tela.AreaEntrega, BLL.Tipo.Insert, Login.get.User))
                    callAddAreaEntrega();
                else
                {
                    principal.clienteDelivery = selCliente;
                    principal.callInputUserAndPassword("Editar Área de Entrega", TIPO_INPUT.CADASTRAR_AREA_ENTREGA, Tela.AreaEntrega, BLL.Tipo.Insert);
                }

            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void cbBairro_KeyDown(object sender, KeyEventArgs e)
        {
            // The numeric keypad plus key opens the add-area flow from the district combo.
            if (e.Key.Equals(Key.Add))
            {
                e.Handled = true;
                callAddAreaEntrega();
            }
        }



        private void cbFields_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            fillFieldsForSearch();
        }

        /// <summary>
        /// Requires at least a selected value. It turns the combo's integer values into
        /// FieldsForSearch entries for the search.
        /// </summary>
        private void fillFieldsForSearch()
        {
            try
            {
                object searchCriteriaCb = this.cbFields.EditValue;
                if (searchCriteriaCb == null) throw new ExceptionFP("Informe o campo");

                listFields = cbFields.getIntValues().Cast<FieldsForSearch>().ToList();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void fillCbFields()
        {
            try
            {
                var cbSource = this.cbFields.Items;

                // Every FieldsForSearch value becomes an item with its description as text and its
                // integer as value. All items are selected by default.
                var itens = Enum.GetValues(typeof(FieldsForSearch)).OfType<FieldsForSearch>().ToList().Select(i => new ItemCombobox() { Text = i.toStringDescription(), Value = i.toInt().ToString() }).ToArray();
                cbSource.AddRange(itens);
                this.cbFields.SelectAllItems();

                // Se existir algum campo configurado, seleciona somente esses campos na combo
                if (buscaProdutosConfig.FieldsForSearch.Any())
                {
                    this.cbFields.SelectedItems.Clear();
                    // Configured fields replace the default selection of all items.
                    cbFields.selectIndexFromStringValues(buscaProdutosConfig.FieldsForSearch.ConvertAll<string>(i => i.ToString()));
                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void btnSuperBusca_Click(object sender, RoutedEventArgs e)
        {
            superBuscaOpenWindow();
        }

        /// <summary>
        /// Refreshes the chosen fields and takes the search text, or an empty string when the box
        /// is empty. It then opens the super search modally. The product grid is updated after the
        /// window closes, whatever the outcome.
        /// </summary>
        private void superBuscaOpenWindow()
        {
            fillFieldsForSearch();
            this.searchCriteria = this.txtBuscar.getStringValue().isNotEmpty() ? this.txtBuscar.EditValue.ToString() : string.Empty;

            try
            {
                using (ProdutoSearchUISuperBusca produtoSearchUI = new ProdutoSearchUISuperBusca(superBuscaProdutoParameter))
                {
                    produtoSearchUI.ShowDialog();

                    updateGridProdutos();

                }
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }
    }
}
