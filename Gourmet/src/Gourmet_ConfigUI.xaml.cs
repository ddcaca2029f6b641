/*
 * Edits and saves the stored Gourmet_Config settings in a dialog window. The constructor checks
 * permission, loads the price tables, then fillForm reads the stored config into selObject and
 * copies its values into the controls, looking up each saved default entity by its stored code or
 * Guid. Those defaults live in sel* fields, which LostFocus handlers and search dialogs replace,
 * and a matching fill* method shows each one as a code and a name. On save, confirmForm runs
 * validForm, copies the controls back into selObject and saves it. Print-area rows are added to
 * and removed from selObject.AreasImpressao directly, so they are saved along with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using Entity;
using MibeVio;
using Entity.Configs;
using Entity.Enumerators.EstoqueEnumerators;
using Entity.Enumerators;
using System.Windows.Controls;
using WpfKb.Controls;
using System.Drawing.Printing;
using DevExpress.Xpf.Grid;
using Util.CustomClasses;
using Util.Extensions;
using Util.Exceptions;
using MibeVio.Comercial.MonitorDeliveryUIs;

namespace Gourmet
{

    /// <summary>
    /// Interação lógica para Gourmet_ConfigUI.xaml
    /// </summary>
    public partial class Gourmet_ConfigUI : DXWindow, IDisposable
    {

        #region Campos

        /// <summary>
        /// The config being edited. fillForm replaces this empty instance with the stored one, and
        /// confirmForm writes the controls back into that same object before saving it. The
        /// print-area grid is bound to its AreasImpressao list, so adding and removing rows changes
        /// the object that gets saved.
        /// </summary>
        public Gourmet_Config selObject = new Gourmet_Config();

        /// <summary>
        /// Chosen default branch. Each sel* entity field starts as a fresh instance with code 0.
        /// This lets validForm test Codigo without a null check, and the fill* methods show code 0
        /// as an empty box.
        /// </summary>
        private Entity.Filial selFilial = new Entity.Filial();

        /// <summary>
        /// Chosen default sector. confirmForm stores its Ide, not its code, and fillForm looks it
        /// up again by that Guid.
        /// </summary>
        private Entity.Setor selSetor = new Entity.Setor();

        /// <summary>
        /// Chosen default operation. Only its code is saved, and validForm refuses a code of 0.
        /// </summary>
        private Entity.Operacao selOperacao = new Entity.Operacao();

        /// <summary>
        /// Chosen default client. confirmForm saves its Ide, while validForm tests its Codigo, so a
        /// client entered by code is stored by Guid.
        /// </summary>
        private Entity.Cli_For selCli_For = new Entity.Cli_For();

        /// <summary>
        /// Default cash register. It is saved by code, and validForm requires it, as it does the
        /// bank and card network below.
        /// </summary>
        private Entity.Caixa selCaixa = new Entity.Caixa();
        private Entity.Banco selBanco = new Entity.Banco();
        private Entity.AdministradoraCartao selAdmin_Cartao = new Entity.AdministradoraCartao();

        /// <summary>
        /// Print area picked for the next add. It is never saved itself: callAddAreaImpressao
        /// copies its Ide and Nome into a new row, and clearAreaImpressao resets it afterwards.
        /// </summary>
        private Entity.Area_Impressao selAreaImpressao = new Entity.Area_Impressao();

        /// <summary>
        /// Start mode. fillForm sets it from the stored int, and confirmForm sets it from the radio
        /// buttons.
        /// </summary>
        private Gourmet_Config.TIPO_INICIA_GOURMET tipo;

        /// <summary>
        /// Price tables loaded once in the constructor. The same list feeds the combo and the Find
        /// in fillForm, so it must be filled before fillForm runs; with an empty list no default
        /// table would be selected.
        /// </summary>
        private List<Entity.TabelaPreco> selTabelaPreco = new List<Entity.TabelaPreco>();

        /// <summary>
        /// Touch flag as it was stored when the window opened. It decides whether the on-screen
        /// keyboard opens, and ticking chkTouch does not change it.
        /// </summary>
        private bool modoTouch = false;

        #endregion

        #region Construtor 

        public Gourmet_ConfigUI()
        {
            InitializeComponent();

            // The permission check and access log run before any data is loaded into the form.
            BLL.CommonBLL.valPermissao(Entity.Tela.Config_Gourmet);
            BLL.LogBLL.save(BLL.Tipo.Janela, Tela.Config_Gourmet.logAcessou(), Tela.Config_Gourmet);

            selTabelaPreco = BLL.TabelaPrecoBLL.listAll(false, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();

            // The fee value field stays hidden until the fixed-fee type is chosen; see
            // cbxTaxaEntrega_SelectedIndexChanged.
            ltiValorTxEntrega.Visibility = Visibility.Collapsed;

            // fillForm runs last, after InitializeComponent has built the controls and the
            // price-table list is ready for its Find.
            fillForm();
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Declared with new, so it hides rather than overrides any Dispose on DXWindow. Calls made
        /// through IDisposable reach this empty body.
        /// </summary>
        public new void Dispose()
        {

        }

        /// <summary>
        /// Fills the combos with their fixed choices. The enum-based combos append to Items with
        /// AddRange, so this must run only once per window; a second call would list each choice
        /// twice. fillForm calls it first because its selectIndex calls search these items.
        /// </summary>
        private void fillCombos()
        {
            // Each fillFrom_ helper fills its combo from an enum. The Value each item carries is
            // the int that fillForm selects by and confirmForm reads back with getIntValue.
            cbTipoCobrancaCouvert.fillFrom_TIPO_COBRANCA_COUVERT();
            cbxAposFinalizar.fillFrom_APOS_EFETIVAR_ToGourmet();
            cbxModoAbertura.fillFrom_MODO_ABERTURA();
            cbxTipoMesaPadrao.fillFrom_TIPO_MESA();
            cbxImpressaoAutoItem.fillFrom_TIPO_IMPRESSAO_AUTO_ITEM();
            cbxImpressaoAutoMov.fillFrom_TIPO_IMPRESSAO_AUTO_MOV();
            cbxTaxaEntrega.fillFrom_COBRANCA_TAXA_ENTREGA();
            cbxFormatoTempoPreBloqueio.fillFrom_FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA();
            cbModoCarregaItem.fillFrom_MODO_CARREGAR_ITENS();
            cbxTipoPrecoCombinacao.fillFrom_PRECO_CALCULO_COMBINACOES();
            // Value holds the enum's int as a string, so getIntValue on save and
            // selectIndexFromIntValue on load can map it back.
            cbTipoBaixaEstoqueDelivery.Items
                .AddRange(Enum.GetValues(typeof(TipoBaixaEstoqueDelivery)).OfType<TipoBaixaEstoqueDelivery>().Distinct()
                .ToList().Select(i => new ItemCombobox()
                {
                    Text = i.toStringDescription(),
                    Value = ((int)i).ToString()
                })
                .ToArray());
            cbComportamentoGerenciarDelivery.Items
                .AddRange(Enum.GetValues(typeof(Gourmet_Config.COMPORTAMENTO_GERENCIAR_DELIVERY)).OfType<Gourmet_Config.COMPORTAMENTO_GERENCIAR_DELIVERY>()
                .Select(i => new ItemCombobox() { Text = i.toStringDescription(), Value = ((int)i).ToString() }).ToArray());
            // These two combos take ready-made item lists built from their enums. fillForm selects
            // into them with selectIndexFromIntValue, and confirmForm reads them with getIntValue.
            cbTipoGerarSenha.Items.AddRange(Util.Enum<Gourmet_Config.TIPO_GERAR_SENHA>.toItemCombobox.ToArray());
            cbTipoEtiqueta.Items.AddRange(Util.Enum<Saida_Config.ETIQUETA_RETORNO>.toItemCombobox.ToArray());

            // The printer combo gets its items through ItemsSource, which replaces any earlier
            // list, so it does not gain duplicates when filled again.
            fillcbxImpressoras();
        }

        /// <summary>
        /// Ticks the radio button that matches the current tipo. Any other stored value ticks
        /// neither, and validForm then blocks saving until one is chosen.
        /// </summary>
        private void fillTipo()
        {
            if (tipo == Gourmet_Config.TIPO_INICIA_GOURMET.CAIXA)
                rdbCaixa.IsChecked = true;
            else if (tipo == Gourmet_Config.TIPO_INICIA_GOURMET.LANÇAMENTO)
                rdbLancamento.IsChecked = true;
        }

        /// <summary>
        /// Saves in a fixed order: validate, copy the controls into selObject, run the CPF
        /// permission check, save, show the notice, then set DialogResult. Any failure along the
        /// way lands in the catch below, so the window stays open with the user's input intact.
        /// </summary>
        private void confirmForm()
        {
            try
            {
                // Validation runs before any field is copied, so a rejected form leaves selObject
                // as it was loaded.
                validForm();

                // The start mode is read from the radio buttons: Caixa when ticked, otherwise
                // Lançamento.
                tipo = rdbCaixa.IsChecked == true ? Gourmet_Config.TIPO_INICIA_GOURMET.CAIXA : Gourmet_Config.TIPO_INICIA_GOURMET.LANÇAMENTO;

                // The sector is shown by code but stored by Ide. validForm has no sector check, so
                // the config can be saved without one.
                selObject.SetorPadrao = selSetor.Ide;
                // Cast to Int32 because the config keeps the mode as a plain int; fillForm casts
                // it back to the enum.
                selObject.Tipo = (Int32)tipo;
                selObject.ModoTouch = chkTouch.IsChecked == true;

                selObject.SolicitaGarcom = chkSolicGarcom.IsChecked == true;
                selObject.FilialPadrao = selFilial.Codigo;
                selObject.BancoPadrao = selBanco.Codigo;
                selObject.CaixaPadrao = selCaixa.Codigo;
                selObject.CartaoPadrao = selAdmin_Cartao.Codigo;

                selObject.ClienteAtraso = chkClienteAtraso.IsChecked == true;
                // Stored by Ide, the Guid that fillForm later passes to Cli_ForBLL.get.
                selObject.ClientePadrao = selCli_For.Ide;
                selObject.OperacaoPadrao = selOperacao.Codigo;
                selObject.PermiteCredito = chkPermiteCredito.IsChecked == true;
                selObject.ProdAlteraPreco = chkProdAlteraPreco.IsChecked == true;
                selObject.ProdSemEstoque = chkProdSemEstoque.IsChecked == true;
                // The (Boolean) casts on the nullable IsChecked throw InvalidOperationException if
                // a box has no value, and this method's catch turns that into a message. The lines
                // that compare with == true treat null as false instead.
                selObject.VerificarEstoque = (Boolean)chkVerificarEstoque.IsChecked;
                // With no table selected, the Ide of a fresh TabelaPreco is stored. validForm
                // already rejects an empty selection, so this only guards the cast.
                selObject.TabelaPadrao = ((TabelaPreco) cbxTabela.SelectedItem ?? new TabelaPreco()).Ide;
                selObject.TrocoEmCredito = chkTrocoEmCredito.IsChecked == true;

                selObject.ImprimeConferenciaAuto = chkImprConferenciaAuto.IsChecked == true;
                selObject.ImprimeCancelAuto = chkImprCancelAuto.IsChecked == true;
                // Each getIntValue on a combo reads the int held in the selected item's Value, the
                // same number fillForm selects by.
                selObject.ImprimeItemAuto = cbxImpressaoAutoItem.getIntValue();
                selObject.ImprimeMovAuto = cbxImpressaoAutoMov.getIntValue();
                selObject.AposEfetivar = cbxAposFinalizar.getIntValue();
                selObject.Tipo_Cobranca_Couvert = cbTipoCobrancaCouvert.getIntValue();
                selObject.TamanhoButtonProdutos = txtTamanhoButtonProdutos.getIntValue();
                selObject.Modo_AberturaGourmet = cbxModoAbertura.getIntValue();
                selObject.NaoImprimirNFCeAuto = chkNaoImprimirNFCe.IsChecked == true;
                selObject.Nao_Solicitar_Qtde_Pessoas = chkNaoSolicitarQtdePessoas.IsChecked == true;
                selObject.ObrigaQtde_Pessoas = chkObrigaQtdePessoas.IsChecked == true;
                selObject.TipoMesa_Padrao = cbxTipoMesaPadrao.getIntValue();
                selObject.SelecionaItemAuto = chkSelecItemAuto.IsChecked == true;
                selObject.ModoCarregamentoItem = cbModoCarregaItem.getIntValue();
                selObject.Timer_Modo_Contingencia = txtTimerContingencia.getIntValue();

                selObject.Habilita_Leitura_Comandas = (Boolean)chkHabilitarLeituraComandas.IsChecked;
                selObject.Nao_Permite_Pedido_Sem_Comanda = (Boolean)chkPedidoSemComanda.IsChecked;
                selObject.Nao_Permite_Pedido_Sem_Vendedor = (Boolean)chkPedidoSemVendedor.IsChecked;
                selObject.Permite_Limpar_Pedido = (Boolean)chkLimparTelaPedido.IsChecked;
                // Taken from txtTimerSegundos, which validForm keeps between 0 and 9999.
                selObject.Intervalo_Em_Minutos_Para_Limpar = txtTimerSegundos.getIntValue();
                selObject.Exibe_Preco_Produtos_Nos_Tiles = (Boolean)chkExibePrecoDosProdutosNosTiles.IsChecked;
                selObject.Obriga_Associar_Mesa = (Boolean)chkPermiteAssociarMesas.IsChecked;

                selObject.VerificarLimiteCredito = (Boolean)chkVerificarLimiteCredito.IsChecked;
                selObject.NaoVenderSemLimite = (Boolean)chkNaoVenderSemLimite.IsChecked;
                selObject.Delivery_Ativo = chkAtivarDelivery.IsChecked == true;

                selObject.Tipo_Cobranca_Taxa_Entrega = cbxTaxaEntrega.getIntValue();
                // The fee value is kept only for the fixed-fee type. Every other type stores 0, so
                // a value left in the hidden field is not saved.
                selObject.Valor_Taxa_Entrega = selObject.Tipo_Cobranca_Taxa_Entrega.Equals((int)Gourmet_Config.COBRANCA_TAXA_ENTREGA.FIXA) ? txtValorTxEntrega.getDecimalValue() : 0;

                selObject.Solicitar_CPF_APartir_De = txtSolicitaCPFAPartirDe.getDecimalValue();
                selObject.Tipo_Calculo_Combinacoes = cbxTipoPrecoCombinacao.getIntValue();
                // The format is read before the time below, because it decides whether the typed
                // number is converted.
                selObject.FormatoTempoPreBloqueio = cbxFormatoTempoPreBloqueio.getIntValue();
                // In hour format the value typed is stored multiplied by 60, so 2 hours is saved
                // as 120. Any other format stores the value as typed.
                selObject.TempoPadraoPreBloqueio = selObject.FormatoTempoPreBloqueio.Equals((int)Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA.HORA) ? txtTempoPreBloqueioMesa.getIntValue() * 60 : txtTempoPreBloqueioMesa.getIntValue();
                selObject.SolicitaObservacaoAoLimparPedido = (Boolean)chkSolicitarObservacaoAoLimparPedido.IsChecked;
                selObject.TamanhoBotoesSistema = txtTamanhoBotoesSistema.getIntValue();
                selObject.TempoOciosidadeMesa = txtTempoOciosidadeMesa.getIntValue();
                selObject.InformarEntregador = (Boolean)chkInformarEntregador.IsChecked;
                selObject.ImprConferenciaDespacharDelivery = (Boolean)chkImprConferenciaDespacharDelivery.IsChecked;
                selObject.HabilitaNfceDeliverySemCpf = (Boolean)chkHabilitaNfceDeliverySemCpf.IsChecked;
                selObject.ComportamentoGerenciarDelivery = cbComportamentoGerenciarDelivery.getIntValue();
                selObject.TipoGerarSenhaPedido = cbTipoGerarSenha.getIntValue();
                // The scale settings are saved even while chkBalancaUtiliza is off and their
                // inputs are disabled.
                selObject.BalancaUtiliza = (Boolean)chkBalancaUtiliza.IsChecked;
                selObject.BalancaDigitos = txtBalancaDigitos.getIntValue();
                selObject.BalancaEtiquetaTipoRetorno = cbTipoEtiqueta.getIntValue();
                selObject.LancarCouvertEmMesasJaAbertas = (Boolean)chkLancarCouvertEmMesasJaAbertas.IsChecked;
                selObject.QtdCopiasImpressaoCozinha = txtQtdCopiasImpressaoCozinha.getIntValue();
                selObject.NaoCobrarComissaoEmPedidos = (Boolean)chkNaoCobrarComissaoEmPedidos.IsChecked;
                selObject.QtdViasEntradaRetiradaCaixa = txtQtdViasEntradaRetiradaCaixa.getIntValue();
                selObject.TipoBaixaEstoqueDelivery = cbTipoBaixaEstoqueDelivery.getIntValue();

                // The saved config is read again here, before save, so the permission check runs
                // only when this option goes from off to on. Moving this after the save would make
                // the comparison see the new value and skip the check.
                if (selObject.HabilitaNfceDeliverySemCpf && !BLL.Configs.Gourmet_ConfigBLL.get(false, false).HabilitaNfceDeliverySemCpf)
                    BLL.CommonBLL.valPermissao(Tela.PermiteEmissaoNfceSemCpf, BLL.Tipo.Emissão);

                // Persists selObject, including the print-area rows added or removed in this
                // window.
                BLL.Configs.Gourmet_ConfigBLL.save(selObject);

                // The new settings are not applied to running sessions, so the user is told to
                // restart the server and stations.
                MessageBox.Show("Reinicie o sistema, no servidor e estações, para que as alterações tenham efeito.");

                // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
                // return true. This line is reached only after validation, the permission check
                // and the save have all finished.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                // Shows the message of any exception from the steps above. DialogResult stays
                // unset, so the window does not close.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Checks the required defaults and ranges, throwing a plain Exception with a message at
        /// the first failure, so each save attempt reports only one problem. For example, with
        /// neither an operation nor a client chosen, only the operation message appears. It only
        /// reads the sel* fields and the controls and changes nothing.
        /// </summary>
        private void validForm()
        {
            // A code of 0 comes from the field initializer's fresh entity, or from a LostFocus
            // that could not resolve the typed text.
            if (selOperacao.Codigo == 0)
                throw new Exception("É necessário informar a operação padrão");

            if (selCli_For.Codigo == 0)
                throw new Exception("É necessário informar o cliente padrão");

            if (selFilial.Codigo == 0)
                throw new Exception("É necessário informar a filial padrão");

            // SelectedIndex is -1 when nothing is chosen in the combo.
            if (cbxTabela.SelectedIndex.Equals(-1))
                throw new Exception("É necessário informar a tabela padrão");

            // One of the two start modes must be picked, because confirmForm maps everything that
            // is not Caixa to Lançamento.
            if (!rdbCaixa.IsChecked.Value && !rdbLancamento.IsChecked.Value)
                throw new Exception("É necessário informar um tipo");

            if (selCaixa.Codigo.Equals(0))
                throw new Exception("É necessário informar o caixa padrão");

            if (selBanco.Codigo.Equals(0))
                throw new Exception("É necessário informar o banco padrão");

            if (selAdmin_Cartao.Codigo.Equals(0))
                throw new Exception("É necessário informar a administradora de cartão padrão");

            // The fixed fee type needs a value other than zero.
            if (cbxTaxaEntrega.getIntValue().Equals((int) Gourmet_Config.COBRANCA_TAXA_ENTREGA.FIXA) && txtValorTxEntrega.getDecimalValue().Equals(decimal.Zero))
                throw new Exception("É necessário informar o valor da taxa fixa de entrega");

            // The clear interval must be between 0 and 9999 inclusive.
            if ((txtTimerSegundos.getIntValue() < 0 || txtTimerSegundos.getIntValue() > 9999))
                throw new Exception("Selecione um intervalo para o timer entre 0 e 9999"); 
        
            // The table idle time must be between 0 and 9999 inclusive.
            if (txtTempoOciosidadeMesa.getIntValue().isLessThanZero() || txtTempoOciosidadeMesa.getIntValue() > 9999)
                throw new Exception("Selecione um intervalo para o tempo de ociosidade entre 0 e 9999.");

            // The delivery table type may be the default only while delivery is active.
            if (!chkAtivarDelivery.IsChecked.Value && cbxTipoMesaPadrao.getIntValue().Equals((int)Mesa.TIPO_MESA.PEDIDO_DELIVERY))
                throw new Exception("Necessário ativar o delivery para habilitar a seleção de entregador.");
        }

        /// <summary>
        /// Loads the stored config and copies it into the controls. The combos are filled first so
        /// the selectIndex calls have items to match. If any step throws, the catch shows the
        /// message and the rest of the method is skipped, so every later control keeps its default.
        /// </summary>
        private void fillForm()
        {
            try
            {
                fillCombos();

                fillcbxImpressoras();

                // Replaces the initializer's empty object. From here on the grid, confirmForm and
                // the print-area handlers all work on this instance.
                selObject = BLL.Configs.Gourmet_ConfigBLL.get(false, false);
                chkProdSemEstoque.IsChecked = selObject.ProdSemEstoque;
                chkVerificarEstoque.IsChecked = selObject.VerificarEstoque;
                chkProdAlteraPreco.IsChecked = selObject.ProdAlteraPreco;
                chkClienteAtraso.IsChecked = selObject.ClienteAtraso;
                chkVerificarLimiteCredito.IsChecked = selObject.VerificarLimiteCredito;
                // Find returns null when the saved table is not among those listed, and the combo
                // then shows no selection. Saving then fails in validForm until a table is chosen.
                cbxTabela.SelectedItem = selTabelaPreco.Find(x => x.Ide.Equals(selObject.TabelaPadrao));
                chkPermiteCredito.IsChecked = selObject.PermiteCredito;
                chkTrocoEmCredito.IsChecked = selObject.TrocoEmCredito;
                // Change as credit is only editable while credit is allowed, matching
                // chkPermiteCredito_EditValueChanged.
                chkTrocoEmCredito.IsEnabled = selObject.PermiteCredito;

                chkImprCancelAuto.IsChecked = selObject.ImprimeCancelAuto;
                chkImprConferenciaAuto.IsChecked = selObject.ImprimeConferenciaAuto;
                // selectIndexFromStringValue matches the stored int, turned to text, against each
                // item's Value.
                cbxImpressaoAutoItem.selectIndexFromStringValue(selObject.ImprimeItemAuto.ToString());
                cbxImpressaoAutoMov.selectIndexFromStringValue(selObject.ImprimeMovAuto.ToString());

                // The stored int is cast back to the start mode enum. fillTipo ticks a radio
                // button only for CAIXA or LANÇAMENTO.
                tipo = (Gourmet_Config.TIPO_INICIA_GOURMET)selObject.Tipo;
                fillTipo();

                // Read once here; callTecladoVirtual uses this copy rather than the check box.
                modoTouch = selObject.ModoTouch;
                chkTouch.IsChecked = modoTouch;
                chkSolicGarcom.IsChecked = selObject.SolicitaGarcom;

                chkHabilitarLeituraComandas.IsChecked = selObject.Habilita_Leitura_Comandas;
                chkPedidoSemComanda.IsChecked = selObject.Nao_Permite_Pedido_Sem_Comanda;
                chkPedidoSemVendedor.IsChecked = selObject.Nao_Permite_Pedido_Sem_Vendedor;
                chkLimparTelaPedido.IsChecked = selObject.Permite_Limpar_Pedido;
                chkExibePrecoDosProdutosNosTiles.IsChecked = selObject.Exibe_Preco_Produtos_Nos_Tiles;
                // A zero timer is shown as an empty field rather than 0.
                txtTimerContingencia.EditValue = selObject.Timer_Modo_Contingencia > 0 ? selObject.Timer_Modo_Contingencia : (object)string.Empty;
                // A zero idle time is shown as an empty field.
                txtTempoOciosidadeMesa.EditValue = selObject.TempoOciosidadeMesa.isGreaterThanZero() ? selObject.TempoOciosidadeMesa : (object)string.Empty;

                // With comanda reading off, the two rules that depend on it are cleared and
                // locked. This matches what chkHabilitarLeituraComandas_EditValueChanged does when
                // the box is unticked.
                if (!selObject.Habilita_Leitura_Comandas)
                    chkPedidoSemComanda.IsChecked = chkPedidoSemVendedor.IsChecked = chkPedidoSemComanda.IsEnabled = chkPedidoSemVendedor.IsEnabled = false;

                chkPermiteAssociarMesas.IsChecked = selObject.Obriga_Associar_Mesa;

                // The timer input is usable only while clearing the order screen is allowed, the
                // same rule chkLimparTelaPedido_EditValueChanged applies when the box changes.
                if (!selObject.Permite_Limpar_Pedido)
                    layTimer.IsEnabled = false;
                else
                    layTimer.IsEnabled = true;

                // A zero clear interval is shown as an empty field.
                txtTimerSegundos.EditValue = selObject.Intervalo_Em_Minutos_Para_Limpar > 0 ? selObject.Intervalo_Em_Minutos_Para_Limpar : (object)string.Empty;


                // Each default is looked up only when a code or Guid was saved. Otherwise the
                // empty entity set in the field initializer stays, and its code 0 is what
                // validForm rejects.
                if (selObject.FilialPadrao > 0)
                {
                    // The lookup returns the entity for the stored code, and fillFilial shows its
                    // code and name. The blocks below follow the same pattern for the other
                    // defaults.
                    selFilial = BLL.FilialBLL.get(selObject.FilialPadrao);
                    fillFilial();
                }

                // Sector and client are stored as Guids, so these two blocks use Guid.Empty as the
                // "nothing saved" mark instead of a code above 0.
                if (!selObject.SetorPadrao.Equals(Guid.Empty))
                {
                    selSetor = BLL.SetorBLL.get(selObject.SetorPadrao);
                    fillSetor();
                }

                if (selObject.CaixaPadrao > 0)
                {
                    selCaixa = BLL.CaixaBLL.get(selObject.CaixaPadrao);
                    fillCaixa();
                }

                if (selObject.OperacaoPadrao > 0)
                {
                    selOperacao = BLL.OperacaoBLL.get(selObject.OperacaoPadrao);
                    fillOperacao();
                }

                if (!selObject.ClientePadrao.Equals(Guid.Empty))
                {
                    selCli_For = BLL.Cli_ForBLL.get(selObject.ClientePadrao);
                    fillCliente();
                }

                if (selObject.BancoPadrao > 0)
                {
                    selBanco = BLL.BancoBLL.get(selObject.BancoPadrao);
                    fillBanco();
                }

                if (selObject.CartaoPadrao > 0)
                {
                    selAdmin_Cartao = BLL.AdministradoraCartaoBLL.get(selObject.CartaoPadrao);
                    fillAdminCartao();
                }

                cbxAposFinalizar.selectIndexFromStringValue(selObject.AposEfetivar.ToString());
                cbTipoCobrancaCouvert.selectIndexFromStringValue(selObject.Tipo_Cobranca_Couvert.ToString());
                txtTamanhoButtonProdutos.EditValue = selObject.TamanhoButtonProdutos;
                cbxModoAbertura.selectIndexFromStringValue(selObject.Modo_AberturaGourmet.ToString());
                chkNaoImprimirNFCe.IsChecked = selObject.NaoImprimirNFCeAuto;
                chkNaoSolicitarQtdePessoas.IsChecked = selObject.Nao_Solicitar_Qtde_Pessoas;
                chkObrigaQtdePessoas.IsChecked = selObject.ObrigaQtde_Pessoas;
                cbxTipoMesaPadrao.selectIndexFromStringValue(selObject.TipoMesa_Padrao.ToString());
                chkSelecItemAuto.IsChecked = selObject.SelecionaItemAuto;
                cbModoCarregaItem.selectIndexFromStringValue(selObject.ModoCarregamentoItem.ToString());

                // The grid is bound here, after the load, so it points at the stored object's list
                // rather than the empty instance's.
                fillListAreasImpressao();

                //Delivery
                chkAtivarDelivery.IsChecked = selObject.Delivery_Ativo;
                cbxTaxaEntrega.selectIndexFromStringValue(selObject.Tipo_Cobranca_Taxa_Entrega.ToString());
                // The fee value is loaded whatever the fee type, but confirmForm saves it only for
                // the fixed type.
                txtValorTxEntrega.EditValue = selObject.Valor_Taxa_Entrega;
                txtSolicitaCPFAPartirDe.EditValue = selObject.Solicitar_CPF_APartir_De;
                cbxTipoPrecoCombinacao.selectIndexFromStringValue(selObject.Tipo_Calculo_Combinacoes.ToString());

                //Limite de Crédito
                chkVerificarLimiteCredito.IsChecked = selObject.VerificarLimiteCredito;
                chkNaoVenderSemLimite.IsChecked = selObject.NaoVenderSemLimite;

                cbxFormatoTempoPreBloqueio.selectIndexFromIntValue(selObject.FormatoTempoPreBloqueio);
                // This reverses the save-time conversion: a stored 120 in hour format shows as 2.
                // The division is integer, so a stored 90 shows as 1.
                txtTempoPreBloqueioMesa.EditValue = selObject.FormatoTempoPreBloqueio.Equals((int)Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA.HORA) ? selObject.TempoPadraoPreBloqueio / 60 : selObject.TempoPadraoPreBloqueio;

                chkSolicitarObservacaoAoLimparPedido.IsChecked = selObject.SolicitaObservacaoAoLimparPedido;

                txtTamanhoBotoesSistema.EditValue = selObject.TamanhoBotoesSistema;

                chkInformarEntregador.IsChecked = selObject.InformarEntregador;
                chkImprConferenciaDespacharDelivery.IsChecked = selObject.ImprConferenciaDespacharDelivery;

                // Shown as stored. The permission check in confirmForm fires only when this box is
                // turned on while the stored value is off.
                chkHabilitaNfceDeliverySemCpf.IsChecked = selObject.HabilitaNfceDeliverySemCpf;
                cbComportamentoGerenciarDelivery.selectIndexFromIntValue(selObject.ComportamentoGerenciarDelivery);

                cbTipoGerarSenha.selectIndexFromIntValue(selObject.TipoGerarSenhaPedido);

                chkBalancaUtiliza.IsChecked = selObject.BalancaUtiliza;
                txtBalancaDigitos.EditValue = selObject.BalancaDigitos;
                cbTipoEtiqueta.selectIndexFromIntValue(selObject.BalancaEtiquetaTipoRetorno);

                chkLancarCouvertEmMesasJaAbertas.IsChecked = selObject.LancarCouvertEmMesasJaAbertas;

                txtQtdCopiasImpressaoCozinha.EditValue = selObject.QtdCopiasImpressaoCozinha;

                chkNaoCobrarComissaoEmPedidos.IsChecked = selObject.NaoCobrarComissaoEmPedidos;

                txtQtdViasEntradaRetiradaCaixa.EditValue = selObject.QtdViasEntradaRetiradaCaixa;

                cbTipoBaixaEstoqueDelivery.selectIndexFromIntValue(selObject.TipoBaixaEstoqueDelivery);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Closes without calling confirmForm, so typed values and print-area changes are not
        /// saved. A dialog closed this way returns false from ShowDialog.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// confirmForm already catches and shows its own errors, so this catch only sees exceptions
        /// that escape it.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                confirmForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Every lookup text box calls this from its PreviewMouseDown, so in touch mode a tap on
        /// the box brings up the on-screen keyboard.
        /// </summary>
        private void callTecladoVirtual()
        {
            // modoTouch is read from the saved config when the window opens. Ticking chkTouch here
            // does not change it until the config is saved and reloaded.
            if (modoTouch.Equals(true))
                Entity.Common.startVirtualKeyboard();
        }

        /// <summary>
        /// Makes change-as-credit depend on credit. Turning credit off clears and locks that box,
        /// so confirmForm then saves TrocoEmCredito as false. Turning credit on only unlocks the
        /// box and leaves it unticked.
        /// </summary>
        private void chkPermiteCredito_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var control = new DevExpress.Xpf.Editors.CheckEdit();
            control = (DevExpress.Xpf.Editors.CheckEdit)sender;
            bool value = (Boolean)control.IsChecked;

            if (value)
                chkTrocoEmCredito.IsEnabled = true;
            else
            {
                chkTrocoEmCredito.IsChecked = false;
                chkTrocoEmCredito.IsEnabled = false;
            }
        }

        #region Filial

        /// <summary>
        /// A tap on the branch box opens the on-screen keyboard in touch mode.
        /// </summary>
        private void txtFilial_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// A code of 0 means no branch, so the text box is left empty instead of showing 0.
        /// </summary>
        private void fillFilial()
        {
            // The number and the name both come from selFilial. A fresh entity shows code 0, which
            // the lines below blank out.
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;

            if (selFilial.Codigo == 0)
                txtFilial.Text = string.Empty;
        }

        /// <summary>
        /// Opens the branch search dialog with the text already typed as its start filter.
        /// selFilial is replaced by the dialog's filialSelected, whatever ShowDialog returned, and
        /// fillFilial then shows it.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            try
            {
                MibeVio.Configuracoes.FilialUI_Search fSearch = new MibeVio.Configuracoes.FilialUI_Search(start_filtro);
                var Result = fSearch.ShowDialog();
                selFilial = fSearch.filialSelected;
                this.fillFilial();
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so the key and click handlers that call this
                // show the message.
                throw;
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Down arrow opens the search with the current text as its start filter. Other
                // keys go on to the box.
                if (e.Key == Key.Down)
                    callFilialSearch(txtFilial.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Leaving the box resolves the typed code. Example: "12" loads branch 12, while
                // "abc" or an empty box resets to a fresh Filial with code 0, which fillFilial
                // shows as empty and validForm rejects.
                if (!string.IsNullOrEmpty(txtFilial.Text))
                {
                    // TryParse filters out non-numeric text first, so int.Parse below cannot throw
                    // on format. Any text that is not a number clears the selection.
                    if (int.TryParse(txtFilial.Text, out int teste))
                        selFilial = BLL.FilialBLL.get(int.Parse(this.txtFilial.Text));
                    else
                        selFilial = new Entity.Filial();
                }
                else
                    selFilial = new Entity.Filial();

                this.fillFilial();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callFilialSearch(txtFilial.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Operacao
        private void txtOperacao_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchOperacao(txtOperacao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Resolves the typed operation code when the box loses focus. Text that is not a whole
        /// number, or an empty box, resets to a fresh Operacao with code 0.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtOperacao.Text))
            {
                // Only outgoing operations are accepted when a code is typed. The search dialog is
                // likewise opened with 'S'.
                if (int.TryParse(txtOperacao.Text, out int teste))
                    selOperacao = BLL.OperacaoBLL.get(
                        int.Parse(this.txtOperacao.Text),
                        Entity.Operacao.ENTRADA_SAIDA.SAIDA
                        );
                else
                    selOperacao = new Entity.Operacao();
            }
            else
                selOperacao = new Entity.Operacao();

            this.fillOperacao();
        }

        /// <summary>
        /// The using block disposes the operation search dialog after selOperacao has taken its
        /// selectedObject and fillOperacao has shown it.
        /// </summary>
        private void callSearchOperacao(string start_filtro)
        {
            try
            {
                using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI oSearch = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, 'S'.ToString(), "", false))
                {
                    var Result = oSearch.ShowDialog();
                    selOperacao = oSearch.selectedObject;
                    this.fillOperacao();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A code of 0 means no operation, so the text box is left empty.
        /// </summary>
        private void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;

            if (selOperacao.Codigo == 0)
                txtOperacao.Text = string.Empty;
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchOperacao(txtOperacao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Cliente

        private void txtCliente_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// Searches clients only, passing this window's own origin constant to the client search.
        /// selCli_For takes the dialog's selection, and the using block then disposes the dialog.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            try
            {
                using (MibeVio.CRM.Cliente_SearchUI pSearch = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.TELA_CONFIG_GOURMET))
                {
                    var Result = pSearch.ShowDialog();
                    selCli_For = pSearch.selectedObject;
                    this.fillCliente();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A code of 0 means no client, so the text box is left empty.
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selCli_For.Codigo.ToString();
            lblCliente__Nome.Label = selCli_For.Nome;

            if (selCli_For.Codigo == 0)
                txtCliente.Text = string.Empty;
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchCliente(txtCliente.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A number that fits in a long is resolved through the text box's getLongValue. Any other
        /// text resets to a fresh Cli_For with code 0.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCliente.Text))
                {
                    // Client codes are parsed as long, unlike the other lookups, which use int.
                    if (long.TryParse(txtCliente.Text, out long teste))
                        selCli_For = BLL.Cli_ForBLL.get(this.txtCliente.getLongValue());
                    else
                        selCli_For = new Entity.Cli_For();
                }
                else
                    selCli_For = new Entity.Cli_For();

                this.fillCliente();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchCliente(txtCliente.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Setor
        private void txtSetor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// A code of 0 means no sector, so the text box is left empty.
        /// </summary>
        private void fillSetor()
        {
            txtSetor.Text = selSetor.Codigo.ToString();
            lblSetor__Nome.Label = selSetor.Nome;

            if (selSetor.Codigo == 0)
                txtSetor.Text = string.Empty;
        }

        /// <summary>
        /// The typed sector code is resolved as an int here, while the saved default and fillForm's
        /// lookup use the sector's Ide.
        /// </summary>
        private void txtSetor_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtSetor.Text))
                {
                    if (int.TryParse(txtSetor.Text, out int teste))
                        selSetor = BLL.SetorBLL.get(int.Parse(this.txtSetor.Text));
                    else
                        selSetor = new Entity.Setor();
                }
                else
                    selSetor = new Entity.Setor();

                this.fillSetor();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void txtSetor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSetorSearch(txtSetor.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void searchSetor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSetorSearch(txtSetor.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// selSetor takes the dialog's selectedObject whatever ShowDialog returned, and fillSetor
        /// shows it.
        /// </summary>
        private void callSetorSearch(string start_filtro)
        {
            try
            {
                SetorUI_Search sSearch = new SetorUI_Search(start_filtro);
                var Result = sSearch.ShowDialog();
                selSetor = sSearch.selectedObject;
                this.fillSetor();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Caixa

        private void txtCaixa_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// A code of 0 means no cash register, so the text box is left empty.
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;

            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }

        /// <summary>
        /// The chosen cash register replaces selCaixa and is shown at once. The dialog is disposed
        /// when the using block ends.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            try
            {
                using (MibeVio.Financeiro.CaixaUIs.CaixaUI_Search pSearch = new MibeVio.Financeiro.CaixaUIs.CaixaUI_Search(start_filtro))
                {
                    var Result = pSearch.ShowDialog();
                    selCaixa = pSearch.selectedObject;
                    this.fillCaixa();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchCaixa(txtCaixa.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same rule as the other lookup boxes: a whole number loads that register, and anything
        /// else resets to code 0.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCaixa.Text))
                {
                    if (int.TryParse(txtCaixa.Text, out int teste))
                        selCaixa = BLL.CaixaBLL.get(int.Parse(this.txtCaixa.Text));
                    else
                        selCaixa = new Entity.Caixa();
                }
                else
                    selCaixa = new Entity.Caixa();

                this.fillCaixa();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchCaixa(txtCaixa.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Banco

        private void txtBanco_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// A code of 0 means no bank, so the text box is left empty.
        /// </summary>
        private void fillBanco()
        {
            txtBanco.Text = selBanco.Codigo.ToString();
            lblBanco__Nome.Label = selBanco.Nome;

            if (selBanco.Codigo == 0)
                txtBanco.Text = string.Empty;
        }

        /// <summary>
        /// The chosen bank replaces selBanco and is shown through fillBanco before the dialog is
        /// disposed.
        /// </summary>
        private void callSearchBanco(string start_filtro)
        {
            try
            {
                using (MibeVio.Financeiro.RecebiveisUIs.BancoUIs.BancoUI_Search pSearch = new MibeVio.Financeiro.RecebiveisUIs.BancoUIs.BancoUI_Search(start_filtro))
                {
                    var Result = pSearch.ShowDialog();
                    selBanco = pSearch.selectedObject;
                    this.fillBanco();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchBanco(txtBanco.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A whole number loads that bank, and empty or other text resets to a fresh Banco with
        /// code 0, which validForm refuses.
        /// </summary>
        private void txtBanco_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtBanco.Text))
                {
                    if (int.TryParse(txtBanco.Text, out int teste))
                        selBanco = BLL.BancoBLL.get(int.Parse(this.txtBanco.Text));
                    else
                        selBanco = new Entity.Banco();
                }
                else
                    selBanco = new Entity.Banco();

                this.fillBanco();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void searchBanco_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchBanco(txtBanco.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Administradora Cartao

        private void txtAdmin_Cartao_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        /// <summary>
        /// A code of 0 means no card network, so the text box is left empty.
        /// </summary>
        private void fillAdminCartao()
        {
            txtAdmin_Cartao.Text = selAdmin_Cartao.Codigo.ToString();
            lblAdmin_Cartao__Nome.Label = selAdmin_Cartao.Nome;

            if (selAdmin_Cartao.Codigo == 0)
                txtAdmin_Cartao.Text = string.Empty;
        }

        /// <summary>
        /// The chosen card network replaces selAdmin_Cartao and is shown at once. The using block
        /// disposes the dialog.
        /// </summary>
        private void callSearchAdmin_Cartao(string start_filtro)
        {
            try
            {
                using (MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs.AdministradoraCartaoUI_Search pSearch = new MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs.AdministradoraCartaoUI_Search(start_filtro))
                {
                    var Result = pSearch.ShowDialog();
                    selAdmin_Cartao = pSearch.selectedObject;
                    this.fillAdminCartao();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtAdmin_Cartao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A whole number loads that card network, and any other text resets the selection to code
        /// 0.
        /// </summary>
        private void txtAdmin_Cartao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtAdmin_Cartao.Text))
                {
                    if (int.TryParse(txtAdmin_Cartao.Text, out int teste))
                        selAdmin_Cartao = BLL.AdministradoraCartaoBLL.get(int.Parse(this.txtAdmin_Cartao.Text));
                    else
                        selAdmin_Cartao = new Entity.AdministradoraCartao();
                }
                else
                    selAdmin_Cartao = new Entity.AdministradoraCartao();

                this.fillAdminCartao();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void searchAdmin_Cartao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchAdmin_Cartao(txtAdmin_Cartao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Shows any error from the removal, such as the one raised when no row is selected.
        /// </summary>
        private void btnDelAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callDelAreaImpressao();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Removes the selected grid row from selObject.AreasImpressao and rebinds the grid. The
        /// removal stays in memory until confirmForm saves, and Cancel leaves the stored rows as
        /// they were.
        /// </summary>
        private void callDelAreaImpressao()
        {
            try
            {
                if (gridAreas_Impressao.SelectedItem == null)
                    throw new ExceptionFP("Selecione um registro");

                var ImpressaoConfig = gridAreas_Impressao.SelectedItem as AreaImpressaoSaidaConfig;
                // The row object is removed from the same list that is later saved. The grid shows
                // the config's own list, so the change reaches selObject.
                selObject.AreasImpressao.Remove(ImpressaoConfig);

                fillListAreasImpressao();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Picks a print area through the search dialog and only stages it in selAreaImpressao.
        /// Nothing reaches the list until the add button runs callAddAreaImpressao.
        /// </summary>
        private void callSearchAreasImpressao(string start_filtro)
        {
            try
            {
                using (MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_Impressao_SearchUI pSearch = new MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_Impressao_SearchUI(start_filtro))
                {
                    var Result = pSearch.ShowDialog();
                    selAreaImpressao = pSearch.selectedObject;
                    this.fillAreaImpressao();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A code of 0 means no print area, so the text box is left empty.
        /// </summary>
        private void fillAreaImpressao()
        {
            txtAreaImpressao.Text = selAreaImpressao.Codigo.ToString();
            lblArea__Nome.Label = selAreaImpressao.Nome;

            if (selAreaImpressao.Codigo == 0)
                txtAreaImpressao.Text = string.Empty;
        }

        private void btnAddAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callAddAreaImpressao();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Runs before any row is built: both an area and a printer must be chosen. It throws
        /// ExceptionFP so the add handler shows the message and adds nothing.
        /// </summary>
        private void validAddAreaImpressao()
        {
            // An empty Ide means no print area has been chosen yet.
            if (selAreaImpressao.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Selecione uma área de impressão");

            // SelectedIndex is -1 when no printer is chosen, which is also the state after
            // fillcbxImpressoras and clearAreaImpressao.
            if (cbxImpressoras.SelectedIndex == -1)
                throw new ExceptionFP("Selecione uma impressora");
        }

        /// <summary>
        /// Builds one row from the staged area and the chosen printer and appends it. Example: with
        /// area A already paired with printer P1, adding A with P2 appends a second row, while
        /// adding A with P1 again returns early.
        /// </summary>
        private void callAddAreaImpressao()
        {
            try
            {
                validAddAreaImpressao();

                // Only the area's Ide and Nome and the printer name are copied, so later changes
                // to selAreaImpressao do not alter the row.
                var saidaConfig = new AreaImpressaoSaidaConfig()
                {
                    AreaImpressao__Ide = selAreaImpressao.Ide,
                    AreaImpressao__Nome = selAreaImpressao.Nome,
                    PrinterName = cbxImpressoras.getStringValue()
                };

                // An area may be paired with several printers, but an identical area and printer
                // pair is skipped without a message.
                if (selObject.AreasImpressao.Any(i => i.AreaImpressao__Ide.Equals(saidaConfig.AreaImpressao__Ide) && i.PrinterName.Equals(saidaConfig.PrinterName)))
                    return;

                selObject.AreasImpressao.Add(saidaConfig);

                fillListAreasImpressao();
                // The inputs are cleared only after a real add. A duplicate returns earlier and
                // leaves them as they were.
                clearAreaImpressao();
                // This moves to the last row, which is the entry just added.
                tableView.MoveLastRow();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the staged area to a fresh instance, which fillAreaImpressao shows as an empty
        /// box.
        /// </summary>
        private void clearAreaImpressao()
        {
            selAreaImpressao = new Area_Impressao();
            fillAreaImpressao();

            // A SelectedIndex of -1 leaves no printer chosen, so the next add must pick one again.
            cbxImpressoras.SelectedIndex = -1;
        }

        private void searchAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchAreasImpressao(txtAreaImpressao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchAreasImpressao(txtAreaImpressao.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same resolve-on-leave rule for the staged print area: a whole number loads that area,
        /// and anything else resets it to a fresh instance.
        /// </summary>
        private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtAreaImpressao.Text))
                {
                    if (int.TryParse(txtAreaImpressao.Text, out int teste))
                        selAreaImpressao = BLL.Area_ImpressaoBLL.get(int.Parse(this.txtAreaImpressao.Text));
                    else
                        selAreaImpressao = new Entity.Area_Impressao();
                }
                else
                    selAreaImpressao = new Entity.Area_Impressao();

                this.fillAreaImpressao();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void txtAreaImpressao_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        private void fillListAreasImpressao()
        {
            // The grid is bound straight to selObject.AreasImpressao. That list is changed in
            // place, so RefreshData is needed to show additions and removals.
            gridAreas_Impressao.ItemsSource = selObject.AreasImpressao;
            gridAreas_Impressao.RefreshData();
        }

        /// <summary>
        /// Lists the printers installed on this machine. With none installed the combo is empty,
        /// and validAddAreaImpressao blocks adding. Rows already saved keep their printer name in
        /// the grid even if that printer is not installed here.
        /// </summary>
        private void fillcbxImpressoras()
        {
            try
            {
                List<ItemCombobox> impressoras = new List<ItemCombobox>();

                // Only printers installed on this machine are offered. The printer name serves as
                // both the shown text and the stored value.
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    var impressora = new ItemCombobox();
                    impressora.Text = printer;
                    impressora.Value = printer;

                    impressoras.Add(impressora);
                }

                cbxImpressoras.ItemsSource = impressoras;
                cbxImpressoras.SelectedIndex = -1;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Scrolls the print area grid down seven rows per press.
        /// </summary>
        private void btnItensDown_Click(object sender, RoutedEventArgs e) => tableView.scrollDown(7);

        /// <summary>
        /// Scrolls the print area grid up seven rows per press.
        /// </summary>
        private void btnItensUp_Click(object sender, RoutedEventArgs e) => tableView.scrollUp(7);

        /// <summary>
        /// The delivery options are shown only while delivery is ticked.
        /// </summary>
        private void chkAtivarDelivery_Checked(object sender, RoutedEventArgs e) => layDelivery.Visibility = Visibility.Visible;

        /// <summary>
        /// Collapsing hides the delivery options but does not reset them, and confirmForm still
        /// saves whatever they hold.
        /// </summary>
        private void chkAtivarDelivery_Unchecked(object sender, RoutedEventArgs e) => layDelivery.Visibility = Visibility.Collapsed;

        /// <summary>
        /// The fee value input is shown only for the fixed-fee type.
        /// </summary>
        private void cbxTaxaEntrega_SelectedIndexChanged(object sender, RoutedEventArgs e) => ltiValorTxEntrega.Visibility = cbxTaxaEntrega.getIntValue().Equals((int)Gourmet_Config.COBRANCA_TAXA_ENTREGA.FIXA) ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Applies the clear-order option to the timer input. Turning it back on re-enables the
        /// input but does not restore the old interval.
        /// </summary>
        private void chkLimparTelaPedido_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var control = new DevExpress.Xpf.Editors.CheckEdit();
            control = (DevExpress.Xpf.Editors.CheckEdit)sender;
            bool value = (Boolean)control.IsChecked;

            if (value)
                layTimer.IsEnabled = true;
            else
            {
                // The interval is emptied when clearing is turned off, so no old value remains in
                // the field.
                txtTimerSegundos.EditValue = string.Empty;
                layTimer.IsEnabled = false;
            }
        }

        /// <summary>
        /// Both rules depend on comanda reading. Unticking it clears and locks them, so confirmForm
        /// saves both as false; ticking it again only unlocks them.
        /// </summary>
        private void chkHabilitarLeituraComandas_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var control = new DevExpress.Xpf.Editors.CheckEdit();
            control = (DevExpress.Xpf.Editors.CheckEdit)sender;
            bool value = (Boolean)control.IsChecked;

            if (value)
                chkPedidoSemComanda.IsEnabled = chkPedidoSemVendedor.IsEnabled = true;
            else
            {
                chkPedidoSemComanda.IsChecked = chkPedidoSemVendedor.IsChecked = false;
                chkPedidoSemComanda.IsEnabled = chkPedidoSemVendedor.IsEnabled = false;
            }
        }

        /// <summary>
        /// The dependent box keeps its tick while disabled, and confirmForm still reads it, so
        /// NaoVenderSemLimite can be saved as true with limit checking off.
        /// </summary>
        private void ChkVerificarLimiteCredito_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var control = new DevExpress.Xpf.Editors.CheckEdit();
            control = (DevExpress.Xpf.Editors.CheckEdit)sender;
            bool value = (Boolean)control.IsChecked;

            // Refusing sales without a limit only applies while credit limits are checked.
            chkNaoVenderSemLimite.IsEnabled = value;
        }

        #endregion


        /// <summary>
        /// Only the first MonitorDeliveryUI among the application's open windows is closed.
        /// FirstOrDefault returns null when none is open, and then nothing happens.
        /// </summary>
        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing this window also closes any open MonitorDeliveryUI window.
            var wnd = Application.Current.Windows.OfType<MonitorDeliveryUI>().FirstOrDefault();
            if (wnd != null)
                wnd.Close();
        }

        /// <summary>
        /// IsChecked.Value throws if the box has no value; otherwise the new state is passed to
        /// fillProdSemEstoque.
        /// </summary>
        private void ChkProdSemEstoque_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) => fillProdSemEstoque(((DevExpress.Xpf.Editors.CheckEdit)sender).IsChecked.Value);

        /// <summary>
        /// Unticking products-without-stock unlocks stock checking but leaves it unticked, so the
        /// user must tick it again if wanted.
        /// </summary>
        private void fillProdSemEstoque(bool value)
        {
            chkVerificarEstoque.IsEnabled = !value;
            // Allowing products without stock makes stock checking meaningless, so that option is
            // cleared and locked.
            if (value)
                chkVerificarEstoque.IsChecked = false;
        }
        #region Balança
        /// <summary>
        /// The disabled inputs keep their values, and confirmForm still saves them while the scale
        /// is off.
        /// </summary>
        private void chkBalancaUtiliza_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var control = (DevExpress.Xpf.Editors.CheckEdit)sender;
            // The digit count and label type only apply while a scale is in use.
            txtBalancaDigitos.IsEnabled = cbTipoEtiqueta.IsEnabled = (Boolean)control.IsChecked;
        }
        #endregion
    }
}
