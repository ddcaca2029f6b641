/*
 * Edits one branch record (Entity.Filial) in a window. The constructors create or load the record,
 * initializeWindow fills the combos and resets every control, and fillForm copies a stored record
 * into the controls. Saving runs validForm and then createFilial, which starts from the stored
 * record for the typed code and overwrites it with the control values. The result is persisted
 * through FilialBLL.saveTransaction and may also be pushed to the NFS-e service. The filial field
 * is shared state: FilialSocioUI dialogs edit its partner list, the authorized-download handlers
 * work on it through FilialBLL, and createFilial copies both lists into the saved object. The
 * twoFactorAuth flag gates the hard-coded technical-contact option, both when it is chosen and
 * when the form is saved.
 */
using BLL;
using BLL.PlugNotas;
using BLL.ReceitaWs;
using BLL.Sat;
using DAL;
using DevExpress.Xpf.Editors;
using Entity;
using MibeVio.Configuracoes.FilialUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Configuracoes
{
    public partial class FilialUI: DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Delegate type that lets the TextEdit SelectAll method group be passed to
        /// Dispatcher.BeginInvoke, which needs a concrete Delegate rather than a method group.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Branch being edited. clearForm gives it an empty partner list and fillForm replaces that
        /// list. createFilial copies its partner list and authorized-download list into the object
        /// that is saved, and the partner dialogs receive this same instance.
        /// </summary>
        public Entity.Filial filial;
        /// <summary>
        /// Listing window refreshed through updateLinq when this window closes. It stays null when
        /// the window is opened through the bool constructor, and then nothing is refreshed.
        /// </summary>
        private Filial_View formPai;

        /// <summary>
        /// Becomes true when the authenticate button succeeds or when a record that already uses
        /// the hard-coded technical contact is loaded. fillRespTecnico and getDadosRespTec refuse
        /// that contact option while it is false.
        /// </summary>
        private bool twoFactorAuth = false;
        /// <summary>
        /// The layout lists are kept so fillForm can select the item whose Ide matches the stored
        /// layout. SelectedItem needs an instance taken from the bound list, not the copy held by
        /// the record.
        /// </summary>
        private List<LayoutImpressao> listLayoutNfce;
        private List<LayoutImpressao> listLayoutCfe;
        private List<LayoutImpressao> listLayoutReceb;


        /// <summary>
        /// Operation shown in txtOperacaoMercos. fillOperacaoMercos renders it, and a code of zero
        /// shows an empty field.
        /// </summary>
        Entity.Operacao selOperacaoMercos = new Entity.Operacao();

        /// <summary>
        /// Starts at EMISSAO; clearForm overwrites it with the value currently in cbTipoData.
        /// </summary>
        private Movimento_NFe.TIPO_DATA_RELATORIO tipoDataRelatorio = Movimento_NFe.TIPO_DATA_RELATORIO.EMISSAO;

        /// <summary>
        /// Opens the window for a new branch; the parent listing is refreshed when it closes.
        /// </summary>
        public FilialUI(Filial_View pai)
        {

            // The new Filial must exist before initializeWindow, because clearForm reads
            // filial.XmlPathBackup and assigns filial.FilialSocios.
            filial = new Entity.Filial();
            formPai = pai;
            this.initializeWindow();


        }

        /// <summary>
        /// Opens an existing branch. The operation is loaded before initializeWindow so that
        /// fillForm, through fillOperacaoMercos, can show it.
        /// </summary>
        public FilialUI(Entity.Filial filial, Filial_View pai)
        {
            this.filial = filial;
            this.selOperacaoMercos = BLL.OperacaoBLL.get(filial.OperacaoMercos__Codigo);
            initializeWindow();
            // fillForm must follow initializeWindow: clearForm there resets every control to
            // defaults, and fillForm then overwrites them with the record. In the reverse order
            // only the defaults would remain.
            fillForm(this.filial);
            this.formPai = pai;
        }

        /// <summary>
        /// Opens for a new branch with no parent window. formPai stays null, so win_Closed
        /// refreshes nothing.
        /// </summary>
        public FilialUI(bool close)
        {
            this.filial = new Entity.Filial();
            this.initializeWindow();
        }

        /// <summary>
        /// Builds the window. The active-user check comes before InitializeComponent, and the
        /// access permission is checked before the access is logged. fillCombos runs before
        /// clearForm because clearForm selects the first item in combos that fillCombos populates.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);
            this.InitializeComponent();
            CommonBLL.valPermissao(Tela.Filial, Tipo.ACESSAR);
            LogBLL.save(Tipo.ACESSAR, Tela.Filial.logAcessou(), Tela.Filial);
            fillCombos();
            clearForm();

            // Registers a class-level GotFocus handler for every DevExpress TextEdit in the
            // application, not only for this window, so focusing a field selects its whole text.
            // SelectAll is queued through BeginInvoke so that it runs after the current focus
            // processing has completed.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), TextEdit.GotFocusEvent,
                        new RoutedEventHandler((s, e) =>
                            ((DevExpress.Xpf.Editors.TextEdit)s).Dispatcher.BeginInvoke((SimpleDelegate)((DevExpress.Xpf.Editors.TextEdit)s).SelectAll)));


            // In bridge mode the registration, address, bot, financial, accountant and partner
            // groups and several options are disabled, before any record is filled in.
            configLayoutBridge();

            // Reading the local certificates may throw. The exception is swallowed so the window
            // still opens, only with an empty certificate list.
            try
            {
                cbxCertificado.ItemsSource = BLL.Filial_CertificadoBLL.listCertificadosLocais();
                // The items are Filial_Certificado objects. The combo shows getIssueTo and uses
                // getSerialNumber as its value, which is the same serial that fillForm compares
                // with NFe_Cert_Serie.
                cbxCertificado.DisplayMemberPath = "getIssueTo";
                cbxCertificado.SelectedValuePath = "getSerialNumber";

            }
            catch (Exception)
            {

                //Não realiza nada
            }
            // Fills the SPED, SAT model, technical-contact type, send-mode and NFC-e print-model
            // combos from their enums; fillForm later selects in them by the stored int values.
            cbSPED_Perfil.fillFrom_PERFIL_SPED();
            cbSPED_Atividade.fillFrom_INDICADOR_ATIVIDADE_SPED();
            cbSPED_IncidenciaTributaria.fillFrom_REGIME_INCIDENCIA_TRIBUTARIA();
            cbSPED_NaturezaPJ.fillFrom_INDICADOR_NATUREZA_PESSOA_JURIDICA();
            cbSPED_TipoContribuicaoApurada.fillFrom_TIPO_CONTRIBUICAO_APURADA();

            cbxModeloSat.fillFrom_MODELO_SAT();

            cbxTipoRespTecnico.fillFrom_TECNICO_RESPONSAVEL();

            // The NF-e and MDF-e send-mode combos are both filled from MODO_DE_ENVIO, so the same
            // stored integers select in either.
            cbxMdfe_ModoEnvio.fillFrom_MODO_DE_ENVIO();
            cbxNfe_ModoEnvio.fillFrom_MODO_DE_ENVIO();
            cbxNFCe_ModeloImpressao.fillFrom_ModeloImpressaoNfce();

            // The zip option can be changed only while forced link sending is on; the checked and
            // unchecked handlers keep the two in step afterwards.
            chkZipArquivos.IsEnabled = filial.ForcarEnvioLink;
        }

        /// <summary>
        /// Fills the combos that clearForm and fillForm later select by index or by value. Each
        /// layout combo gets a freshly loaded list, which is kept in its field.
        /// </summary>
        private void fillCombos()
        {
            fillComboTipoLayoutNfce();
            fillComboTipoLayoutCfe();
            fillComboTipoLayoutReceb();
            cbTipoData.fillFrom_TIPO_DATA_RELATORIO();
            // Each enum is turned into ItemCombobox items through Util.Enum; each of the three
            // ambient combos gets its own call.
            cbxRegimeTributario.Items.AddRange(Util.Enum<Filial.TIPO_REGIME_TRIBUTARIO>.toItemCombobox.ToArray());
            cbxNFe_Ambiente.Items.AddRange(Util.Enum<Movimento_NFe.AMBIENTE>.toItemCombobox.ToArray());
            cbxNFCe_Ambiente.Items.AddRange(Util.Enum<Movimento_NFe.AMBIENTE>.toItemCombobox.ToArray());
            cbxMDFe_Ambiente.Items.AddRange(Util.Enum<Movimento_NFe.AMBIENTE>.toItemCombobox.ToArray());
            cbxMDFeTipoEmitente.Items.AddRange(Util.Enum<Filial.TIPO_EMITENTE>.toItemCombobox.ToArray());
            cbxMDFeTipoTransportador.Items.AddRange(Util.Enum<Filial.TIPO_TRANSPORTADOR>.toItemCombobox.ToArray());
            cbxNfseTipoIntegracao.Items.AddRange(Util.Enum<Filial.TIPO_INTEGRACAO_NFSE>.toItemCombobox.ToArray());
            cbModeloTEF.Items.AddRange(Util.Enum<Entity.Enumerators.Tef.ModeloTef>.toItemCombobox.ToArray());
        }

        /// <summary>
        /// Loads layouts of type NFC_E, keeps them in listLayoutNfce for the Ide lookup in
        /// fillForm, and binds them to cbxNfceLayout.
        /// </summary>
        private void fillComboTipoLayoutNfce()
        {
            listLayoutNfce = LayoutImpressaoBLL.listByTipo(LayoutImpressao.TIPO.NFC_E);
            cbxNfceLayout.ItemsSource = listLayoutNfce;
        }

        private void fillComboTipoLayoutCfe()
        {
            listLayoutCfe = LayoutImpressaoBLL.listByTipo(LayoutImpressao.TIPO.CF_E);
            cbxCfeLayout.ItemsSource = listLayoutCfe;
        }

        private void fillComboTipoLayoutReceb()
        {
            listLayoutReceb = LayoutImpressaoBLL.listByTipo(LayoutImpressao.TIPO.RECEBIVEL);
            cbxLayoutRecebivel.ItemsSource = listLayoutReceb;
        }

        /// <summary>
        /// Resets every control to the defaults of a new branch. It also clears the partner list
        /// and the status, unlocks the code field, and moves to the first tab with focus on the
        /// code. initializeWindow calls it once, and fillForm later overwrites whatever a stored
        /// record holds.
        /// </summary>
        private void clearForm()
        {
            txtCodigo.EditValue = String.Empty;
            // The code field is re-enabled only here. fillForm and a successful save disable it,
            // so a loaded code can't be turned into another branch's code.
            txtCodigo.IsEnabled = true;
            txtNome.EditValue = String.Empty;
            txtFantasia.EditValue = String.Empty;
            txtRazao.EditValue = String.Empty;
            txtEndereco.EditValue = String.Empty;
            txtNum.EditValue = String.Empty;
            txtComp.EditValue = String.Empty;
            txtBairro.EditValue = String.Empty;
            txtCidade.EditValue = String.Empty;
            txtUF.EditValue = String.Empty;
            txtCep.EditValue = String.Empty;
            txtCNPJ.EditValue = String.Empty;
            cbTipo_IE.SelectedIndex = 0;
            txtIE.EditValue = String.Empty;
            txtIM.EditValue = String.Empty;
            txtContato.EditValue = String.Empty;
            txtTelefone.EditValue = String.Empty;
            txtTelefone2.EditValue = String.Empty;
            txtEmailComercial.EditValue = String.Empty;
            txtSite.EditValue = String.Empty;
            txtEmail.EditValue = String.Empty;
            txtUltimaSeq.EditValue = String.Empty;
            bStatus.Content = String.Empty;
            cbxRegimeTributario.SelectedIndex = 0;
            cbSPED_Perfil.SelectedIndex = 0;
            cbSPED_IncidenciaTributaria.SelectedIndex = 0;
            cbSPED_NaturezaPJ.SelectedIndex = 0;
            clearContador();
            txtCarencia.EditValue = string.Empty;
            txtMulta.EditValue = string.Empty;
            txtJuros.EditValue = string.Empty;
            txtDesconto.EditValue = string.Empty;
            chkNFe_SSL.IsChecked = false;
            chkNFeTSL12.IsChecked = false;
            // New branches get a send timeout of 9999 and NF-e series 1 and number 1; the model
            // fields get fixed model numbers.
            txtTimeoutEnvioNota.EditValue = 9999;
            cbxCertificado.SelectedIndex = -1;
            // The selection is made by the integer enum value rather than by position, so SYNC
            // stays selected even if the item order changes.
            cbxNfe_ModoEnvio.selectIndexFromIntValue(((int)Filial.MODO_DE_ENVIO.SYNC));
            txtNFe_Serie.EditValue = 1;
            txtNFe_Modelo.EditValue = 55;
            txtNFe_Numero.EditValue = 1;
            cbxNFe_Ambiente.SelectedIndex = 0;
            txtUltimoNSU.EditValue = 0;
            chkAtivaFSDA.EditValue = 0;

            //MDFe 
            txtMDFe_Serie.EditValue = 1;
            txtMDFe_Modelo.EditValue = 58;
            txtMDFe_Numero.EditValue = 1;
            cbxMDFe_Ambiente.SelectedIndex = 0;
            cbxMDFeTipoEmitente.SelectedIndex = 0;
            cbxMDFeTipoTransportador.SelectedIndex = 0;
            cbxMdfe_ModoEnvio.selectIndexFromIntValue(((int)Filial.MODO_DE_ENVIO.SYNC));

            //NFC-e
            txtNFCe_Serie.EditValue = 1;
            txtNFCe_Modelo.EditValue = 65;
            txtNFCe_Numero.EditValue = 0;
            cbxNFCe_Ambiente.SelectedIndex = 0;
            txtNFCe_Cod_Seq.EditValue = 0;
            txtNFCe_Token.EditValue = String.Empty;
            txtNFCe_Tam_QrCode.EditValue = 0;
            cbxNFCe_ModeloImpressao.SelectedIndex = 0;
            // The NFC-e layout label stays hidden until the print model is TICKET; the NFC-e
            // print-model change handler shows it.
            lblNfceLayout.Visibility = Visibility.Collapsed;

            //nfse
            cbxNfseTipoIntegracao.SelectedIndex = 0;
            txtNfseCertificado.EditValue = String.Empty;
            txtSenhaCertificado.EditValue = String.Empty;
            lblIdCertificado.Content = String.Empty;
            txtUsuarioNfse.EditValue = String.Empty;
            txtSenhaNfse.EditValue = String.Empty;
            txtSerieRpsNfse.EditValue = String.Empty;
            txtNumeroRpsNfse.EditValue = 0;
            txtLoteRpsNfse.EditValue = 0;

            //controle de pendencia
            chkBot_Ativo.IsChecked = true;
            cbBot_Periodo.SelectedIndex = 0;
            txtContador_Nome.EditValue = string.Empty;
            txtContador_Email.EditValue = string.Empty;
            txtContador_Email2.EditValue = string.Empty;
            txtContador_Email3.EditValue = string.Empty;
            txtContador_Email4.EditValue = string.Empty;
            txtEmail_CC.EditValue = string.Empty;
            cbBot_Comportamento.SelectedIndex = 0;
            //fim de controle de pendencia

            //envio de xml backup
            txtXmlBackupUrl.EditValue = string.Empty;
            txtXmlPathBackup.EditValue = Util.Extensions.StringExtension.isEmpty(filial.XmlPathBackup) ? Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\XmlBackup\\") : string.Empty;
            chkForcarEnvioLink.IsChecked = false;
            // Zip starts checked. With forced link unchecked, the zip box is disabled, which
            // matches ChkForcarEnvioLink_Unchecked, which also forces it checked.
            chkZipArquivos.IsChecked = true;
            // fim de envio de xml backup

            tipoDataRelatorio = (Movimento_NFe.TIPO_DATA_RELATORIO)cbTipoData.getIntValue();
            cbxPriorizarCodigo.SelectedIndex = 0;
            cbxFreteNaMargem.SelectedIndex = 0;
            cbxInicializar.SelectedItems.Clear();
            chkLiberacaoData.IsChecked = false;
            chkAtivarTEF.IsChecked = false;
            txtCaminhoTEF.EditValue = string.Empty;
            txtRegistroTEF.EditValue = string.Empty;
            cbxModeloSat.SelectedIndex = 0;
            txtNumeroSessaoSat.EditValue = string.Empty;
            txtUltimaNotaCFe.EditValue = string.Empty;
            txtCodAtivacaoCFe.EditValue = string.Empty;
            txtNumSerieCFe.EditValue = string.Empty;
            txtCodVinculacaoSat.EditValue = string.Empty;
            cbxCFe_ModeloImpressao.SelectedIndex = 0;
            txtCFe_Tam_QrCode.EditValue = 0;
            // The SAT layout version and the software-house CNPJ get fixed defaults; fillForm
            // applies the same defaults when the stored values are empty.
            txtCfeVersaoLayout.EditValue = "0.08";
            txtCnpjSoftwareHouse.EditValue = "11222333000181";
            txtTokenConsultaClienteApi.EditValue = string.Empty;
            lblCfeLayout.Visibility = Visibility.Collapsed;
            txtNumSessaoSat.EditValue = 000000;
            txtTokenApiStock.EditValue = string.Empty;
            chkAtualizarCotacao.EditValue = false;
            txtValorMinimoDesconto.EditValue = 0;
            txtCompanyToken.EditValue = String.Empty;
            txtOperacaoMercos.EditValue = String.Empty;
            lblOperacaoMercos__Nome.Label = string.Empty;

            // A new empty list, so a new branch starts with no partners. FilialSocioUI adds to
            // this same list, and createFilial saves it.
            filial.FilialSocios = new List<FilialSocio>();
            refreshLGridSocios();

            // Hides all technical-contact groups and empties their fields; NAO_UTILIZAR makes none
            // of them visible.
            clearFieldsRespTec(Filial.RESPONSAVEL_TECNICO.NAO_UTILIZAR.toInt());
            txtCodigo.Focus();
            tabMovimentar.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks the form in a fixed order and stops at the first problem. The code, name,
        /// interest, fine, discount and TEF path checks write the status bar, focus the field and
        /// return false. The company token and technical-contact checks throw ExceptionFP instead,
        /// and saveForm catches that and shows it on the status bar as well.
        /// </summary>
        private Boolean validForm()
        {
            // Example: with both code and name empty, only the code message appears and the code
            // field gets focus.
            if (txtCodigo.DisplayText.isEmpty())
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (txtNome.DisplayText.isEmpty())
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }
            else if (txtJuros.HasValidationError)
            {
                bStatus.Content = "O campo juros mensal está fora do limite máximo.";
                txtJuros.Focus();
                return false;
            }
            else if (txtMulta.HasValidationError)
            {
                bStatus.Content = "O campo multa diária está fora do limite máximo.";
                txtMulta.Focus();
                return false;
            }
            else if (txtDesconto.HasValidationError)
            {
                bStatus.Content = "O campo desconto diário está fora do limite máximo.";
                txtDesconto.Focus();
                return false;
            }
            else
            {
                // The TEF path is required only when TEF is enabled. IsChecked is compared with
                // true because it is a nullable bool.
                if (chkAtivarTEF.IsChecked == true)
                    if (txtCaminhoTEF.DisplayText.isEmpty())
                    {
                        bStatus.Content = "O caminho do TEF é obrigatório quando o TEF está ativo.";
                        txtCaminhoTEF.Focus();
                        return false;
                    }
                // An empty company token is allowed, and createFilial saves it as Guid.Empty. Any
                // non-empty text must parse as a Guid; for example, "abc" throws.
                if (txtCompanyToken.DisplayText.isNotEmpty())
                {
                    Guid newCompanyToken;
                    if (!Guid.TryParse(txtCompanyToken.DisplayText, out newCompanyToken))
                        throw new ExceptionFP("O company token não é válido.");
                }
                // Only the OUTROS option is checked here. The other options take their data from
                // the partner record or from fixed values in getDadosRespTec.
                if (cbxTipoRespTecnico.getIntValue().Equals(Filial.RESPONSAVEL_TECNICO.OUTROS.toInt()))
                {
                    // Keeps only the CNPJ characters that clearCaracteresEspeciais leaves. A
                    // result shorter than 14 characters is rejected before Tool.valCPF_CNPJ checks
                    // the number; for example, 13 remaining digits stop the save.
                    String cnpjRespTec = txtRespTec_Cnpj.DisplayText.clearCaracteresEspeciais();
                    if (txtRespTec_Nome.DisplayText.isEmpty() ||
                        (txtRespTec_Cnpj.DisplayText.Length < 2 && txtRespTec_Cnpj.DisplayText.Length > 60))
                        throw new ExceptionFP("Nome do responsável técnico obrigatório");
                    if (cnpjRespTec.isEmpty() || cnpjRespTec.Length < 14)
                        throw new ExceptionFP("CNPJ do responsável técnico obrigatório");
                    if (!Tool.valCPF_CNPJ(cnpjRespTec))
                        throw new ExceptionFP("CPF do responsável técnico inválido");
                    if (txtRespTec_Email.DisplayText.isEmpty() ||
                        (txtRespTec_Cnpj.DisplayText.Length < 6 && txtRespTec_Cnpj.DisplayText.Length > 60))
                        throw new ExceptionFP("Email do responsável técnico obrigatório");
                    if (txtRespTec_Fone.DisplayText.isEmpty() ||
                        (txtRespTec_Cnpj.DisplayText.Length < 6 && txtRespTec_Cnpj.DisplayText.Length > 14))
                        throw new ExceptionFP("Telefone do responsável técnico obrigatório");
                }

                return true;
            }
        }



        /// <summary>
        /// Save pipeline: validation, an object built from the controls, the write-permission
        /// check, the log entry and the transactional save. It then locks the code field, syncs
        /// NFS-e and shows the restart notice. close chooses between closing the window and staying
        /// on it. ExceptionFP messages go to the status bar; any other exception is shown in a
        /// message box.
        /// </summary>
        private void saveForm(Boolean close)
        {
            try
            {
                if (validForm())
                {
                    Entity.Filial i = createFilial();

                    //salvar no banco
                    CommonBLL.valPermissao(Tela.Filial, Tipo.GRAVAR);
                    LogBLL.save(Tipo.GRAVAR, Tela.Filial.logGravou(i.Codigo.ToString()), Tela.Filial);

                    FilialBLL.saveTransaction(i, false);

                    // After the first save the code can no longer be edited, so save-and-continue
                    // keeps working on the same branch.
                    txtCodigo.IsEnabled = false;

                    //salvar na tela

                    bStatus.Content = "Gravado.";
                    // Runs after the database save. It sends only when NFS-e API keys exist and
                    // the integration type is SERVICO_NFSE, and it shows its own errors in a
                    // message box without undoing the save.
                    this.updateFilialNfse(i);

                    // The restart notice is shown on every successful save, in both save modes.
                    MessageBox.Show("Reinicie o sistema, no servidor e estações, para que as alterações tenham efeito.");
                    if (close)
                        this.Close();
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Builds the object to save. It starts from what FilialBLL.getWithLogo returns for the
        /// typed code, so properties this method does not set keep the loaded values, and the
        /// form's values are then copied over. Any exception is written to the status bar, and a
        /// blank Filial is returned instead.
        /// </summary>
        private Entity.Filial createFilial()
        {
            try
            {
                Entity.Filial ml = FilialBLL.getWithLogo(txtCodigo.getIntValue());

                ml.Codigo = this.txtCodigo.getIntValue();
                ml.Nome = this.txtNome.DisplayText;
                ml.Fantasia = this.txtFantasia.DisplayText;
                ml.Razao = this.txtRazao.DisplayText;
                ml.Endereco = this.txtEndereco.DisplayText;
                ml.Num = this.txtNum.DisplayText;
                ml.Comp = this.txtComp.DisplayText;
                ml.Bairro = this.txtBairro.DisplayText;
                ml.Cidade = this.txtCidade.DisplayText;
                ml.UF = this.txtUF.DisplayText;
                ml.CEP = this.txtCep.DisplayText;
                ml.CNPJ = this.txtCNPJ.DisplayText;
                ml.Tipo_IE = cbTipo_IE.getStringValue();
                ml.Inscricao_Estadual = this.txtIE.DisplayText;
                ml.Inscricao_Municipal = this.txtIM.DisplayText;
                ml.Contato = this.txtContato.DisplayText;
                ml.Telefone = this.txtTelefone.DisplayText;
                ml.Telefone2 = txtTelefone2.getStringValue();
                ml.EmailComercial = txtEmailComercial.getStringValue();
                ml.Site = txtSite.getStringValue();
                ml.Email = this.txtEmail.DisplayText;
                ml.Liberacao_Data = chkLiberacaoData.IsChecked.Value;
                ml.Simples_Perc_Aprov = txtSimplesPercAproveitamento.getDecimalValue();
                ml.PriorizarCodigo = cbxPriorizarCodigo.getStringValue();
                ml.Calculo_Custo = cbxFreteNaMargem.getIntValue();
                // The multi-select startup combo is saved as its list of string values; fillForm
                // reselects them with selectIndexFromStringValues.
                ml.Inicializacoes = cbxInicializar.getStringValues();
                ml.CryptoSenhaBridge = txtSenhaBridge.Text;
                ml.Fuso_Horario = txtFuso.getIntValue();
                ml.RegimeTributario = cbxRegimeTributario.getIntValue();
                ml.RegimeEspecial = txtRegimeEspecial.getStringValue();
                ml.Cnae = txtCnae.getStringValue();
                ml.Faixa = txtFaixa.getIntValue();
                ml.IdLocalScanntech = txtIdLocalScanntech.getIntValue();

                //SPED Contribuições
                ml.Ind_Atividade = cbSPED_Atividade.getIntValue();
                ml.Ind_Perfil = cbSPED_Perfil.getIntValue();
                ml.CodIncidenciaTrib = cbSPED_IncidenciaTributaria.getIntValue();
                ml.NaturezaPessoaJuridica = cbSPED_NaturezaPJ.getIntValue();
                ml.TipoContribuicaoApurada = cbSPED_TipoContribuicaoApurada.getIntValue();

                ml.Carencia = txtCarencia.getShortValue();
                ml.Multa = txtMulta.getDecimalValue();
                ml.Juros = txtJuros.getDecimalValue();
                ml.Desconto = txtDesconto.getDecimalValue();


                ml.Nome_Contador = txtNomeContador.DisplayText;
                // CPF, CNPJ and CEP keep digits only; for example, "123.456.789-00" becomes
                // "12345678900".
                ml.CPF_Contador = txtCPFContador.DisplayText.filterNumbers();
                ml.CNPJ_Contador = txtCNPJContador.DisplayText.filterNumbers();
                ml.CRC_Contador = txtCRCContador.DisplayText;
                ml.Endereco_Contador = txtEnderecoContador.DisplayText;
                ml.Numero_Contador = txtNumContador.DisplayText;
                ml.Complemento_Contador = txtCompContador.DisplayText;
                ml.Bairro_Contador = txtBairroContador.DisplayText;
                ml.Cidade_Contador = txtCidadeContador.DisplayText;
                ml.UF_Contador = txtUFContador.DisplayText;
                ml.CEP_Contador = txtCepContador.DisplayText.filterNumbers();
                ml.Telefone_Contador = txtTelefoneContador.DisplayText;
                ml.Email_Contador = txtContadorEmail.DisplayText;

                ml.Ativar_TEF = chkAtivarTEF.IsChecked.Value;
                ml.Caminho_TEF = txtCaminhoTEF.DisplayText;
                ml.Registro_Certificacao = txtRegistroTEF.DisplayText;
                ml.ModeloTEF = cbModeloTEF.getIntValue();

                ml.NFe_SSL = chkNFe_SSL.IsChecked.Value;
                ml.NFeTSL12 = chkNFeTSL12.IsChecked.Value;


                ml.TimeoutEnvioNota = txtTimeoutEnvioNota.getIntValue();
                // The certificate name, serial, expiry date and warning days are updated only when
                // a certificate is selected. Without a selection the loaded values stay.
                if (cbxCertificado.SelectedItem != null)
                {
                    Entity.Filial_Certificado a = ((Entity.Filial_Certificado)cbxCertificado.SelectedItem);
                    ml.NFe_Cert_Nome = a.getIssueTo;
                    ml.NFe_Cert_Serie = a.getSerialNumber;
                    // The expiry comes from the X509 certificate as a string in the current
                    // culture and is converted back to a date with toDateTime.
                    ml.NFe_Cert_Validade = a.Certificado.GetExpirationDateString().toDateTime();
                    ml.AvisoDiasValidadeCertificado = txtAvisoValidadeCertificado.getIntValue();
                }

                ml.ModoEnvioNfe = cbxNfe_ModoEnvio.getIntValue();
                ml.NFe_Ambiente = int.Parse(((ItemCombobox)cbxNFe_Ambiente.SelectedItem ?? new ItemCombobox()).Value.ToString());
                // These editors hold int values, since clearForm and fillForm put ints in them, so
                // EditValue is cast directly instead of parsed.
                ml.NFe_Serie = (int)this.txtNFe_Serie.EditValue;
                ml.NFe_Modelo = (int)this.txtNFe_Modelo.EditValue;
                ml.NFe_Numero = txtNFe_Numero.getIntValue();
                ml.NfeUltimoNsu = txtUltimoNSU.getIntValue();

                //FSDA
                ml.AtivaContingenciaFSDA = (bool)chkAtivaFSDA.IsChecked;

                //MDFe

                ml.MDFe_Ambiente = cbxMDFe_Ambiente.getIntValue();
                ml.TipoEmitente = cbxMDFeTipoEmitente.getIntValue();
                ml.TipoTransportador = cbxMDFeTipoTransportador.getIntValue();
                ml.MDFe_Serie = txtMDFe_Serie.getIntValue();
                ml.MDFe_Modelo = txtMDFe_Modelo.getIntValue();
                ml.MDFe_Numero = txtMDFe_Numero.getIntValue();
                ml.ModoEnvioMdfe = cbxMdfe_ModoEnvio.getIntValue();

                //NFC-e
                ml.NFCe_Ambiente = cbxNFCe_Ambiente.getIntValue();
                ml.NFCe_Serie = txtNFCe_Serie.getIntValue();
                ml.NFCe_Modelo = txtNFCe_Modelo.getIntValue();
                ml.NFCe_Numero = txtNFCe_Numero.getIntValue();
                ml.NFCe_Cod_Seq = txtNFCe_Cod_Seq.getIntValue();
                ml.NFCe_Token = txtNFCe_Token.DisplayText;
                ml.NFCe_Tam_QrCode = txtNFCe_Tam_QrCode.getIntValue();
                ml.NFCe_ModeloImpressao = cbxNFCe_ModeloImpressao.getIntValue();

                //controle de pendencia
                ml.Bot_Ativo = (bool)chkBot_Ativo.IsChecked;
                // The first period option, value "0", saves the MEDIA_DE_VENDA enum value; the
                // other option saves the number of days typed in txtBot_Periodo. fillForm maps a
                // stored 0 back to the first option.
                ml.Bot_Periodo = cbBot_Periodo.getStringValue().Equals(0.ToString()) ? (int)Filial.BOT_PERIODO.MEDIA_DE_VENDA : txtBot_Periodo.getIntValue();
                ml.BotVerificaPendencias = txtVerificaPendenciasACada.getIntValue();

                ml.Contador_Nome = txtContador_Nome.DisplayText;
                ml.Contador_Email = txtContador_Email.DisplayText;
                ml.Contador_Email2 = txtContador_Email2.DisplayText;
                ml.Contador_Email3 = txtContador_Email3.DisplayText;
                ml.Contador_Email4 = txtContador_Email4.DisplayText;
                ml.Email_CC = txtEmail_CC.DisplayText;
                ml.Bot_Comportamento = cbBot_Comportamento.getIntValue();
                //fim de controle de pendencia

                //backup xml
                ml.XmlBackupUrl = txtXmlBackupUrl.DisplayText;
                ml.XmlPathBackup = txtXmlPathBackup.DisplayText;
                ml.ForcarEnvioLink = (bool)chkForcarEnvioLink.IsChecked;
                //fim de backup xml

                ml.LayoutImpressaoNfce = cbxNFCe_ModeloImpressao.getIntValue().Equals(Filial.MODELO_IMPRESSAO_NFCE.TICKET.toInt()) ? (LayoutImpressao)cbxNfceLayout.SelectedItem ?? new LayoutImpressao() : new LayoutImpressao();
                ml.BotZiparArquivos = (bool)chkZipArquivos.IsChecked;
                ml.TipoDataRelatorio = (int)cbTipoData.getIntValue();

                //NFS-e
                ml.NfseTipoIntegracao = cbxNfseTipoIntegracao.getIntValue();
                ml.NfseIdCertificado = lblIdCertificado.Content.ToString();
                ml.NfseUsuario = txtUsuarioNfse.DisplayText;
                ml.CryptoSenhaNfse = txtSenhaNfse.DisplayText;
                ml.NfseRpsSerie = txtSerieRpsNfse.DisplayText;
                ml.NfseRpsNumero = txtNumeroRpsNfse.getIntValue();
                ml.NfseRpsLote = txtLoteRpsNfse.getIntValue();
                ml.NfseTokenTerceiro = txtNfseTokenTerceiro.DisplayText;
                // fim da NFS-e

                //SAT
                ml.CFeModeloEquipamento = cbxModeloSat.getIntValue();
                // When the SAT model is zero, setupNumeroSessao puts the text "Automático" in this
                // field. That text is not a number, so the session number is read here only for
                // other models.
                if (!txtNumeroSessaoSat.DisplayText.Equals("Automático"))
                    ml.CFeNumeroSessaoSat = txtNumeroSessaoSat.getIntValue();
                ml.CFeCodigoAtivacao = txtCodAtivacaoCFe.DisplayText;
                ml.CFeNumero = txtUltimaNotaCFe.getIntValue();
                ml.CFeSerie = txtNumSerieCFe.getIntValue();
                ml.CFeCodigoVinculacaoSat = txtCodVinculacaoSat.DisplayText;
                ml.CFeTamQrCode = txtCFe_Tam_QrCode.getIntValue();
                ml.CFeModeloImpressao = cbxCFe_ModeloImpressao.getIntValue();
                ml.CfeVersaoLayout = txtCfeVersaoLayout.DisplayText;
                ml.CnpjSoftwareHouse = txtCnpjSoftwareHouse.DisplayText;
                ml.TokenConsultaClienteApi = txtTokenConsultaClienteApi.DisplayText;
                // Same rule as for NFC-e: the CF-e layout is kept only for the RESUMIDO print
                // model, otherwise an empty LayoutImpressao is saved.
                ml.LayoutImpressaoCfe = cbxCFe_ModeloImpressao.getIntValue().Equals(Filial.MODELO_IMPRESSAO_CFE.RESUMIDO.toInt()) ? (LayoutImpressao)cbxCfeLayout.SelectedItem ?? new LayoutImpressao() : new LayoutImpressao();
                // fim de SAT
                ml.CFeNumeroSessaoSat = txtNumSessaoSat.getIntValue();

                ml.TokenApiStock = txtTokenApiStock.DisplayText;
                ml.SincronizarMoedaCotacao = chkAtualizarCotacao.IsChecked.Value;
                ml.ValorMinimoDescontoVenda = txtValorMinimoDesconto.getDecimalValue();
                // An empty token saves Guid.Empty; validForm has already ensured that any other
                // text parses as a Guid.
                ml.CompanyTokenMercos = txtCompanyToken.DisplayText.isEmpty() ? Guid.Empty : txtCompanyToken.DisplayText.toGuid();
                // An empty or zero operation code saves 0.
                ml.OperacaoMercos__Codigo = txtOperacaoMercos.getIntValue().isZero() ? 0 : txtOperacaoMercos.getIntValue();
                // The saved object receives the same list instance that the partner dialogs edit.
                ml.FilialSocios = filial.FilialSocios;

                // getDadosRespTec may throw ExceptionFP, for example when MELLETIA is chosen
                // without authentication or when no partner exists. That exception lands in the
                // catch below.
                getDadosRespTec(ml, (Filial.RESPONSAVEL_TECNICO)cbxTipoRespTecnico.getIntValue());

                //Logo
                if (imgLogo.HasImage)
                    ml.Logo = (byte[])imgLogo.EditValue;
                else
                    ml.Logo = null;

                // Without a selected receivable layout, an empty LayoutImpressao is saved.
                ml.LayoutImpressaoRecebivel = cbxLayoutRecebivel.SelectedItem == null ? new LayoutImpressao() : (LayoutImpressao)cbxLayoutRecebivel.SelectedItem;
                // The insert and delete handlers maintain the authorized-download list directly
                // through FilialBLL, so it is copied from this.filial rather than read from the
                // form.
                ml.AutorizadoDefaultDownloadXmlNfe = this.filial.AutorizadoDefaultDownloadXmlNfe;
                return ml;
            }
            catch (Exception ex)
            {
                // Errors from any step end here, including the technical-contact checks: the
                // message goes to the status bar and a blank Filial is returned.
                bStatus.Content = ex.getExceptionMessage();
                return new Entity.Filial();
            }
        }

        /// <summary>
        /// Pushes the branch to the NFS-e service, but only when the key list of that type is not
        /// empty and the integration type is SERVICO_NFSE; otherwise it just hides the splash
        /// screen. Before sending, the city record is looked up from the UF and city name and
        /// stored on the object passed in. updateRPS is true only when called from sendRps.
        /// </summary>
        private void updateFilialNfse(Entity.Filial filial, bool updateRPS = false)
        {
            try
            {
                if (Util.Extensions.ListGeneric.isEmpty(KeysBLL.listByTipo(Keys.TIPO.CHAVES_API_PLUG_NOTAS.toShort())) == false && filial.NfseTipoIntegracao.Equals(Entity.Filial.TIPO_INTEGRACAO_NFSE.SERVICO_NFSE.toInt()))
                {
                    App.setSplashScreen("Atualizando a Filial no servidor da NFS-e.", true);
                    filial.Cidades = BLL.CidadesBLL.get(filial.UF, filial.Cidade);
                    FilialBLL.sendFilialNFSe(filial, updateRPS);
                }
                App.hideSplashScreen();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Fills the technical-contact fields of the object being saved from the chosen option.
        /// NAO_UTILIZAR blanks them all and sets the CSRT id to 0, and the hard-coded option writes
        /// fixed contact data and CSRT values chosen per branch. PARTNER copies from the registered
        /// partner and OUTROS copies the typed fields. Any other value leaves the loaded values
        /// unchanged.
        /// </summary>
        private void getDadosRespTec(Entity.Filial obj, Entity.Filial.RESPONSAVEL_TECNICO typeRespTec)
        {
            if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.NAO_UTILIZAR))
            {
                obj.ResponsavelTipo = Filial.RESPONSAVEL_TECNICO.NAO_UTILIZAR.toInt();
                obj.ResponsavelNome = obj.ResponsavelCnpj = obj.ResponsavelEmail = obj.ResponsavelFone = obj.ResponsavelCsrt = String.Empty;
                obj.ResponsavelIdCsrt = 0;
            }
            else if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.MELLETIA))
            {
                // MELLETIA as technical contact requires the two-factor authentication done in
                // this window, unless the record being saved already had MELLETIA.
                if (!twoFactorAuth && !obj.ResponsavelTipo.Equals(Filial.RESPONSAVEL_TECNICO.MELLETIA))
                    throw new ExceptionFP("Necessário estar autenticado para utilizar MelleTia como responsável técnico");

                obj.ResponsavelTipo = Filial.RESPONSAVEL_TECNICO.MELLETIA.toInt();
                obj.ResponsavelNome = "MELLETIA TECNOLOGIA EIRELI";
                obj.ResponsavelCnpj = "11222333000181";
                obj.ResponsavelEmail = "suporte@empresa.example";
                obj.ResponsavelFone = "2100000000";
                // The CSRT id and code for MELLETIA are chosen by the branch, through
                // getIdCsrtMelleTiaByUf and getCsrtMelleTiaByUf.
                obj.ResponsavelIdCsrt = obj.getIdCsrtMelleTiaByUf();
                obj.ResponsavelCsrt = obj.getCsrtMelleTiaByUf();
            }
            else if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.PARTNER))
            {
                // Loads the registered partner; an empty Ide means none is registered, and the
                // save is refused.
                Entity.Partner p = PartnerBLL.get();
                if (p.Ide.isEmpty())
                    throw new ExceptionFP("Não foi encontrado partner cadastrado para utilizar como responsável técnico");

                obj.ResponsavelTipo = Filial.RESPONSAVEL_TECNICO.PARTNER.toInt();
                // The partner name and e-mail pass through formatMaxLenght with 60, and the CNPJ
                // and phone with 14, after special characters are removed from the CNPJ and phone.
                obj.ResponsavelNome = p.Nome.formatMaxLenght(60);
                obj.ResponsavelCnpj = p.CNPJ.removeCaracteresEspeciais().formatMaxLenght(14);
                obj.ResponsavelEmail = p.Email.formatMaxLenght(60);
                obj.ResponsavelFone = p.Fone1.removeCaracteresEspeciais().formatMaxLenght(14);
                // For PARTNER the CSRT id and code still come from the form; fillRespTecnico shows
                // that group for this option.
                obj.ResponsavelIdCsrt = txtTecResp_IdCsrt.DisplayText.toInt();
                obj.ResponsavelCsrt = txtTecResp_Csrt.DisplayText;
            }
            else if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.OUTROS))
            {
                obj.ResponsavelTipo = Filial.RESPONSAVEL_TECNICO.OUTROS.toInt();
                obj.ResponsavelNome = txtRespTec_Nome.DisplayText.formatMaxLenght(60);
                // The CNPJ is stored as clearCaracteresEspeciais leaves it, without a length cap;
                // validForm has already required at least 14 characters.
                obj.ResponsavelCnpj = txtRespTec_Cnpj.DisplayText.clearCaracteresEspeciais();
                obj.ResponsavelEmail = txtRespTec_Email.DisplayText.formatMaxLenght(60);
                obj.ResponsavelFone = txtRespTec_Fone.DisplayText.clearCaracteresEspeciais().formatMaxLenght(14);
                obj.ResponsavelIdCsrt = txtTecResp_IdCsrt.getIntValue();
                obj.ResponsavelCsrt = txtTecResp_Csrt.DisplayText;
            }
        }

        /// <summary>
        /// Loads a branch by the typed code; leaving the code field calls this. Nothing happens for
        /// an empty code, and fillForm(obj) ignores a record whose Codigo is zero, so an unknown
        /// code leaves the form as it was.
        /// </summary>
        private void fillForm()
        {
            if (this.txtCodigo.DisplayText.isNotEmpty())
            {
                Entity.Filial obj = FilialBLL.getForEdit(this.txtCodigo.getIntValue());

                fillForm(obj);
            }
        }

        /// <summary>
        /// Copies a stored branch into every control, only when the code is non-zero, and ends by
        /// disabling the code field. Several steps depend on order: fields are written after the
        /// selections whose handlers reset them. setupNumeroSessao runs after the SAT fields, so it
        /// sets the final session-number text.
        /// </summary>
        private void fillForm(Entity.Filial obj)
        {
            if (obj.Codigo.isNotZero())
            {
                this.txtCodigo.EditValue = obj.Codigo.ToString();
                this.txtNome.EditValue = obj.Nome;
                this.txtFantasia.EditValue = obj.Fantasia;
                this.txtRazao.EditValue = obj.Razao;
                this.txtEndereco.EditValue = obj.Endereco;
                this.txtNum.EditValue = obj.Num;
                this.txtComp.EditValue = obj.Comp;
                this.txtBairro.EditValue = obj.Bairro;
                this.txtCidade.EditValue = obj.Cidade;
                this.txtUF.EditValue = obj.UF;
                this.txtCep.EditValue = obj.CEP;
                this.txtCNPJ.EditValue = obj.CNPJ;
                // The IE type is selected before txtIE is written, because
                // cbTipo_IE_SelectedIndexChanged clears txtIE.
                cbTipo_IE.selectIndexFromStringValue(obj.Tipo_IE);
                this.txtIE.EditValue = obj.Inscricao_Estadual;
                this.txtIM.EditValue = obj.Inscricao_Municipal;
                this.txtContato.EditValue = obj.Contato;
                this.txtTelefone.EditValue = obj.Telefone;
                this.txtTelefone2.EditValue = obj.Telefone2;
                this.txtSite.EditValue = obj.Site;
                this.txtEmailComercial.EditValue = obj.EmailComercial;
                this.txtEmail.EditValue = obj.Email;
                chkLiberacaoData.IsChecked = obj.Liberacao_Data;
                // The Simples percentage is editable only for Simples-optant branches; the regime
                // combo handler also changes this state.
                txtSimplesPercAproveitamento.IsEnabled = obj.OptanteSimples;
                // The "n" format gives a number with group separators and two decimals in the
                // current culture; for example, 1234.5 shows as "1,234.50" in en-US.
                txtSimplesPercAproveitamento.EditValue =  obj.Simples_Perc_Aprov.ToString("n");
                txtUltimaSeq.EditValue = obj.Sequencia.ToString();
                txtUltimaOS.EditValue = obj.Ultimo_Codigo_OS.ToString();
                cbxPriorizarCodigo.selectIndexFromStringValue(obj.PriorizarCodigo);
                cbxFreteNaMargem.selectIndexFromStringValue(obj.Calculo_Custo.ToString());
                cbxInicializar.selectIndexFromStringValues(obj.Inicializacoes);
                txtSenhaBridge.EditValue = obj.CryptoSenhaBridge;
                txtFuso.EditValue = obj.Fuso_Horario.ToString();
                cbxRegimeTributario.selectIndexFromIntValue(obj.RegimeTributario);
                txtRegimeEspecial.EditValue = obj.RegimeEspecial;
                txtCnae.EditValue = obj.Cnae;
                txtFaixa.EditValue = obj.Faixa.ToString();
                txtIdLocalScanntech.EditValue = obj.IdLocalScanntech;

                //SPED Contribuições
                cbSPED_Perfil.selectIndexFromIntValue(obj.Ind_Perfil);
                cbSPED_Atividade.selectIndexFromIntValue(obj.Ind_Atividade);
                cbSPED_NaturezaPJ.selectIndexFromIntValue(obj.NaturezaPessoaJuridica);
                cbSPED_IncidenciaTributaria.selectIndexFromIntValue(obj.CodIncidenciaTrib);
                cbSPED_TipoContribuicaoApurada.selectIndexFromIntValue(obj.TipoContribuicaoApurada);

                //filial contador
                fillContador(obj);

                //filial socio
                filial.FilialSocios = obj.FilialSocios;
                gridSocios.ItemsSource = filial.FilialSocios;

                txtCarencia.EditValue = obj.Carencia.ToString();
                txtMulta.EditValue = obj.Multa.ToString("n");
                txtJuros.EditValue = obj.Juros.ToString("n");
                txtDesconto.EditValue = obj.Desconto.ToString("n");
                chkAtivarTEF.IsChecked = obj.Ativar_TEF;
                txtCaminhoTEF.EditValue = obj.Caminho_TEF;
                txtRegistroTEF.EditValue = obj.Registro_Certificacao;
                cbModeloTEF.selectIndexFromIntValue(obj.ModeloTEF);
                chkNFe_SSL.IsChecked = obj.NFe_SSL;
                chkNFeTSL12.IsChecked = obj.NFeTSL12;
                txtTimeoutEnvioNota.EditValue = obj.TimeoutEnvioNota;

                // Looks for the stored certificate among the locally found certificates by serial
                // number. The first match is selected and its serial, expiry and warning days are
                // shown. If the certificate is not present on this machine, nothing is selected.
                foreach (Filial_Certificado i in cbxCertificado.Items)
                {
                    if (obj.NFe_Cert_Serie.Equals(i.getSerialNumber))
                    {
                        cbxCertificado.SelectedIndex = cbxCertificado.Items.IndexOf(i);
                        lblCertNumSerie.Content = obj.NFe_Cert_Serie;
                        lblCertValidade.Content = obj.NFe_Cert_Validade.ToShortDateString();
                        txtAvisoValidadeCertificado.EditValue = obj.AvisoDiasValidadeCertificado.toInt();
                        break;
                    }
                }

                cbxNfe_ModoEnvio.selectIndexFromIntValue(obj.ModoEnvioNfe);
                cbxNFe_Ambiente.selectIndexFromStringValue(obj.NFe_Ambiente.ToString());
                txtNFe_Serie.EditValue = obj.NFe_Serie;
                txtNFe_Modelo.EditValue = obj.NFe_Modelo;
                txtNFe_Numero.EditValue = obj.NFe_Numero;
                txtUltimoNSU.EditValue = obj.NfeUltimoNsu;

                //FSDA
                chkAtivaFSDA.IsChecked = obj.AtivaContingenciaFSDA;

                //MDFe
                cbxMDFe_Ambiente.selectIndexFromStringValue(obj.MDFe_Ambiente.ToString());
                cbxMDFeTipoEmitente.selectIndexFromStringValue(obj.TipoEmitente.ToString());
                cbxMDFeTipoTransportador.selectIndexFromStringValue(obj.TipoTransportador.ToString());
                txtMDFe_Serie.EditValue = obj.MDFe_Serie;
                txtMDFe_Modelo.EditValue = obj.MDFe_Modelo;
                txtMDFe_Numero.EditValue = obj.MDFe_Numero;
                cbxMdfe_ModoEnvio.selectIndexFromIntValue(obj.ModoEnvioMdfe);

                //NFC-e
                cbxNFCe_Ambiente.selectIndexFromStringValue(obj.NFCe_Ambiente.ToString());
                txtNFCe_Serie.EditValue = obj.NFCe_Serie;
                txtNFCe_Modelo.EditValue = obj.NFCe_Modelo;
                txtNFCe_Numero.EditValue = obj.NFCe_Numero;
                txtNFCe_Cod_Seq.EditValue = obj.NFCe_Cod_Seq;
                txtNFCe_Token.EditValue = obj.NFCe_Token;
                txtNFCe_Tam_QrCode.EditValue = obj.NFCe_Tam_QrCode;
                cbxNFCe_ModeloImpressao.selectIndexFromStringValue(obj.NFCe_ModeloImpressao.ToString());

                //controle de pendencia
                chkBot_Ativo.IsChecked = Convert.ToBoolean(obj.Bot_Ativo);
                // A stored 0 selects the first period option and any other value the second. The
                // day count is written after fillBot_Periodo because
                // cbBot_Periodo_SelectedIndexChanged writes "30" into that field.
                cbBot_Periodo.SelectedIndex = obj.Bot_Periodo.Equals(0)  ? 0 : 1;
                fillBot_Periodo();
                txtBot_Periodo.EditValue = obj.Bot_Periodo;
                txtVerificaPendenciasACada.EditValue = obj.BotVerificaPendencias;
                cbBot_Comportamento.selectIndexFromStringValue(obj.Bot_Comportamento.ToString());
                txtContador_Nome.EditValue = obj.Contador_Nome;
                txtContador_Email.EditValue = obj.Contador_Email;
                txtContador_Email2.EditValue = obj.Contador_Email2;
                txtContador_Email3.EditValue = obj.Contador_Email3;
                txtContador_Email4.EditValue = obj.Contador_Email4;
                txtEmail_CC.EditValue = obj.Email_CC;
                //fim de controle de pendencia

                //backup xml
                txtXmlBackupUrl.EditValue = obj.XmlBackupUrl;
                // An empty backup path shows the XmlBackup folder under the application base
                // directory; for example, C:\App\XmlBackup\ when the program runs from C:\App\.
                txtXmlPathBackup.EditValue = Util.Extensions.StringExtension.isEmpty(obj.XmlPathBackup) ? Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\XmlBackup\\") : obj.XmlPathBackup;
                chkForcarEnvioLink.IsChecked = obj.ForcarEnvioLink;
                //fim de backup xml
                cbxNfceLayout.SelectedItem = listLayoutNfce.Find(f => f.Ide.Equals(obj.LayoutImpressaoNfce.Ide));

                chkZipArquivos.IsChecked = obj.BotZiparArquivos;
                cbTipoData.selectIndexFromIntValue(obj.TipoDataRelatorio);


                //NFS-e
                cbxNfseTipoIntegracao.selectIndexFromIntValue(obj.NfseTipoIntegracao);
                lblIdCertificado.Content = obj.NfseIdCertificado;
                txtUsuarioNfse.EditValue = obj.NfseUsuario;
                txtSenhaNfse.EditValue = obj.CryptoSenhaNfse;
                txtSerieRpsNfse.EditValue = obj.NfseRpsSerie;
                txtNumeroRpsNfse.EditValue = obj.NfseRpsNumero;
                txtLoteRpsNfse.EditValue = obj.NfseRpsLote;
                txtNfseTokenTerceiro.EditValue = obj.NfseTokenTerceiro;
                //Fim NFS-e

                //SAT
                cbxModeloSat.selectIndexFromIntValue(obj.CFeModeloEquipamento);
                // These SAT fields are written through Text. setupNumeroSessao replaces the
                // session number set here at the end of this method.
                txtNumeroSessaoSat.Text = obj.CFeNumeroSessaoSat.ToString();
                txtCodAtivacaoCFe.Text = obj.CFeCodigoAtivacao;
                txtUltimaNotaCFe.Text = obj.CFeNumero.ToString();
                txtNumSerieCFe.Text = obj.CFeSerie.ToString();
                txtCodVinculacaoSat.Text = obj.CFeCodigoVinculacaoSat;
                txtCFe_Tam_QrCode.Text = obj.CFeTamQrCode.ToString();
                cbxCFe_ModeloImpressao.selectIndexFromIntValue(obj.CFeModeloImpressao);
                // Empty stored values fall back to the same defaults that clearForm uses.
                txtCfeVersaoLayout.EditValue = Util.Extensions.StringExtension.isEmpty(obj.CfeVersaoLayout) ? "0.08" : obj.CfeVersaoLayout;
                txtCnpjSoftwareHouse.EditValue = Util.Extensions.StringExtension.isEmpty(obj.CnpjSoftwareHouse) ? "11222333000181" : obj.CnpjSoftwareHouse;
                txtTokenConsultaClienteApi.EditValue = obj.TokenConsultaClienteApi;
                cbxCfeLayout.SelectedItem = listLayoutCfe.Find(f => f.Ide.Equals(obj.LayoutImpressaoCfe.Ide));
                txtNumSessaoSat.EditValue = obj.CFeNumeroSessaoSat;
                //Fim SAT

                txtTokenApiStock.EditValue = obj.TokenApiStock;
                chkAtualizarCotacao.EditValue = obj.SincronizarMoedaCotacao;
                txtValorMinimoDesconto.EditValue = obj.ValorMinimoDescontoVenda;

                // cbxTipoRespTecnico_SelectedIndexChanged calls fillRespTecnico, which clears the
                // contact fields, so the stored contact values are written after the type is
                // selected.
                cbxTipoRespTecnico.selectIndexFromIntValue(obj.ResponsavelTipo);
                // A branch already saved with MELLETIA counts as authenticated. The password
                // controls are hidden and re-saving does not ask for authentication again.
                if (obj.ResponsavelTipo.Equals(Filial.RESPONSAVEL_TECNICO.MELLETIA.toInt()))
                {
                    twoFactorAuth = true;
                    btnAutenticar.Visibility = txtSenhaAuth.Visibility = Visibility.Collapsed;
                }

                txtRespTec_Nome.EditValue = obj.ResponsavelNome;
                txtRespTec_Cnpj.EditValue = obj.ResponsavelCnpj;
                txtRespTec_Email.EditValue = obj.ResponsavelEmail;
                txtRespTec_Fone.EditValue = obj.ResponsavelFone;
                // A zero CSRT id shows as an empty field instead of "0".
                txtTecResp_IdCsrt.EditValue = obj.ResponsavelIdCsrt.isZero() ? string.Empty : obj.ResponsavelIdCsrt.ToString();
                txtTecResp_Csrt.EditValue = obj.ResponsavelCsrt;

                // Runs after the SAT fields, so model zero ends with "Automático" in a disabled
                // field. Other models get the session number of this.filial.
                setupNumeroSessao(obj.CFeModeloEquipamento);
                txtCompanyToken.EditValue = obj.CompanyTokenMercos.isEmpty() ? string.Empty : obj.CompanyTokenMercos.ToString();
                // Shows selOperacaoMercos, which the constructor loaded from the record's
                // operation code.
                fillOperacaoMercos();
                // A record without a logo leaves the image editor unchanged.
                if (obj.Logo != null)
                    this.imgLogo.EditValue = obj.Logo;

                cbxLayoutRecebivel.SelectedItem = listLayoutReceb.Find(f => f.Ide.Equals(obj.LayoutImpressaoRecebivel.Ide));

                // The authorized list is copied onto this.filial so that the insert and delete
                // handlers and createFilial work with the loaded branch's list; the grid is then
                // loaded.
                filial.AutorizadoDefaultDownloadXmlNfe = obj.AutorizadoDefaultDownloadXmlNfe;
                fillAutorizadosDownload();
                // Locks the code so the loaded record can't be re-keyed; clearForm is the only
                // place that unlocks it.
                this.txtCodigo.IsEnabled = false;
            }
        }

        /// <summary>
        /// Leaving the code field loads that branch if it exists. Once a record is loaded the field
        /// is disabled, so it can't lose focus again.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            this.fillForm();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        /// <summary>
        /// F2 saves and closes, and F3 saves and keeps the window open, the same as the two save
        /// buttons.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
        }

        /// <summary>
        /// Refreshes the parent listing so saved changes appear there; a window opened without a
        /// parent skips this.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateLinq();
        }

        /// <summary>
        /// With a loaded record the code field is disabled, so focus goes to the name instead.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.DisplayText.Length.isNotZero())
                txtNome.Focus();
        }

        //Valida tamanho da imagem inserida no campo. Maxino de 250kb
        private void imgLogo_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            // Only byte array and BitmapImage values are checked. Any other new value, including
            // null when the image is cleared, is let through.
            byte[] bytes = e.NewValue as byte[];
            BitmapImage img = e.NewValue as BitmapImage;

            if (img == null && bytes == null)
                return;

            // The limit is 250000 bytes of the image data, a little under 245 KiB. A larger
            // image is rejected and the editor keeps its previous value.
            if ((bytes != null ? bytes.Length : img.StreamSource.Length) > 250000)
            {
                e.IsCancel = true;
                e.Handled = true;
                bStatus.Content = "Imagem muito grande. O tamanho máximo permitido é 250kb";
            }
        }

        /// <summary>
        /// Every change clears the IE number. "C" enables the field, and "I" or "N" disable it; any
        /// other value leaves its enabled state as it was.
        /// </summary>
        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtIE.EditValue = String.Empty;
            if (((ItemCombobox)this.cbTipo_IE.SelectedItem ?? new ItemCombobox()).Value.Equals("C"))
                this.txtIE.IsEnabled = true;
            else if (((ItemCombobox)this.cbTipo_IE.SelectedItem ?? new ItemCombobox()).Value.Equals("I"))
                this.txtIE.IsEnabled = false;
            else if (((ItemCombobox)this.cbTipo_IE.SelectedItem ?? new ItemCombobox()).Value.Equals("N"))
                this.txtIE.IsEnabled = false;
        }

        /// <summary>
        /// Shows the serial and expiry of the chosen certificate and reveals the expiry-warning
        /// field. Clearing the selection only empties the two labels and leaves the warning field
        /// visible.
        /// </summary>
        private void cbxCertificadoDigital_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cbxCertificado.SelectedItem != null)
            {
                Entity.Filial_Certificado a = ((Entity.Filial_Certificado)cbxCertificado.SelectedItem);
                lblCertNumSerie.Content = a.getSerialNumber;
                // The expiry string is produced and parsed in the current culture, then shown as a
                // short date.
                lblCertValidade.Content = DateTime.Parse(a.Certificado.GetExpirationDateString()).ToShortDateString();
                llgAvisoValidadeCertificado.Visibility = Visibility.Visible;
            }
            else
            {
                lblCertValidade.Content = String.Empty;
                lblCertNumSerie.Content = String.Empty;
            }
        }

        /// <summary>
        /// Any change of period option resets the day count to 30 and then shows or hides the
        /// periodic group.
        /// </summary>
        private void cbBot_Periodo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtBot_Periodo.EditValue = "30";
            fillBot_Periodo();
        }

        /// <summary>
        /// The periodic day group is visible only for the option whose value is "1"; with no
        /// selection it is hidden.
        /// </summary>
        private void fillBot_Periodo()
        {
            if (((ItemCombobox)cbBot_Periodo.SelectedItem ?? new ItemCombobox()).Value.Equals(1.ToString()))
                llgPeriodico.Visibility = Visibility.Visible;
            else
                llgPeriodico.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Choosing this TEF model while the TEF path is empty fills in a fixed subfolder of the
        /// common application data folder, such as one under C:\ProgramData on a default Windows
        /// setup. A path that was already typed is kept.
        /// </summary>
        private void CbModeloTEF_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (cbModeloTEF.getIntValue().Equals(Entity.Enumerators.Tef.ModeloTef.BRASIL_PROMOVENDAS.toInt()) && txtCaminhoTEF.getStringValue().isEmpty())
            {
                var path = $"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\\PGWebLib\\";
                txtCaminhoTEF.EditValue = path;
            }
        }

        private void btnLocalizarCaminhoTEF_Click(object sender, RoutedEventArgs e)
        {
            var fd = new System.Windows.Forms.FolderBrowserDialog();
            var result = fd.ShowDialog();
            // A cancelled dialog leaves the TEF path unchanged.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtCaminhoTEF.EditValue = fd.SelectedPath;
            }
        }

        /// <summary>
        /// In bridge mode (Entity.Login.get.ModoBridge) these groups and options are disabled,
        /// otherwise they are enabled; the chained assignment gives every listed control the same
        /// value.
        /// </summary>
        private void configLayoutBridge()
        {
            layDadosCadastrais.IsEnabled = 
            layEndereco.IsEnabled =
            layAdicionais.IsEnabled =
            layBot.IsEnabled =
            layFinanceiro.IsEnabled = 
            chkNFe_SSL.IsEnabled =
            chkNFeTSL12.IsEnabled =
            cbxFreteNaMargem.IsEnabled = 
            cbxInicializar.IsEnabled = 
            chkLiberacaoData .IsEnabled=
            layFilialContador.IsEnabled =
            layFilialSocio.IsEnabled =
                !Entity.Login.get.ModoBridge;
        }

        /// <summary>
        /// Copies the accountant fields one to one; createFilial strips the CPF, CNPJ and CEP to
        /// digits when saving.
        /// </summary>
        private void fillContador(Entity.Filial obj)
        {
            txtNomeContador.EditValue = obj.Nome_Contador;
            txtCPFContador.EditValue = obj.CPF_Contador;
            txtCNPJContador.EditValue = obj.CNPJ_Contador;
            txtCRCContador.EditValue = obj.CRC_Contador;
            txtEnderecoContador.EditValue = obj.Endereco_Contador;
            txtNumContador.EditValue = obj.Numero_Contador;
            txtCompContador.EditValue = obj.Complemento_Contador;
            txtBairroContador.EditValue = obj.Bairro_Contador;
            txtCidadeContador.EditValue = obj.Cidade_Contador;
            txtUFContador.EditValue = obj.UF_Contador;
            txtCepContador.EditValue = obj.CEP_Contador;
            txtTelefoneContador.EditValue = obj.Telefone_Contador;
            txtContadorEmail.EditValue = obj.Email_Contador;
        }

        private void clearContador()
        {
            txtNomeContador.EditValue = string.Empty;
            txtCPFContador.EditValue = string.Empty;
            txtCNPJContador.EditValue = string.Empty;
            txtCRCContador.EditValue = string.Empty;
            txtEnderecoContador.EditValue = string.Empty;
            txtNumContador.EditValue = string.Empty;
            txtCompContador.EditValue = string.Empty;
            txtBairroContador.EditValue = string.Empty;
            txtCidadeContador.EditValue = string.Empty;
            txtUFContador.EditValue = string.Empty;
            txtCepContador.EditValue = string.Empty;
            txtTelefoneContador.EditValue = string.Empty;
            txtContadorEmail.EditValue = string.Empty;
        }

        /// <summary>
        /// Enables or disables all accountant fields together for the accountant checkbox handlers.
        /// Disabled fields keep their values, and createFilial still saves them.
        /// </summary>
        private void habilitaGuiaContador(bool habilita)
        {
            txtNomeContador.IsEnabled = habilita;
            txtCPFContador.IsEnabled = habilita;
            txtCNPJContador.IsEnabled = habilita;
            txtCRCContador.IsEnabled = habilita;
            txtEnderecoContador.IsEnabled = habilita;
            txtNumContador.IsEnabled = habilita;
            txtCompContador.IsEnabled = habilita;
            txtBairroContador.IsEnabled = habilita;
            txtCidadeContador.IsEnabled = habilita;
            txtUFContador.IsEnabled = habilita;
            txtCepContador.IsEnabled = habilita;
            txtTelefoneContador.IsEnabled = habilita;
            txtContadorEmail.IsEnabled = habilita;
        }

        private void chkUtilizaContador_Checked(object sender, RoutedEventArgs e)
        {
            habilitaGuiaContador(true);
        }

        private void chkUtilizaContador_Unchecked(object sender, RoutedEventArgs e)
        {
            habilitaGuiaContador(false);
        }

        /// <summary>
        /// Only a confirmed, non-blank folder replaces the backup path; cancelling keeps the
        /// current one. The using block disposes of the dialog.
        /// </summary>
        private void SearchPathBackup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
                {
                    System.Windows.Forms.DialogResult result = fbd.ShowDialog();

                    if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                        txtXmlPathBackup.EditValue = fbd.SelectedPath;
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// With model 0 the field is disabled, shows the text "Automático" and aligns left, and
        /// createFilial then skips reading it. Any other model enables the field with this.filial's
        /// stored session number aligned right.
        /// </summary>
        private void setupNumeroSessao(int modelo)
        {
            if (modelo.isZero())
            {
                txtNumeroSessaoSat.IsEnabled = false;
                txtNumeroSessaoSat.EditValue = "Automático";
                txtNumeroSessaoSat.HorizontalContentAlignment = HorizontalAlignment.Left;
            }
            else
            {
                txtNumeroSessaoSat.IsEnabled = true;
                txtNumeroSessaoSat.EditValue = filial.CFeNumeroSessaoSat.ToString();
                txtNumeroSessaoSat.HorizontalContentAlignment = HorizontalAlignment.Right;
            }
        }

        private void cbxModeloSat_SelectIndexChanged(object sender, RoutedEventArgs e)
        {
            // Selecting a SAT model converts the item's Value with toInt and switches the
            // session-number field to match.
            int modelo = ((ItemCombobox)cbxModeloSat.SelectedItem ?? new ItemCombobox()).Value.toInt();
            setupNumeroSessao(modelo);
        }

        /// <summary>
        /// Hides every technical-contact group and the authentication controls, then shows the
        /// typed-contact and CSRT groups only for OUTROS. fillRespTecnico may make more visible
        /// afterwards.
        /// </summary>
        private void setVisibilityFieldsRespTec(int typeRespTec)
        {
            grpRespTec.Visibility = grpRespTecCSRT.Visibility = btnAutenticar.Visibility = txtSenhaAuth.Visibility = Visibility.Collapsed;
            if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.OUTROS.toInt()))
                grpRespTec.Visibility = grpRespTecCSRT.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Also empties all the typed contact and CSRT fields, so switching options never carries
        /// typed data over to the new option.
        /// </summary>
        private void clearFieldsRespTec(int typeRespTec)
        {
            setVisibilityFieldsRespTec(typeRespTec);
            txtRespTec_Nome.EditValue = txtRespTec_Cnpj.EditValue = txtRespTec_Email.EditValue = txtRespTec_Fone.EditValue =
                txtTecResp_IdCsrt.EditValue = txtTecResp_Csrt.EditValue = string.Empty;
        }

        /// <summary>
        /// Runs on every change of contact type. It clears the status and the contact fields, then
        /// handles the options that need more than the default visibility. The hard-coded option
        /// asks for authentication, and PARTNER shows the CSRT group and checks that a partner
        /// exists.
        /// </summary>
        private void fillRespTecnico(int typeRespTec)
        {
            bStatus.Content = string.Empty;
            clearFieldsRespTec(typeRespTec);
            // MELLETIA shows the password field and button and throws ExceptionFP, unless
            // authentication already happened or the branch was loaded with MELLETIA. The caller
            // puts the message in the status bar.
            if (!twoFactorAuth && (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.MELLETIA.toInt()) && !filial.ResponsavelTipo.Equals(Filial.RESPONSAVEL_TECNICO.MELLETIA.toInt())))
            {
                btnAutenticar.Visibility = txtSenhaAuth.Visibility = Visibility.Visible;
                if (!twoFactorAuth)
                    throw new ExceptionFP("Necessário estar autenticado para utilizar MelleTia como responsável técnico");
            }
            else if (typeRespTec.Equals(Filial.RESPONSAVEL_TECNICO.PARTNER.toInt()))
            {
                grpRespTecCSRT.Visibility = Visibility.Visible;
                Entity.Partner p = PartnerBLL.get();
                if (p.Ide.isEmpty())
                    throw new ExceptionFP("Não foi encontrado partner cadastrado para utilizar como responsável técnico");
            }
        }

        /// <summary>
        /// An ExceptionFP from fillRespTecnico, such as a missing partner or missing
        /// authentication, is shown on the status bar. The selection itself stays, and
        /// getDadosRespTec checks it again on save.
        /// </summary>
        private void cbxTipoRespTecnico_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                fillRespTecnico(cbxTipoRespTecnico.getIntValue());
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnAutenticar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Authentication is checked against the logged-in user and branch. A failed check
                // leaves twoFactorAuth false, so the MELLETIA choice is still refused on save.
                twoFactorAuth = FuncionarioBLL.validTwoFactorAuth(Entity.Login.get.Filial, Entity.Login.get.User, txtSenhaAuth.DisplayText);
                if (twoFactorAuth)
                {
                    // On success the password field and button are hidden, as fillForm also does
                    // for a loaded record that uses this option.
                    btnAutenticar.Visibility = txtSenhaAuth.Visibility = Visibility.Collapsed;
                    bStatus.Content = "Autenticado com sucesso";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The normal regime clears and locks the Simples percentage; any other regime unlocks it
        /// without changing its value.
        /// </summary>
        private void cbxRegimeTributario_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cbxRegimeTributario.getIntValue().Equals(Filial.TIPO_REGIME_TRIBUTARIO.REGIME_NORMAL.toInt()))
            {
                txtSimplesPercAproveitamento.EditValue = string.Empty;
                txtSimplesPercAproveitamento.IsEnabled = false;
            }
            else
                txtSimplesPercAproveitamento.IsEnabled = true;
        }

        /// <summary>
        /// Shows the balance text returned for the typed API token; errors go to the status bar
        /// with the complete exception message.
        /// </summary>
        private void BtnConsultaSaldo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBox.Show(ReceitaWsBLL.consultaSaldoSintegraWs(txtTokenConsultaClienteApi.DisplayText));
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// The NFC-e layout picker is visible only while the print model is TICKET, the same rule
        /// createFilial uses when saving the layout.
        /// </summary>
        private void cbxNFCe_ModeloImpressao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) => lblNfceLayout.Visibility= cbxNFCe_ModeloImpressao.getIntValue().Equals(Filial.MODELO_IMPRESSAO_NFCE.TICKET.toInt()) ? System.Windows.Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// The CF-e layout picker is visible only for the RESUMIDO print model, matching
        /// createFilial.
        /// </summary>
        private void cbxCFe_ModeloImpressao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) => lblCfeLayout.Visibility = cbxCFe_ModeloImpressao.getIntValue().Equals(Filial.MODELO_IMPRESSAO_CFE.RESUMIDO.toInt()) ? System.Windows.Visibility.Visible : Visibility.Collapsed;

        private void ChkForcarEnvioLink_Checked(object sender, RoutedEventArgs e) => chkZipArquivos.IsEnabled = true;

        /// <summary>
        /// Without forced link sending the zip option is locked and forced on.
        /// </summary>
        private void ChkForcarEnvioLink_Unchecked(object sender, RoutedEventArgs e)
        {
            chkZipArquivos.IsEnabled = false;
            chkZipArquivos.IsChecked = true;
        }

        /// <summary>
        /// Shows the code and name of selOperacaoMercos; code 0, as in a new Operacao, shows an
        /// empty code field.
        /// </summary>
        private void fillOperacaoMercos()
        {
            txtOperacaoMercos.EditValue = selOperacaoMercos.Codigo.ToString();
            lblOperacaoMercos__Nome.Label = selOperacaoMercos.Nome;
            if (selOperacaoMercos.Codigo.isZero())
                txtOperacaoMercos.EditValue = string.Empty;
        }
        /// <summary>
        /// Opens the operation search filtered by the typed text and by direction, then shows
        /// whatever the dialog left in selectedObject.
        /// </summary>
        private void callSearchOperacaoMercos(string start_filtro, Operacao.ENTRADA_SAIDA entradaSaida)
        {
            using (OperacaoSearchUI view = new OperacaoSearchUI(start_filtro, entradaSaida.toStringDescription(), "", false))
            {
                view.ShowDialog();
                selOperacaoMercos = view.selectedObject;
                fillOperacaoMercos();
            }
        }

        /// <summary>
        /// The Down arrow in the operation field opens the search for SAIDA operations.
        /// </summary>
        private void txtOperacaoMercos_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchOperacaoMercos(txtOperacaoMercos.DisplayText, Operacao.ENTRADA_SAIDA.SAIDA);
        }

        private void txtOperacaoMercos_LostFocus(object sender, RoutedEventArgs e)
        {
            // Looks up the typed code among SAIDA operations. A missing operation becomes a new
            // Operacao, so the code field is emptied and the name label cleared.
            selOperacaoMercos = OperacaoBLL.get(txtOperacaoMercos.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA) ?? new Operacao();
            fillOperacaoMercos();
        }

        private void searchOperacaoMercos_Click(object sender, RoutedEventArgs e) => callSearchOperacaoMercos(txtOperacaoMercos.DisplayText, Operacao.ENTRADA_SAIDA.SAIDA);

        private void SearchCep_Click(object sender, RoutedEventArgs e) => searchEnderecoByCep();
        
        /// <summary>
        /// Looks up the address for the typed CEP. Only digits count, so a CEP made only of mask
        /// characters just focuses the field. The finally block hides the splash screen on success,
        /// on failure and when no search runs.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try
            {
                if (Util.Extensions.StringExtension.removeCaracteresExcetoOnlyNumero(this.txtCep.DisplayText).isEmpty())
                    txtCep.focusAndSelectAll();
                else
                {
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(BLL.BuscaCep.EnderecoBLL.getEnderecoByCep(this.txtCep.DisplayText));
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Copies the address parts returned for the CEP. The house number is not among them, so
        /// focus moves to that field when the result carries a CEP.
        /// </summary>
        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            txtEndereco.EditValue = endereco.logradouro;
            txtComp.EditValue = endereco.complemento;
            txtBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;
            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }

        /// <summary>
        /// The certificate and city-login groups and the RPS send button are shown only for
        /// SERVICO_NFSE; every other type hides them.
        /// </summary>
        private void CbxNfseTipoIntegracao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            grpCertificadoNFSe.Visibility = Visibility.Collapsed;
            grpLoginPrefeitura.Visibility = Visibility.Collapsed;
            btnEnviarRps.Visibility = Visibility.Collapsed;

            if (cbxNfseTipoIntegracao.getIntValue().Equals(Filial.TIPO_INTEGRACAO_NFSE.SERVICO_NFSE.toInt()))
            {
                grpCertificadoNFSe.Visibility = Visibility.Visible;
                grpLoginPrefeitura.Visibility = Visibility.Visible;
                btnEnviarRps.Visibility = Visibility.Visible;
            }
        }

        private void btnAbrirCertificado_Click(object sender, RoutedEventArgs e)
        {
            openCertificado();
        }

        /// <summary>
        /// Picks an A1 certificate file, .pfx or .p12 by default, starting in the application
        /// folder. Only the path is stored; sendCertificado reads the file.
        /// </summary>
        private void openCertificado()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.InitialDirectory = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory);
            dlg.Multiselect = false;
            dlg.DefaultExt = ".pfx";
            dlg.Filter = "Certificado A1(*.pfx;*.p12)|*.pfx;*.p12|All files(*.*)|*.*";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;

            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
                txtNfseCertificado.Text = dlg.FileName;
        }

        private void btnConsultarCertificado_Click(object sender, RoutedEventArgs e) => findCertificadoNfse();

        /// <summary>
        /// Asks the NFS-e service for the certificate id linked to the branch CNPJ and shows it;
        /// without NFS-e API keys nothing happens. createFilial saves the id label as
        /// NfseIdCertificado.
        /// </summary>
        private void findCertificadoNfse()
        {
            try
            {
                if (Util.Extensions.ListGeneric.isEmpty(KeysBLL.listByTipo(Keys.TIPO.CHAVES_API_PLUG_NOTAS.toShort())) == false)
                {
                    App.setSplashScreen("Consultando certificado digital atrelado à este CPF.", true);
                    lblIdCertificado.Content = CertificadoPlugNotasBLL.getIdCertificadosByCNPJ(txtCNPJ.DisplayText);
                    App.hideSplashScreen();
                }
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnEnviarCertificado_Click(object sender, RoutedEventArgs e) => sendCertificado();

        /// <summary>
        /// Uploads the chosen certificate file with its password, the branch CNPJ and the e-mail.
        /// The returned id goes to the label, to this.filial, and at once to the database through
        /// FilialBLL.upIdCertificado, without a full save. An empty path or password ends in the
        /// catch as a message box.
        /// </summary>
        private void sendCertificado()
        {
            try
            {
                if (Util.Extensions.ListGeneric.isEmpty(KeysBLL.listByTipo(Keys.TIPO.CHAVES_API_PLUG_NOTAS.toShort())) == false)
                {
                    if (txtNfseCertificado.DisplayText.isEmpty())
                        throw new ExceptionFP("O certificado informado não é válido.");

                    if (txtSenhaCertificado.DisplayText.isEmpty())
                        throw new ExceptionFP("A senha do certificado informado não é válida.");

                    App.setSplashScreen("Atualizando dados de RPS no servidor da NFS-e.", true);

                    byte[] binary_Certificado = File.ReadAllBytes(txtNfseCertificado.DisplayText);
                    string xmlCertificado = CertificadoPlugNotasBLL.saveCertificado(txtCNPJ.DisplayText, Path.GetFileName(txtNfseCertificado.DisplayText), binary_Certificado, txtSenhaCertificado.Text, txtEmail.DisplayText);
                    lblIdCertificado.Content = xmlCertificado;
                    filial.NfseIdCertificado = xmlCertificado;
                    FilialBLL.upIdCertificado(filial);
                    App.hideSplashScreen();
                }
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnEnviaRPS_Click(object sender, RoutedEventArgs e) => sendRps();

        /// <summary>
        /// Builds the branch from the current form without saving it locally and sends it with
        /// updateRPS set, so the RPS series, number and lot reach the NFS-e service.
        /// updateFilialNfse still sends nothing unless the integration type is SERVICO_NFSE.
        /// </summary>
        private void sendRps()
        {
            try
            {
                if (Util.Extensions.ListGeneric.isEmpty(KeysBLL.listByTipo(Keys.TIPO.CHAVES_API_PLUG_NOTAS.toShort())) == false)
                {
                    App.setSplashScreen("Atualizando dados de RPS no servidor da NFS-e.", true);
                    Entity.Filial obj = createFilial();
                    obj.NfseRpsSerie = txtSerieRpsNfse.DisplayText;
                    obj.NfseRpsNumero = txtNumeroRpsNfse.getIntValue();
                    obj.NfseRpsLote = txtLoteRpsNfse.getIntValue();
                    this.updateFilialNfse(obj, true);
                    App.hideSplashScreen();
                }
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Value 1 switches the field to the CPF label and mask, and anything else uses CNPJ. The
        /// field is cleared first because the two masks differ.
        /// </summary>
        private void cbeAutorizadoTipoFisicaOuJuridica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtAutorizadoCnpj.EditValue = string.Empty;
            if (cbeAutorizadoTipoFisicaOuJuridica.getIntValue().Equals(1))
            {
                lblAutorizadoCnpj.Label = "CPF";
                txtAutorizadoCnpj.Mask = "###.###.###-##";
            }
            else
            {
                lblAutorizadoCnpj.Label = "CNPJ";
                txtAutorizadoCnpj.Mask = "##.###.###/####-##";
            }
            txtAutorizadoCnpj.focusAndSelectAll();
        }

        private void btnAutorizadoInserir_Click(object sender, RoutedEventArgs e)
        {
            insertAutorizadoDownload();
        }

        /// <summary>
        /// Strips the mask and clears the field. It then asks FilialBLL to add the document to
        /// this.filial's authorized list and reloads the grid from FilialBLL. On error the message
        /// goes to the status bar and the field is refocused.
        /// </summary>
        private void insertAutorizadoDownload()
        {
            try
            {
                String cnpj = txtAutorizadoCnpj.getStringValue().clearCaracteresEspeciais();
                txtAutorizadoCnpj.EditValue = String.Empty;

                FilialBLL.insertNewAutorizadoDefaultDownloadXml(filial, cnpj);

                fillAutorizadosDownload();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                txtAutorizadoCnpj.focusAndSelectAll();
            }
        }

        /// <summary>
        /// Reloads the grid from FilialBLL for this.filial; RefreshData redraws it after the new
        /// source is set.
        /// </summary>
        private void fillAutorizadosDownload()
        {
            try
            {
                gridAutorizados.ItemsSource = FilialBLL.listAutorizadosDefualtDownloadXml(filial);
                gridAutorizados.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void deleteAutorizado()
        {
            try
            {
                // The selected row, the formatted CNPJ/CPF itself, is stripped of mask characters
                // before the delete, so it matches the stored digits.
                String cnpj = ((string)gridAutorizados.SelectedItem).clearCaracteresEspeciais();
                FilialBLL.deleteAutorizadoDefaultDownloadXml(cnpj, filial);

                txtAutorizadoCnpj.focusAndSelectAll();

                fillAutorizadosDownload();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Delete key removes the selected authorized document.
        /// </summary>
        private void gridAutorizados_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Delete))
                    deleteAutorizado();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The grid shows only the active partners of this.filial, so a partner marked as erased
        /// disappears on the next refresh.
        /// </summary>
        private void refreshLGridSocios()
        {
            gridSocios.ItemsSource = filial.FilialSocioOnlyAtivo();
            gridSocios.RefreshData();
        }

        /// <summary>
        /// Marks the selected partner as erased through FilialSocioBLL and refreshes the grid.
        /// </summary>
        private void eraseSocioAndRefreshGrid()
        {
            try
            {
                FilialSocio obj = gridSocios.getSelectedItem<FilialSocio>();
                obj = FilialSocioBLL.setStatusToApagado(obj);
                this.refreshLGridSocios();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void atualizaGridSocio()
        {
            this.refreshLGridSocios();
        }

        /// <summary>
        /// The dialog receives this.filial and works on its partner list; the grid is refreshed
        /// after the dialog closes, whatever the result.
        /// </summary>
        private void callAddSocioAdicional()
        {
            try
            {
                using (MibeVio.Configuracoes.FilialUIs.FilialSocioUI view = new MibeVio.Configuracoes.FilialUIs.FilialSocioUI(this.filial))
                {
                    view.ShowDialog();
                    atualizaGridSocio();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Works like adding a partner, except that the selected partner is passed to the dialog
        /// for editing.
        /// </summary>
        private void callEditSocioAdicional()
        {
            try
            {
                using (MibeVio.Configuracoes.FilialUIs.FilialSocioUI view = new MibeVio.Configuracoes.FilialUIs.FilialSocioUI(this.filial, this.gridSocios.getSelectedItem<FilialSocio>()))
                {
                    view.ShowDialog();
                    this.atualizaGridSocio();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BtnInserirSocio_Click(object sender, RoutedEventArgs e) => this.callAddSocioAdicional();

        private void TableSocios_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => this.callEditSocioAdicional();

        /// <summary>
        /// The Delete key erases the selected partner.
        /// </summary>
        private void GridSocios_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                eraseSocioAndRefreshGrid();
        }

        /// <summary>
        /// Runs the SAT communication test and shows its result text; any error goes to a message
        /// box.
        /// </summary>
        private void btnTestarSat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string ret = Sat.testarComunicacaoCFe();
                MessageBox.Show(ret);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
