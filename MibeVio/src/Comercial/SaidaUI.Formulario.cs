/*
 * Routines of the outbound movement window: they set up the screen, reset it to a new blank
 * Movimento, load a chosen one into the controls, save it and open the payment dialog.
 * initializeWindow reads the screen configuration and builds the default operation, seller,
 * customer and price table list, which clearForm then copies into each new selObject. selObject
 * holds the movement being edited and movFilho its related document; fillForm and clearForm push
 * that state into the controls through the fill helpers. saveForm, callFinanceiro and
 * callSearchSeq replace selObject with the object returned by the BLL or a dialog, then refresh
 * icons and buttons. Errors are caught and shown in bStatus or a message box, not rethrown.
 */
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MibeVio.Comercial.SaidaUIs;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using BLL;
using Entity;
using DAL;
using Util;
using Util.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using System.Linq;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Interação lógica para SaidaUI.xaml
    /// </summary>
    public partial class SaidaUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region Sub-Rotinas

        /// <summary>
        /// Order matters: configTela must be loaded before the defaults are derived from it, and
        /// selTabelaPreco and the three defaults must exist before clearForm, which reads all of
        /// them to build the first blank movement.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.valPermissao(Entity.Tela.Saida, BLL.Tipo.Acessar);
            LogBLL.save(BLL.Tipo.Acessar, Entity.Tela.Saida.logAcessou(), Entity.Tela.Saida);
            configTela = BLL.Configs.Saida_ConfigBLL.get();
            if (configTela.AbrirMaximizado)
                WindowState = WindowState.Maximized;
            // The first argument is true only when the configuration turns on MostrarTabelaCusto
            // and the negative-permission check also returns true; the result is kept in
            // selTabelaPreco so later code can look tables up by name or Ide.
            selTabelaPreco = TabelaPrecoBLL.listAll(configTela.MostrarTabelaCusto && CommonBLL.valPermissaoNegativaBoolean(Entity.Tela.NaoPermiteVerPrecoDeCustoProduto, BLL.Tipo.Executar, null), false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            // Each default falls back to an empty entity when not configured: operation code zero
            // or less, seller 0 or less, or customer equal to Guid.Empty (what new Guid() yields)
            // gives a new empty object instead of a lookup.
            OperacaoPadrao = configTela.OperacaoPadrao.Codigo.isGreaterThanZero() ? OperacaoBLL.get(configTela.OperacaoPadrao.Codigo) : new Entity.Operacao();
            VendedorPadrao = configTela.FuncionarioPadrao > 0 ? FuncionarioBLL.get(configTela.FuncionarioPadrao) : new Funcionario();
            ClientePadrao = !configTela.ClientePadrao.Equals(new Guid()) ? Cli_ForBLL.get(configTela.ClientePadrao) : new Cli_For();
            colVendedor.Visible = configTela.HabilitaLabelVendedor;
            fillCombosOS();
            clearForm();
            tipoProduto = Entity.Enumerators.TipoBuscaProduto.NORMAL;
            gridControl_OS.ShowLoadingPanel = false;
            // Exactly one of the two contingency buttons is shown, mirroring
            // Login.get.AtivarContingenciaNFe: when it is on, only the deactivate button appears.
            if (Login.get.AtivarContingenciaNFe)
            {
                biAtivarContingenciaNFe.IsVisible = false;
                biDesativarContingenciaNFe.IsVisible = true;
            }
            else
            {
                biAtivarContingenciaNFe.IsVisible = true;
                biDesativarContingenciaNFe.IsVisible = false;
            }
        }

        /// <summary>
        /// All three release buttons and the released image are hidden first, so each call rebuilds
        /// their state from selObject alone. The release buttons appear only when the operation
        /// asks for release and the movement is not yet efetivado.
        /// </summary>
        private void selectButtonLiberar()
        {
            biCancelarLiberar.IsVisible = false;
            biLiberar.IsVisible = false;
            biEfetivar.IsVisible = false;
            imgLiberado.Visibility = Visibility.Collapsed;

            if (selObject.Operacao.Solicita_Liberar_Movimento && !selObject.Efetivado)
            {
                // BLOQUEADO, NAO_LIBERADO_VENDA_FUTURA and NAO_LIBERADO all offer Liberar. Only
                // LIBERADO offers Cancelar Liberar and shows the released image. Any other value
                // leaves every release button hidden.
                if (selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.BLOQUEADO) || selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.NAO_LIBERADO_VENDA_FUTURA) ||
                    selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.NAO_LIBERADO))
                {
                    biLiberar.IsVisible = true;
                    biCancelarLiberar.IsVisible = false;
                    if (selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.BLOQUEADO) ||
                        selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.NAO_LIBERADO))
                        imgLiberado.Visibility = Visibility.Collapsed;
                }
                else if (selObject.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.LIBERADO))
                {
                    biCancelarLiberar.IsVisible = true;
                    biLiberar.IsVisible = false;
                    imgLiberado.Visibility = Visibility.Visible;
                }
            }

            // Evaluated outside the release branch: e.g. a saved movement (non-empty Ide) whose
            // operation lowers stock on efetivar shows Efetivar even when no release is requested.
            biEfetivar.IsVisible = selObject.Ide.isNotEmpty() && selObject.Operacao.isBaixaEstoqueAoEfetivar();

        }

        /// <summary>
        /// Only the header labels read o; the helpers and the later checks read selObject, so the
        /// caller must set selObject to the same movement first, as callSearchSeq does.
        /// </summary>
        private void fillForm(Movimento o)
        {
            lblSequencia.Label = o.Sequencia.ToString();
            selectButtonLiberar();
            InfoReg.IsVisible = true;
            biIde.Content = o.Ide.ToString();
            biMicro.Content = o.Save_Machine_Name.ToString();
            biMac.Content = o.Save_Machine_Mac.ToString();
            lblData.Label = o.Data.ToShortDateString();
            fillOperacao();
            // The price table is stored by name. List.Find returns null when no table has that
            // name, which leaves the combo without a selection.
            if (!string.IsNullOrEmpty(selObject.Tabela_Preco))
                cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Nome.Equals(selObject.Tabela_Preco));
            fillCliente();
            fillClienteComissao1();
            fillClienteComissao2();
            fillVendedor();
            fillListProdutos();
            fillRomaneio();
            fillTroca();
            // carregarMovimentoFilho must run before habilitaBotoesdeNF_OS, because the buttons
            // are chosen from the movFilho it loads.
            carregarMovimentoFilho();
            habilitaBotoesdeNF_OS();
            fillIconEfetivado();
            fillDocFiscais();
            trataFoco();
            // This only ever hides the transfer button when there is no linked transfer; it is not
            // made visible here.
            if (selObject.Transferencia__Ide.Equals(new Guid()))
                biAbrirTransferencia.IsVisible = false;
            biEtiquetaCarne.IsVisible = selObject.isShowPrintCarne();
            grpMovimentoPai.IsVisible = selObject.hasMovimentoPai();

        }

        /// <summary>
        /// Both buttons are hidden first and then exactly one is shown: Gerar when movFilho has an
        /// empty Ide (no related document yet), Abrir otherwise.
        /// </summary>
        private void habilitaBotoesdeNF_OS()
        {
            biGerarNF_OS.IsVisible = biAbrirNF_OS.IsVisible = false;
            if (movFilho.Ide.Equals(new Guid()))
                biGerarNF_OS.IsVisible = true;
            else
                biAbrirNF_OS.IsVisible = true;
        }

        /// <summary>
        /// Loads the related document only for a service order that has already been saved. In
        /// every other case movFilho keeps its current value, which clearForm sets to a new
        /// Movimento.
        /// </summary>
        private void carregarMovimentoFilho()
        {
            if (selObject.isOrdemServico() && !selObject.Ide.Equals(new Guid()))
                movFilho = MovimentoBLL.getDadosNFParaMovRelacionado(selObject.Ide);
        }

        private void fillTroca()
        {
            if (!selObject.Troca__Ide.Equals(new Guid()))
            {
                llyTroca.Visibility = Visibility.Visible;
                // The "n" format gives group separators and two decimals in the current culture;
                // for example, 1234.5 shows as 1,234.50 under en-US.
                txtTroca.Text = selObject.getTroca__Total_Final.ToString("n");
            }
            else
                llyTroca.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds a fresh selObject and applies the defaults in dependency order: operation, then
        /// customer (through changeClienteMovimento, which also receives the stock-check flag),
        /// seller, type "S" and branch. After that come the carrier copy (only when FixarFrete is
        /// set) and the customer freight, and only then are the controls refreshed from the new
        /// object.
        /// </summary>
        private void clearForm()
        {
            lblSequencia.Label = string.Empty;
            InfoReg.IsVisible = false;
            biIde.Content = string.Empty;
            biMicro.Content = string.Empty;
            biMac.Content = string.Empty;
            tipoProduto = Entity.Enumerators.TipoBuscaProduto.NORMAL;
            lblData.Label = System.DateTime.Now.ToShortDateString();
            selObject = new Movimento();
            movFilho = new Movimento();
            selObject.Operacao = OperacaoPadrao;
            MovimentoBLL.changeClienteMovimento(selObject, ClientePadrao, configTela.VerificarEstoque, false);
            selObject.Vendedor = VendedorPadrao;
            selObject.Tipo = 'S'.ToString();
            selObject.Filial = Login.get.copyFilial;
            if (FixarFrete)
                MovimentoBLL.copyTransportadora(selMovimentoTransportadora, selObject);
            MovimentoBLL.setFreteCliente(selObject);
            // The default table is selected only if it is in the loaded list; otherwise the combo
            // keeps its previous selection.
            if (selTabelaPreco.Any(i => i.Ide.Equals(configTela.TabelaPadrao)))
                cbxTabela.SelectedItem = selTabelaPreco.First(i => i.Ide.Equals(configTela.TabelaPadrao));
            // GuiaPadrao is a page index on the first ribbon category, and zero skips the change.
            // An index past the end falls back to the first page: with 3 pages, GuiaPadrao 5
            // selects page 0 and GuiaPadrao 2 selects the third page.
            if (configTela.GuiaPadrao.isNotZero() && RibbonControl?.Items[0] as DevExpress.Xpf.Ribbon.RibbonDefaultPageCategory != null)
                RibbonControl.SelectedPage = configTela.GuiaPadrao < (RibbonControl?.Items[0] as DevExpress.Xpf.Ribbon.RibbonDefaultPageCategory).ActualPages.Count ? (RibbonControl?.Items[0] as DevExpress.Xpf.Ribbon.RibbonDefaultPageCategory).ActualPages[configTela.GuiaPadrao] : (RibbonControl?.Items[0] as DevExpress.Xpf.Ribbon.RibbonDefaultPageCategory).ActualPages[0];
            selProduto = new Entity.Produto();
            clearProduto();
            fillListProdutos();
            fillRomaneio();
            fillDocFiscais();
            fillBorderOS();
            fillTroca();
            btnAlteraComposicao.Visibility = Visibility.Collapsed;
            btnAlteraImposto.Visibility = Visibility.Collapsed;
            btnComplemento.Visibility = Visibility.Collapsed;
            biLiberar.IsVisible = false;
            biCancelarLiberar.IsVisible = false;
            biEfetivar.IsVisible = false;
            imgEfetivado_Estoque.Visibility = Visibility.Collapsed;
            imgEfetivado_Financ.Visibility = Visibility.Collapsed;
            imgLiberado.Visibility = Visibility.Collapsed;
            lgpClientesComissao1.Visibility = (configTela.HabilitarClienteComissionado1 ? Visibility.Visible : Visibility.Collapsed);
            lgpClientesComissao2.Visibility = (configTela.HabilitarClienteComissionado2 ? Visibility.Visible : Visibility.Collapsed);
            llyCredito.Visibility = Visibility.Collapsed;
            lblCliente__Credito.Label = string.Empty;
            // Runs after selObject is replaced, so the pickers' enabled state reflects the new
            // blank movement rather than the previous one.
            bloqueiaCamposParaMovimentosNaoEditaveis();
            fillOperacao();
            fillVendedor();
            fillCliente();
            fillClienteComissao1();
            fillClienteComissao2();
            trataFoco();
            habilitaBotoesdeNF_OS();
            clearCampoPersonilizado();
            clearListMovimentosImportados();
            gridControl_OS.ItemsSource = null;
            gridControl_OS.RefreshData();
            grpMovimentoPai.IsVisible = false;
            biEtiquetaCarne.IsVisible = selObject.isShowPrintCarne();
        }

        /// <summary>
        /// Clears the ten custom fields that saveForm passes to the service order data.
        /// </summary>
        private void clearCampoPersonilizado()
        {
            txtCampo1.EditValue = string.Empty;
            txtCampo2.EditValue = string.Empty;
            txtCampo3.EditValue = string.Empty;
            txtCampo4.EditValue = string.Empty;
            txtCampo5.EditValue = string.Empty;
            txtCampo6.EditValue = string.Empty;
            txtCampo7.EditValue = string.Empty;
            txtCampo8.EditValue = string.Empty;
            txtCampo9.EditValue = string.Empty;
            txtCampo10.EditValue = string.Empty;
        }

        private void bloqueiaCamposParaMovimentosNaoEditaveis()
        {
            // The customer, seller and both commission pickers are enabled exactly when the
            // movement is editable.
            txtClienteComissao1.IsEnabled = txtClienteComissao2.IsEnabled = txtVendedor.IsEnabled = txtCliente.IsEnabled = !selObject.isNotEditable;
            // The price table combo is only ever disabled here: once disabled, this method does
            // not re-enable it.
            if (cbxTabela.IsEnabled)
                cbxTabela.IsEnabled = !selObject.isNotEditable;
        }

        private void verificaDataAcertoEmprestimo()
        {
            // The operation type is compared as the description string of the two TIPO values
            // (courtesy arrival and consignment arrival). For these, an unset DataAcerto triggers
            // callDataAcertoEmprestimo before saving.
            List<string> typeOperations = new List<string> { Entity.Operacao.TIPO.OPERACAO_CHEGADA_CORTESIA.toStringDescription(), Entity.Operacao.TIPO.OPERACAO_CHEGADA_EM_CONSIGNACAO.toStringDescription() };
            if (typeOperations.Contains(selObject.Operacao.Tipo) && selObject.DataAcerto.isDefaultDate())
                callDataAcertoEmprestimo();
        }

        private void saveForm(bool close)
        {
            try
            {
                // App.DoEvents lets the "saving" message render before the save work blocks the UI
                // thread.
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();
                verificaVendedor();

                CommonBLL.valPermissao(Entity.Tela.Saida, BLL.Tipo.Gravar);
                // An outbound supplier return cannot be saved without at least one referenced
                // document. The exception is caught below and shown in bStatus.
                if (selObject.isSaida() && selObject.isDevolucaoFornecedor() && !selObject.DocumentosReferenciados.Any())
                    throw new Exception("Nota Fiscal de Devolução deve ter documento referenciado");
                if (!selObject.Efetivado)
                {
                    verificaDataAcertoEmprestimo();
                    // Copies the combo selection into the movement by name. With nothing selected,
                    // the name comes from a new TabelaPreco.
                    selObject.Tabela_Preco = (cbxTabela.SelectedItem as TabelaPreco ?? new TabelaPreco()).Nome;
                    selObject.Tipo_Operacao = selObject.Operacao.Tipo;
                    if (FixarFrete)
                        MovimentoBLL.copyTransportadora(selMovimentoTransportadora, selObject);
                    MovimentoBLL.setFreteCliente(selObject);
                    // For service orders, the current values of the OS controls and the ten custom
                    // fields are copied into Movimento_OS right before the save.
                    if (selObject.isOrdemServico())
                        selObject.Movimento_OS.fillCamposOrdemServicoParaSalvar(
                            cbxPrioridade.getIntValue(),
                            cbxTipoOS.SelectedItem as OS_Tipo,
                            cbxSituacaoOS.SelectedItem as OS_Situacao,
                            txtResponsavel.Text,
                            txtPrevisao.getDateTimeValue(),
                            txtConclusao.getDateTimeValue(),
                            txtProblemaRelatado.DisplayText,
                            txtProblemaEncontrado.DisplayText,
                            txtDescricaoEqpto.DisplayText,
                            txtDataRetirada.getDateTimeValue(),
                            txtRetiradoPor.DisplayText,
                            txtCampo1.DisplayText,
                            txtCampo2.DisplayText,
                            txtCampo3.DisplayText,
                            txtCampo4.DisplayText,
                            txtCampo5.DisplayText,
                            txtCampo6.DisplayText,
                            txtCampo7.DisplayText,
                            txtCampo8.DisplayText,
                            txtCampo9.DisplayText,
                            txtCampo10.DisplayText);
                    // The returned object replaces selObject, so the sequence, Ide and machine
                    // data shown below come from the saved record.
                    selObject = MovimentoBLL.saveTransaction(selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO_LIBERADO, configTela.VerificarEstoque, false);
                    // The log names the movement by Sequencia, or by its Ide when Sequencia is
                    // still 0.
                    string valor = selObject.Sequencia == 0 ? selObject.Ide.ToString() : selObject.Sequencia.ToString();
                    LogBLL.save(BLL.Tipo.Gravar, Entity.Tela.Saida.logGravou(valor), Entity.Tela.Saida);
                    lblSequencia.Label = selObject.Sequencia.ToString();
                    lblCodigoOS.Label = selObject.Movimento_OS.Codigo_OS;
                    txtCadastroOS.EditValue = selObject.Movimento_OS.Cadastro_Data.toDateTimeOrNull();
                    fillBorderOS();
                    InfoReg.IsVisible = true;
                    biIde.Content = selObject.Ide.ToString();
                    biMicro.Content = selObject.Save_Machine_Name.ToString();
                    biMac.Content = selObject.Save_Machine_Mac.ToString();
                    bloqueiaCamposParaMovimentosNaoEditaveis();
                    fillListProdutos();
                    fillIconEfetivado();
                    blnAlterado = false;
                    bStatus.Content = "Gravado com sucesso!";
                    selectButtonLiberar();
                }
                else
                    throw new Util.Exceptions.ExceptionFP("Operação já efetivada não é permitido alterar");
                if (close)
                {
                    // isWindowClosing is set before Close().
                    isWindowClosing = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biGravar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(false);
        }

        /// <summary>
        /// The guards run in order: unsaved changes (unless the movement is efetivado or not
        /// editable), the receiving permission, promotion recalculation, an operation without
        /// finance, and delivery movements. Any of them can stop the dialog from opening.
        /// </summary>
        private void callFinanceiro()
        {
            bStatus.Content = string.Empty;
            try
            {
                if (blnAlterado && !selObject.Efetivado && !selObject.isNotEditable)
                    throw new Util.Exceptions.ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
                CommonBLL.valPermissaoNegativa(Entity.Tela.Nao_Permite_Recebimento, BLL.Tipo.Executar);
                calcPromocao();
                if (!selObject.Operacao.Financeiro)
                    throw new Util.Exceptions.ExceptionFP("Essa operação não aceita movimentação financeira");
                if (selObject.isDelivery())
                    throw new Util.Exceptions.ExceptionFP("Não é possível efetivar um movimento de delivery no E-Trade. Utilize o Gourmet ou o PDV.");

                // The user's default cash register is assigned only when it has a positive code
                // and the movement is not yet efetivado.
                if (Login.get.User.CaixaPadrao.Codigo.isGreaterThanZero() && selObject.isNotEfetivado())
                    selObject.Caixa = Login.get.User.CaixaPadrao;

                // The overdue check is skipped when the exit was already released (Liberou_Saida).
                // Otherwise it queries the customer's accounts only when configTela.ClienteAtraso
                // is on, and false is passed to the payment dialog.
                bool blnCrediarPrazoAtrasado = false;
                if (selObject.Liberou_Saida)
                    blnCrediarPrazoAtrasado = false;
                else
                    if (configTela.ClienteAtraso)
                    blnCrediarPrazoAtrasado = Financeiro_ContaBLL.checkClienteContaAtraso(selObject.Cli_For.Ide);
                using (SaidaUI_Recebimento janela = new SaidaUI_Recebimento(selObject, blnCrediarPrazoAtrasado, configTela.PermiteCredito, configTela.TrocoEmCredito, configTela.VerificarEstoque, configTela, null))
                {
                    // Only a true dialog result takes janela.selObject; a cancelled dialog leaves
                    // the form's movement unchanged.
                    if ((bool)janela.ShowDialog())
                    {
                        selObject = janela.selObject;
                        fillIconEfetivado();
                        fillListProdutos();
                        clearListMovimentosImportados();
                    }
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void fillIconEfetivado()
        {
            // Both icons are hidden first, and then the Desefetivado flag picks which icon set and
            // tooltip text apply.
            imgEfetivado_Estoque.Visibility = Visibility.Collapsed;
            imgEfetivado_Financ.Visibility = Visibility.Collapsed;

            if (selObject.Desefetivado)
            {
                // The stock icon needs both products that move stock (ProdutosOnlyEntradaSaida)
                // and EfetivadoEstoque; a movement with no such products never shows it.
                if (selObject.ProdutosOnlyEntradaSaida.Any() && selObject.EfetivadoEstoque)
                {
                    imgEfetivado_Estoque.Visibility = Visibility.Visible;
                    imgEfetivado_Estoque.Source = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\Business Objects\\BO_Price_Item.svg"), null, null, null, null, null, true);
                    // In the desefetivado branch both tooltips use the single Desefetivado_Data.
                    imgEfetivado_Estoque.ToolTip = "Desefetivado Estoque em " + selObject.Desefetivado_Data.toStringDateTimeOrEmpty();
                }
                if (selObject.EfetivadoFinanceiro)
                {
                    imgEfetivado_Financ.Visibility = Visibility.Visible;
                    imgEfetivado_Financ.Source = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\Outlook Inspired\\BuyNow.svg"), null, null, null, null, null, true);
                    imgEfetivado_Financ.ToolTip = "Desefetivado Financeiro em " + selObject.Desefetivado_Data.toStringDateTimeOrEmpty();
                }
            }
            else
            {
                if (selObject.ProdutosOnlyEntradaSaida.Any() && selObject.EfetivadoEstoque)
                {
                    imgEfetivado_Estoque.Visibility = Visibility.Visible;
                    imgEfetivado_Estoque.Source = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\Business Objects\\BO_Security_Permission_Type.svg"), null, null, null, null, null, true);
                    // The tooltip shows the latest stock date among the products. The Any() check
                    // above keeps Max from running on an empty sequence, where it would throw.
                    imgEfetivado_Estoque.ToolTip = "Efetivado Estoque em " + selObject.ProdutosOnlyEntradaSaida.Max(i => i.Efetivado_Estoque_Data).toStringDateTimeOrEmpty();
                }
                if (selObject.EfetivadoFinanceiro)
                {
                    imgEfetivado_Financ.Visibility = Visibility.Visible;
                    imgEfetivado_Financ.Source = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\Icon Builder\\Travel_CurrencyExchange.svg"), null, null, null, null, null, true);
                    imgEfetivado_Financ.ToolTip = "Efetivado Financeiro em " + selObject.EfetivadoFinanceiroData.toStringDateTimeOrEmpty();
                    // The carne label button is refreshed only in this branch, after financial
                    // efetivation.
                    biEtiquetaCarne.IsVisible = selObject.isShowPrintCarne();
                }
            }

            // Refreshes the pickers' enabled state, then App.DoEvents repaints the icons at once.
            bloqueiaCamposParaMovimentosNaoEditaveis();
            App.DoEvents();
        }

        public void callSearchSeq()
        {
            bStatus.Content = string.Empty;
            try
            {
                // The search dialog is owned by this window and returns the chosen movement in
                // janela.movimento.
                Venda_RapidaUI_Sequencia janela = new Venda_RapidaUI_Sequencia(Venda_RapidaUI_Sequencia.TIPO_BUSCA_SEQUENCIA.MIBEVIO, null);
                janela.Owner = this;
                var result = janela.ShowDialog();
                if (result == true)
                {
                    // Validation runs before selObject is replaced, so if it throws, the current
                    // movement stays on screen and the message goes to bStatus.
                    MovimentoBLL.isValidCarregarMovimentoTipoSaida(janela.movimento);
                    selObject = janela.movimento;
                    fillForm(selObject);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // The finally block closes any splash screen that is still active, whether the
                // search succeeded, was cancelled or failed.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }
        #endregion
    }
}
