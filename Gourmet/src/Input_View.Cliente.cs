/*
 * Holds the customer part of a shared input panel, which switches between a customer search grid
 * and a customer form and sends the Confirm button to a different action for each input mode
 * (Tipo). A search, a typed-in new customer or an edit of the selected one ends with the result in
 * selCliente and a call to principal.confirmAndCloseInput. Failures are reported through
 * principal.setResult rather than thrown to the caller. The same file also handles the yes/no
 * answer, reading a weight from the scale, CPF/CNPJ masks, and looking up a CNPJ or IE in the
 * public tax registries.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using MibeVio;
using Entity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Util.Exceptions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Util.Extensions;
using Entity.Configs;
using Entity.Enumerators;
using BLL.ReceitaWs;
using Util.CustomClasses;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Input_View.xaml
    /// </summary>
    public partial class Input_View
    {
        private void btnAddCliente_Click(object sender, RoutedEventArgs e)
        {
            // When text was already typed in the search box, the form does not open yet: the text
            // is selected and the panel that offers to use it as name or phone is shown. With an
            // empty search box the registration form opens at once, with the purpose taken from
            // the input mode.
            if (txtBuscar.EditValue != null && !String.IsNullOrWhiteSpace(txtBuscar.EditValue.ToString()))
            {
                txtBuscar.SelectAll();
                layUsarComo.Visibility = Visibility.Visible;
            }
            else
                new InputView.CadastrarClienteUI(principal, this, getFinalidade());
        }
        /// <summary>
        /// Maps the input mode to the purpose of the registration form. Both delivery search modes
        /// give DEFINIR_DELIVERY, the credit search gives GERAR_CREDITO, and any other mode, e.g.
        /// plain SEARCH_CLIENTE, keeps SOMENTE_CADASTRO.
        /// </summary>
        private InputView.CadastrarClienteUI.FINALIDADE getFinalidade()
        {
            InputView.CadastrarClienteUI.FINALIDADE finalidade = InputView.CadastrarClienteUI.FINALIDADE.SOMENTE_CADASTRO;
            var tiposSetarDelivery = new List<TIPO_INPUT>() { TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY, TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY};
            if (tiposSetarDelivery.Contains(this.Tipo))
                finalidade = InputView.CadastrarClienteUI.FINALIDADE.DEFINIR_DELIVERY;
            else if (this.Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO))
                finalidade = InputView.CadastrarClienteUI.FINALIDADE.GERAR_CREDITO;
            return finalidade;
        }
        private void btnUsarComoNome_Click(object sender, EventArgs e) =>
            setUsarComo(InputView.CadastrarClienteUI.USAR_COMO.NOME);
        private void btnUsarComoFone_Click(object sender, EventArgs e) =>
            setUsarComo(InputView.CadastrarClienteUI.USAR_COMO.TELEFONE);
        private void btnSearchCliente_Click(object sender, RoutedEventArgs e) => showSearchCliente();
        private void btnVoltar_Click(object sender, RoutedEventArgs e) => principal.showLayoutTelas();
        private void btnSelecionar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();
        /// <summary>
        /// Both arrow buttons move the grid by five rows per click.
        /// </summary>
        private void btnItensUp_Click(object sender, RoutedEventArgs e) => tableView1.scrollUp(5);
        private void btnItensDown_Click(object sender, RoutedEventArgs e) => tableView1.scrollDown(5);
        // Yes/no panel: the answer is kept under both names that its readers use (simNaoInformado for the
        // delivery cancel, tipoAdicionalSelecionado COM/SEM for the additional), then the input is confirmed.
        private void btnSim_Click(object sender, EventArgs e) => confirmSimNao(Util.Enumerators.SimNao.Sim, Adicional.TIPO_ADICIONAL.COM);
        private void btnNao_Click(object sender, EventArgs e) => confirmSimNao(Util.Enumerators.SimNao.Não, Adicional.TIPO_ADICIONAL.SEM);
        private void confirmSimNao(Util.Enumerators.SimNao resposta, Adicional.TIPO_ADICIONAL tipoAdicional)
        {
            simNaoInformado = resposta;
            tipoAdicionalSelecionado = tipoAdicional.toInt();
            principal.confirmAndCloseInput();
        }
        /// <summary>
        /// No configured scale is treated as an error, so the user gets a message instead of a null
        /// dereference. Any error from Read is shown the same way and leaves the value in spinEdit
        /// unchanged.
        /// </summary>
        private void btnLerPesoBalanca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (balanca == null)
                    throw new ExceptionFP("Balança não configurada");
                spinEdit.EditValue = balanca.Read();
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// The result area is cleared first so that only this attempt's error is shown. A
        /// validation error on the numeric editor stops the confirm with no message, since the
        /// editor already marks the field.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (this.spinEdit.HasValidationError)
                    return;

                switch (Tipo)
                {
                    case TIPO_INPUT.SEARCH_CLIENTE:
                    case TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY:
                        // In the two search modes the form either creates a new customer or saves
                        // changes to the one picked from the grid, depending on
                        // enableUpdateCliente.
                        if (!enableUpdateCliente)
                            addCliente(false);
                        else
                            updateCliente();
                        break;
                    case TIPO_INPUT.EDITAR_CLI_FOR:
                    case TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY:
                    case TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY:
                    case TIPO_INPUT.EDITAR_CLI_FOR_GERAR_CREDITO:
                        updateCliente();
                        break;
                    case TIPO_INPUT.APLICA_DESCONTO_ITEM:
                    case TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO:
                        descontoUI.confirmForm();
                        principal.confirmAndCloseInput();
                        break;
                    case TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE:
                        credClienteUI.confirmForm(true);
                        principal.confirmAndCloseInput();
                        break;
                    case TIPO_INPUT.RETIRADA_COM_CONTA:
                        validGerarConta();
                        principal.confirmAndCloseInput();
                        break;
                    // Credit generation always creates a new customer here and never updates the
                    // selected one.
                    case TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO:
                        addCliente(false);
                        break;
                    case TIPO_INPUT.VERIFICA_OBS_CLIENTE:
                        new InputView.CadastrarClienteUI(principal, this, InputView.CadastrarClienteUI.FINALIDADE.DEFINIR_DELIVERY, cliente: selCliente);
                        break;
                    case TIPO_INPUT.RESERVA_MESA:
                        callAddReservaMesa();
                        break;
                    case TIPO_INPUT.LIBERA_RESERVA_MESA:
                        // A user who may delete table reservations frees the table at once. Anyone
                        // else is asked for the user and password of someone allowed, under a mode
                        // of its own for that follow-up.
                        if (CommonBLL.valPermissao(Tela.MesaReserva, BLL.Tipo.EXCLUIR, Login.get.User))
                            callLiberaReservaMesa(true);
                        else
                            principal.callInputUserAndPassword("Liberar reserva da mesa", TIPO_INPUT.LIBERA_PERMISSAO_FINALIZAR_RESERVA_MESA, Tela.MesaReserva, BLL.Tipo.EXCLUIR, false);
                        break;
                    case TIPO_INPUT.CADASTRAR_AREA_ENTREGA:
                        principal.confirmAndCloseInput();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// Declining the CPF confirms with a new, empty Cli_For as the selection rather than null.
        /// </summary>
        private void btnIgnorarCPF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                selCliente = new Cli_For();
                principal.confirmAndCloseInput();
            }
            catch (ExceptionFP fpEx) { principal.setResult(fpEx); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        /// <summary>
        /// Clears the customer's note and saves it with no registration validation. It then reopens
        /// the delivery edit of the same customer, so the cleared note shows.
        /// </summary>
        private void btnApagarObs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                selCliente.Obs = String.Empty;
                Cli_ForBLL.saveWithValidPermission(selCliente, Cli_For.VALIDACAO_CADASTRO_CLIENTE.NENHUMA);
                principal.callInputEditClienteToDelivery(selCliente, false);
            }
            catch (ExceptionFP fpEx) { principal.setResult(fpEx); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }
        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCbFisica();
        }

        /// <summary>
        /// The old mask is removed before the CPF mask (11 digits) is applied. The matching handler
        /// below does the same for the 14-digit CNPJ mask.
        /// </summary>
        private void rdbFisica_Checked(object sender, RoutedEventArgs e)
        {
            removeMaskCPF();
            txtEdit.Mask = "###.###.###-##";
            txtEdit.MaskType = MaskType.Simple;
            txtEdit.Focus();
        }

        private void rdbJuridica_Checked(object sender, RoutedEventArgs e)
        {
            removeMaskCPF();
            txtEdit.Mask = "##.###.###/####-##";
            txtEdit.MaskType = MaskType.Simple;
            txtEdit.Focus();
        }        
        /// <summary>
        /// The order matters here. showSearchCliente clears the form and reruns the search, so
        /// showFieldsCliente must come after it. The person type and document are set last, from
        /// the text typed in txtEdit.
        /// </summary>
        private void showCadastrarCliente()
        {
            try
            {
                this.TipoSearch = TIPO_SEARCH.CLIENTES;

                hideAllLayouts();
                showSearchLayout(false);
                showSearchCliente();
                showFieldsCliente();

                // If filterChar leaves 14 characters, the CNPJ length, the legal-entity type is
                // picked. Any other length picks the natural-person type.
                Extensions.selectIndexFromStringValue(cbFisica, (txtEdit.DisplayText.filterChar().Length == 14 ? Cli_For.FISICA_JURIDICA.JURIDICA : Cli_For.FISICA_JURIDICA.FISICA).toStringDescription());
                txtCNPJ.EditValue = txtEdit.DisplayText;
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Builds a new customer from the form with a fresh Guid and a "C" type. In bridge mode the
        /// code is 0, and validAddCliente skips its code checks in that mode. On success, the city
        /// record is loaded for the saved UF and city and the panel closes. Any error, including
        /// one from the validation, goes to setResult.
        /// </summary>
        private void addCliente(bool obrigaCNPJ)
        {
            try
            {
                selCliente = new Cli_For()
                {
                    Ide = Guid.NewGuid(),
                    Codigo = Login.get.ModoBridge ? 0 : Cli_ForBLL.nextCodigo(),
                    Nome = txtNome.Text,
                    Tipo = "C",
                    Endereco = txtEndereco.Text,
                    Numero = txtNum.Text,
                    Complemento = txtComplemento.Text,
                    Bairro = cbBairro.Text,
                    PontoReferencia = txtPontoReferencia.Text,
                    Cidade = txtCidade.Text,
                    UF = txtUF.Text,
                    CEP = txtCep.Text,
                    FisicaJuridica = ((ItemCombobox)cbFisica.SelectedItem).Value.ToString(),
                    CNPJ = txtCNPJ.Text,
                    Inscricao = txtInscricao.Text,
                    Tipo_IE = ((ItemCombobox)cbTipo_IE.SelectedItem).Value.ToString(),
                    Fone1 = txtFone.Text
                };
                validAddCliente();

                var finalidade = Cli_For.VALIDACAO_CADASTRO_CLIENTE.SOMENTE_CADASTRO;
                // Only a true obrigaCNPJ uses the stricter validation for adding to a table. Every
                // call in this file passes false.
                if (obrigaCNPJ)
                    finalidade = Cli_For.VALIDACAO_CADASTRO_CLIENTE.ADICIONAR_MESA;

                Cli_ForBLL.saveWithValidPermission(selCliente, finalidade);
                selCliente.Cidades = CidadesBLL.get(selCliente.UF, selCliente.Cidade);
                principal.confirmAndCloseInput();
            }
            catch (Exception ex) { principal.setResult(ex); }
        }
        /// <summary>
        /// Copies the form fields onto the already selected customer, so its Ide, Codigo and Tipo
        /// are kept. The result is validated, saved and its city record reloaded.
        /// </summary>
        private void updateCliente()
        {
            try
            {
                selCliente.Nome = txtNome.Text;
                selCliente.Fone1 = txtFone.Text;
                selCliente.Endereco = txtEndereco.Text;
                selCliente.Numero = txtNum.Text;
                selCliente.Complemento = txtComplemento.Text;
                selCliente.Bairro = cbBairro.Text;
                selCliente.PontoReferencia = txtPontoReferencia.Text;
                selCliente.Cidade = txtCidade.Text;
                selCliente.UF = txtUF.Text;
                selCliente.CEP = txtCep.Text;
                selCliente.CNPJ = txtCNPJ.Text;
                selCliente.Inscricao = txtInscricao.Text;
                selCliente.FisicaJuridica = ((ItemCombobox)cbFisica.SelectedItem ?? new ItemCombobox()).Value.ToString();

                validAddCliente();

                // The three delivery-related modes are saved with the delivery validation. Every
                // other mode uses the plain registration validation.
                var tiposValSpecial = new List<TIPO_INPUT> { TIPO_INPUT.SEARCH_EDIT_CLIENTE_FOR_DELIVERY, TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY, TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY };                
                Cli_ForBLL.saveWithValidPermission(selCliente, tiposValSpecial.Contains(Tipo) ? Cli_For.VALIDACAO_CADASTRO_CLIENTE.DEFINIR_DELIVERY : Cli_For.VALIDACAO_CADASTRO_CLIENTE.SOMENTE_CADASTRO);
                selCliente.Cidades = CidadesBLL.get(selCliente.UF, selCliente.Cidade);
                // The edited customer is also handed to the open quick-sale view, so the sale uses
                // the updated data.
                if (principal.vendaRapidaView != null)
                    principal.vendaRapidaView.selCliente = selCliente;
                principal.confirmAndCloseInput();
            }
            catch (Exception ex) { principal.setResult(ex); }
        }
        /// <summary>
        /// Shared by add and update, and throws an ExceptionFP message on the first rule that
        /// fails. The code checks apply only outside bridge mode. A missing name also puts the
        /// focus on the name box.
        /// </summary>
        private void validAddCliente()
        {
            if(String.IsNullOrEmpty(selCliente.Codigo.ToString()) && !Login.get.ModoBridge)
                throw new ExceptionFP("Código é obrigatório.");

            if (selCliente.Codigo < 1 && !Login.get.ModoBridge)
                throw new ExceptionFP("Código deve ser maior que 1.");

            if (String.IsNullOrEmpty(txtNome.Text))
            {
                txtNome.Focus();
                throw new ExceptionFP("Nome é obrigatório.");
            }

            if (String.IsNullOrWhiteSpace(selCliente.UF))
                throw new ExceptionFP("É obrigatório infomar a UF");

            // The delivery-area check runs only when the delivery fee is set to be charged from
            // the customer's registration. It checks against the current quick sale, or against an
            // empty Movimento when there is no quick-sale view.
            if (Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.PREENCHENDO_CLIENTE.toInt()))
                Cli_ForBLL.validAreaEntregaToAddCliente(principal?.vendaRapidaView?.selObject ?? new Movimento(), selCliente, true);
                
        }
        /// <summary>
        /// Switches the panel to form mode and loads selCliente into the fields. A missing
        /// selection becomes an empty Cli_For, so later code can rely on selCliente not being null.
        /// </summary>
        private void showFieldsCliente(bool editOnlyEndereco = false)
        {
            gridControl.Visibility = Visibility.Collapsed;
            layFieldsCliente.Visibility = Visibility.Visible;
            btnAddCliente.Visibility = Visibility.Collapsed;
            btnSearchCliente.Visibility = Visibility.Visible;
            btnSelecionar.Visibility = Visibility.Collapsed;
            btnConfirmar.Visibility = Visibility.Visible;
            btnEditar.Visibility = Visibility.Collapsed;
            layScroll.Visibility = Visibility.Collapsed;

            if (selCliente == null)
                selCliente = new Cli_For();

            txtNome.EditValue = selCliente.Nome;
            txtFone.EditValue = selCliente.getFormatFone1;
            txtEndereco.EditValue = selCliente.Endereco;
            txtNum.EditValue = selCliente.Numero;
            txtComplemento.EditValue = selCliente.Complemento;
            cbBairro.EditValue = selCliente.Bairro;
            txtPontoReferencia.EditValue = selCliente.PontoReferencia;
            txtCidade.EditValue = selCliente.Cidade;
            txtUF.EditValue = selCliente.UF;
            txtCep.EditValue = selCliente.CEP;
            cbFisica.selectIndexFromStringValue(selCliente.FisicaJuridica);
            fillCbFisica();
            txtCNPJ.EditValue = selCliente.CNPJ;
            txtInscricao.EditValue = selCliente.Inscricao;

            // A zero code, as on the empty Cli_For created above, gets the branch's city and UF as
            // defaults.
            if (selCliente.Codigo.Equals(0))
                fillCidadeEUfPadrao();

            // Address-only editing locks the identity fields: name, phone, CNPJ, IE and person
            // type.
            if (editOnlyEndereco)
                txtNome.IsEnabled = txtFone.IsEnabled = txtCNPJ.IsEnabled = txtInscricao.IsEnabled = cbFisica.IsEnabled = false;

            refreshCbAreaEntrega();

            // The focus is set at Background priority, after the layout changes above have been
            // processed, so the newly visible control can take it.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                if(!editOnlyEndereco)
                    cbFisica.Focus();
                else
                    txtEndereco.Focus();
            }));            
        }

        private void fillCidadeEUfPadrao()
        {
            try
            {
                txtCidade.Text = Login.get.Filial.Cidade;
                txtUF.Text = Login.get.Filial.UF;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Only non-empty values from the lookup overwrite the form, so a field the registry leaves
        /// blank keeps what the user typed.
        /// </summary>
        private void fillFormDadosReceita(Cli_For obj)
        {
            if (obj.Nome.isNotEmpty())
                txtNome.EditValue = obj.Nome;
            if (obj.Endereco.isNotEmpty())
                txtEndereco.EditValue = obj.Endereco;
            if (obj.Numero.isNotEmpty())
                txtNum.EditValue = obj.Numero;
            if (obj.Complemento.isNotEmpty())
                txtComplemento.EditValue = obj.Complemento;
            if (obj.Bairro.isNotEmpty())
                cbBairro.EditValue = obj.Bairro;
            if (obj.Cidade.isNotEmpty())
                txtCidade.EditValue = obj.Cidade;
            if (obj.UF.isNotEmpty())
                txtUF.EditValue = obj.UF;
            if (obj.Fone1.isNotEmpty())
                txtFone.EditValue = obj.Fone1;
            if (obj.CEP.isNotEmpty())
                txtCep.EditValue = obj.CEP;
            if (obj.Inscricao.isNotEmpty())
                txtInscricao.EditValue = obj.Inscricao;
        }

        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                // An empty document only moves the focus back to the box, at ContextIdle, and
                // nothing is looked up.
                if (txtCNPJ.DisplayText.isEmpty())
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        txtCNPJ.Focus();
                    }));
                    return;
                }

                // A natural-person CPF has no web service here. Its digits are copied to the
                // clipboard and the public CPF lookup page opens in the browser for the user to
                // paste them. A CNPJ is fetched through ReceitaWsBLL behind a splash screen.
                if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
                {
                    Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                    Process.Start("https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                }
                else
                {
                    DXSplashScreen.Show<MibeVio.SplashScreen_View>(startupLocation: System.Windows.WindowStartupLocation.CenterScreen);
                    fillFormDadosReceita(ReceitaWsBLL.getDadosCliente(txtCNPJ.DisplayText));
                    if (DXSplashScreen.IsActive)
                        DXSplashScreen.Close();
                }
            }
            catch (Exception ex) 
            {
                // The splash may still be open when the lookup throws, so it is closed here as
                // well as on the success path.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                principal.setResult(ex.getCompleteExceptionMessage());
            }
        }

        private void BtnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteCnpjReceita();
        }

        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                if (txtCNPJ.DisplayText.isEmpty())
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        txtCNPJ.Focus();
                    }));
                    return;
                }                

                // Validation runs first, so if it throws, nothing is copied or opened and the
                // message goes to setResult.
                ReceitaWsBLL.isValidInformacaoIeSintegra(txtCNPJ.DisplayText, txtUF.DisplayText);
                Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                // The UF text must match a SintegraUrl member name, or Enum.Parse throws and the
                // catch reports it. The member's description gives the address that is opened.
                Process.Start(((SintegraUrl)Enum.Parse(typeof(SintegraUrl), txtUF.DisplayText)).toStringDescription());
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getCompleteExceptionMessage());
            }
        }

        private void BtnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteIeSefaz();
        }

        #region Search Cliente       

        /// <summary>
        /// Switches back to grid mode, wipes the form (city and UF go back to the branch defaults)
        /// and reruns the search with the current criteria.
        /// </summary>
        private void showSearchCliente()
        {
            gridControl.Visibility = Visibility.Visible;
            btnAddCliente.Visibility = Visibility.Visible;
            btnSearchCliente.Visibility = Visibility.Collapsed;
            layFieldsCliente.Visibility = Visibility.Collapsed;
            layUsarComo.Visibility = Visibility.Collapsed;
            cbTipo_IE.Visibility = Visibility.Collapsed;
            layScroll.Visibility = Visibility.Visible;

            btnSelecionar.Visibility = btnEditar.Visibility = Visibility.Visible;            
            btnConfirmar.Visibility = btnSuperBusca.Visibility = Visibility.Collapsed;

            clearCliente();
            callBuscar();
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { txtBuscar.Focus(); }));
        }

        /// <summary>
        /// The product search remembers its criteria across openings. Empty criteria restore
        /// Login.get.Last_Search_Prod into the box, and non-empty criteria are stored there
        /// instead.
        /// </summary>
        private void showSearchProduto()
        {
            gridControl.Visibility = Visibility.Visible;
            btnAddCliente.Visibility = Visibility.Collapsed;
            btnSearchCliente.Visibility = Visibility.Collapsed;
            layFieldsCliente.Visibility = Visibility.Collapsed;
            layUsarComo.Visibility = Visibility.Collapsed;
            cbTipo_IE.Visibility = Visibility.Collapsed;            

            btnSelecionar.Visibility = btnSuperBusca.Visibility = Visibility.Visible;            
            btnConfirmar.Visibility = Visibility.Collapsed;            
            
            this.cbFields.Visibility = Visibility.Visible;
        
            fillCbFields();
            fillFieldsForSearch();

            if (String.IsNullOrEmpty(this.searchCriteria))
            {
                this.searchCriteria = Login.get.Last_Search_Prod;
                txtBuscar.Text = this.searchCriteria;
            }
            else
                Login.get.Last_Search_Prod = this.searchCriteria;

            callBuscar();
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { txtBuscar.Focus(); }));
        }

        /// <summary>
        /// Reuses the customer search layout and then hides Add and Edit, since those buttons act
        /// only on customers.
        /// </summary>
        private void showSearchFornecedorOuPlanoContas()
        {
            showSearchCliente();

            btnAddCliente.Visibility = Visibility.Collapsed;
            btnEditar.Visibility = Visibility.Collapsed;
        }

        private void callBuscarClientes() =>
            updateGrid(Cli_For.TIPO.C);

        /// <summary>
        /// Exactly one selected row is required. Zero or several rows both raise the same message.
        /// </summary>
        private void validSelectedRow()
        {
            if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro");
        }

        /// <summary>
        /// The customer is reloaded by the Ide of the selected row. In the delivery search, a
        /// customer with a note first goes to the note prompt. Otherwise, outside credit
        /// generation, the delivery search or a current quick sale that is a delivery opens the
        /// form to confirm the delivery data. Any other case confirms at once.
        /// </summary>
        private void selectRowCliente()
        {
            try
            {
                validSelectedRow();
                var cliOuForIde = gridControl.getStringValueFromSelectedItem("Ide").toGuid();

                selCliente = Cli_ForBLL.get(cliOuForIde);
                if(Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY) && selCliente.Obs.isNotEmpty())
                    principal.callInputObsParaCliente(false);
                else if (!Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO) && (Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY) || (principal.vendaRapidaView != null && !principal.vendaRapidaView.selObject.isNotDelivery())))
                    new InputView.CadastrarClienteUI(principal, this, InputView.CadastrarClienteUI.FINALIDADE.DEFINIR_DELIVERY, cliente: selCliente);
                else
                    principal.confirmAndCloseInput();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Resets the form for a new entry: the text fields are emptied, except city and UF, which
        /// get the branch values, and the first person type is selected.
        /// </summary>
        private void clearCliente()
        {
            txtNome.Text = String.Empty;
            txtFone.Text = String.Empty;
            txtEndereco.Text = String.Empty;
            txtNum.Text = String.Empty;
            txtComplemento.Text = String.Empty;
            cbBairro.Text = String.Empty;
            txtPontoReferencia.Text = String.Empty;
            txtCidade.Text = Login.get.Filial.Cidade;
            txtUF.Text = Login.get.Filial.UF;
            txtCep.Text = String.Empty;
            txtCNPJ.Text = String.Empty;
            txtInscricao.Text = String.Empty;
            cbFisica.SelectedIndex = 0;
        }
        private void SearchCep_Click(object sender, RoutedEventArgs e) => searchEnderecoByCep();

        #endregion
    }
}
