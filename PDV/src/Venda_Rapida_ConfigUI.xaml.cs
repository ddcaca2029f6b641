/*
 * Edits the quick-sale PDV configuration returned by Venda_Rapida_PDV_ConfigBLL.get(). The
 * constructor checks and logs access, then fills the combo sources: price tables, function-key
 * items, installed printers and enum-backed lists. When the grid loads, fillForm copies the stored
 * record into the controls and looks up the default caixa, operation, client, filial and setor.
 * Each lookup field follows the same pattern: LostFocus loads the entity by the typed code, the
 * Down key or a search button opens a modal search, and a fill method shows the code and name.
 * salvarConfig validates conflicting options, writes every control back into selObject, checks
 * permissions, saves, logs and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Drawing.Printing;
using System.Data.Linq;

using Util;
using Util.Exceptions;
using Util.CustomClasses;

using BLL;
using BLL.Configs;
using Entity;
using MibeVio.CRM;
using MibeVio.Configuracoes;
using MibeVio.Outros;
using DevExpress.Xpf.Grid;
using System.Windows.Media.Media3D;
using Entity.Configs;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using Util.Extensions;
using Entity.Enumerators.EstoqueEnumerators;

namespace PDV {
    /// <summary>
    /// Interaction logic for Venda_Rapida_ConfigUI.xaml
    /// </summary>
    public partial class Venda_Rapida_ConfigUI : DevExpress.Xpf.Core.DXWindow, IDisposable {
        public const string SAIDA = "S";

        #region Declarations
        /// <summary>
        /// Configuration being edited. fillForm replaces it with the stored record, the print-area
        /// add and remove handlers change its AreasImpressao list, and salvarConfig overwrites its
        /// fields from the controls before saving it. The initializer keeps it non-null before
        /// fillForm runs.
        /// </summary>
        Venda_Rapida_PDV_Config selObject = new Venda_Rapida_PDV_Config();
        /// <summary>
        /// The selected lookup entities below start as new empty instances that stand for "nothing
        /// chosen". salvarConfig writes their Codigo or Ide into the configuration, so an empty
        /// instance is saved as its default code or Guid.
        /// </summary>
        Caixa selCaixa = new Caixa();
        Operacao selOperacao = new Operacao();
        Operacao selOperacaoTroca = new Operacao();
        Cli_For selCli_For = new Cli_For();
        Funcionario selVendedor = new Funcionario();
        Banco selBanco = new Banco();
        AdministradoraCartao selAdmin_Cartao = new AdministradoraCartao();
        Filial selFilial = new Filial();
        /// <summary>
        /// Loaded once in the constructor and used as the combo's ItemsSource. fillForm searches
        /// this same list by Ide, so the selected item is one of the combo's own items.
        /// </summary>
        List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();
        Setor selSetor = new Setor();
        /// <summary>
        /// Print area typed or searched in the add row. It is reset to an empty instance after each
        /// successful add.
        /// </summary>
        Area_Impressao selAreaImpressao = new Area_Impressao();
        /// <summary>
        /// Shared ItemsSource of the eight function-key combos. fillForm matches the stored
        /// FuncaoF4..FuncaoF12 against this list by getCodigoOrFormaPagamentoIde to restore each
        /// selection.
        /// </summary>
        List<ButtonItem> buttonItems = new List<ButtonItem>();
        #endregion

        /// <summary>
        /// The body is empty, so disposing the window runs no cleanup of its own.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        /// The access log entry is written only after the permission check has returned. Form
        /// values are not loaded here; that happens in Grid_Loaded through fillForm.
        /// </summary>
        public Venda_Rapida_ConfigUI() {
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Venda_Rapida_PDV_Config, Tipo.Acessar);
            LogBLL.save(Tipo.Acessar, Tela.Venda_Rapida_PDV_Config.logAcessou(), Tela.Venda_Rapida_PDV_Config);

            selTabelaPreco = TabelaPrecoBLL.listAll(false, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            // The delivery fee value row starts hidden. cbxTaxaEntrega_SelectedIndexChanged shows
            // it only when the charge type is Fixo.
            liValorTaxaEntrega.Visibility = Visibility.Collapsed;
            buttonItems = ButtonItemBLL.listAllButtonAndFormaPagamento();
            // F4 and F6 through F12 are bound to one list, so the same button or payment item can
            // be assigned to more than one key.
            cbxFuncaoF4.ItemsSource = cbxFuncaoF6.ItemsSource =
                    cbxFuncaoF7.ItemsSource = cbxFuncaoF8.ItemsSource =
                    cbxFuncaoF9.ItemsSource = cbxFuncaoF10.ItemsSource =
                    cbxFuncaoF11.ItemsSource = cbxFuncaoF12.ItemsSource = buttonItems;

            fillcbxImpressoras();
            cbxImpressaoAutoItem.fillFrom_TIPO_IMPRESSAO_AUTO_ITEM();
            cbxAposFinalizar.fillFrom_APOS_EFETIVAR_ToPdv();
            cbxTipoCobrancaTaxaEntrega.fillFrom_COBRANCA_TAXA_ENTREGA();
            // Builds one combo item per TipoBaixaEstoqueDelivery member, with the description as
            // text and the integer as a string value. This lets fillForm's selectIndexFromIntValue
            // and salvarConfig's getIntValue round-trip the enum number; a member with value 2
            // becomes Value "2".
            cbTipoBaixaEstoqueDelivery.Items.AddRange(
                Enum.GetValues(typeof(TipoBaixaEstoqueDelivery)).OfType<TipoBaixaEstoqueDelivery>().ToList().Select(i =>
                    new ItemCombobox() {
                        Text = i.toStringDescription(),
                        Value = ((int)i).ToString()
                    }).ToArray());

        }

        /// <summary>
        /// Reads the configuration again on each call and pushes every stored field into its
        /// control. Lookup entities are fetched only when a default is stored. Enabled states and
        /// the vendor label are set to match the same rules that the change handlers apply later.
        /// </summary>
        private void fillForm() {
            selObject = Venda_Rapida_PDV_ConfigBLL.get();

            chkProdSemEstoque.IsChecked = selObject.ProdSemEstoque;
            chkVerificarEstoque.IsChecked = selObject.VerificarEstoque;
            chkProdAlteraPreco.IsChecked = selObject.ProdAlteraPreco;            
            chkBalancaUtiliza.IsChecked = selObject.BalancaUtiliza;
            txtBalancaDigitos.EditValue = selObject.BalancaDigitos;
            txtMargemErroBalanca.EditValue = selObject.MargemErroBalanca;
            cbTipoEtiqueta.selectIndexFromStringValue(selObject.BalancaEtiquetaTipoRetorno.ToString());
            chkExigeSenhaRemoverItem.IsChecked = selObject.ExigeSenhaRemoverItem;
            chkExigeSenhaRemoverItemNaoUltimo.IsChecked = selObject.ExigeSenhaRemoverItemExcetoUltimo;
            chkExigeSenhaFecharTela.IsChecked = selObject.ExigeSenhaFecharTela;
            chkNao_Solicita_Confirmacao_Fechar.IsChecked = selObject.Nao_Solicita_Confirmacao_Fechar;
            chkUsarSenhaBarras.IsChecked = selObject.UsarSenhaBarras;
            chkClienteAtraso.IsChecked = selObject.ClienteAtraso;
            // Find returns null when no loaded table has the stored Ide, which leaves the combo
            // empty. Saving then stores the Ide of a new TabelaPreco.
            cbxTabela.SelectedItem = selTabelaPreco.Find(x => x.Ide.Equals(selObject.TabelaPadrao));
            chkPermiteCredito.IsChecked = selObject.PermiteCredito;
            chkTrocoEmCredito.IsChecked = selObject.TrocoEmCredito;
            // Enable states are set here directly, mirroring chkPermiteCredito_EditValueChanged
            // and ChkTrocoEmCredito_EditValueChanged. Troco em crédito is only editable when
            // credit is allowed, and the moment combo only when troco em crédito is on.
            chkTrocoEmCredito.IsEnabled = selObject.PermiteCredito;
            // This runs after chkTrocoEmCredito is set. If that change resets cbeTrocoMomento
            // through ChkTrocoEmCredito_EditValueChanged, the stored moment is still restored
            // here.
            cbeTrocoMomento.selectIndexFromIntValue(selObject.TrocoMomento);
            cbeTrocoMomento.IsEnabled = selObject.TrocoEmCredito;
            chkExibirVendedor.IsChecked = selObject.HabilitaLabelVendedor;
            chkManterVendedorDoMovimento.IsChecked = selObject.ManterVendedorDoMovimento;
            chkSolicVendedor.IsChecked = selObject.SolicVendLimparTela;
            chkSolicSenhaVendedor.IsChecked = selObject.Solicitar_Senha_Vendedor;            
            cbxAposFinalizar.selectIndexFromStringValue(selObject.AposEfetivar.ToString());
            cbxLeitorDigitais.selectIndexFromIntValue(selObject.ModeloLeitorDigital);
            cbxModoAbertura.selectIndexFromStringValue(selObject.Modo_AberturaPDV.ToString());
            txtTimeContingencia.EditValue = selObject.Time_Modo_Contingencia;
            chkProdQtdeManual.IsChecked = selObject.Qtde_Modo_Manual;
            chkControleAbastecimento.IsChecked = selObject.Utiliza_Controle_Abastecimento;
            chkMultiplas_Instancias.IsChecked = selObject.Multiplas_Intancias;
            chkSolicitaLeituraComanda.IsChecked = selObject.Solicita_Leitura_Comanda;
            chkSolicitaLeituraComandaAoBipar.IsChecked = selObject.Solicita_Leitura_Comanda_Ao_Bipar;
            chkSolicitaLeituraSequencia.IsChecked = selObject.Solicita_Leitura_Sequencia;
            chkHabilitarTotemInicial.IsChecked = selObject.HabilitarTotemInicial;
            txtTempoOciosidadeTotem.EditValue = selObject.TempoOciosidadeTotem;
            chkHabilitarDetalhesProdutos.IsChecked = selObject.HabilitarDetalhesProdutosInicial;
            chkRecalcularPrecosMovimento.IsChecked = selObject.Recalcular_Produtos_Movimento;
            chkGravarManual.IsChecked = selObject.GravarManual;
            chkImprimirDesefetivacao.IsChecked = selObject.ImprimirDesefetivacao;
            chkPriorizarLogoPartner.IsChecked = selObject.PriorizarLogoPartner;
            chkPermiteZerarCaixa.IsChecked = selObject.PermiteZerarCaixa;
            txtSolicitaCPFAPartirDe.EditValue = selObject.Solicitar_CPF_APartir_De;
            chkHabilitarLeituraComandaVendedor.IsChecked = selObject.Leitura_Comanda_Vendedor_Na_Busca;
            chkSolicitarDadosCondutorVeiculo.IsChecked = selObject.Solicita_Dados_Condutor_E_Veiculo;
            chkSolicitarObservacao.IsChecked = selObject.SolicitarObservacao;
            chkExibirOperacao.IsChecked = selObject.Exibir_Operacao;
            chkProdExibirPreco.IsChecked = selObject.ProdExibirPreco;
            chkForcarRenderizacaoPorSoftware.IsChecked = selObject.Forcar_Renderizacao_Por_Software;
            chkExibirCodigoProdutoNaLista.IsChecked = selObject.ExibirCodigoProdutoNaLista;
            chkAlterarTabelaRecalcular.IsChecked = selObject.AlteraTabelaRecalcula;
            chkExibirTabelaPreco.IsChecked = selObject.Exibir_Tabela_Preco;
            chkMostrarCusto.IsChecked = selObject.MostrarTabelaCusto;
            chkExibirEstoque.IsChecked = selObject.Exibir_Estoque;
            chkExibirNumeroComanda.IsChecked = selObject.ExibirNumeroMesa;
            chkVerificarLimiteCredito.IsChecked = selObject.VerificarLimiteCredito;
            cbTipoEmissaoAoInformarCpf.selectIndexFromIntValue(selObject.EmiteNfceAoSolicitarCpf);
            chkNaoVenderSemLimite.IsChecked = selObject.NaoVenderSemLimite;
            txtValorParaSangriaCaixa.EditValue = selObject.ValorParaSangriaCaixa;
            // These three are assigned through EditValue rather than IsChecked. salvarConfig reads
            // them back through IsChecked.
            chkExibirAlertasSpc.EditValue = selObject.ExibirAlertaSpc;
            chkExibirSequencia.EditValue = selObject.ExibirSequencia;
            chkFiltrarVendedoresDaFilial.EditValue = selObject.FiltrarVendedoresDaFilial;
            chkExibirQtdeItens.IsChecked = selObject.ExibirQtdeItens;

            // Each key is restored only when some list item has the same code-or-payment id;
            // otherwise its combo keeps its empty initial selection. With duplicate ids,
            // FirstOrDefault picks the first matching item.
            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF4.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF4.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF4.getCodigoOrFormaPagamentoIde));

            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF6.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF6.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF6.getCodigoOrFormaPagamentoIde));

            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF7.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF7.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF7.getCodigoOrFormaPagamentoIde));
            
            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF8.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF8.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF8.getCodigoOrFormaPagamentoIde));

            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF9.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF9.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF9.getCodigoOrFormaPagamentoIde));
            
            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF10.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF10.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF10.getCodigoOrFormaPagamentoIde));

            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF11.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF11.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF11.getCodigoOrFormaPagamentoIde));

            if (buttonItems.Any(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF12.getCodigoOrFormaPagamentoIde)))
                cbxFuncaoF12.SelectedItem = buttonItems.FirstOrDefault(i => i.getCodigoOrFormaPagamentoIde.Equals(selObject.FuncaoF12.getCodigoOrFormaPagamentoIde));
            
            chkHabilitarAdicionais.IsChecked = selObject.HabilitarAdicionais;
            chkSelecItemAuto.IsChecked = selObject.SelecionaItemAuto; 

            // The vendor-prompt checkbox caption depends on ManterVendedorDoMovimento.
            // chkManterVendedorDoMovimento_EditValueChanged applies the same rule when the user
            // toggles it.
            if (selObject.ManterVendedorDoMovimento)
                chkSolicVendedor.Content = SOLICITAR_VENDEDOR_ABRIR_VND;
            else
                chkSolicVendedor.Content = SOLICITAR_VENDEDOR_SEMPRE;

            // Defaults are looked up only when a positive code or non-empty Guid is stored.
            // Otherwise the selection fields keep their empty instances, and salvarConfig writes
            // those back as empty defaults.
            if (selObject.CaixaPadrao > 0) {
                selCaixa = CaixaBLL.get(selObject.CaixaPadrao);
                fillCaixa();
            }

            // The default operation is reloaded from OperacaoBLL by its code. The exchange
            // operation instead reuses the object already held by the configuration.
            if (selObject.OperacaoPadrao.Codigo.isNotZero()) {
                selOperacao = OperacaoBLL.get(selObject.OperacaoPadrao.Codigo);
                fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO);
            }

            if (selObject.OperacaoTroca__Codigo.isNotZero()) {
                selOperacaoTroca = selObject.OperacaoTroca;
                fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA);
            }

            // Only the configuration's code decides whether these two slots are filled.
            // fillOperacao then displays the operations held on Login.get.PDV, not on selObject.
            if (selObject.OperacaoRetornoReservaPDV__Codigo.isNotZero())
                fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA);

            if (selObject.OperacaoBaixaReservaPDV__Codigo.isNotZero())
                fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA);

            if (!selObject.ClientePadrao.Equals(Guid.Empty)) {
                selCli_For = Cli_ForBLL.get(selObject.ClientePadrao);
                fillCliente();
            }

            if (selObject.FilialPadrao > 0) {
                selFilial = FilialBLL.get(selObject.FilialPadrao);
                fillFilial();
            }

            if (!selObject.SetorPadrao.Equals(Guid.Empty)) {
                selSetor = SetorBLL.get(selObject.SetorPadrao);
                fillSetor();
            }

            // Binds the grid to selObject.AreasImpressao. Adds and removes change that same list,
            // so they stay in memory until the configuration is saved.
            fillListAreasImpressao();
            cbxImpressaoAutoItem.selectIndexFromStringValue(selObject.ImprimeItemAuto.ToString());
            chkImprCancelAuto.IsChecked = selObject.ImprimeCancelAuto;
            chkImprConferenciaAuto.IsChecked = selObject.ImprimeConferenciaAuto;
            chkNaoImprimirNFCe.IsChecked = selObject.NaoImprimirNFCeAuto;
            chkShowObsCliente.IsChecked = selObject.ExibirObsCliente;
            chkTrabalharComMultiNf.IsChecked = selObject.TrabalharComMultiNf;
            txtTimeoutRetornoMultiNf.EditValue = selObject.TimeoutRetornoMultiNf;
            txtIntervaloConsultaMultiNf.EditValue = selObject.IntervaloConsultaMultiNf;
            chkAtivarDelivery.IsChecked = selObject.AtivarDelivery;
            cbxTipoCobrancaTaxaEntrega.selectIndexFromIntValue(selObject.TipoCobrancaTaxaEntrega);
            txtValorTaxaEntrega.EditValue = selObject.ValorTaxaEntrega;                 
            chkHabilitaNfceDeliverySemCpf.IsChecked = selObject.HabilitaNfceDeliverySemCpf;
            cbTipoBaixaEstoqueDelivery.selectIndexFromIntValue(selObject.TipoBaixaEstoqueDelivery);
            cbTipoGerarSenha.selectIndexFromIntValue(selObject.TipoGerarSenhaPedido);
            txtQtdCopiasImpressaoCozinha.EditValue = selObject.QtdCopiasImpressaoCozinha;
            chkNaoCobrarComissaoEmPedidos.IsChecked = selObject.NaoCobrarComissaoEmPedidos;
            txtQtdCopiasImpressaoNFCe.EditValue = selObject.QtdCopiasImpressaoNFCe;
            cbxVisualizarComandas.selectIndexFromIntValue(selObject.VisualizarComandas);
            txtQtdViasEntradaRetiradaCaixa.EditValue = selObject.QtdViasEntradaRetiradaCaixa;
            // Enables the multi-NF timeout and interval fields according to the stored flag.
            // chkTrabalharComMultiNf_EditValueChanged keeps them in step afterwards.
            habilitaCamposMultiNf(selObject.TrabalharComMultiNf);            
        }

        /// <summary>
        /// Enforces option combinations before anything is copied or saved. Sequence reading and
        /// comanda reading cannot both be on, and neither can comanda/vendor reading in product
        /// search together with the vendor password. A Fixo delivery charge type also needs a value
        /// without a validation error; this check does not look at whether delivery is enabled. A
        /// violation throws, and salvarConfig shows the message.
        /// </summary>
        void validConfig() {
            if (chkSolicitaLeituraSequencia.IsChecked == true && chkSolicitaLeituraComanda.IsChecked == true)
                throw new Exception("Não é possível selecionar solicitar leitura de sequência e de mesa ao mesmo tempo.");
            if (chkHabilitarLeituraComandaVendedor.IsChecked == true && chkSolicSenhaVendedor.IsChecked == true)
                throw new Exception("Não é possível selecionar 'Permitir leitura mesa e vendedor pela busca de produto' e 'Solicitar senha do vendedor' ao mesmo tempo.");
            
            if (cbxTipoCobrancaTaxaEntrega.getIntValue().Equals(Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.Fixo.toInt()) && txtValorTaxaEntrega.HasValidationError)
                throw new Exception("Preencha um valor para a taxa de entrega.");
        }
        
        /// <summary>
        /// Order is validation, copying controls into selObject, permission checks, save, log,
        /// notice and close. Any exception along the way is shown in a message box and leaves the
        /// window open with the user's edits. IsChecked.Value throws if a checkbox is in its null
        /// state, which also ends in that message.
        /// </summary>
        void salvarConfig() {
            try {
                validConfig();

                selObject.ProdSemEstoque = chkProdSemEstoque.IsChecked.Value;
                selObject.VerificarEstoque = chkVerificarEstoque.IsChecked.Value;
                selObject.ProdAlteraPreco = chkProdAlteraPreco.IsChecked.Value;

                // Lookup selections are stored as keys only. A selection left empty saves the
                // default Codigo or Ide of a new entity.
                selObject.CaixaPadrao = selCaixa.Codigo;
                selObject.OperacaoPadrao = selOperacao;
                selObject.OperacaoTroca = selOperacaoTroca;
                selObject.ClientePadrao = selCli_For.Ide;
                selObject.FilialPadrao = selFilial.Codigo;
                selObject.SetorPadrao = selSetor.Ide;

                selObject.BalancaUtiliza = chkBalancaUtiliza.IsChecked.Value;
                selObject.BalancaEtiquetaTipoRetorno = cbTipoEtiqueta.getIntValue();
                selObject.BalancaDigitos = txtBalancaDigitos.getIntValue();
                selObject.MargemErroBalanca = txtMargemErroBalanca.getDecimalValue();

                selObject.ExigeSenhaRemoverItem = chkExigeSenhaRemoverItem.IsChecked.Value;
                selObject.ExigeSenhaRemoverItemExcetoUltimo = chkExigeSenhaRemoverItemNaoUltimo.IsChecked.Value;
                selObject.ExigeSenhaFecharTela = chkExigeSenhaFecharTela.IsChecked.Value;
                selObject.Nao_Solicita_Confirmacao_Fechar = chkNao_Solicita_Confirmacao_Fechar.IsChecked.Value;
                selObject.UsarSenhaBarras = chkUsarSenhaBarras.IsChecked.Value;

                selObject.ClienteAtraso = chkClienteAtraso.IsChecked.Value;
                // When nothing is selected, the Ide of a freshly created TabelaPreco is stored.
                selObject.TabelaPadrao = ((TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco()).Ide;
                selObject.PermiteCredito = chkPermiteCredito.IsChecked.Value;
               
                selObject.HabilitaLabelVendedor = chkExibirVendedor.IsChecked.Value;
                selObject.AposEfetivar = cbxAposFinalizar.getIntValue();
                selObject.ModeloLeitorDigital = cbxLeitorDigitais.getIntValue();
                selObject.Modo_AberturaPDV = cbxModoAbertura.getIntValue();
                selObject.Time_Modo_Contingencia = txtTimeContingencia.getIntValue();
                selObject.Qtde_Modo_Manual = chkProdQtdeManual.IsChecked.Value;
                selObject.Utiliza_Controle_Abastecimento = chkControleAbastecimento.IsChecked.Value;
                selObject.Multiplas_Intancias = chkMultiplas_Instancias.IsChecked.Value;
                selObject.Solicita_Leitura_Comanda = chkSolicitaLeituraComanda.IsChecked.Value;
                selObject.Solicita_Leitura_Comanda_Ao_Bipar = chkSolicitaLeituraComandaAoBipar.IsChecked.Value;
                selObject.Solicita_Leitura_Sequencia = chkSolicitaLeituraSequencia.IsChecked.Value;
                selObject.HabilitarTotemInicial = chkHabilitarTotemInicial.IsChecked.Value;
                selObject.TempoOciosidadeTotem = txtTempoOciosidadeTotem.getIntValue();
                selObject.HabilitarDetalhesProdutosInicial = chkHabilitarDetalhesProdutos.IsChecked.Value;
                selObject.Recalcular_Produtos_Movimento = chkRecalcularPrecosMovimento.IsChecked.Value;
                selObject.GravarManual = chkGravarManual.IsChecked.Value;
                selObject.ImprimirDesefetivacao = chkImprimirDesefetivacao.IsChecked.Value;
                selObject.PriorizarLogoPartner = chkPriorizarLogoPartner.IsChecked.Value;
                selObject.PermiteZerarCaixa = chkPermiteZerarCaixa.IsChecked.Value;

                // An empty function-key combo is saved as a new, empty ButtonItem rather than
                // null.
                selObject.FuncaoF4 = (ButtonItem)cbxFuncaoF4.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF6 = (ButtonItem)cbxFuncaoF6.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF7 = (ButtonItem)cbxFuncaoF7.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF8 = (ButtonItem)cbxFuncaoF8.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF9 = (ButtonItem)cbxFuncaoF9.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF10 = (ButtonItem)cbxFuncaoF10.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF11 = (ButtonItem)cbxFuncaoF11.SelectedItem ?? new ButtonItem();
                selObject.FuncaoF12 = (ButtonItem)cbxFuncaoF12.SelectedItem ?? new ButtonItem();

                // Troco em crédito is read only when credit is allowed. When it is on, the chosen
                // moment is saved; when it is off, the moment becomes NaoFuturo. If credit is off,
                // TrocoEmCredito is forced to false and TrocoMomento keeps its loaded value. For
                // example, credit on with troco off saves TrocoEmCredito false and TrocoMomento
                // NaoFuturo.
                if (selObject.PermiteCredito) {
                    selObject.TrocoEmCredito = chkTrocoEmCredito.IsChecked.Value;
                    if (selObject.TrocoEmCredito)
                        selObject.TrocoMomento = cbeTrocoMomento.getIntValue();
                    else
                        selObject.TrocoMomento = (int)Venda_Rapida_PDV_Config.TROCO_MOMENTO.NaoFuturo;
                } else
                    selObject.TrocoEmCredito = false;

                selObject.ManterVendedorDoMovimento = chkManterVendedorDoMovimento.IsChecked.Value;
                selObject.SolicVendLimparTela = chkSolicVendedor.IsChecked.Value;
                selObject.Solicitar_CPF_APartir_De = txtSolicitaCPFAPartirDe.getDecimalValue();
                selObject.Solicitar_Senha_Vendedor = chkSolicSenhaVendedor.IsChecked.Value;
                selObject.Leitura_Comanda_Vendedor_Na_Busca = chkHabilitarLeituraComandaVendedor.IsChecked.Value;
                selObject.Solicita_Dados_Condutor_E_Veiculo = chkSolicitarDadosCondutorVeiculo.IsChecked.Value;
                selObject.SolicitarObservacao = chkSolicitarObservacao.IsChecked.Value;
                selObject.Exibir_Operacao = chkExibirOperacao.IsChecked.Value;
                selObject.ProdExibirPreco = chkProdExibirPreco.IsChecked.Value;                
                selObject.Forcar_Renderizacao_Por_Software = chkForcarRenderizacaoPorSoftware.IsChecked.Value;
                selObject.ExibirCodigoProdutoNaLista = chkExibirCodigoProdutoNaLista.IsChecked.Value;
                selObject.AlteraTabelaRecalcula = chkAlterarTabelaRecalcular.IsChecked.Value;
                selObject.Exibir_Tabela_Preco = chkExibirTabelaPreco.IsChecked.Value;
                selObject.MostrarTabelaCusto = chkMostrarCusto.IsChecked.Value;
                selObject.Exibir_Estoque = chkExibirEstoque.IsChecked.Value;
                selObject.ExibirNumeroMesa = chkExibirNumeroComanda.IsChecked.Value;
                selObject.VerificarLimiteCredito = chkVerificarLimiteCredito.IsChecked.Value;
                selObject.EmiteNfceAoSolicitarCpf = cbTipoEmissaoAoInformarCpf.getIntValue();
                selObject.NaoVenderSemLimite = chkNaoVenderSemLimite.IsChecked.Value;
                selObject.ValorParaSangriaCaixa = txtValorParaSangriaCaixa.getDecimalValue();
                selObject.ExibirAlertaSpc = chkExibirAlertasSpc.IsChecked.Value;
                selObject.ExibirSequencia = chkExibirSequencia.IsChecked.Value;
                selObject.FiltrarVendedoresDaFilial = chkFiltrarVendedoresDaFilial.IsChecked.Value;
                selObject.ImprimeItemAuto = cbxImpressaoAutoItem.getIntValue();
                // These three treat a null checkbox state as false instead of throwing like the
                // neighbouring .Value reads.
                selObject.ImprimeCancelAuto = chkImprCancelAuto.IsChecked.HasValue && chkImprCancelAuto.IsChecked.Value;
                selObject.ImprimeConferenciaAuto = chkImprConferenciaAuto.IsChecked.HasValue && chkImprConferenciaAuto.IsChecked.Value;
                selObject.NaoImprimirNFCeAuto = chkNaoImprimirNFCe.IsChecked.HasValue && chkNaoImprimirNFCe.IsChecked.Value;
                selObject.FiltrarVendedoresDaFilial = chkFiltrarVendedoresDaFilial.IsChecked.Value;
                selObject.ExibirQtdeItens = chkExibirQtdeItens.IsChecked.Value;
                selObject.HabilitarAdicionais = chkHabilitarAdicionais.IsChecked.Value;  
                selObject.SelecionaItemAuto = chkSelecItemAuto.IsChecked.Value;
                selObject.ExibirObsCliente = chkShowObsCliente.IsChecked.Value;
                selObject.TrabalharComMultiNf = chkTrabalharComMultiNf.IsChecked.Value;
                selObject.TimeoutRetornoMultiNf = txtTimeoutRetornoMultiNf.getIntValue();
                selObject.IntervaloConsultaMultiNf = txtIntervaloConsultaMultiNf.getIntValue();                
                // The reserve operations are saved from the typed codes in their text boxes. The
                // objects on Login.get.PDV are not used here, and a non-numeric code is taken as
                // whatever getIntValue yields.
                selObject.OperacaoBaixaReservaPDV__Codigo = txtOperacaoBaixaReserva.getIntValue();
                selObject.OperacaoRetornoReservaPDV__Codigo = txtOperacaoRetornoReserva.getIntValue();
                selObject.AtivarDelivery = chkAtivarDelivery.IsChecked.Value;
                // Delivery-dependent settings collapse when delivery is off: charge type 0, fee 0
                // and NFC-e without CPF false. With delivery on and charge type Fixo, the typed
                // value is kept, so 5.00 entered is saved as 5.00; any other charge type saves a
                // fee of 0.
                selObject.TipoCobrancaTaxaEntrega = selObject.AtivarDelivery ? cbxTipoCobrancaTaxaEntrega.getIntValue() : 0;
                selObject.ValorTaxaEntrega = selObject.AtivarDelivery && selObject.TipoCobrancaTaxaEntrega.Equals(Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.Fixo.toInt())
                                                ? txtValorTaxaEntrega.getDecimalValue()
                                                : 0;
                selObject.HabilitaNfceDeliverySemCpf = selObject.AtivarDelivery ? chkHabilitaNfceDeliverySemCpf.IsChecked.Value : false;
                selObject.TipoBaixaEstoqueDelivery = cbTipoBaixaEstoqueDelivery.getIntValue();
                selObject.TipoGerarSenhaPedido = cbTipoGerarSenha.getIntValue();
                selObject.QtdCopiasImpressaoCozinha = txtQtdCopiasImpressaoCozinha.getIntValue();
                selObject.NaoCobrarComissaoEmPedidos = chkNaoCobrarComissaoEmPedidos.IsChecked.Value;
                selObject.QtdCopiasImpressaoNFCe = txtQtdCopiasImpressaoNFCe.getIntValue();
                selObject.VisualizarComandas = cbxVisualizarComandas.getIntValue();
                selObject.QtdViasEntradaRetiradaCaixa = txtQtdViasEntradaRetiradaCaixa.getIntValue();

                // The extra authorization is required only when this save turns NFC-e without CPF
                // on and the stored record has it off. The record is read again because selObject
                // already holds the new values.
                if (selObject.HabilitaNfceDeliverySemCpf && !Venda_Rapida_PDV_ConfigBLL.get().HabilitaNfceDeliverySemCpf)
                    CommonBLL.valPermissao(Tela.PermiteEmissaoNfceSemCpf, Tipo.Autorizar);

                // Access permission is checked again immediately before the record is written.
                CommonBLL.valPermissao(Tela.Venda_Rapida_PDV_Config, Tipo.Acessar);
                Venda_Rapida_PDV_ConfigBLL.save(selObject);
                LogBLL.save(Tipo.Incluir, "Gravou configurações da tela de Venda Rapida", Tela.Venda_Rapida_PDV_Config);

                // The notice and the Close call are reached only when the save and the log call
                // return normally.
                System.Windows.MessageBox.Show("Reinicie o sistema, no servidor e estações, para que as alterações tenham efeito.");

                this.Close();
            } catch (Exception ex) {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) {
            salvarConfig();
        }

        /// <summary>
        /// Returns the Ide of the combo's selected FormaPagamento. It returns an empty-instance Ide
        /// when nothing is selected, and Guid.Empty when the selected item is not a FormaPagamento
        /// and the cast throws.
        /// </summary>
        Guid getFormaPagamento(ComboBoxEdit cmb) {
            try {
                return ((FormaPagamento)cmb.SelectedItem ?? new FormaPagamento()).Ide;
            } catch {
                return Guid.Empty;
            }
        }
        
        private void btnCancelar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        #region Operacao
        /// <summary>
        /// Selects which of the four operation slots a search, LostFocus or fill call targets.
        /// </summary>
        enum TIPO_BUSCA_OPERACAO {
            OPERACAO = 0,
            OPERACAO_TROCA = 1,
            OPERACAO_RETORNO_RESERVA = 2,
            OPERACAO_BAIXA_RESERVA = 3,
        }

        /// <summary>
        /// Shows code and name for the requested slot and blanks the code box when the code is
        /// zero. The default and exchange slots come from this window's fields, while the two
        /// reserve slots come from the logged-in PDV on Login.get.
        /// </summary>
        void fillOperacao(TIPO_BUSCA_OPERACAO tipoBusca) {
            if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO)) {
                txtOperacao.Text = selOperacao.Codigo.ToString();
                lblOperacao__Nome.Label = selOperacao.Nome;
                if (selOperacao.Codigo.isZero())
                    txtOperacao.Text = string.Empty;
            } else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA)) {
                // A zero code is shown as an empty box, the same result the default-operation
                // branch reaches by clearing the text afterwards.
                txtOperacaoTroca.EditValue = selOperacaoTroca.Codigo.isNotZero() ? selOperacaoTroca.Codigo.ToString() : string.Empty;
                lblOperacaoTroca__Nome.Label = selOperacaoTroca.Nome;
            } else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA)) {
                txtOperacaoRetornoReserva.EditValue = Login.get.PDV.OperacaoRetornoReservaPDV.Codigo.isNotZero() ? Login.get.PDV.OperacaoRetornoReservaPDV.Codigo.ToString() : string.Empty;
                lblOperacaoRetornoReserva__Nome.Label = Login.get.PDV.OperacaoRetornoReservaPDV.Nome;
            } else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA)) {
                txtOperacaoBaixaReserva.EditValue = Login.get.PDV.OperacaoBaixaReservaPDV.Codigo.isNotZero() ? Login.get.PDV.OperacaoBaixaReservaPDV.Codigo.ToString() : string.Empty;
                lblOperacaoBaixaReserva__Nome.Label = Login.get.PDV.OperacaoBaixaReservaPDV.Nome;
            }
        }
        /// <summary>
        /// Opens a modal operation search that starts from the given text and is limited by the
        /// entry/exit description. After it closes, the form's selectedObject is stored into the
        /// chosen slot unconditionally, then the slot is redisplayed.
        /// </summary>
        void callSearchOperacao(TIPO_BUSCA_OPERACAO tipoBusca, string start_filtro, Operacao.ENTRADA_SAIDA entradaSaida) {
            using (OperacaoSearchUI form = new OperacaoSearchUI(start_filtro, entradaSaida.toStringDescription(), "", false)) {
                form.ShowDialog();
                if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO))
                    selOperacao = form.selectedObject;
                else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA))
                    selOperacaoTroca = form.selectedObject;
                else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA))
                    Login.get.PDV.OperacaoRetornoReservaPDV = form.selectedObject;
                else if (tipoBusca.Equals(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA))
                    Login.get.PDV.OperacaoBaixaReservaPDV = form.selectedObject;
                
                fillOperacao(tipoBusca);
            }
        }
        private void searchOperacao_Click(object sender, RoutedEventArgs e) {
            // The default and baixa-reserva operations are searched as Saída, while troca and
            // retorno-reserva are searched as Entrada. The same direction is used in the matching
            // LostFocus handlers.
            callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO, txtOperacao.Text, Operacao.ENTRADA_SAIDA.Saída);
        }
        /// <summary>
        /// Operation boxes open the search on key-up of Down, whereas client, caixa, filial, setor
        /// and print area use PreviewKeyDown.
        /// </summary>
        private void txtOperacao_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO, txtOperacao.DisplayText, Operacao.ENTRADA_SAIDA.Saída);
        }

        private void txtOperacaoTroca_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA, txtOperacaoTroca.DisplayText, Operacao.ENTRADA_SAIDA.Entrada);
        }
        
        private void txtOperacaoRetornoReserva_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA, txtOperacaoRetornoReserva.DisplayText, Operacao.ENTRADA_SAIDA.Entrada);
        }
        private void txtOperacaoBaixaReserva_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA, txtOperacaoBaixaReserva.DisplayText, Operacao.ENTRADA_SAIDA.Saída);
        }

        /// <summary>
        /// Reloads the operation from the typed code, restricted to Saída, then redisplays it. When
        /// the lookup gives an operation with code zero, fillOperacao blanks the box.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e) {
            selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.Saída);
            fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO);
        }

        private void txtOperacaoTroca_LostFocus(object sender, RoutedEventArgs e) {
            selOperacaoTroca = OperacaoBLL.get(txtOperacaoTroca.getIntValue(), Operacao.ENTRADA_SAIDA.Entrada);
            fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA);
        }
        private void txtOperacaoRetornoReserva_LostFocus(object sender, RoutedEventArgs e) {
            // Replaces the operation on the session PDV and then redisplays the slot. salvarConfig
            // stores the text box code, not this object.
            Login.get.PDV.OperacaoRetornoReservaPDV = OperacaoBLL.get(txtOperacaoRetornoReserva.getIntValue(), Operacao.ENTRADA_SAIDA.Entrada);
            fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA);
        }
        private void txtOperacaoBaixaReserva_LostFocus(object sender, RoutedEventArgs e) {
            Login.get.PDV.OperacaoBaixaReservaPDV = OperacaoBLL.get(txtOperacaoBaixaReserva.getIntValue(), Operacao.ENTRADA_SAIDA.Saída);
            fillOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA);
        }

        private void searchOperacaoTroca_Click(object sender, RoutedEventArgs e) {
            callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_TROCA, txtOperacaoTroca.DisplayText, Operacao.ENTRADA_SAIDA.Entrada);
       }
        private void searchOperacaoRetornoReserva_Click(object sender, RoutedEventArgs e) {
            callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_RETORNO_RESERVA, txtOperacaoRetornoReserva.DisplayText, Operacao.ENTRADA_SAIDA.Entrada);
        }
        private void searchOperacaoBaixaReserva_Click(object sender, RoutedEventArgs e) {
            callSearchOperacao(TIPO_BUSCA_OPERACAO.OPERACAO_BAIXA_RESERVA, txtOperacaoBaixaReserva.DisplayText, Operacao.ENTRADA_SAIDA.Saída);
        }
        #endregion

        /// <summary>
        /// Shows the client's code and name, and blanks the code box when the code is 0. Caixa,
        /// filial, setor and print area follow the same pattern.
        /// </summary>
        private void fillCliente() {
            txtCliente.Text = selCli_For.Codigo.ToString();
            lblCliente__Nome.Label = selCli_For.Nome;
            if (selCli_For.Codigo == 0)
                txtCliente.Text = string.Empty;
        }
        /// <summary>
        /// Opens a modal client search restricted to clients in the exit search mode. Whatever
        /// selectedObject it holds after closing replaces the current selection.
        /// </summary>
        void callSearchCliente(string start_filtro) {
            using (Cliente_SearchUI form = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Saida)) {
                form.ShowDialog();
                selCli_For = form.selectedObject;
                fillCliente();
            }
        }
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchCliente(txtCliente.Text);
        }

        /// <summary>
        /// Empty or non-numeric text resets the selection to a new client; numeric text is parsed
        /// as long and loaded. For example, "abc" gives an empty client, and fillCliente then
        /// blanks the box.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(txtCliente.Text)) {
                if (long.TryParse(txtCliente.Text, out _))
                    selCli_For = Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selCli_For = new Cli_For();
            } else
                selCli_For = new Cli_For();
            fillCliente();
        }
        /// <summary>
        /// Lets the user register a client and adopts the one the form returns. ExceptionFP
        /// messages go to the status bar, and any other exception goes to a message box.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e) {
            try {
                using (ClienteUI frm = new ClienteUI(true)) {
                    frm.ShowDialog();
                    selCli_For = frm.selectedObject;
                    fillCliente();
                }
            } catch (ExceptionFP ex) {
                bStatus.Content = ex.getExceptionMessage();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) {
            callSearchCliente(txtCliente.Text);
        }

        #region Caixa
        private void fillCaixa() {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }

        void callSearchCaixa(string start_filtro) {
            using (MibeVio.Financeiro.CaixaUIs.CaixaUI_Search form = new MibeVio.Financeiro.CaixaUIs.CaixaUI_Search(start_filtro)) {
                form.ShowDialog();
                selCaixa = form.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down))
                callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// Clears the status bar first, then applies the same empty/non-numeric/numeric rule as the
        /// client box, using int parsing.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e) {
            this.bStatus.Content = "";
            if (!string.IsNullOrEmpty(txtCaixa.Text)) {
                if (int.TryParse(txtCaixa.Text, out _))
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
                else
                    selCaixa = new Caixa();
            } else
                selCaixa = new Caixa();
            fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e) {
            callSearchCaixa(txtCaixa.Text);
        }
        #endregion

        #region Filial

        void fillFilial() {
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            if (selFilial.Codigo == 0)
                txtFilial.Text = string.Empty;
        }

        /// <summary>
        /// The catch only rethrows, so the calling handlers are the ones that show the message.
        /// </summary>
        void callFilialSearch(string start_filtro) {
            try {
                FilialUI_Search form = new FilialUI_Search(start_filtro);
                form.ShowDialog();
                selFilial = form.filialSelected;
                fillFilial();
            } catch (Exception) {
                throw;
            }
        }
        //Método preview key down
        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down)
                    callFilialSearch(txtFilial.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The same code-parsing rule as the caixa box. Lookup failures are shown with the
        /// exception's plain Message.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtFilial.Text)) {
                    if (int.TryParse(txtFilial.Text, out _))
                        selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
                    else
                        selFilial = new Filial();
                } else
                    selFilial = new Filial();
                fillFilial();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            try {
                callFilialSearch(txtFilial.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Setor
        void fillSetor() {
            txtSetor.Text = selSetor.Codigo.ToString();
            lblSetor__Nome.Label = selSetor.Nome;
            if (selSetor.Codigo == 0)
                txtSetor.Text = string.Empty;
        }


        /// <summary>
        /// The same code-parsing rule, loading the setor through SetorBLL by its int code.
        /// </summary>
        private void txtSetor_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtSetor.Text)) {
                    if (int.TryParse(txtSetor.Text, out _))
                        selSetor = SetorBLL.get(int.Parse(txtSetor.Text));
                    else
                        selSetor = new Setor();
                } else
                    selSetor = new Setor();
                fillSetor();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }
        private void txtSetor_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down)
                    callSetorSearch(txtSetor.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private void searchSetor_Click(object sender, RoutedEventArgs e) {
            try {
                callSetorSearch(txtSetor.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the setor search and adopts its selObj. Errors propagate to the calling handler.
        /// </summary>
        void callSetorSearch(string start_filtro) {
            try {
                MibeVio.Outros.GourmetUIs.SetorUIs.SetorSearch form = new MibeVio.Outros.GourmetUIs.SetorUIs.SetorSearch(start_filtro);
                form.ShowDialog();
                selSetor = form.selObj;
                fillSetor();
            } catch (Exception) {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Disabling the scale layout also zeroes the digits and margin, both in the boxes and in
        /// selObject. salvarConfig reads the boxes, so a re-enabled scale starts from 0.
        /// </summary>
        private void chkBalancaUtiliza_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            layInfoBalanca.IsEnabled = ((CheckEdit)sender).IsChecked.Value;
            if (!layInfoBalanca.IsEnabled) {
                txtBalancaDigitos.EditValue = txtMargemErroBalanca.EditValue = 0;
                selObject.BalancaDigitos = 0;
                selObject.MargemErroBalanca = 0;
            }
        }

        /// <summary>
        /// Turning credit off unchecks and disables troco em crédito, and turning it back on only
        /// re-enables it. This matches the state fillForm sets from the stored values.
        /// </summary>
        private void chkPermiteCredito_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            DevExpress.Xpf.Editors.CheckEdit chk = new DevExpress.Xpf.Editors.CheckEdit();
            chk = (DevExpress.Xpf.Editors.CheckEdit)sender;
            if (chk.IsChecked.Value) {
                chkTrocoEmCredito.IsEnabled = true;
            } else {
                chkTrocoEmCredito.IsChecked = false;
                chkTrocoEmCredito.IsEnabled = false;
            }
        }

        /// <summary>
        /// The form is filled when the grid's Loaded event fires rather than in the constructor. If
        /// Loaded fires more than once, the stored configuration is read again each time.
        /// </summary>
        private void Grid_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            fillForm();
        }

        /// <summary>
        /// Escape closes without saving. F2 saves only when the CPF threshold box has no validation
        /// error, a check the Confirmar button does not make.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e) {
            bool solicitaCPFAPartirDeValidacao = txtSolicitaCPFAPartirDe.HasValidationError;
            if (e.Key == Key.Escape)
                this.Close();
            else if (e.Key == Key.F2 && !solicitaCPFAPartirDeValidacao)
                salvarConfig();
        }

        /// <summary>
        /// Captions swapped onto chkSolicVendedor by fillForm and
        /// chkManterVendedorDoMovimento_EditValueChanged.
        /// </summary>
        const string SOLICITAR_VENDEDOR_SEMPRE = "Solicitar vendedor*";
        const string SOLICITAR_VENDEDOR_ABRIR_VND = "Solicitar vendedor ao iniciar uma nova venda*";

        private void chkManterVendedorDoMovimento_EditValueChanged(object sender, EditValueChangedEventArgs e) {

            DevExpress.Xpf.Editors.CheckEdit chk = new DevExpress.Xpf.Editors.CheckEdit();
            chk = (DevExpress.Xpf.Editors.CheckEdit)sender;
            if (chk.IsChecked.Value) {
                chkSolicVendedor.Content = SOLICITAR_VENDEDOR_ABRIR_VND;
            } else {
                chkSolicVendedor.Content = SOLICITAR_VENDEDOR_SEMPRE;
            }
        }

        /// <summary>
        /// The "do not sell without limit" option can only be edited while credit-limit checking is
        /// on. Its checked state is left as it is when the option is disabled.
        /// </summary>
        private void ChkClienteVerificaLimite_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            chkNaoVenderSemLimite.IsEnabled = ((CheckEdit)sender).IsChecked.Value;
        }

        /// <summary>
        /// Any toggle of troco em crédito resets the moment combo to its first item, whether the
        /// combo is being enabled or disabled.
        /// </summary>
        private void ChkTrocoEmCredito_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            cbeTrocoMomento.IsEnabled = ((CheckEdit)sender).IsChecked.Value;
            cbeTrocoMomento.SelectedIndex = 0;
        }

        private void btnDelAreaImpressao_Click(object sender, RoutedEventArgs e) {
            try {
                callDelAreaImpressao();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Removes the selected row's entry from selObject.AreasImpressao and rebinds the grid.
        /// Nothing is persisted until salvarConfig runs, and with no row selected it throws
        /// ExceptionFP.
        /// </summary>
        void callDelAreaImpressao() {
            try {
                if (gridAreas_Impressao.SelectedItem == null) throw new ExceptionFP("Selecione um registro");
                Entity.Configs.AreaImpressaoSaidaConfig areaImpressao = (Entity.Configs.AreaImpressaoSaidaConfig)gridAreas_Impressao.SelectedItem;
                selObject.AreasImpressao.Remove(areaImpressao);
                fillListAreasImpressao();

            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Opens the print area search and shows its selected object in the add row.
        /// </summary>
        void callSearchAreasImpressao(string start_filtro) {
            try {
                using (Area_Impressao_SearchUI form = new Area_Impressao_SearchUI(start_filtro)) {
                    form.ShowDialog();
                    selAreaImpressao = form.selectedObject;
                    fillAreaImpressao();
                }
            } catch (Exception) {
                throw;
            }
        }

        void fillAreaImpressao() {
            txtAreaImpressao.Text = selAreaImpressao.Codigo.ToString();
            lblArea__Nome.Label = selAreaImpressao.Nome;
            if (selAreaImpressao.Codigo == 0)
                txtAreaImpressao.Text = string.Empty;
        }

        private void btnAddAreaImpressao_Click(object sender, RoutedEventArgs e) {
            try {
                callAddAreaImpressao();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Requires an area with a non-empty Ide and a selected printer before an add.
        /// </summary>
        void validAddAreaImpressao() {
            if (selAreaImpressao.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Selecione uma área de impressão");
            if (cbxImpressoras.SelectedIndex == -1) throw new ExceptionFP("Selecione uma impressora");
        }

        /// <summary>
        /// Delegates the add to Venda_Rapida_PDV_ConfigBLL with the printer name, then rebinds the
        /// grid and clears the add row. It then moves to the last row so the new entry is in view.
        /// </summary>
        void callAddAreaImpressao() {
            try {
                Venda_Rapida_PDV_ConfigBLL.addAreaImpressao(selObject, selAreaImpressao, cbxImpressoras.getStringValue());
                fillListAreasImpressao();
                clearAreaImpressao();
                tableView.MoveLastRow();
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Resets the add row: an empty area, which fillAreaImpressao shows as a blank code, and no
        /// printer selected.
        /// </summary>
        void clearAreaImpressao() {
            selAreaImpressao = new Area_Impressao();
            fillAreaImpressao();
            cbxImpressoras.SelectedIndex = -1;
        }

        private void searchAreaImpressao_Click(object sender, RoutedEventArgs e) {
            try {
                callSearchAreasImpressao(txtAreaImpressao.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down)
                    callSearchAreasImpressao(txtAreaImpressao.Text);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// The same code-parsing rule as the other lookup boxes, loading the print area by its int
        /// code.
        /// </summary>
        private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtAreaImpressao.Text)) {
                    if (int.TryParse(txtAreaImpressao.Text, out _))
                        selAreaImpressao = Area_ImpressaoBLL.get(int.Parse(txtAreaImpressao.Text));
                    else
                        selAreaImpressao = new Area_Impressao();
                } else
                    selAreaImpressao = new Area_Impressao();
                fillAreaImpressao();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebinds to the configuration's list and refreshes so additions and removals on that list
        /// are shown.
        /// </summary>
        void fillListAreasImpressao() {
            gridAreas_Impressao.ItemsSource = selObject.AreasImpressao;
            gridAreas_Impressao.RefreshData();
        }

        /// <summary>
        /// Lists each installed printer name as both text and value, so getStringValue in
        /// callAddAreaImpressao returns the printer name itself. No printer is preselected.
        /// </summary>
        void fillcbxImpressoras() {
            try {
                List<ItemCombobox> listImpresoras = new List<ItemCombobox>();
                foreach (string impressora in PrinterSettings.InstalledPrinters) {
                    ItemCombobox item = new ItemCombobox();
                    item.Text = impressora;
                    item.Value = impressora;
                    listImpresoras.Add(item);
                }

                cbxImpressoras.ItemsSource = listImpresoras;
                cbxImpressoras.SelectedIndex = -1;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// The timeout and interval fields are editable only while multi-NF is on. Their values are
        /// still saved when the fields are disabled.
        /// </summary>
        void habilitaCamposMultiNf(bool enable) {
            txtTimeoutRetornoMultiNf.IsEnabled = enable;
            txtIntervaloConsultaMultiNf.IsEnabled = enable;
        }

        private void chkTrabalharComMultiNf_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            habilitaCamposMultiNf((sender as CheckEdit).IsChecked.Value);
        }

        /// <summary>
        /// The delivery layout is shown or collapsed with the checkbox. salvarConfig separately
        /// zeroes the delivery fields when delivery is off.
        /// </summary>
        private void chkAtivarDelivery_Checked(object sender, RoutedEventArgs e) {
            layDelivery.Visibility = Visibility.Visible;
        }

        private void chkAtivarDelivery_Unchecked(object sender, RoutedEventArgs e) {
            layDelivery.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The fixed fee value is visible only when the charge type's int value equals Fixo, the
        /// same test validConfig and salvarConfig use.
        /// </summary>
        private void cbxTaxaEntrega_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            liValorTaxaEntrega.Visibility = cbxTipoCobrancaTaxaEntrega.getIntValue().Equals(Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.Fixo.toInt()) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ChkProdSemEstoque_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            fillProdSemEstoque(((CheckEdit)sender).IsChecked.Value);
        }

        /// <summary>
        /// Allowing sale without stock disables stock verification and unchecks it. Turning that
        /// option off re-enables verification but leaves it unchecked.
        /// </summary>
        void fillProdSemEstoque(bool value) {
            chkVerificarEstoque.IsEnabled = !value;
            if (value)
                chkVerificarEstoque.IsChecked = false;
        }
    }
}
