/*
 * Lets the user register a customer, or edit one, and then sends them on to the next step of a
 * quick sale. The constructor loads an existing record, looks one up by CPF/CNPJ or starts a blank
 * one, and fills the form. CEP, CNPJ and state-registration lookups add data, and the user can
 * register delivery areas as bairro/city/UF with a fee. confirmForm checks permission, copies
 * every field into selCliFor and saves it. It then branches on FINALIDADE to plain registration,
 * delivery setup or credit generation, and a temporary permission release can re-enter the same
 * flow.
 */
using DevExpress.Xpf.Core;
using MibeVio;
using Entity;
using MibeVio.CRM.PessoaUIs.EnderoPessoaUIs;
using MibeVio.GeneralUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfKb.Controls;
using Util.Extensions;
using Entity.Configs;
using System.Windows.Threading;
using BLL;
using Entity.Enumerators;
using Theme = Entity.Enumerators.Theme;
using static Gourmet.InputView.LiberarPermissaoUI;

namespace Gourmet.InputView
{
    public partial class CadastrarClienteUI : UserControl
    {
        /// <summary>
        /// Host view that supplies the screen switching, the result/error messages and the
        /// quick-sale view that gets the saved customer.
        /// </summary>
        private Principal principal;
        /// <summary>
        /// Record being edited; confirmForm writes the form into it. It starts as the passed client
        /// or a new instance, and a CPF/CNPJ lookup in the constructor can replace it.
        /// </summary>
        private Cli_For selCliFor;
        /// <summary>
        /// Cached delivery areas behind cbBairro. The combo only holds bairro names, so later
        /// handlers look up city, UF and fee here by name.
        /// </summary>
        private List<AreaEntrega> listAreaEntrega = new List<AreaEntrega>();
        /// <summary>
        /// Most recent permission release. The customer save and the delivery-area insert both use
        /// it, and validPermissao only accepts it for the screen and operation it was opened for.
        /// </summary>
        private LiberarPermissaoUI liberaPermissao;
        private bool buttonResized = false;
        UserControl userControlPai;
        /// <summary>
        /// Validation mode passed to the save; the constructor sets it from finalidade and
        /// obrigaCpfOuCnpj.
        /// </summary>
        Cli_For.VALIDACAO_CADASTRO_CLIENTE tipoValidacao = Cli_For.VALIDACAO_CADASTRO_CLIENTE.APENAS_FISICA_JURIDICA;
        FINALIDADE finalidade = FINALIDADE.SOMENTE_CADASTRO;

        /// <summary>
        /// cpfOrCnpj preloads the document field and can trigger a lookup, and nomeOuFone goes to
        /// the field chosen by usarComo. With editOnlyEndereco set, the identity fields are locked.
        /// </summary>
        public CadastrarClienteUI(Principal principal, UserControl userControlPai, FINALIDADE finalidade, string cpfOrCnpj = "", USAR_COMO usarComo = USAR_COMO.NOME, string nomeOuFone = "", bool obrigaCpfOuCnpj = false, Cli_For cliente = null, bool editOnlyEndereco = false)
        {
            InitializeComponent();
            this.principal = principal;
            this.userControlPai = userControlPai;
            this.finalidade = finalidade;

            // Delivery always needs name and address, whatever obrigaCpfOuCnpj says. Otherwise the
            // flag picks NOME_CPF_CNPJ (true) or APENAS_FISICA_JURIDICA (false).
            if (finalidade.Equals(FINALIDADE.DEFINIR_DELIVERY))
                tipoValidacao = Cli_For.VALIDACAO_CADASTRO_CLIENTE.OBRIGA_NOME_ENDERECO;
            else
                tipoValidacao = obrigaCpfOuCnpj ? Cli_For.VALIDACAO_CADASTRO_CLIENTE.NOME_CPF_CNPJ : Cli_For.VALIDACAO_CADASTRO_CLIENTE.APENAS_FISICA_JURIDICA;

            btnEnderecoEntrega.Visibility = Visibility.Collapsed;
            changeTheme(Theme.DevExpressDarkStyle);
            selCliFor = cliente == null ? new Cli_For() : cliente;

            principal.configInputView(this);
            // Runs before fillFields because fillTipoPessoa clears txtCNPJ. The document value is
            // assigned after it so it survives.
            fillTipoPessoa();
            // The lookup only runs for a new record, so a passed client with an Ide is never
            // replaced by the lookup result.
            if (cpfOrCnpj.isNotEmpty() && selCliFor.Ide.isEmpty())
                selCliFor = BLL.Cli_ForBLL.getByCpfOrCnpj(cpfOrCnpj);
            
            // A document passed in takes priority over the one stored on the record.
            fillFields(cpfOrCnpj.isNotEmpty() ? cpfOrCnpj : selCliFor.getFormatCNPJ);

            // Runs after fillFields, so the prefilled name or phone overrides what the loaded
            // record had.
            if (nomeOuFone.isNotEmpty())
                setUsarComo(usarComo, nomeOuFone);

            fillAreaEntrega();
            if (editOnlyEndereco)
                enableOnlyEndereco();
            Extensions.criaTecladoAlpha(KeyboardAlpha);
            focusOnTextField();
        }

        /// <summary>
        /// Locks name, phone, document, IE/RG, person type and birth date, so only the address and
        /// delivery area can change.
        /// </summary>
        private void enableOnlyEndereco()
        {
            txtNome.IsEnabled = txtFone.IsEnabled = txtCNPJ.IsEnabled = txtInscricao.IsEnabled = cbFisica.IsEnabled = txtNascimento.IsEnabled = false;
        }

        private void focusOnTextField()
        {
            // Queued at Background priority, so the focus change runs after dispatcher work of
            // higher priority.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { txtCNPJ.Focus(); }));
        }

        private void changeTheme(Theme theme)
        {
            // The default PDV style dictionary is merged first. The theme dictionary merged after
            // it wins for any key both define, because WPF searches merged dictionaries from last
            // to first.
            string complementePackUri = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";

            ResourceDictionary resdic = new ResourceDictionary();
            resdic.Source = new Uri(complementePackUri, UriKind.RelativeOrAbsolute);

            string themePackUri = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);

            ResourceDictionary resdic2 = new ResourceDictionary() 
            { Source = new Uri(themePackUri, UriKind.RelativeOrAbsolute) };

            // Clearing first stops repeated calls from piling up dictionaries.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resdic);
            this.Resources.MergedDictionaries.Add(resdic2);
            // The theme is also forwarded to the host view.
            principal.changeTheme(theme);
        }

        /// <summary>
        /// Values other than NOME and TELEFONE are ignored.
        /// </summary>
        private void setUsarComo(USAR_COMO usarComo, string texto)
        {
            if (usarComo.Equals(USAR_COMO.NOME))
                txtNome.EditValue = texto;
            else if (usarComo.Equals(USAR_COMO.TELEFONE))
                txtFone.EditValue = texto;
        }

        /// <summary>
        /// Only the digits of the CEP are checked, so a mask with no digits counts as empty and
        /// just refocuses the field. The finally block hides the splash on every path, including
        /// the empty-CEP one and any lookup failure.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try
            {
                if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                    txtCep.focusAndSelectAll();
                else {
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(BLL.BuscaCep.EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                }
            }
            catch (Exception ex) { principal.setResult(ex.getExceptionMessage()); }
            finally { App.hideSplashScreen(); }
        }

        /// <summary>
        /// An empty document returns focus to the field at ContextIdle priority. For a natural
        /// person (FISICA), the digits are copied to the clipboard and the public CPF status page
        /// opens for the user to paste them. For a company, the data is fetched and merged into the
        /// form.
        /// </summary>
        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                if (txtCNPJ.DisplayText.isEmpty())
                    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate () { txtCNPJ.Focus(); }));
                else
                {
                    if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
                    {
                        Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                        System.Diagnostics.Process.Start("https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                    }
                    else
                    {                        
                        DXSplashScreen.Show<MibeVio.SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        fillFormDadosReceita(BLL.ReceitaWs.ReceitaWsBLL.getDadosCliente(txtCNPJ.DisplayText));
                        // The splash is closed here on success, and in the catch block on failure,
                        // so it never stays open.
                        if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                    }
                }
            }
            catch (Exception ex) { if (DXSplashScreen.IsActive) DXSplashScreen.Close(); principal.setResult(ex.getCompleteExceptionMessage()); }
        }

        /// <summary>
        /// The validation call runs first, so an exception from it stops before the clipboard and
        /// browser steps. The UF text is then parsed as a SintegraUrl member, whose description is
        /// the page opened. An empty UF, or one that is not a member, makes Enum.Parse throw, and
        /// the message is shown.
        /// </summary>
        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                if (txtCNPJ.DisplayText.isEmpty())                
                    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate () { txtCNPJ.Focus(); }));
                else
                {
                    BLL.ReceitaWs.ReceitaWsBLL.isValidInformacaoIeSintegra(txtCNPJ.DisplayText, txtUF.DisplayText);
                    Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                    System.Diagnostics.Process.Start(((SintegraUrl)Enum.Parse(typeof(SintegraUrl), txtUF.DisplayText)).toStringDescription());
                }                
            }
            catch (Exception ex) { principal.setResult(ex.getCompleteExceptionMessage()); }
        }

        /// <summary>
        /// Fields are checked in the order bairro, city, UF. The first empty one gets focus, and
        /// its message is thrown for the caller's catch to show.
        /// </summary>
        private void validFieldsAreaEntrega()
        {
            if (cbBairro.DisplayText.isEmpty()) { cbBairro.Focus(); throw new Exception("Selecione o bairro"); }
            if (txtCidade.DisplayText.isEmpty()) { txtCidade.Focus(); throw new Exception("Selecione a cidade"); }
            if (txtUF.DisplayText.isEmpty()) { txtUF.Focus(); throw new Exception("Selecione a UF"); }
        }

        public void callAddAreaEntrega()
        {
            try
            {
                validFieldsAreaEntrega();
                var bairro = cbBairro.DisplayText;
                var cidade = txtCidade.DisplayText;
                var uf = txtUF.DisplayText;
                // An area matching all three values gives its current fee as the dialog's starting
                // value. With no match, a new AreaEntrega supplies the default.
                var areaEntrega = listAreaEntrega.FirstOrDefault(i => i.Bairro.Equals(bairro) && i.Cidade.Equals(cidade) && i.UF.Equals(uf)) ?? new AreaEntrega();
                using (InformarTaxaEntregaUI taxaEntregaView = new InformarTaxaEntregaUI(areaEntrega.Valor))
                {
                    taxaEntregaView.ShowDialog();
                    // Anything but an OK result, such as a cancel, leaves the areas and the form
                    // unchanged.
                    if (taxaEntregaView != null && taxaEntregaView.DialogResult == true)
                    {
                        var valorTaxa = taxaEntregaView != null ? taxaEntregaView.valorTaxaEntrega : 0;
                        // The area is created only if it does not exist yet. The list is then
                        // reloaded so the combo and cache include it before the returned record
                        // fills the fields.
                        var reg = BLL.AreaEntregaBLL.createNewAreaEntregaIfNotExists(uf, cidade, bairro, valorTaxa);
                        fillAreaEntrega();
                        fillEnderecoByAreaEntrega(reg);
                    }
                }                
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// Returns true only when the picker was forced, the customer has at least one delivery
        /// address and the user confirmed a choice. On true, the chosen address is set as the
        /// current sale's delivery address. In every other case it returns false and nothing is
        /// set.
        /// </summary>
        private bool showEnderecoEntrega(bool forceShowEnderecoEntrega)
        {
            var retorno = false;
            if (forceShowEnderecoEntrega && selCliFor.EnderecosOnlyEntrega().Any())
            {
                 EnderecoPessoaUISearch selectEnderecoView = new EnderecoPessoaUISearch(selCliFor, EnderecoPessoa.TIPO_ENDERECO.ENTREGA) { Owner = principal };
                 retorno = selectEnderecoView.ShowDialog().Value;
                if (retorno)
                    principal.vendaRapidaView.selObject.EnderecoEntrega = selectEnderecoView.SelEndereco;
            }
            return retorno;
        }

        /// <summary>
        /// Permission comes either from a matching temporary release or from the logged user's own
        /// rights. Without either, a release dialog opens instead of saving. Its ButtonClick and
        /// KeyPress events call btnCadastrarCliente_Click, which runs this method again and then
        /// passes validPermissao.
        /// </summary>
        public void confirmForm(bool forceShowEnderecoEntrega = false)
        {
            try
            {
                principal.clearResult();                
                if (validPermissao(Tela.Cliente, BLL.Tipo.Incluir) || BLL.CommonBLL.valPermissaoBool(Tela.Cliente, BLL.Tipo.Incluir))
                {
                    // Only a new record gets a generated code, so editing keeps the existing code.
                    if (selCliFor.Ide.isEmpty()) selCliFor.Codigo = BLL.Cli_ForBLL.genCodigo(selCliFor);
                    selCliFor.Nome = txtNome.DisplayText;
                    selCliFor.Tipo = Cli_For.TIPO.CLIENTE.toStringDescription();
                    selCliFor.EnderecoPrincipal.Logradouro = txtEndereco.DisplayText;
                    selCliFor.EnderecoPrincipal.Numero = txtNum.DisplayText;
                    selCliFor.EnderecoPrincipal.Complemento = txtComplemento.DisplayText;
                    selCliFor.EnderecoPrincipal.Bairro = cbBairro.DisplayText;
                    selCliFor.EnderecoPrincipal.PontoReferencia = txtPontoReferencia.DisplayText;
                    selCliFor.EnderecoPrincipal.Cidade = txtCidade.DisplayText;
                    selCliFor.EnderecoPrincipal.Uf = txtUF.DisplayText;
                    selCliFor.EnderecoPrincipal.Cep = txtCep.DisplayText;
                    selCliFor.FisicaJuridica = cbFisica.getStringValue();
                    selCliFor.CNPJ = txtCNPJ.DisplayText;
                    selCliFor.Inscricao = txtInscricao.DisplayText;
                    selCliFor.Tipo_IE = cbTipo_IE.getStringValue();
                    selCliFor.Fone1 = txtFone.DisplayText;
                    selCliFor.Nascimento = txtNascimento.getDateTimeValue();                    
                    // Any validation failure for the chosen tipoValidacao throws here. The catch
                    // block then shows it, and no navigation happens.
                    BLL.Cli_ForBLL.save(selCliFor, tipoValidacao);

                    // For credit generation the customer is not attached to the current sale.
                    if (!finalidade.Equals(FINALIDADE.GERAR_CREDITO))
                        principal.vendaRapidaView.informaCliente(selCliFor, true, false);
                    if (finalidade.Equals(FINALIDADE.DEFINIR_DELIVERY))
                    {
                        var retornoForm = showEnderecoEntrega(forceShowEnderecoEntrega);
                        // A forced picker that the user cancels, or one with no delivery addresses
                        // to show, stops here without leaving this screen.
                        if (forceShowEnderecoEntrega && !retornoForm) return;
                        // When the charge mode is anything other than TAXA_MAXIMA_PEDIDO, the sale
                        // is marked as delivery with fee 0 and the sale screen returns. In that
                        // mode the user is asked for the delivery value instead.
                        if (!Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.TAXA_MAXIMA_PEDIDO.toInt()))
                        {
                            principal.vendaRapidaView.setMovimentoAsDelivery(0);
                            principal.showVendaRapidaUI();
                        }
                        else
                            new InformaValorUI(principal, "Informar valor", "Informe o valor do delivery", InformaValorUI.TIPO.VALOR_DELIVERY, null);
                    }
                    else if (finalidade.Equals(FINALIDADE.GERAR_CREDITO))
                        new InformaValorUI(principal, "Informar valor", "Gerar crédito para: " + selCliFor.Nome, InformaValorUI.TIPO.GERAR_CREDITO, selCliFor);                    
                    else
                        principal.showVendaRapidaUI();
                }
                else
                {
                    liberaPermissao = new LiberarPermissaoUI(principal, this, "Cadastrar cliente", Tela.Cliente, BLL.Tipo.Incluir, false, RETORNAR_PARA.INPUT_VIEW_PAI);
                    liberaPermissao.ButtonClick += new EventHandler(btnCadastrarCliente_Click);
                    liberaPermissao.KeyPress += new EventHandler(btnCadastrarCliente_Click);
                }
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// For an existing record, every field is loaded from it. For a new one, only city and UF
        /// are set, from the logged-in branch, as defaults. In both cases the document field ends
        /// up holding cpfOrCnpj with special characters removed.
        /// </summary>
        private void fillFields(string cpfOrCnpj)
        {
            try
            {
                if (selCliFor.Ide.isNotEmpty())
                {
                    txtNome.EditValue = selCliFor.Nome;
                    txtFone.EditValue = selCliFor.getFormatFone1;
                    txtNascimento.EditValue = selCliFor.Nascimento.toDateTimeOrNull();
                    txtEndereco.EditValue = selCliFor.EnderecoPrincipal.Logradouro;
                    txtNum.EditValue = selCliFor.EnderecoPrincipal.Numero;
                    txtComplemento.EditValue = selCliFor.EnderecoPrincipal.Complemento;
                    txtPontoReferencia.EditValue = selCliFor.EnderecoPrincipal.PontoReferencia;
                    txtCidade.EditValue = selCliFor.EnderecoPrincipal.Cidade;
                    txtUF.EditValue = selCliFor.EnderecoPrincipal.Uf;
                    txtCep.EditValue = selCliFor.EnderecoPrincipal.Cep;
                    // The person type is selected and fillTipoPessoa runs before the document and
                    // IE are set, because that method swaps the mask and clears txtCNPJ.
                    cbFisica.selectIndexFromStringValue(selCliFor.FisicaJuridica);                    
                    fillTipoPessoa();
                    cbTipo_IE.selectIndexFromStringValue(selCliFor.Tipo_IE);
                    txtCNPJ.EditValue = selCliFor.CNPJ;
                    txtInscricao.EditValue = selCliFor.Inscricao;
                    // The area list is reloaded before the bairro is set, so the combo already
                    // holds the saved name.
                    fillAreaEntrega();
                    cbBairro.EditValue = selCliFor.EnderecoPrincipal.Bairro;                   
                }
                else
                {
                    txtCidade.EditValue = Login.get.Filial.Cidade;
                    txtUF.EditValue = Login.get.Filial.UF;
                }

                txtCNPJ.EditValue = cpfOrCnpj.clearCaracteresEspeciais();
                // The "delivery address" button only appears when defining a delivery for a
                // customer whose main address is filled.
                if (finalidade.Equals(FINALIDADE.DEFINIR_DELIVERY) && selCliFor.hasEnderecoPrincipalPreenchido())
                    btnEnderecoEntrega.Visibility = Visibility.Visible;
            }
            catch (Exception ex) { principal.setResult(ex.getCompleteExceptionMessage()); }
        }

        private void fillAreaEntrega()
        {
            listAreaEntrega = BLL.AreaEntregaBLL.list(0, 0);
            // Only bairro names go into the combo. The full records stay in listAreaEntrega for
            // the lookups by name.
            cbBairro.ItemsSource = listAreaEntrega.Select(i => i.Bairro).ToList();
            cbBairro.RefreshData();
        }

        private void fillTipoPessoa()
        {
            // F and J are the Values of cbFisica's items in the XAML.
            if (cbFisica.getStringValue().Equals("F"))
            {
                // F sets up a CPF: CPF mask, RG label, IE type index 2, and the IE type and
                // state-registration search hidden. Any other value sets up a CNPJ with IE type
                // index 0, and those controls are shown. Both branches clear the document, so
                // changing the person type wipes a typed document.
                lblCNPJ.Label = "CPF"; lblRG.Label = "RG"; txtInscricao.IsEnabled = true;
                txtCNPJ.Clear();
                txtCNPJ.Mask = "###.###.###-##";
                cbTipo_IE.SelectedIndex = 2;
                lblTipo_IE.Visibility = cbTipo_IE.Visibility = btnSearchInfoSefaz.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblCNPJ.Label = "CNPJ"; lblRG.Label = "IE";
                txtCNPJ.Clear();
                txtCNPJ.Mask = "##.###.###/####-##";
                cbTipo_IE.SelectedIndex = 0;
                lblTipo_IE.Visibility = cbTipo_IE.Visibility = btnSearchInfoSefaz.Visibility = Visibility.Visible;
            }
        }

        private void fillEnderecoByAreaEntrega(AreaEntrega areaEntrega)
        {
            txtUF.EditValue = areaEntrega.UF;
            txtCidade.EditValue = areaEntrega.Cidade;
            cbBairro.EditValue = areaEntrega.Bairro;
        }

        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            txtEndereco.EditValue = endereco.logradouro;
            txtComplemento.EditValue = endereco.complemento;
            cbBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;
            // Focus moves to the number field only when the lookup returned a CEP.
            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }

        /// <summary>
        /// Each field is overwritten only when the lookup result has a value for it, so blanks keep
        /// what the user already typed.
        /// </summary>
        private void fillFormDadosReceita(Cli_For obj)
        {
            if (obj.Nome.isNotEmpty())
                txtNome.EditValue = obj.Nome;
            if (obj.EnderecoPrincipal.Logradouro.isNotEmpty())
                txtEndereco.EditValue = obj.Endereco;
            if (obj.EnderecoPrincipal.Numero.isNotEmpty())
                txtNum.EditValue = obj.Numero;
            if (obj.EnderecoPrincipal.Complemento.isNotEmpty())
                txtComplemento.EditValue = obj.Complemento;
            if (obj.EnderecoPrincipal.Bairro.isNotEmpty())
                cbBairro.EditValue = obj.Bairro;
            if (obj.EnderecoPrincipal.Cidade.isNotEmpty())
                txtCidade.EditValue = obj.Cidade;
            if (obj.EnderecoPrincipal.Uf.isNotEmpty())
                txtUF.EditValue = obj.UF;
            if (obj.Fone1.isNotEmpty())
                txtFone.EditValue = obj.Fone1;
            if (obj.EnderecoPrincipal.Cep.isNotEmpty())
                txtCep.EditValue = obj.CEP;
            if (obj.Inscricao.isNotEmpty())
                txtInscricao.EditValue = obj.Inscricao;
        }

        #region events
        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipoPessoa();
        }

        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtInscricao.Text = string.Empty;
            if (cbFisica.getStringValue().Equals("J"))
            {
                if (cbTipo_IE.getStringValue().Equals("C")) lblRG.Visibility = Visibility.Visible;
                else if (cbTipo_IE.getStringValue().Equals("I")) lblRG.Visibility = Visibility.Collapsed;
                else if (cbTipo_IE.getStringValue().Equals("N")) lblRG.Visibility = Visibility.Collapsed;
            }
            else
                lblRG.Visibility = Visibility.Visible;
        }

        private void btnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteCnpjReceita();
        }

        private void btnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteIeSefaz();
        }

        private void searchCep_Click(object sender, RoutedEventArgs e)
        {
            searchEnderecoByCep();
        }

        private void cbBairro_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            AreaEntrega areaEntrega = new AreaEntrega();
            // Matches by bairro name only, so if the same name exists in more than one city, the
            // first cached area wins.
            areaEntrega = listAreaEntrega.FirstOrDefault(i => i.Bairro.Equals(cbBairro.SelectedItem)) ?? new AreaEntrega();
            // City and UF are filled only when a stored area (one with an Ide) matched. Free text
            // with no match leaves them as they are.
            if (areaEntrega.Ide.isNotEmpty())
            {
                txtCidade.EditValue = areaEntrega.Cidade;
                txtUF.EditValue = areaEntrega.UF;
            }
        }

        private void cbBairro_KeyDown(object sender, KeyEventArgs e)
        {
            // The keypad plus key opens the add-area flow. Marking it handled keeps the plus sign
            // out of the combo text.
            if (e.Key.Equals(Key.Add))
            {
                e.Handled = true;
                btnInsertAreaEntrega_Click(sender, e);
            }
        }

        private void btnInsertAreaEntrega_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation runs before the permission check, so an incomplete bairro/city/UF
                // never opens the release dialog.
                validFieldsAreaEntrega();
                if (validPermissao(Tela.AreaEntrega, BLL.Tipo.Incluir) || BLL.CommonBLL.valPermissaoBool(Tela.AreaEntrega, BLL.Tipo.Incluir))
                    callAddAreaEntrega();
                else
                {
                    // As in confirmForm, the release dialog's events call this handler again, and
                    // the retry then passes validPermissao.
                    liberaPermissao = new LiberarPermissaoUI(principal, this, "Editar área de entrega", Tela.AreaEntrega, BLL.Tipo.Incluir, false, RETORNAR_PARA.INPUT_VIEW_PAI);
                    liberaPermissao.ButtonClick += new EventHandler(btnInsertAreaEntrega_Click);
                    liberaPermissao.KeyPress += new EventHandler(btnInsertAreaEntrega_Click);
                }
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// True only when a release exists, was granted and matches the same screen and operation.
        /// For example, a release for Cliente/Incluir does not allow AreaEntrega/Incluir.
        /// </summary>
        private bool validPermissao(Tela tela, BLL.Tipo tipo)
        {
            bool permitido = false;
            if (liberaPermissao != null && liberaPermissao.Permitido == true && liberaPermissao.Tela.Equals(tela) && liberaPermissao.Tipo.Equals(tipo))
                permitido = true;
            return permitido;
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the control that opened this screen without saving.
            principal.configInputView(userControlPai);
        }

        private void btnCadastrarCliente_Click(object sender, EventArgs e)
        {
            confirmForm();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag returned by the resize is stored and passed back on later Loaded events.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            principal.clearResult();
            try
            {
                // F13 or Enter saves, just like the register button.
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
                    confirmForm();
            }
            catch (Exception ex) { principal.setResult(ex); }
        }
        #endregion

        private void btnEnderecoEntrega_Click(object sender, RoutedEventArgs e) {
            // Saves the customer and forces the delivery-address picker. Cancelling the picker
            // keeps the user on this screen.
            confirmForm(true);
        }

        /// <summary>
        /// Chooses which field the constructor's nomeOuFone text fills.
        /// </summary>
        public enum USAR_COMO
        {
            NOME,
            TELEFONE
        }

        /// <summary>
        /// Chooses what happens after a save: return to the sale, set up a delivery, or ask for a
        /// credit value.
        /// </summary>
        public enum FINALIDADE
        {
            SOMENTE_CADASTRO,
            DEFINIR_DELIVERY,
            GERAR_CREDITO
        }        
    }
}
