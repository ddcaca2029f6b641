/*
 * Shows and edits the web service URLs stored for one branch (Filial), one document type at a
 * time, as picked in the cbTipo combobox. The constructor checks access, logs the visit and fills
 * the form for the selected type. fillForm first calls mostraCampos to choose which rows show,
 * then loads each URL through getURL or getURLServico. btnSalvar_Click writes each shown box back
 * through saveURL, which updates the stored record or fills in a new one. The same eleven text
 * boxes are reused for every type with a different service behind each, so the box-to-service
 * pairing in fillForm and btnSalvar_Click must stay identical.
 */
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Globalization;
using System.Windows;
using Util;
using Util.Extensions;
using static Entity.Tela;
using static Entity.Login;
using static Entity.NFe_WebService;
using Util.CustomClasses;


namespace MibeVio.Configuracoes
{
    /// <summary>
    /// Interaction logic for FilialUI_WebServices.xaml
    /// </summary>
    public partial class FilialUI_WebServices : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Branch whose UF, city and per-model environments drive every lookup and save; it is set
        /// in the constructor after initializeWindow and before the first fillForm call.
        /// </summary>
        public Filial selectedObject;
        /// <summary>
        /// Set by fillForm to match the chosen type: NFe for NFE and GNRE, MDFE for MDFE, NFCe for
        /// NFCE, and (MODELO)(-1) for CTE, which has no model of its own here.
        /// </summary>
        public Entity.Movimento_NFe.MODELO tipoNFe = Entity.Movimento_NFe.MODELO.NFe;

        /// <summary>
        /// Runs the access checks and builds the controls, keeps the branch, then fills the form
        /// for whatever cbTipo has selected, falling back to the Value of a new ItemCombobox when
        /// nothing is selected.
        /// </summary>
        public FilialUI_WebServices(Filial filial)
        {
            initializeWindow();

            this.selectedObject = (filial);

            // selectedObject must already be assigned here, because fillForm reads its Codigo,
            // Nome, UF and environments at once.
            fillForm(((ItemCombobox)(cbTipo.SelectedItem ?? new ItemCombobox())).Value);
        }

        /// <summary>
        /// Validates the current user, builds the XAML controls, checks view permission on the
        /// Filial screen and records the access in the log, in that order.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(get.TipoSerial);

            InitializeComponent();
            CommonBLL.valPermissao(Tela.Filial, Tipo.Visualizar);
            LogBLL.save(Tipo.Visualizar, Tela.Filial.logAcessou(), Tela.Filial);
        }

        /// <summary>
        /// Reloads every visible URL box for one document type from stored data, so any unsaved
        /// edits in the boxes are replaced. The environment comes from the branch's own setting for
        /// that model, except for CTE. Boxes with no service for the type are set to empty. If tipo
        /// matches no known type, the boxes and tipoNFe keep their previous values and only the
        /// status text is cleared.
        /// </summary>
        private void fillForm(string tipo)
        {
            // Visibility is set before the values so that rows hidden for this type are already
            // collapsed when they are blanked below.
            mostraCampos(tipo);

            this.lblObject__Codigo.Label = this.selectedObject.Codigo.ToString();
            this.lblObject__Nome.Label = this.selectedObject.Nome;
            this.lblObject__UF.Label = this.selectedObject.UF;

            int ambiente = 0;

            // NFE fills eight boxes, leaves QR code, non-closed query and key URL empty, and uses
            // the branch's NFe environment.
            if (tipo.Equals(Entity.NFe_WebService.TIPO.NFE.ToString()))
            {
                this.tipoNFe = Entity.Movimento_NFe.MODELO.NFe;
                this.lblObjectNFeAmbiente.Label = this.selectedObject.NFe_Ambiente;
                this.lblObjectNFeAmbienteDesc.Label = this.selectedObject.getNFe_Ambiente_Desc();

                ambiente = this.selectedObject.NFe_Ambiente;

                this.txtServicoConsulta.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeConsultaProtocolo, ambiente);
                this.txtServicoInutilizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeInutilizacao, ambiente);
                this.txtServicoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeAutorizacao, ambiente);
                this.txtServicoRetornoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeRetAutorizacao, ambiente);
                this.txtServicoStatusServico.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeStatusServico, ambiente);
                this.txtServicoRecepcaoEvento.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeRecepcaoEvento, ambiente);
                this.txtServicoConsultaDestinados.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeConsultaDest, ambiente);
                this.txtServicoDownloadNFe.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFeDownloadNF, ambiente);
                this.txtServicoUrlQRcode.EditValue = this.txtServicoConsultaNaoEnc.EditValue = this.txtServicoChaveUrl.EditValue = string.Empty;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.MDFE.ToString()))
            {
                this.tipoNFe = Entity.Movimento_NFe.MODELO.MDFE;
                this.lblObjectNFeAmbiente.Label = this.selectedObject.MDFe_Ambiente;
                this.lblObjectNFeAmbienteDesc.Label = this.selectedObject.getMDFe_Ambiente_Desc();

                ambiente = this.selectedObject.MDFe_Ambiente;

                this.txtServicoConsulta.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeConsultaStatusServico, ambiente);
                this.txtServicoInutilizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFEInutilizacao, ambiente);
                this.txtServicoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeRecepcao, ambiente);
                this.txtServicoRetornoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeRetRecepcao, ambiente);
                this.txtServicoStatusServico.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeStatusServico, ambiente);
                this.txtServicoRecepcaoEvento.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeRecepcaoEvento, ambiente);
                this.txtServicoConsultaDestinados.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeConsultaDest, ambiente);
                this.txtServicoDownloadNFe.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeDownloadNF, ambiente);
                this.txtServicoConsultaNaoEnc.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeConsNaoEnc, ambiente);
                this.txtServicoUrlQRcode.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.MDFeQrCode, ambiente);
                this.txtServicoChaveUrl.EditValue = string.Empty;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.NFCE.ToString()))
            {
                this.tipoNFe = Entity.Movimento_NFe.MODELO.NFCe;
                this.lblObjectNFeAmbiente.Label = this.selectedObject.NFCe_Ambiente;
                this.lblObjectNFeAmbienteDesc.Label = this.selectedObject.getNFCe_Ambiente_Desc();

                ambiente = this.selectedObject.NFCe_Ambiente;

                this.txtServicoConsulta.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeConsultaProtocolo, ambiente);
                this.txtServicoInutilizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeInutilizacao, ambiente);
                this.txtServicoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeAutorizacao, ambiente);
                this.txtServicoRetornoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeRetAutorizacao, ambiente);
                this.txtServicoStatusServico.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeStatusServico, ambiente);
                this.txtServicoRecepcaoEvento.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeRecepcaoEvento, ambiente);
                this.txtServicoConsultaDestinados.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeConsultaDest, ambiente);
                this.txtServicoDownloadNFe.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeDownloadNF, ambiente);
                this.txtServicoUrlQRcode.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeUrlQrCode, ambiente);
                this.txtServicoChaveUrl.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.NFCeChaveUrl, ambiente);
                this.txtServicoConsultaNaoEnc.EditValue = string.Empty;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.CTE.ToString()))
            {
                this.tipoNFe = (Entity.Movimento_NFe.MODELO)(-1);
                // The same DebugMode rule is repeated in btnSalvar_Click, so the URL shown and the
                // one saved use the same environment as long as DebugMode does not change in
                // between.
                ambiente = Login.get.DebugMode ? (int)Movimento_NFe.AMBIENTE.HOMOLOGACAO : (int)Movimento_NFe.AMBIENTE.PRODUCAO;
                this.lblObjectNFeAmbiente.Label = ambiente;
                this.lblObjectNFeAmbienteDesc.Label = (Login.get.DebugMode ? Movimento_NFe.AMBIENTE.HOMOLOGACAO : Movimento_NFe.AMBIENTE.PRODUCAO).toStringDescription();

                this.txtServicoConsulta.EditValue = this.txtServicoInutilizacao.EditValue = string.Empty;
                this.txtServicoAutorizacao.EditValue = this.getURLServico(Entity.NFe_WebService.Servico_ID.CTeRecepcao, ambiente);
                this.txtServicoRetornoAutorizacao.EditValue = this.txtServicoStatusServico.EditValue = this.txtServicoRecepcaoEvento.EditValue = this.txtServicoConsultaDestinados.EditValue = this.txtServicoDownloadNFe.EditValue = this.txtServicoUrlQRcode.EditValue = this.txtServicoChaveUrl.EditValue = this.txtServicoConsultaNaoEnc.EditValue = string.Empty;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.GNRE.ToString()))
            {
                this.tipoNFe = Entity.Movimento_NFe.MODELO.NFe;
                this.lblObjectNFeAmbiente.Label = this.selectedObject.NFe_Ambiente;
                this.lblObjectNFeAmbienteDesc.Label = this.selectedObject.getNFe_Ambiente_Desc();

                ambiente = this.selectedObject.NFe_Ambiente;

                this.txtServicoConsulta.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNREConsultaLote, ambiente);
                this.txtServicoInutilizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNRELote, ambiente);
                this.txtServicoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNREInutilizarNumeroGuia, ambiente);
                this.txtServicoRetornoAutorizacao.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNREImprimirGuiaResumida, ambiente);
                this.txtServicoStatusServico.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNREConsultaConfig, ambiente);
                this.txtServicoRecepcaoEvento.EditValue = this.getURL(Entity.NFe_WebService.Servico_ID.GNREImprimirGuia, ambiente);
                this.txtServicoConsultaDestinados.EditValue = this.txtServicoDownloadNFe.EditValue = this.txtServicoUrlQRcode.EditValue = this.txtServicoConsultaNaoEnc.EditValue = this.txtServicoChaveUrl.EditValue = string.Empty;
            }
            // Clears any earlier save or error message whenever the form is reloaded.
            bStatus.Content = "";
        }

        /// <summary>
        /// Makes all eleven rows visible, then collapses the ones the type does not use. The reset
        /// comes first because switching away from CTE, which collapses ten rows, would otherwise
        /// leave those rows hidden. Example: MDFE after CTE shows ten rows, with only ChaveUrl
        /// collapsed.
        /// </summary>
        private void mostraCampos(string tipo)
        {
            this.llyServicoConsulta.Visibility = Visibility.Visible;
            this.llyServicoInutilizacao.Visibility = Visibility.Visible;
            this.llyServicoAutorizacao.Visibility = Visibility.Visible;
            this.llyServicoRetornoAutorizacao.Visibility = Visibility.Visible;
            this.llyServicoStatusServico.Visibility = Visibility.Visible;
            this.llyServicoRecepcaoEvento.Visibility = Visibility.Visible;
            this.llyServicoConsultaDestinados.Visibility = Visibility.Visible;
            this.llyServicoDownloadNFe.Visibility = Visibility.Visible;
            this.llyServicoUrlQRcode.Visibility = Visibility.Visible;
            this.llyServicoConsultaNaoEnc.Visibility = Visibility.Visible;
            this.llyServicoChaveUrl.Visibility = Visibility.Visible;

            if (tipo.Equals(Entity.NFe_WebService.TIPO.NFE.ToString()))
            {
                // NFE hides three rows, leaving eight, which matches the eight URLs it loads and
                // saves.
                this.llyServicoUrlQRcode.Visibility = this.llyServicoConsultaNaoEnc.Visibility = this.llyServicoChaveUrl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.NFCE.ToString()))
            {
                this.llyServicoConsultaNaoEnc.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.MDFE.ToString()))
            {
                this.llyServicoChaveUrl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.CTE.ToString()))
            {
                this.llyServicoConsulta.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoInutilizacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoRetornoAutorizacao.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoStatusServico.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoRecepcaoEvento.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoConsultaDestinados.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoDownloadNFe.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoUrlQRcode.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoConsultaNaoEnc.Visibility = System.Windows.Visibility.Collapsed;
                this.llyServicoChaveUrl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (tipo.Equals(Entity.NFe_WebService.TIPO.GNRE.ToString()))
            {
                // GNRE hides five rows, leaving six, which matches its six services.
                this.llyServicoConsultaDestinados.Visibility = this.llyServicoDownloadNFe.Visibility = this.llyServicoUrlQRcode.Visibility = this.llyServicoConsultaNaoEnc.Visibility = this.llyServicoChaveUrl.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Looks up the stored record for the branch's UF, the given environment and the service,
        /// and returns its URL. This lookup ignores the city.
        /// </summary>
        private string getURL(Entity.NFe_WebService.Servico_ID servico, int ambiente)
        {
            return NFe_WebServicesBLL.get(this.selectedObject.UF, ambiente, servico).URL;
        }

        /// <summary>
        /// Same as getURL but also keys the lookup on the branch city's Cod_Cidade; only CTE uses
        /// it.
        /// </summary>
        private string getURLServico(Entity.NFe_WebService.Servico_ID servico, int ambiente)
        {
            return NFe_WebServicesBLL.get(this.selectedObject.UF, this.selectedObject.Cidades.Cod_Cidade, ambiente, servico).URL;
        }

        /// <summary>
        /// Saves one URL by loading the matching record, using the city-keyed lookup only when
        /// cbTipo currently shows CTE, and then overwriting its URL. The choice depends on the
        /// combobox at call time, not on the service passed in.
        /// </summary>
        private void saveURL(string url, int ambiente, Entity.NFe_WebService.Servico_ID servico)
        {
            // This instance is replaced by the lookup result on either branch below.
            NFe_WebService nFe_WebService = new NFe_WebService();

            if (cbTipo.getStringValue().Equals(Entity.NFe_WebService.TIPO.CTE.ToString()))
                nFe_WebService = NFe_WebServicesBLL.get(this.selectedObject.UF, this.selectedObject.Cidades.Cod_Cidade, ambiente, servico);
            else
                nFe_WebService = NFe_WebServicesBLL.get(this.selectedObject.UF, ambiente, servico);

            // A record whose ID is zero is filled in as a new one before saving. Its service is
            // stored as the enum name, it gets the city code even for types looked up by UF only,
            // and its version is set to 3.1. An existing record keeps these fields and only its
            // URL changes.
            if (nFe_WebService.ID.isZero())
            {
                nFe_WebService.Ambiente = ambiente;
                nFe_WebService.UF = this.selectedObject.UF;
                nFe_WebService.CodCidade = this.selectedObject.Cidades.Cod_Cidade;
                nFe_WebService.Servico = servico.ToString();
                // decimal.Parse uses the invariant culture here, so "3.1" reads as 3.1 on every
                // machine.
                nFe_WebService.Versao = decimal.Parse("3.1", CultureInfo.InvariantCulture);
            }

            // The URL is taken as given, so an empty box saves an empty URL.
            nFe_WebService.URL = url;
            NFe_WebServicesBLL.save(nFe_WebService);
        }

        /// <summary>
        /// Saves every box shown for the selected type, pairing each box with the same service and
        /// environment that fillForm used to load it. The counts are eight for NFE, ten for MDFE
        /// and NFCE, one for CTE and six for GNRE. Hidden boxes are not saved. The calls run one
        /// after another, so if one throws, the later ones are skipped while the earlier save calls
        /// have already run. The error message then replaces the success text.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (((ItemCombobox)(cbTipo.SelectedItem ?? new ItemCombobox())).Value.Equals(Entity.NFe_WebService.TIPO.NFE.ToString()))
                {
                    // DisplayText, the text as shown in the editor, is what gets stored, not
                    // EditValue.
                    this.saveURL(this.txtServicoConsulta.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeConsultaProtocolo);
                    this.saveURL(this.txtServicoInutilizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeInutilizacao);
                    this.saveURL(this.txtServicoAutorizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeAutorizacao);
                    this.saveURL(this.txtServicoRetornoAutorizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeRetAutorizacao);
                    this.saveURL(this.txtServicoStatusServico.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeStatusServico);
                    this.saveURL(this.txtServicoRecepcaoEvento.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeRecepcaoEvento);
                    this.saveURL(this.txtServicoConsultaDestinados.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeConsultaDest);
                    this.saveURL(this.txtServicoDownloadNFe.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.NFeDownloadNF);
                }
                else if (((ItemCombobox)(cbTipo.SelectedItem ?? new ItemCombobox())).Value.Equals(Entity.NFe_WebService.TIPO.MDFE.ToString()))
                {
                    this.saveURL(this.txtServicoConsulta.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeConsultaStatusServico);
                    this.saveURL(this.txtServicoInutilizacao.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFEInutilizacao);
                    this.saveURL(this.txtServicoAutorizacao.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeRecepcao);
                    this.saveURL(this.txtServicoRetornoAutorizacao.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeRetRecepcao);
                    this.saveURL(this.txtServicoStatusServico.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeStatusServico);
                    this.saveURL(this.txtServicoRecepcaoEvento.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeRecepcaoEvento);
                    this.saveURL(this.txtServicoConsultaDestinados.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeConsultaDest);
                    this.saveURL(this.txtServicoDownloadNFe.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeDownloadNF);
                    this.saveURL(this.txtServicoConsultaNaoEnc.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeConsNaoEnc);
                    this.saveURL(this.txtServicoUrlQRcode.DisplayText, this.selectedObject.MDFe_Ambiente, Entity.NFe_WebService.Servico_ID.MDFeQrCode);
                }
                else if (((ItemCombobox)(cbTipo.SelectedItem ?? new ItemCombobox())).Value.Equals(Entity.NFe_WebService.TIPO.NFCE.ToString()))
                {
                    this.saveURL(this.txtServicoConsulta.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeConsultaProtocolo);
                    this.saveURL(this.txtServicoInutilizacao.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeInutilizacao);
                    this.saveURL(this.txtServicoAutorizacao.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeAutorizacao);
                    this.saveURL(this.txtServicoRetornoAutorizacao.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeRetAutorizacao);
                    this.saveURL(this.txtServicoStatusServico.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeStatusServico);
                    this.saveURL(this.txtServicoRecepcaoEvento.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeRecepcaoEvento);
                    this.saveURL(this.txtServicoConsultaDestinados.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeConsultaDest);
                    this.saveURL(this.txtServicoDownloadNFe.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeDownloadNF);
                    this.saveURL(this.txtServicoUrlQRcode.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeUrlQrCode);
                    this.saveURL(this.txtServicoChaveUrl.DisplayText, this.selectedObject.NFCe_Ambiente, Entity.NFe_WebService.Servico_ID.NFCeChaveUrl);
                }
                else if (cbTipo.getStringValue().Equals(Entity.NFe_WebService.TIPO.CTE.ToString()))
                {
                    // Recomputes the CTE environment with the same DebugMode rule as fillForm,
                    // since CTE has no stored per-branch environment.
                    int ambiente = Login.get.DebugMode ? (int)Movimento_NFe.AMBIENTE.HOMOLOGACAO : (int)Movimento_NFe.AMBIENTE.PRODUCAO;
                    this.saveURL(this.txtServicoAutorizacao.DisplayText, ambiente, Entity.NFe_WebService.Servico_ID.CTeRecepcao);
                }
                else if (cbTipo.getStringValue().Equals(Entity.NFe_WebService.TIPO.GNRE.ToString()))
                {
                    // GNRE saves in a different order from how fillForm loads, but each box keeps
                    // the same service it was loaded from.
                    this.saveURL(this.txtServicoInutilizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNRELote);
                    this.saveURL(this.txtServicoConsulta.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNREConsultaLote);
                    this.saveURL(this.txtServicoStatusServico.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNREConsultaConfig);
                    this.saveURL(this.txtServicoRecepcaoEvento.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNREImprimirGuia);
                    this.saveURL(this.txtServicoAutorizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNREInutilizarNumeroGuia);
                    this.saveURL(this.txtServicoRetornoAutorizacao.DisplayText, this.selectedObject.NFe_Ambiente, Entity.NFe_WebService.Servico_ID.GNREImprimirGuiaResumida);
                }

                // Only reached when every saveURL call for the type returned without an exception.
                bStatus.Content = "Salvo com sucesso";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reloads the whole form for the newly selected type, so edits not yet saved for the
        /// previous type are lost. The selection falls back the same way as in the constructor.
        /// </summary>
        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillForm(((ItemCombobox)(cbTipo.SelectedItem ?? new ItemCombobox())).Value);
        }
    }
}
