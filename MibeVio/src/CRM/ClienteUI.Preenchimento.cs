/*
 * Sets up and fills the ClienteUI window, a themed window for one Cli_For record held in
 * selectedObject. initializeWindow runs once: it applies the theme, builds the window, loads
 * configTela and the combo sources, sets permission-driven enable flags and calls clearForm.
 * fillForm then copies every field of selectedObject into the controls and ends by calling the
 * OS-field, credit-limit and receituario helpers. configTela, selTabelaPreco, selGrupos and the
 * other sel* lists are shared with the rest of the partial class, so initializeWindow must run
 * before fillForm reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using BLL.Configs;
using Entity;
using Util;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors;
using static Entity.Login;
using DevExpress.Xpf.Grid;
using Util.Extensions;
using Util.CustomClasses;

namespace MibeVio.CRM
{

    public partial class ClienteUI : ThemedWindow
    {
        /// <summary>
        /// validUser lets a caller skip the active-user check. The theme is applied before
        /// InitializeComponent, and configTela and the combo sources are loaded before clearForm,
        /// so later fills find their data in place.
        /// </summary>
        private void initializeWindow(Boolean validUser = true)
        {
            if (validUser)
                App.valCurrentUserActive(@get.TipoSerial);

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, @get.User.getTheme());

            InitializeComponent();
            configTela = CliForConfigBLL.get();
            fillComboTabelas();
            cbTipo_Contato.fillFrom_TIPO_CONTATO();
            cbSituacaoSpc.fillFrom_SituacaoSpc();
            cbeSexo.Items.AddRange(Util.Enum<Util.Enumerators.Sexo>.toItemCombobox.ToArray());
            cbSituacaoEstadoCivil.Items.AddRange(Util.Enum<Cli_For.TipoSituacaoEstadoCivil>.toItemCombobox.ToArray());
            cbRegimeComunhao.Items.AddRange(Util.Enum<Cli_For.TipoRegimeComunhao>.toItemCombobox.ToArray());
            cbRaca.Items.AddRange(Util.Enum<Cli_For.TipoRaca>.toItemCombobox.ToArray());
            cbGrauInstrucao.Items.AddRange(Util.Enum<Cli_For.TipoGrauInstrucao>.toItemCombobox.ToArray());
            // DependenteTipo 0 (no dependent) matches no DEPENDENTE member: a blank first item holds it.
            cbDependenteTipo.Items.Add(new ItemCombobox { Value = "0" });
            cbDependenteTipo.Items.AddRange(Util.Enum<PessoaReceituario.DEPENDENTE>.toItemCombobox.ToArray());

            // The access check and the access log entry both come before any permission-driven
            // enabling below.
            CommonBLL.valPermissao(Tela.ClienteFornecedor, Tipo.BLOQUEADO);
            LogBLL.save(Tipo.ACESSOU, Tela.ClienteFornecedor.logAcessou(), Tela.ClienteFornecedor);

            // Each flag enables its control only when CommonBLL.valPermissaoNegativaBoolean
            // returns true for the matching Tela entry.
            tabItemFinanceiro.IsEnabled = CommonBLL.valPermissaoNegativaBoolean(Tela.CliForNaoAlteraAbaFinanceira, Tipo.PessoaACESSAR);
            chkInativo.IsEnabled = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteInativarClienteFornecedor, Tipo.PessoaACESSAR);
            chkBloqueado.IsEnabled = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteBloquearClienteFornecedor, Tipo.PessoaACESSAR);
            chkNao_Mala_Direta.IsEnabled = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteRemoverClienteFornecedorMalaDireta, Tipo.PessoaACESSAR);

            selGrupos = Grupo_Mala_DiretaBLL.listAll();
            cbGrupo.ItemsSource = selGrupos;
            cbGrupo.RefreshData();

            // clearForm runs after every combo and grid source is set, so the blank state starts
            // from populated lists.
            clearForm();
            // Loading panels on the movement, cheque, card and installment grids are switched off.
            gcMovimento.ShowLoadingPanel = false;
            gcMovimentoProduto.ShowLoadingPanel = false;
            gcCheque.ShowLoadingPanel = false;
            gcCartao.ShowLoadingPanel = false;
            gcParcelamento.ShowLoadingPanel = false;

            this.AddHandler(GotFocusEvent, new RoutedEventHandler((o, e) => this.InvokeIfRequired(() =>
            {
            })));
            // This runs before any record is filled, so the custom OS fields show the values of
            // the record left by clearForm.
            fillCampoPersonalizadoOS();
        }

        /// <summary>
        /// The credit-limit editor stays editable when the current limit is zero. For example, a
        /// limit of 0 keeps it enabled whatever the permission check returns. Any other limit needs
        /// the NaoPodeAlterarLimite check to return true.
        /// </summary>
        private void setAlteracaoLimite() =>
            txtLimiteCredito.IsEnabled = selectedObject.Limite_Credito == 0 ||
                                         CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPodeAlterarLimite, Tipo.PessoaACESSAR);

        /// <summary>
        /// Appends to selTabelaPreco. fillForm later looks the selected price table up in this same
        /// list by Ide.
        /// </summary>
        private void fillComboTabelas()
        {
            // A blank TabelaPreco is inserted first so the combo also offers an empty choice.
            selTabelaPreco.Add(new TabelaPreco());
            selTabelaPreco.AddRange(TabelaPrecoBLL.listAll(false,false, true));

            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
        }

        /// <summary>
        /// Any exception in validation or in copying fields is caught below. The window is then
        /// reset to a new Cli_For and the message goes to the status bar.
        /// </summary>
        private void fillForm()
        {
            try
            {
                // Runs before any field is copied, so a failure leaves the controls untouched
                // apart from the reset in the catch block.
                Cli_ForBLL.isValidAcessarPessoa(selectedObject);

                // Fields are copied for an external add, for a record with a nonzero Codigo, or in
                // bridge mode. In bridge mode both zero and nonzero codes pass. fillReceituario
                // below runs in every case.
                if (addExterno || selectedObject.Codigo.isNotZero() || (@get.ModoBridge && selectedObject.Codigo.isZero())) {
                    

                    txtIde.Text = selectedObject.Ide.ToString();
                    txtCodigo.Text = selectedObject.Codigo.ToString();
                    txtNome.Text = selectedObject.Nome;
                    cbTipo.selectIndexFromStringValue(selectedObject.Tipo);
                    txtFantasia.Text = selectedObject.Fantasia;

                    txtEndereco.Text = selectedObject.Endereco;
                    txtNum.Text = selectedObject.Numero;
                    txtComplemento.Text = selectedObject.Complemento;
                    txtBairro.Text = selectedObject.Bairro;
                    txtReferencia.Text = selectedObject.PontoReferencia;
                    txtCidade.Text = selectedObject.Cidade;
                    txtUF.Text = selectedObject.UF;
                    getCodigoIbge();
                    txtCep.Text = selectedObject.CEP;

                    cbeFisicaJuridica.selectIndexFromStringValue(selectedObject.FisicaJuridica);
                    fillCbFisica();

                    txtCNPJ.Text = selectedObject.CNPJ;
                    cbTipo_IE.selectIndexFromStringValue(selectedObject.Tipo_IE);
                    txtInscricao.Text = selectedObject.Inscricao;
                    txtRgOrgaoExpeditor.EditValue = selectedObject.RgOrgaoExpeditor;
                    txtRgUfExpeditor.EditValue = selectedObject.RgUfExpeditor;
                    txtRgEmissao.EditValue = selectedObject.RgEmissao.toDateTimeOrNull();
                    txtObs.Text = selectedObject.Obs;
                    txtFone1.Text = selectedObject.Fone1;
                    txtFone2.Text = selectedObject.Fone2;
                    txtFax.Text = selectedObject.Fax;
                    txtEmail.Text = selectedObject.Email;
                    txtEmailNFe.Text = selectedObject.EmailNFe;
                    txtContato.Text = selectedObject.Contato;
                    txtNascimento.EditValue = selectedObject.Nascimento.toDateTimeOrNull();

                    chkInativo.IsChecked = selectedObject.Inativo;
                    chkBloqueado.IsChecked = selectedObject.Bloqueado;
                    chkNao_Mala_Direta.IsChecked = selectedObject.Nao_Mala_Direta;
                    txtDTLembrete.EditValue = selectedObject.DataLembrete.toDateTimeOrNull();
                    txtDiaBase.Text = selectedObject.Dia_Base.ToString();
                    txtLimiteCredito.Text = selectedObject.Limite_Credito.ToString();
                    txtDesc_Percentual.EditValue = selectedObject.Desc_Percentual;
                    txtAcrescimoPercentual.EditValue = selectedObject.AcrescimoPercentual;
                    txtComissaoCliente.EditValue = selectedObject.Comissao;

                    txtFiliacaoPaiCliente.EditValue = selectedObject.FiliacaoPai;
                    txtFiliacaoMaeCliente.EditValue = selectedObject.FiliacaoMae;
                    txtObsFinanceiro.EditValue = selectedObject.ObsFinanceiro;
                    cbeSexo.selectIndexFromIntValue(selectedObject.Sexo);
                    txtProfissao.EditValue = selectedObject.Profissao;
                    txtEmpresaTrabalho.EditValue = selectedObject.EmpresaTrabalho;
                    txtCargo.EditValue = selectedObject.Cargo;
                    txtAdmissao.EditValue = selectedObject.Admissao.toDateTimeOrNull();
                    fillFuncao();
                    cbRaca.selectIndexFromIntValue(selectedObject.Raca);
                    cbGrauInstrucao.selectIndexFromIntValue(selectedObject.GrauInstrucao);
                    selGruposAdd = selectedObject.Grupos;
                    // Where is deferred, so the groups grid re-filters selGruposAdd each time it
                    // is enumerated. Contacts, by contrast, get a fixed list built by ToList.
                    gridGrupos.ItemsSource = selGruposAdd.Where(i => i.Status.isNotApagado());
                    gridGrupos.RefreshData();

                    selContatos = selectedObject.Contatos;
                    gridContatos.ItemsSource = selContatos.Where(i => i.Status.isNotApagado()).ToList();
                    gridContatos.RefreshData();

                    selEnderecos = selectedObject.EnderecosOnlyAtivo();
                    gridEnderecos.ItemsSource = selEnderecos;

                    txtNomeContador.Text = selectedObject.NomeContador;
                    txtEmailContador.Text = selectedObject.EmailContador;

                    // Find returns null when no loaded price table has the record's Ide, which
                    // leaves the combo with no selection.
                    cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(selectedObject.Tabela_Obrigatoria.Ide));

                    selPais = selectedObject.Pais;
                    // A zero country code shows as empty rather than "0".
                    txtPais.EditValue = selPais.Codigo.emptyIfZero();
                    lblPais__Nome.Label = selPais.Nome;
                    txtPassaporte.Text = selectedObject.Passaporte;
                    txtInscricaoEstadualPf.EditValue = selectedObject.InscricaoEstadualPf;
                    txtInscricaoMunicipal.EditValue = selectedObject.InscricaoMunicipal;

                    txtDataCadastro.Text = selectedObject.DataCadastro.toStringOrEmpty();
                    txtCadastradoPor.EditValue = selectedObject.Funcionario_Cadastro.Nome.ToString();
                    txtDataAlteracao.Text = selectedObject.DataAlteracao.toStringOrEmpty();
                    txtAlteradoPor.EditValue = selectedObject.Funcionario_Alteracao.Nome.ToString();

                    cbSituacaoEstadoCivil.selectIndexFromIntValue(selectedObject.SituacaoEstadoCivil);
                    cbRegimeComunhao.selectIndexFromIntValue(selectedObject.RegimeComunhao);
                    txtNumeroDependentes.EditValue = selectedObject.NumeroDependentes.emptyIfZero();
                    txtCnhNumero.EditValue = selectedObject.CnhNumero;
                    txtCnhOrgaoExpeditor.EditValue = selectedObject.CnhOrgaoExpeditor;
                    txtCnhCategoria.EditValue = selectedObject.CnhCategoria;
                    txtCnhEmissao.EditValue = selectedObject.CnhEmissao.toDateTimeOrNull();
                    txtCnhValidade.EditValue = selectedObject.CnhValidade.toDateTimeOrNull();

                    txtCtpsNumero.EditValue = selectedObject.CtpsNumero;
                    txtCtpsSerie.EditValue = selectedObject.CtpsSerie;
                    txtCtpsUf.EditValue = selectedObject.CtpsUf;
                    cbPorConta.selectIndexFromStringValue(selectedObject.Frete_Conta.ToString());
                    fillFreteConta();
                    selVeiculo = selectedObject.Veiculo;
                    txtVeiculo.Text = selVeiculo.Codigo.emptyIfZero();
                    lblVeiculo__Nome.Label = selVeiculo.getNome;
                    txtFreteValor.Text = selectedObject.Frete_Valor.ToString();
                    txtFretePercentual.Text = selectedObject.Frete_Perc.ToString();

                    cbSituacaoSpc.selectIndexFromIntValue(selectedObject.SituacaoSpc);
                    txtCodigoConsulta.Text = selectedObject.CodigoConsultaSpc;
                    // Both SPC date boxes are cleared first so dates from a previously shown
                    // record cannot remain.
                    txtDataConsultaSpc.Text = string.Empty;
                    txtDataValidadeConsultaSpc.Text = string.Empty;
                    // The validity date is shown only when a consultation date exists, and each is
                    // shown only when it is not the default date.
                    if (!selectedObject.DataConsultaSpc.isDefaultDate()) {
                        txtDataConsultaSpc.EditValue = selectedObject.DataConsultaSpc.Date;
                        if (!selectedObject.DataValidadeConsultaSpc.isDefaultDate())
                            txtDataValidadeConsultaSpc.EditValue = selectedObject.DataValidadeConsultaSpc.Date;
                    }
                    
                    txtSalario.EditValue = selectedObject.Salario;
                    // Empty or zero external ids show as blank text.
                    txtIdIfood.EditValue = selectedObject.IdIfood.isNotEmpty() ? selectedObject.IdIfood.ToString() : string.Empty;
                    txtIdMercos.EditValue = selectedObject.IdMercos.isNotZero() ? selectedObject.IdMercos.ToString() : string.Empty;
                    
                    // The code box is editable for a record with a nonzero code, in bridge mode,
                    // or when configTela.BloquearGeradorCodigo is set.
                    txtCodigo.IsEnabled = selectedObject.Codigo.isNotZero() || (@get.ModoBridge && selectedObject.Codigo.isZero()) || configTela.BloquearGeradorCodigo;
                    hasFoto();
                    // With no argument, fillLimite takes the total from
                    // selectedObject.Limite_Credito.
                    fillLimite();
                    txtNome.Focus();
                    fillVendedorObrigatorio();
                    fillCampoPersonalizadoOS();
                }
                fillReceituario();
            }
            catch (Exception ex)
            {
                // Resets the visible code and the bound record together, so later saves work on a
                // blank Cli_For.
                txtCodigo.EditValue = string.Empty;
                selectedObject = new Cli_For();
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// A configured name shows both the layout item and its group, sets the label and puts the
        /// record's value in the text box. An empty name collapses only the group and leaves the
        /// text box's value as it was.
        /// </summary>
        private void customizeControlePersonalizadoOS(LayoutItem lly, LayoutGroup lg, TextEdit txt, CampoConfigOs configOs, string valueField)
        {
            if (configOs.CampoNome.isNotEmpty())
            {
                lly.Visibility = lg.Visibility = Visibility.Visible;               
                lly.Label = configOs.CampoNome;
                txt.EditValue = valueField;
            }
            else
                lg.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reads the OS field configuration on each call and applies slots 1 to 10 to their
        /// matching layout item, group and text box.
        /// </summary>
        private void fillCampoPersonalizadoOS()
        {
            var configOs = DadosOSConfigBLL.get();
            customizeControlePersonalizadoOS(llyDinamico, lgDinamico, txtOsIdentificador1, configOs.Campo1, selectedObject.OsIdentificador1);
            customizeControlePersonalizadoOS(llyDinamico2, lgDinamico2, txtOsIdentificador2, configOs.Campo2, selectedObject.OsIdentificador2);
            customizeControlePersonalizadoOS(llyDinamico3, lgDinamico3, txtOsIdentificador3, configOs.Campo3, selectedObject.OsIdentificador3);
            customizeControlePersonalizadoOS(llyDinamico4, lgDinamico4, txtOsIdentificador4, configOs.Campo4, selectedObject.OsIdentificador4);
            customizeControlePersonalizadoOS(llyDinamico5, lgDinamico5, txtOsIdentificador5, configOs.Campo5, selectedObject.OsIdentificador5);
            customizeControlePersonalizadoOS(llyDinamico6, lgDinamico6, txtOsIdentificador6, configOs.Campo6, selectedObject.OsIdentificador6);
            customizeControlePersonalizadoOS(llyDinamico7, lgDinamico7, txtOsIdentificador7, configOs.Campo7, selectedObject.OsIdentificador7);
            customizeControlePersonalizadoOS(llyDinamico8, lgDinamico8, txtOsIdentificador8, configOs.Campo8, selectedObject.OsIdentificador8);
            customizeControlePersonalizadoOS(llyDinamico9, lgDinamico9, txtOsIdentificador9, configOs.Campo9, selectedObject.OsIdentificador9);
            customizeControlePersonalizadoOS(llyDinamico10, lgDinamico10, txtOsIdentificador10, configOs.Campo10, selectedObject.OsIdentificador10);

            // The "additional" group is shown only if any of slots 5 to 10 is visible, and slots 1
            // to 4 do not count. For example, if only Campo2 and Campo7 have names, lgDinamico7 is
            // visible, so the group shows.
            llgAdicinaisOS.Visibility = 
                        lgDinamico5.Visibility.Equals(Visibility.Visible) ||
                        lgDinamico6.Visibility.Equals(Visibility.Visible) || 
                        lgDinamico7.Visibility.Equals(Visibility.Visible) ||
                        lgDinamico8.Visibility.Equals(Visibility.Visible) ||
                        lgDinamico9.Visibility.Equals(Visibility.Visible) ||
                        lgDinamico10.Visibility.Equals(Visibility.Visible) ? 
                        Visibility.Visible : 
                        Visibility.Collapsed;
        }

        /// <summary>
        /// The image is set only when a photo object exists with at least one byte. Otherwise the
        /// control keeps whatever image it already held.
        /// </summary>
        private void hasFoto() {

            if (selectedObject.Foto != null && selectedObject.Foto.Imagem.Length.isGreaterThanZero())
                imgCliente.EditValue = selectedObject.Foto.Imagem;
        }

        /// <summary>
        /// When a validity date is recorded, the displayed validity is recomputed as the
        /// consultation date plus configTela.ValidadeConsultaSpc days. For example, a consultation
        /// on the 1st with a setting of 30 shows the 31st. The stored validity value itself is not
        /// displayed.
        /// </summary>
        private void fillDataValidadeConsultaSpc()
        {

            if(!selectedObject.DataValidadeConsultaSpc.isDefaultDate())
            {
                txtDataConsultaSpc.EditValue = selectedObject.DataConsultaSpc.Date;
                txtDataValidadeConsultaSpc.EditValue = selectedObject.DataConsultaSpc.AddDays(configTela.ValidadeConsultaSpc);
            }
            
        }
        /// <summary>
        /// vlTotal overrides the record's limit for display only; selectedObject is not changed.
        /// </summary>
        private void fillLimite(Decimal? vlTotal = null)
        {
            Decimal
                limiteTotal = 0,
                limiteUtilizado = 0,
                limiteDisponivel = 0;

            limiteTotal = vlTotal == null ? selectedObject.Limite_Credito : vlTotal.Value;


            // Used and available amounts are computed only outside bridge mode. For example, a
            // limit of 1000 with 250 of server debit shows 750 available. In bridge mode both stay
            // 0, so available shows 0 even when a limit exists.
            if (!@get.ModoBridge)
            {
                limiteUtilizado = Financeiro_ContaBLL.getTotalDebitoServer(selectedObject, "");
                limiteDisponivel = limiteTotal - limiteUtilizado;
            }

            // Amounts are shown with two decimals and group separators in the current culture.
            lblLimiteTotal.Content = limiteTotal.ToString("n2");
            lblLimiteUsado.Content = limiteUtilizado.ToString("n2");
            lblLimiteDisponivel.Content = limiteDisponivel.ToString("n2");
            // Re-evaluated after each limit refresh because editability depends on Limite_Credito
            // being zero.
            setAlteracaoLimite();

        }

        /// <summary>
        /// In bridge mode the history tab is disabled, the limit-load button is made visible and
        /// the status bar explains why. Outside bridge mode only the tab is enabled, and the button
        /// and status are left as they were.
        /// </summary>
        private void habilitaTabHistory()
        {
            tabItemHistory.IsEnabled = !@get.ModoBridge;

            if (@get.ModoBridge)
            {
                btnLoadLimiteCredito.Visibility = Visibility.Visible;
                bStatus.Content = "Histórico do cliente desabilitado no modo bridge";
            }
        }
    }

}
