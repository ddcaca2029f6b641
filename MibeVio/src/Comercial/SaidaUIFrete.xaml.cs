/*
 * Edits the freight and transport data of a Movimento in a modal window: carrier, vehicle,
 * volumes, weights, freight type and value, delivery and billing addresses, and the receiving
 * contact. The constructor deep-clones the movimento and fills the controls from it. Edits stay in
 * the controls and in the private address and recebedor fields until saveForm validates them,
 * writes them back to the clone and recalculates item freight. The carrier mode combo drives
 * fillTranspRealizado, which prefills or unlocks the carrier fields from the branch, the customer,
 * a searched carrier or manual entry. Saving (button or F2) closes with DialogResult true, and the
 * caller reads the result from the public movimento and transportadoraFixada fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using MibeVio.CRM.PessoaUIs.EnderoPessoaUIs;
using MibeVio.Estoque.EntradaUIs;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using Entity.Configs;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUIFrete : ThemedWindow
    {
        /// <summary>
        /// The deep clone being edited; after a successful save or the freight finance dialog it
        /// holds the result for the caller.
        /// </summary>
        public Movimento movimento = new Movimento();
        /// <summary>
        /// Set only by fixarFrete, just before saving, so the caller can tell a plain save from a
        /// save with the freight fixed.
        /// </summary>
        public bool transportadoraFixada = false;
        /// <summary>
        /// Passed to calcFreteItens in saveForm.
        /// </summary>
        public bool skipCalcImposto = false;
        /// <summary>
        /// Loaded in the constructor and used only by financeiroFrete, for validation and for the
        /// two cost flags passed to the payment screen.
        /// </summary>
        public Entrada_Config configTela = new Entrada_Config();
        /// <summary>
        /// Delivery address, billing address and receiving contact are kept apart from movimento
        /// while the window is open and are copied into it only in saveForm.
        /// </summary>
        EnderecoPessoa enderecoEntrega = new EnderecoPessoa();
        EnderecoPessoa enderecoCobranca = new EnderecoPessoa();
        Cli_For_Contato recebedor = new Cli_For_Contato();
        /// <summary>
        /// Only a search result from biEscolherVeiculo_ItemClick lands here; its data reaches
        /// movimento only through the plate text fields.
        /// </summary>
        Veiculo veiculo = new Veiculo();

        /// <summary>
        /// Gives SelectAll a delegate type so the method group can be passed to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// The optional flags control whether the Fixar and Financeiro buttons appear and whether
        /// calcFreteItens skips the tax step.
        /// </summary>
        public SaidaUIFrete(Movimento movimento, bool showBotaoFixar = false, bool skipCalcImposto = false, bool showBotaoFinanceiroFrete = false)
        {
            // Runs before any UI is built or any field is copied.
            BLL.MovimentoBLL.isValidOperacoesBridge(movimento, false);

            // The theme is applied before InitializeComponent so the controls are created with the
            // user's theme.
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            bStatus.Content = string.Empty;
            // Both optional buttons stay hidden for an effectivated movimento, whatever the flags
            // say.
            biFixar.IsVisible = showBotaoFixar && !movimento.Efetivado;
            biFinanceiro.IsVisible = showBotaoFinanceiroFrete && !movimento.Efetivado;
            this.skipCalcImposto = skipCalcImposto;

            // Only the clone is edited, so the caller's object keeps its values if the window is
            // cancelled.
            this.movimento = Util.CustomClasses.Converter.deepClone<Movimento>(movimento);
            // The addresses and the recebedor are read from the argument, not from the clone.
            enderecoEntrega = movimento.EnderecoEntrega;
            enderecoCobranca = movimento.EnderecoCobranca;
            recebedor = movimento.Recebedor;
            // fillTranspRealizado runs before fillForm, so fillForm's stored values overwrite the
            // mode defaults it puts in the fields.
            fillTranspRealizado();
            fillForm();
            // The screen config is loaded after the form is filled and is needed only when the
            // freight finance action runs.
            configTela = BLL.Configs.Entrada_ConfigBLL.get();

            // A class handler reaches every TextEdit in the application, not only this window's.
            // BeginInvoke defers SelectAll until focus handling is done, so the whole text ends up
            // selected on focus.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
                new RoutedEventHandler((s, e) => ((TextEdit)s).Dispatcher.BeginInvoke((SimpleDelegate)((TextEdit)s).SelectAll)));
        }

        /// <summary>
        /// The Down arrow in the carrier code field opens the carrier search, as the search button
        /// does.
        /// </summary>
        private void txtTransportadora_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCliente();
        }

        /// <summary>
        /// Leaving the code field looks up the carrier by the typed code and refills all carrier
        /// fields from the result.
        /// </summary>
        private void txtTransportadora_LostFocus(object sender, RoutedEventArgs e)
        {
            fillTransportadora(BLL.Cli_ForBLL.get(txtTransportadora.getLongValue()));
        }

        private void searchTransportadora_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente();
        }

        /// <summary>
        /// The search opens pre-filtered by the code field's text and limited to carrier-type
        /// records. Its selectedObject is used when it closes, whatever the dialog result; the
        /// using block disposes the search afterwards.
        /// </summary>
        private void callSearchCliente()
        {
            using (CRM.Cliente_SearchUI search = new CRM.Cliente_SearchUI(txtTransportadora.DisplayText,
                    Cli_For.TIPO.TRANSPORTADORA, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.TODOS))
            {
                search.ShowDialog();
                fillTransportadora(search.selectedObject);
            }
        }

        /// <summary>
        /// Copies every stored freight value from movimento into the controls, then locks the
        /// fields that the customer record already determines.
        /// </summary>
        private void fillForm()
        {
            // The carrier mode is selected before any field is written, so any reset it triggers
            // comes before the stored values below.
            cbeTransportadoPor.selectIndexFromStringValue(movimento.Transp_Por);
            txtTransportadora.EditValue = movimento.Transportadora_ID.ToString();
            txtTransportadoraNome.EditValue = movimento.Transp_Nome;
            // fillCbeTransportadoraFisicaJuridica clears the CNPJ and sets a default IE type, so
            // the stored CNPJ and IE type must be written after it.
            cbeTransportadoraFisicaJuridica.selectIndexFromStringValue(movimento.Transp_Fisica_Juridica);
            fillCbeTransportadoraFisicaJuridica();
            txtTransportadoraCnpj.EditValue = movimento.Transp_CNPJ;
            // Changing the IE type clears the IE field (cbTransp_Tipo_IE_SelectedIndexChanged), so
            // the IE value is written after the type.
            cbeTransportadoraTipoInscricaoEstadual.selectIndexFromStringValue(movimento.Transp_Tipo_IE);
            txtTransportadoraInscricaoEstadual.EditValue = movimento.Transp_IE;

            txtTransportadoraLogradouro.EditValue = movimento.Transp_Endereco;
            txtTransportadoraNumero.EditValue = movimento.Transp_Numero;
            txtTransportadoraComplemento.EditValue = movimento.Transp_Complemento;
            txtTransportadoraBairro.EditValue = movimento.Transp_Bairro;
            txtTransportadoraCidade.EditValue = movimento.Transp_Cidade;
            txtTransportadoraUf.EditValue = movimento.Transp_UF;
            txtTransportadoraCep.EditValue = movimento.TransportadoraCep;
            cbeFreteTipo.selectIndexFromIntValue(movimento.Frete_Tipo);
            txtTransportadoraPesoBruto.EditValue = movimento.Peso_Bruto;
            txtTransportadoraPesoLiquido.EditValue = movimento.Peso_Liquido;
            txtTransportadoraQtde.EditValue = movimento.Transp_Qtde;
            txtTransportadoraEspecie.EditValue = movimento.Transp_Especie;
            txtTransportadoraMarca.EditValue = movimento.Transp_Marca;
            txtTransportadoraNumeracao.EditValue = movimento.Transp_Numeracao;
            txtTransportadoraPlaca.EditValue = movimento.Transp_Placa;
            txtTransportadoraPlacaUf.EditValue = movimento.Transp_Placa_UF;
            txtTransportadoraRntc.EditValue = movimento.Transp_RNTC;
            txtDataSaida.EditValue = movimento.getData_Saida;
            txtValorFrete.EditValue = movimento.Valor_Frete;

            // An effectivated movimento hides the action and save/cancel groups, leaving the
            // window as a read-only view.
            rpgFuncoes.IsVisible = rpgSelecionarOuCancelar.IsVisible = !movimento.Efetivado;

            // Freight type can be changed only when isSemFrete holds for the customer.
            cbeFreteTipo.IsEnabled = movimento.Cli_For.isSemFrete();
            // Freight value is editable only when the customer has neither a fixed freight value
            // nor a freight percentage; for example Frete_Valor 0 and Frete_Perc 5 locks it.
            txtValorFrete.IsEnabled = movimento.Cli_For.Frete_Valor.isZero() && movimento.Cli_For.Frete_Perc.isZero();
            // Each plate field stays editable only while the customer's vehicle lacks that value.
            txtTransportadoraPlaca.IsEnabled = movimento.Cli_For.Veiculo.Placa.isEmpty();
            txtTransportadoraPlacaUf.IsEnabled = movimento.Cli_For.Veiculo.Placa_UF.isEmpty();
            txtTransportadoraRntc.IsEnabled = movimento.Cli_For.Veiculo.RNTC.isEmpty();

            fillEnderecoEntrega();
            fillEnderecoCobranca();
            fillRecebedor();
        }

        /// <summary>
        /// Fills the carrier fields from a Cli_For record. The carrier mode is left unchanged.
        /// </summary>
        private void fillTransportadora(Cli_For transportadora)
        {
            // A code of 0 shows as an empty field rather than "0".
            txtTransportadora.EditValue = transportadora.Codigo.emptyIfZero();
            txtTransportadoraNome.EditValue = transportadora.Nome;

            txtTransportadoraLogradouro.EditValue = transportadora.Endereco;
            txtTransportadoraNumero.EditValue = transportadora.Numero;
            txtTransportadoraComplemento.EditValue = transportadora.Complemento;
            cbeTransportadoraFisicaJuridica.selectIndexFromStringValue(transportadora.FisicaJuridica);
            txtTransportadoraCnpj.EditValue = transportadora.CNPJ;
            // The IE type is set before the IE number, because a type change clears the number.
            cbeTransportadoraTipoInscricaoEstadual.selectIndexFromStringValue(transportadora.Tipo_IE);
            txtTransportadoraInscricaoEstadual.EditValue = transportadora.Inscricao;
            txtTransportadoraBairro.EditValue = transportadora.Bairro;
            txtTransportadoraCidade.EditValue = transportadora.Cidade;
            txtTransportadoraUf.EditValue = transportadora.UF;
            txtTransportadoraCep.EditValue = transportadora.CEP;

            // Vehicle data is copied only when the carrier has a linked vehicle; otherwise the
            // plate, plate UF and RNTC already on screen are kept.
            if (transportadora.Veiculo__Ide.isNotEmpty()) 
            {
                // The plate is upper-cased and stripped of special characters other than the dot.
                txtTransportadoraPlaca.EditValue = transportadora.Veiculo.Placa.ToUpper().removeCaracteresEspeciaisExcetoPonto();
                txtTransportadoraPlacaUf.EditValue = transportadora.Veiculo.Placa_UF.ToUpper();
                txtTransportadoraRntc.EditValue = transportadora.Veiculo.RNTC;
            }
        }

        /// <summary>
        /// Writes the controls back into movimento. Callers wrap it in try/catch and show any
        /// exception in the status bar.
        /// </summary>
        private void saveForm()
        {

            // Weights and plate are validated before any field is written to movimento.
            BLL.MovimentoBLL.validSaveFrete(movimento, txtTransportadoraPesoBruto.getDecimalValue(), txtTransportadoraPesoLiquido.getDecimalValue(),
                txtTransportadoraPlaca.DisplayText, txtTransportadoraPlacaUf.DisplayText);

            movimento.Transp_Por = cbeTransportadoPor.getStringValue();
            movimento.Transportadora_ID = txtTransportadora.getLongValue();
            movimento.Transp_Nome = txtTransportadoraNome.DisplayText;

            movimento.Transp_Fisica_Juridica = cbeTransportadoraFisicaJuridica.getStringValue();
            movimento.Transp_CNPJ = txtTransportadoraCnpj.DisplayText;
            movimento.Transp_Tipo_IE = cbeTransportadoraTipoInscricaoEstadual.getStringValue();
            movimento.Transp_IE = txtTransportadoraInscricaoEstadual.DisplayText;

            movimento.Transp_Endereco = txtTransportadoraLogradouro.DisplayText;
            movimento.Transp_Numero = txtTransportadoraNumero.DisplayText;
            movimento.Transp_Complemento = txtTransportadoraComplemento.DisplayText;
            movimento.Transp_Bairro = txtTransportadoraBairro.DisplayText;
            movimento.Transp_Cidade = txtTransportadoraCidade.DisplayText;
            movimento.Transp_UF = txtTransportadoraUf.DisplayText;
            movimento.TransportadoraCep = txtTransportadoraCep.DisplayText;

            // The chosen freight type is stored both as Frete_Tipo and as Pagamento_Frete.
            movimento.Frete_Tipo = movimento.Pagamento_Frete = cbeFreteTipo.getIntValue();
            movimento.Peso_Bruto = txtTransportadoraPesoBruto.getDecimalValue();
            movimento.Peso_Liquido = txtTransportadoraPesoLiquido.getDecimalValue();
            movimento.Transp_Qtde = txtTransportadoraQtde.DisplayText;
            movimento.Transp_Especie = txtTransportadoraEspecie.DisplayText;
            movimento.Transp_Marca = txtTransportadoraMarca.DisplayText;
            movimento.Transp_Numeracao = txtTransportadoraNumeracao.DisplayText;
            // Plate and plate UF are stored upper-case whatever was typed or picked.
            movimento.Transp_Placa = txtTransportadoraPlaca.DisplayText.ToUpper();
            movimento.Transp_Placa_UF = txtTransportadoraPlacaUf.DisplayText.ToUpper();
            movimento.Transp_RNTC = txtTransportadoraRntc.DisplayText;
            movimento.Data_Saida = txtDataSaida.getDateTimeValue();
            movimento.Valor_Frete = txtValorFrete.getDecimalValue();

            // The held addresses and recebedor replace movimento's, including empty objects left
            // by the cancel buttons.
            movimento.EnderecoEntrega = enderecoEntrega;
            movimento.EnderecoCobranca = enderecoCobranca;
            movimento.Recebedor = recebedor;

            // Item freight is recalculated last, so it sees the new freight value, type and
            // weights.
            BLL.MovimentoBLL.calcFreteItens(movimento, skipCalcImposto, false);
        }

        private void cbTransp_Por_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTranspRealizado();
        }

        /// <summary>
        /// Sets the carrier fields for the selected "transported by" mode. It first locks every
        /// identity and address field, hides the code label and resets both combos, then each
        /// branch fills or clears the fields, and only OUTROS unlocks them.
        /// </summary>
        private void fillTranspRealizado()
        {
            txtTransportadoraNome.IsEnabled =
                txtTransportadoraLogradouro.IsEnabled =
                txtTransportadoraNumero.IsEnabled =
                txtTransportadoraComplemento.IsEnabled =
                cbeTransportadoraFisicaJuridica.IsEnabled =
                txtTransportadoraCnpj.IsEnabled =
                txtTransportadoraInscricaoEstadual.IsEnabled =
                txtTransportadoraBairro.IsEnabled =
                txtTransportadoraCidade.IsEnabled =
                txtTransportadoraUf.IsEnabled =
                txtTransportadoraCep.IsEnabled = false;
            lblTransportadora.Visibility = System.Windows.Visibility.Collapsed;
            cbeTransportadoraFisicaJuridica.SelectedIndex = cbeTransportadoraTipoInscricaoEstadual.SelectedIndex = 0;
            cbeTransportadoraTipoInscricaoEstadual.IsEnabled = false;

            // Own vehicle: the carrier is the branch (Filial) of the movimento, shown read-only
            // with no carrier code.
            if (cbeTransportadoPor.getStringValue().Equals(Movimento.TRANSPORTE_POR.NOSSO_VEICULO.toStringDescription()))
            {
                txtTransportadora.EditValue = string.Empty;
                lblTransportadora.Visibility = System.Windows.Visibility.Collapsed;
                txtTransportadoraNome.EditValue = movimento.Filial.Nome;

                txtTransportadoraLogradouro.EditValue = movimento.Filial.Endereco;
                txtTransportadoraNumero.EditValue = movimento.Filial.Num;
                txtTransportadoraComplemento.EditValue = movimento.Filial.Comp;
                // Index 1 is set before the CNPJ is written, because the person-type change clears
                // and re-masks the CNPJ field.
                cbeTransportadoraFisicaJuridica.SelectedIndex = 1;
                txtTransportadoraCnpj.EditValue = movimento.Filial.CNPJ;
                cbeTransportadoraTipoInscricaoEstadual.selectIndexFromStringValue(movimento.Filial.Tipo_IE);
                txtTransportadoraInscricaoEstadual.EditValue = movimento.Filial.Inscricao_Estadual;
                txtTransportadoraBairro.EditValue = movimento.Filial.Bairro;
                txtTransportadoraCidade.EditValue = movimento.Filial.Cidade;
                txtTransportadoraUf.EditValue = movimento.Filial.UF;
                txtTransportadoraCep.EditValue = movimento.Filial.CEP;
            }
            else if (cbeTransportadoPor.getStringValue().Equals(Movimento.TRANSPORTE_POR.EMITENTE.toStringDescription()))
            {
                txtTransportadora.EditValue = string.Empty;
                lblTransportadora.Visibility = System.Windows.Visibility.Collapsed;
                txtTransportadoraNome.EditValue = movimento.Cli_For.Nome;

                txtTransportadoraLogradouro.EditValue = movimento.Cli_For.Endereco;
                txtTransportadoraNumero.EditValue = movimento.Cli_For.Numero;
                txtTransportadoraComplemento.EditValue = movimento.Cli_For.Complemento;
                cbeTransportadoraFisicaJuridica.selectIndexFromStringValue(movimento.Cli_For.FisicaJuridica);
                txtTransportadoraCnpj.EditValue = movimento.Cli_For.CNPJ;
                cbeTransportadoraTipoInscricaoEstadual.selectIndexFromStringValue(movimento.Cli_For.Tipo_IE);
                txtTransportadoraInscricaoEstadual.EditValue = movimento.Cli_For.Inscricao;
                txtTransportadoraBairro.EditValue = movimento.Cli_For.Bairro;
                txtTransportadoraCidade.EditValue = movimento.Cli_For.Cidade;
                txtTransportadoraUf.EditValue = movimento.Cli_For.UF;
                txtTransportadoraCep.EditValue = movimento.Cli_For.CEP;
            }
            else if (cbeTransportadoPor.getStringValue().Equals(Movimento.TRANSPORTE_POR.CLIENTE_OU_FORNECEDOR.toStringDescription()))
            {
                lblTransportadora.Visibility = System.Windows.Visibility.Visible;
                cbeTransportadoraFisicaJuridica.SelectedIndex = 0;
                txtTransportadora.EditValue =
                    txtTransportadoraNome.EditValue =
                    txtTransportadoraLogradouro.EditValue =
                    txtTransportadoraNumero.EditValue =
                    txtTransportadoraComplemento.EditValue =
                    txtTransportadoraCnpj.EditValue =
                    txtTransportadoraInscricaoEstadual.EditValue =
                    txtTransportadoraBairro.EditValue =
                    txtTransportadoraCidade.EditValue =
                    txtTransportadoraUf.EditValue =
                    txtTransportadoraCep.EditValue =string.Empty;
            }
            else if (cbeTransportadoPor.getStringValue().Equals(Movimento.TRANSPORTE_POR.OUTROS.toStringDescription()))
            {
                lblTransportadora.Visibility = System.Windows.Visibility.Collapsed;
                cbeTransportadoraFisicaJuridica.SelectedIndex = 0;
                txtTransportadora.EditValue =
                    txtTransportadoraNome.EditValue =
                    txtTransportadoraLogradouro.EditValue =
                    txtTransportadoraNumero.EditValue =
                    txtTransportadoraComplemento.EditValue =
                    txtTransportadoraCnpj.EditValue =
                    txtTransportadoraInscricaoEstadual.EditValue =
                    txtTransportadoraBairro.EditValue =
                    txtTransportadoraCidade.EditValue =
                    txtTransportadoraUf.EditValue =
                    txtTransportadoraCep.EditValue = string.Empty;
                cbeTransportadoraTipoInscricaoEstadual.SelectedIndex = 0;
                cbeTransportadoraTipoInscricaoEstadual.IsEnabled = true;
                txtTransportadoraNome.IsEnabled =
                    txtTransportadoraLogradouro.IsEnabled =
                    txtTransportadoraNumero.IsEnabled =
                    txtTransportadoraComplemento.IsEnabled =
                    cbeTransportadoraFisicaJuridica.IsEnabled =
                    txtTransportadoraCnpj.IsEnabled =
                    txtTransportadoraInscricaoEstadual.IsEnabled =
                    txtTransportadoraBairro.IsEnabled =
                    txtTransportadoraCidade.IsEnabled =
                    txtTransportadoraUf.IsEnabled =
                    txtTransportadoraCep.IsEnabled = true;
            }
            else
            {
                lblTransportadora.Visibility = System.Windows.Visibility.Collapsed;
                cbeTransportadoraFisicaJuridica.SelectedIndex = 0;
                txtTransportadora.EditValue =
                    txtTransportadoraNome.EditValue =
                    txtTransportadoraLogradouro.EditValue =
                    txtTransportadoraNumero.EditValue =
                    txtTransportadoraComplemento.EditValue =
                    txtTransportadoraCnpj.EditValue =
                    txtTransportadoraInscricaoEstadual.EditValue =
                    txtTransportadoraBairro.EditValue =
                    txtTransportadoraCidade.EditValue =
                    txtTransportadoraUf.EditValue =
                    txtTransportadoraCep.EditValue = string.Empty;
            }
        }

        /// <summary>
        /// Any change of IE type clears the IE number. The number can be typed only for a
        /// CONTRIBUINTE type and only while the UF field is enabled, which within this window
        /// happens only in OUTROS mode.
        /// </summary>
        private void cbTransp_Tipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtTransportadoraInscricaoEstadual.EditValue = string.Empty;
            txtTransportadoraInscricaoEstadual.IsEnabled = 
                cbeTransportadoraTipoInscricaoEstadual.getStringValue().Equals(Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription()) &&
                txtTransportadoraUf.IsEnabled;
        }

        private void cbTransp_Fisica_Juridica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCbeTransportadoraFisicaJuridica();
        }

        /// <summary>
        /// Switches the document field between CPF and CNPJ. The text is cleared because the old
        /// digits would not fit the new mask: ###.###.###-## takes 11 digits and ##.###.###/####-##
        /// takes 14.
        /// </summary>
        private void fillCbeTransportadoraFisicaJuridica()
        {
            if (cbeTransportadoraFisicaJuridica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
            {
                lblCNPJ.Label = "CPF";
                txtTransportadoraCnpj.Text = string.Empty;
                txtTransportadoraCnpj.Mask = "###.###.###-##";
                // A physical person gets IE type index 2 and a legal entity gets index 1. Through
                // the IE type handler this also clears the IE number.
                cbeTransportadoraTipoInscricaoEstadual.SelectedIndex = 2;
            }
            else
            {
                lblCNPJ.Label = "CNPJ";
                txtTransportadoraCnpj.Text = string.Empty;
                txtTransportadoraCnpj.Mask = "##.###.###/####-##";
                cbeTransportadoraTipoInscricaoEstadual.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// The form is saved into movimento first, so the freight payment screen works on current
        /// values. The payment screen's selObject then replaces movimento, whatever that dialog
        /// returned. A failed save or validation shows the message and the payment screen is not
        /// opened.
        /// </summary>
        private void financeiroFrete()
        {
            try
            {
                saveForm();
                BLL.MovimentoBLL.validFinanceiroFrete(movimento, configTela);
                var form = new EntradaUI_Pagamento(movimento, Movimento_Financeiro.FINALIDADE.PAGAR_FRETE,
                             configTela.IgnorarDescontoCusto, configTela.AdicionarDifalAntecipacaoIcmsCusto);
                form.ShowDialog();
                movimento = form.selObject;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fills the volume quantity from the movimento's items. The BLL call both computes and
        /// validates it, so a failure shows in the status bar and the field is left as it was.
        /// </summary>
        private void getQtde_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtTransportadoraQtde.EditValue = BLL.MovimentoBLL.calculateAndValidQtdeItensMovimento(movimento);
                txtTransportadoraQtde.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fills the species field with the first sales unit found among the movimento's products.
        /// </summary>
        private void getEspecie_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtTransportadoraEspecie.Text = BLL.MovimentoBLL.getPrimeiraUnidadeVendaDoMovimentoProduto(movimento);
                txtTransportadoraEspecie.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Both weight buttons copy the movimento's item totals into the fields; these values are
        /// checked only later, by validSaveFrete.
        /// </summary>
        private void getPesoBruto_Click(object sender, RoutedEventArgs e)
        {
            txtTransportadoraPesoBruto.EditValue = movimento.getTotalPesoBruto;
        }

        private void getPesoLiquido_Click(object sender, RoutedEventArgs e)
        {
            txtTransportadoraPesoLiquido.EditValue = movimento.getTotalPesoLiquido;
        }

        private void SearchCep_Click(object sender, RoutedEventArgs e)
        {
            searchEnderecoByCep();
        }

        /// <summary>
        /// Looks up an address by CEP and fills the carrier address. When the CEP holds no digits,
        /// for example just the mask, the field is refocused and no lookup is made.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try
            {
                if (txtTransportadoraCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                {
                    txtTransportadoraCep.focusAndSelectAll();
                }
                else
                {
                    // The splash screen covers the lookup and is hidden both on error and in
                    // finally.
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(BLL.BuscaCep.EnderecoBLL.getEnderecoByCep(txtTransportadoraCep.DisplayText));
                }
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Copies street, complement, district, city and UF from the CEP lookup. The number is not
        /// part of the result, so focus moves to it when the result carries a CEP.
        /// </summary>
        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            txtTransportadoraLogradouro.EditValue = endereco.logradouro;
            txtTransportadoraComplemento.EditValue = endereco.complemento;
            txtTransportadoraBairro.EditValue = endereco.bairro;
            txtTransportadoraCidade.EditValue = endereco.localidade;
            txtTransportadoraUf.EditValue = endereco.uf;

            if(endereco.cep.isNotEmpty())
                txtTransportadoraNumero.Focus();
        }

        /// <summary>
        /// Saves and closes with DialogResult true. If saveForm throws, the window stays open with
        /// the message in the status bar.
        /// </summary>
        private void salvarForm()
        {
            try
            {
                saveForm();
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            salvarForm();
        }

        /// <summary>
        /// The flag is raised before saving and stays raised even if the save fails and the window
        /// stays open.
        /// </summary>
        private void fixarFrete()
        {
            transportadoraFixada = true;
            salvarForm();
        }

        private void biFixar_ItemClick(object sender, ItemClickEventArgs e)
        {
            fixarFrete();
        }

        private void biFinanceiro_ItemClick(object sender, ItemClickEventArgs e)
        {
            financeiroFrete();
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            fecharForm();
        }

        /// <summary>
        /// DialogResult false tells the caller to ignore movimento.
        /// </summary>
        private void fecharForm()
        {
            this.DialogResult = false;
            this.Close();
        }

        private void biEscolherEnderecoEntrega_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The search lists only delivery addresses of the movimento's customer. The choice
                // is applied only when the dialog returns true, so cancelling keeps the current
                // address.
                var form = new EnderecoPessoaUISearch(movimento.Cli_For, EnderecoPessoa.TIPO_ENDERECO.ENTREGA);
                form.Owner = this;
                if (form.ShowDialog().Value)
                {
                    enderecoEntrega = form.SelEndereco;
                    fillEnderecoEntrega();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the held delivery address. It reads only enderecoEntrega, so it is called after
        /// every change to that field.
        /// </summary>
        private void fillEnderecoEntrega()
        {
            txtDescricaoEntrega.EditValue = enderecoEntrega.Descricao;
            txtCepEntrega.EditValue = enderecoEntrega.Cep;
            txtLogradouroEntrega.EditValue = enderecoEntrega.Logradouro;
            txtNumeroEntrega.EditValue = enderecoEntrega.Numero;
            txtComplementoEntrega.EditValue = enderecoEntrega.Complemento;
            txtBairroEntrega.EditValue = enderecoEntrega.Bairro;
            txtReferenciaEntrega.EditValue = enderecoEntrega.PontoReferencia;
            txtCidadeEntrega.EditValue = enderecoEntrega.Cidade;
            txtUFEntrega.EditValue = enderecoEntrega.Uf;
        }

        private void biEscolherEnderecoCobranca_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Same flow as the delivery address, for the customer's billing addresses.
                var form = new EnderecoPessoaUISearch(movimento.Cli_For, EnderecoPessoa.TIPO_ENDERECO.COBRANCA);
                form.Owner = this;
                if (form.ShowDialog().Value)
                {
                    enderecoCobranca = form.SelEndereco;
                    fillEnderecoCobranca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillEnderecoCobranca()
        {
            txtDescricaoCobranca.EditValue = enderecoCobranca.Descricao;
            txtCepCobranca.EditValue = enderecoCobranca.Cep;
            txtLogradouroCobranca.EditValue = enderecoCobranca.Logradouro;
            txtNumeroCobranca.EditValue = enderecoCobranca.Numero;
            txtComplementoCobranca.EditValue = enderecoCobranca.Complemento;
            txtBairroCobranca.EditValue = enderecoCobranca.Bairro;
            txtReferenciaCobranca.EditValue = enderecoCobranca.PontoReferencia;
            txtCidadeCobranca.EditValue = enderecoCobranca.Cidade;
            txtUFCobranca.EditValue = enderecoCobranca.Uf;
        }

        /// <summary>
        /// Cancelling replaces the address with an empty EnderecoPessoa rather than null, so the
        /// fill methods and saveForm can still read its properties.
        /// </summary>
        private void biCancelarEnderecoEntrega_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                enderecoEntrega = new EnderecoPessoa();
                fillEnderecoEntrega();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biCancelarEnderecoCobranca_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                enderecoCobranca = new EnderecoPessoa();
                fillEnderecoCobranca();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Clears the recebedor with an empty contact, for the same reason as the address cancel
        /// buttons.
        /// </summary>
        private void biCancelarRecebedor_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                recebedor = new Cli_For_Contato();
                fillRecebedor();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Lists the customer's contacts and takes the search's selectedObject on close, whatever
        /// the dialog result.
        /// </summary>
        private void biEscolherRecebedor_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var form = new CRM.PessoaUIs.PessoaUIContatoSearch(movimento.Cli_For);
                form.Owner = this;
                form.ShowDialog();
                recebedor = form.selectedObject;
                fillRecebedor();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the recebedor. The labels follow its TipoFisicaOuJuridica: Nome/CPF/RG for a
        /// physical person, Razão/CNPJ/IE otherwise.
        /// </summary>
        private void fillRecebedor()
        {
            txtRecebedorRazao.EditValue = recebedor.Nome;
            txtRecebedorCnpj.EditValue = recebedor.Cnpj;
            txtRecebedorInscricaoEstadual.EditValue = recebedor.InscricaoEstadual;
            txtRecebedorFone.EditValue = recebedor.Telefone;
            txtRecebedorEmail.EditValue = recebedor.Email;

            if (recebedor.TipoFisicaOuJuridica.Equals(Cli_For.FISICA_JURIDICA.FISICA.toInt()))
            {
                lblRecebedorRazao.Label = "Nome";
                lblRecebedorCnpj.Label = "CPF";
                lblRecebedorInscricaoEstadual.Label = "RG";
            }
            else
            {
                lblRecebedorRazao.Label = "Razão";
                lblRecebedorCnpj.Label = "CNPJ";
                lblRecebedorInscricaoEstadual.Label = "IE";
            }
        }

        private void biEscolherVeiculo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Vehicle search starts with an empty filter; the selection is taken on close and
                // applied by fillVeiculo.
                var form = new VeiculoUI_Search(string.Empty);
                form.Owner = this;
                form.ShowDialog();
                veiculo = form.SelObject;
                fillVeiculo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillVeiculo()
        {
            // A vehicle without an Ide, such as an empty selection, leaves the plate fields as
            // they are.
            if (veiculo.Ide.isEmpty())
                return;

            txtTransportadoraPlaca.EditValue = veiculo.Placa;
            txtTransportadoraPlacaUf.EditValue = veiculo.Placa_UF;
            txtTransportadoraRntc.EditValue = veiculo.RNTC;

        }
        
        /// <summary>
        /// Keyboard shortcuts: Escape closes without setting DialogResult, so ShowDialog returns
        /// false; F2 saves and closes; F3 runs the freight finance action.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
            {
                this.Close();
            }
            else if (e.Key.Equals(Key.F2))
            {
                salvarForm();
            }
            else if (e.Key.Equals(Key.F3))
            {
                financeiroFrete();
            }
        }
    }
}
