/*
 * Code-behind for the quick-sale screen that decides which action buttons are shown, totals the
 * sale into the summary text boxes, drives the product classification drill-down, and adds extras,
 * kits and combined items to a launched product. fillBotoes is the single place that turns a
 * COMPORTAMENTO_BOTOES value into a button set, and fillBotoesParaMesaAberta picks that value from
 * the open table's state. After any inclusion through Movimento_ProdutoBLL,
 * atualizaTelaAposIncluirAdicionalKitOuCombinacao refreshes the item panel, reloads the item list,
 * reselects an item and then recomputes totals with fillValorTotalVenda. The classification
 * methods share the lst* and sel* fields, so each level reads the selections made at the level
 * above.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Exceptions;
using Util.Extensions;
using DAL;
using System.Windows.Threading;
using DevExpress.Xpf.WindowsUI;
using System.Security.Cryptography;
using static Entity.Extensions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using WpfKb.Controls;
namespace Gourmet
{
    /// <summary>
    /// Lógica interna para Pedido.xaml
    /// </summary>
    public partial class Venda_RapidaUI : UserControl
    {
        #region Métodos

        /// <summary>
        /// Rebuilds the toolbar from nothing for the given behaviour: all buttons are hidden first,
        /// the switch shows the set for that behaviour, and two rules after the switch add the
        /// courier search and new-order buttons whatever the case was. Cases may also read
        /// comportamentoTela, the logged-in configuration and the selected movement and client, so
        /// those must be set before calling.
        /// </summary>
        public void fillBotoes(COMPORTAMENTO_BOTOES comportamento)
        {
            // Hiding first is what makes each call independent of the previous one; without it
            // buttons from an earlier state would stay visible.
            hideAllButtons();

            switch (comportamento)
            {
                case COMPORTAMENTO_BOTOES.SOMENTE_BOTOES_SAIR:
                    this.btnInicio.Visibility = btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.SELECIONAR_MESA:
                    this.btnInicio.Visibility = btnSair.Visibility = btnSelecionarComandas.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.SELECIONAR_ENTREGADOR:
                    this.btnInicio.Visibility = this.btnConfirmarEntregador.Visibility = this.btnPedidosDoEntregador.Visibility = btnSair.Visibility = Visibility.Visible;
                    break;
                // Shows exactly the same buttons as SELECIONAR_ENTREGADOR; the only difference is
                // the check after the switch, which forces btnBuscarEntregador only for
                // SELECIONAR_ENTREGADOR.
                case COMPORTAMENTO_BOTOES.SELECIONAR_ENTREGADOR_SEM_FILTROS:
                    this.btnInicio.Visibility = this.btnConfirmarEntregador.Visibility = this.btnPedidosDoEntregador.Visibility = btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.MESA_SEM_ITENS:
                    this.btnSearchProd.Visibility = this.btnInicio.Visibility = btnSair.Visibility = Visibility.Visible;

                    if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO))
                    {
                        this.btnBuscarVendas.Visibility = this.btnPedidosEmEspera.Visibility = Visibility.Visible;

                        if (Login.get.Gourmet.Delivery_Ativo)
                            this.btnMonitorDelivery.Visibility = Visibility.Visible;
                    }

                    // The history button is offered only when the selected client is not the
                    // configured default client.
                    if (!Login.get.Gourmet.ClientePadrao.Equals(selCliente.Ide))
                        this.btnHistoricoPedidoCliente.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.MESA_COM_ITENS:

                    if (comportamentoTela.Equals(COMPORTAMENTO_TELA.MESA))
                    {
                        this.btnFecharMesa.Visibility = Visibility.Visible;
                        this.btnDesmembraMesa.Visibility = Visibility.Visible;
                    }

                    if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO))
                    {
                        this.btnReceber.Visibility = this.btnBuscarVendas.Visibility = this.btnPedidosEmEspera.Visibility = Visibility.Visible;

                        if (Login.get.Gourmet.Delivery_Ativo)
                        {
                            this.btnMonitorDelivery.Visibility = Visibility.Visible;

                            // The delivery button is offered only for a movement that is not
                            // already a delivery and only outside table splitting.
                            if(this.selObject.isNotDelivery() && !this.desmembramentoMesaAtivo)
                                this.btnDelivery.Visibility = Visibility.Visible;
                        }

                    }

                    if (!Login.get.Gourmet.ClientePadrao.Equals(selCliente.Ide))
                        this.btnHistoricoPedidoCliente.Visibility = Visibility.Visible;

                    if(selObject.isDelivery())
                        this.btnSelecionarEntregador.Visibility = Visibility.Visible;

                    // In this case back-button visibility is decided by setBtnVoltarVisibility,
                    // whereas MESA_COM_ITENS_BTN_VOLTAR below always shows btnVoltar.
                    setBtnVoltarVisibility();
                    this.btnOpcoes.Visibility = this.btnSearchProd.Visibility = this.btnInicio.Visibility = btnSair.Visibility = Visibility.Visible;
                    break;
                // Same as MESA_COM_ITENS except that btnVoltar is always shown, btnPedidosEmEspera
                // is not shown in PEDIDO mode and btnSelecionarEntregador is never shown.
                case COMPORTAMENTO_BOTOES.MESA_COM_ITENS_BTN_VOLTAR:
                    if (comportamentoTela.Equals(COMPORTAMENTO_TELA.MESA))
                    {
                        this.btnFecharMesa.Visibility = Visibility.Visible;
                        this.btnDesmembraMesa.Visibility = Visibility.Visible;
                    }

                    if (comportamentoTela.Equals(COMPORTAMENTO_TELA.PEDIDO))
                    {
                        this.btnReceber.Visibility = this.btnBuscarVendas.Visibility = Visibility.Visible;

                        if (Login.get.Gourmet.Delivery_Ativo)
                        {
                            this.btnMonitorDelivery.Visibility = Visibility.Visible;

                            if (this.selObject.isNotDelivery() && !this.desmembramentoMesaAtivo)
                                this.btnDelivery.Visibility = Visibility.Visible;
                        }

                    }

                    if (!Login.get.Gourmet.ClientePadrao.Equals(selCliente.Ide))
                        this.btnHistoricoPedidoCliente.Visibility = Visibility.Visible;

                    this.btnVoltar.Visibility = this.btnOpcoes.Visibility = this.btnSearchProd.Visibility = this.btnInicio.Visibility = btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.MESA_EM_CONFERENCIA:
                    this.btnOpcoes.Visibility = Visibility.Visible;

                    // Receiving is offered only once the selected movement has an identifier, that
                    // is when it is not Guid.Empty.
                    if (!this.selObject.Ide.Equals(Guid.Empty))
                        this.btnReceber.Visibility = Visibility.Visible;

                    this.btnInicio.Visibility = Visibility.Visible;
                    this.btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.RECEBIMENTO:
                    this.btnOpcoes.Visibility =
                        this.btnEmitirNfce.Visibility =
                        this.btnEmitirCfe.Visibility =
                        this.btnCancelarTodosRecebimentos.Visibility =
                        this.btnVoltar.Visibility =
                        this.btnInicio.Visibility =
                        this.btnSair.Visibility = Visibility.Visible;

                    if (Login.get.Gourmet.Delivery_Ativo)
                    {
                        this.btnMonitorDelivery.Visibility = Visibility.Visible;

                        // For an order outside table splitting, a non-delivery movement gets the
                        // delivery button and a delivery movement gets the courier selection
                        // button instead, so only one of the two is shown.
                        if (movimentoOrDesmembrado.isPedido() && !this.desmembramentoMesaAtivo)
                        {
                            if (selObject.isNotDelivery()) 
                                this.btnDelivery.Visibility = Visibility.Visible;
                            else
                                this.btnSelecionarEntregador.Visibility = Visibility.Visible;
                        }
                    }

                    // The receiving screen check runs before recebUI is used, and the balance is
                    // then checked against the movement or its split part.
                    verifTelaRecebimentoIsLoaded();

                    recebUI.verificaSaldo(this.movimentoOrDesmembrado);

                    break;
                // Splitting shows only its three own buttons, with no start, exit or options
                // button.
                case COMPORTAMENTO_BOTOES.DESMEMBRAMENTO_MESA:
                    this.btnConfDesmembrMesa.Visibility = Visibility.Visible;
                    this.btnCancDesmembrMesa.Visibility = Visibility.Visible;
                    this.btnMoverParaMesa.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO:
                    this.btnInicio.Visibility =
                        this.btnSair.Visibility =
                        this.btnOpcoes.Visibility =
                        this.btnEmitirNfce.Visibility =
                        this.btnEmitirCfe.Visibility =
                        this.btnMonitorDelivery.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.MESA_ASSOCIADA:
                    this.btnInicio.Visibility = Visibility.Visible;
                    this.btnFecharMesa.Visibility = Visibility.Visible;
                    this.btnSair.Visibility = Visibility.Visible;
                    this.btnOpcoes.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.HISTORICO_PEDIDOS_CLIENTE:
                    this.btnInicio.Visibility = Visibility.Visible;
                    this.btnSair.Visibility = Visibility.Visible;
                    this.btnImportFromHistorico.Visibility = Visibility.Visible;
                    this.btnCancelImportFromHistorico.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.PEDIDOS_EM_ESPERA:
                    this.btnInicio.Visibility =
                        this.btnVoltar.Visibility =
                        this.btnSair.Visibility =
                        this.btnPedidosEmEspera.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.LISTA_PEDIDOS_DO_ENTREGADOR:
                    this.btnVoltar.Visibility = this.btnInicio.Visibility = this.btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.LISTA_ITENS_DO_DELIVERY:
                    this.btnEditarPedidoDelivery.Visibility = this.btnVoltar.Visibility = this.btnInicio.Visibility = this.btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.GERENCIAR_DELIVERY:
                    this.btnMonitorDelivery.Visibility =
                        this.btnImprimirConferencia.Visibility =
                        this.btnSendToProntoParaEntrega.Visibility =
                        this.btnSendToSaiuParaEntrega.Visibility =
                        this.btnSendToBaixa.Visibility =
                        this.btnVoltar.Visibility =
                        this.btnInicio.Visibility =
                        this.btnSair.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_BOTOES.CHANGE_STATUS_DELIVERY:
                    this.btnCancelarSendToStatus.Visibility =
                        this.btnConfirmarSendToStatus.Visibility =
                        this.btnVoltar.Visibility =
                        this.btnInicio.Visibility =
                        this.btnSair.Visibility = Visibility.Visible;
                    break;
            }

            // Runs after every case: the courier search appears for a delivery movement, for a
            // delivery order with an identifier, or for SELECIONAR_ENTREGADOR even when neither
            // holds.
            if (selObject.isDelivery() || pedidoDelivery.Ide.isNotEmpty() || comportamento.Equals(COMPORTAMENTO_BOTOES.SELECIONAR_ENTREGADOR))
                this.btnBuscarEntregador.Visibility = Visibility.Visible;

            // Clearing the order is offered in every behaviour except the waiting-orders list, and
            // only when the configuration allows it.
            if (Login.get.Gourmet.Permite_Limpar_Pedido && !comportamento.Equals(COMPORTAMENTO_BOTOES.PEDIDOS_EM_ESPERA))
                this.btnNovoPedido.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Chooses the button behaviour for an open table from its state; the conference check
        /// comes first, so a movement in conference uses the conference or receiving set even when
        /// isEfetivado would also hold.
        /// </summary>
        private void fillBotoesParaMesaAberta()
        {
            if (selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.CONFERENCIA_EM_ANDAMENTO))
            {
                // During conference the receiving set is used when visaoRecebimento is true,
                // otherwise the plain conference set.
                if (visaoRecebimento())
                    fillBotoes(COMPORTAMENTO_BOTOES.RECEBIMENTO);
                else
                    fillBotoes(COMPORTAMENTO_BOTOES.MESA_EM_CONFERENCIA);
            }
            else if (selObject.isEfetivado())
            {
                fillBotoes(COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO);
            }
            else
            {
                fillBotoes(COMPORTAMENTO_BOTOES.MESA_COM_ITENS);
            }
        }

        /// <summary>
        /// Fills the seven summary boxes from one of three sources: the comandas of an associated
        /// lounge table, the list of orders when there is one, or else the selected movement or its
        /// split part. Every total starts at zero, so a branch that does not set one shows 0.00.
        /// </summary>
        public void fillValorTotalVenda()
        {
            decimal totalProdutos = 0, totalDescontos = 0, totalAcrescimos = 0, valorTotal = 0, totalVlFrete = 0, totalRecebidos = 0, totalTrocos = 0;

            // The comandas branch needs both an associated movement with an identifier and a table
            // of type DE_SALA; an associated table of another type falls through to the orders or
            // single-movement branches.
            if (selMovMesa_Associada.Ide.isNotEmpty() && selMesa.Tipo.Equals((int)Mesa.TIPO_MESA.DE_SALA))
            {
                //Quando existir associação de venda não irá considerar mesas, mas sim comandas
                totalProdutos = listComandas.Sum(i => i.getTotalProdutoMenosComissao);
                totalDescontos = listComandas.Sum(i => i.getTotalDescontoAndPromocao);
                totalAcrescimos = listComandas.Sum(i => i.getTotalAcrescimos);
                valorTotal = listComandas.Sum(i => i.Total_Final);
                totalVlFrete = listComandas.Sum(i => i.Valor_Frete);
                totalRecebidos = listComandas.Sum(i => i.Recebido_Total);
            }
            else if (listPedidos.Any())
            {
                //Quando existir atendimento com pedidos, cálculo deve ser feito com base na lista
                totalProdutos = listPedidos.Sum(i => i.getTotalProdutoMenosComissao);
                totalDescontos = listPedidos.Sum(i => i.getTotalDescontoAndPromocao);
                totalAcrescimos = listPedidos.Sum(i => i.getTotalAcrescimos);
                valorTotal = listPedidos.Sum(i => i.Total_Final);
                totalVlFrete = listPedidos.Sum(i => i.Valor_Frete);
                totalRecebidos = listPedidos.Sum(i => i.Recebido_Total);
                // Change is summed only in the orders branch, from orders that already have a
                // payment; orders with Recebido_Total zero add nothing. Example: one order paid 50
                // with getValorRestanteVenda -5 and one unpaid order give -5, shown below as 5.00.
                totalTrocos = listPedidos.Sum(i => i.Recebido_Total.isNotZero() ? i.getValorRestanteVenda : 0);
            }
            else
            {
                // Without splitting the selected movement is totalled; with splitting the split
                // movement is, so the summary follows whichever part the user is working on.
                if (!desmembramentoMesaAtivo)
                {
                    // calcTotais runs before the getters are read so the values reflect the
                    // current items.
                    this.selObject.calcTotais();

                    totalProdutos = this.selObject.getTotalProdutoMenosComissao;
                    totalDescontos = this.selObject.getTotalDescontoAndPromocao;
                    totalAcrescimos = this.selObject.getTotalAcrescimos;
                    valorTotal = this.selObject.Total_Final;
                    totalVlFrete = this.selObject.Valor_Frete;
                    totalRecebidos = this.selObject.Recebido_Total;
                }
                else
                {
                    this.movDesmembrado.calcTotais();

                    // Product and discount totals of a split come from the tot*MovDesmembrado
                    // fields rather than from movDesmembrado itself.
                    totalProdutos = totProdMovDesmembrado;
                    totalDescontos = totDescontosMovDesmembrado;
                    totalAcrescimos = movDesmembrado.getTotalAcrescimos;
                    // When the split movement's Total_Final is zero, totalMovDesmembrado is shown
                    // instead; a nonzero Total_Final always wins.
                    valorTotal = movDesmembrado.Total_Final.isZero() ? totalMovDesmembrado : movDesmembrado.Total_Final;
                    totalVlFrete = movDesmembrado.Valor_Frete;
                    totalRecebidos = movDesmembrado.Recebido_Total;
                }
            }

            // The "n2" format uses the current culture, with group separators and two decimals.
            this.txtTotalProdutos.Text = totalProdutos.ToString("n2");
            this.txtDescontos.Text = totalDescontos.ToString("n2");
            this.txtAcrescimos.Text = totalAcrescimos.ToString("n2");
            this.txtValorTotal.Text = valorTotal.ToString("n2");
            this.txtTxEntrega.Text = totalVlFrete.ToString("n2");
            this.txtPagamentos.Text = totalRecebidos.ToString("n2");
            // Math.Abs drops the sign, so a negative sum such as -5 is shown as 5.00.
            this.txtTroco.Text = Math.Abs(totalTrocos).ToString("n2");
        }
        /// <summary>
        /// Loads the top classification level for the configured default sector, ordering and
        /// default price table, and hides the scroll viewer when the list is empty.
        /// </summary>
        private void carregaClasses()
        {
            lstClasse = Classificacao_MercadologicaBLL.listByClasse(Login.get.Gourmet.SetorPadrao, Login.get.Gourmet.GetOrdem, Login.get.Gourmet.TabelaPadraoObj.Ide);

            classifcMercView.icClass_Mercad.ItemsSource = lstClasse;
            classifcMercView.srvClassMercad.Visibility = lstClasse.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Second drill-down level: reads the subclasses of the selected class, and shows btnVoltar
        /// so the user can go back to the top level.
        /// </summary>
        private void fillClasse()
        {
            lstSubclasse = Classificacao_MercadologicaBLL.listBySubClasse(selClasse.Codigo, selClassMercad.Ide, false);
            classifcMercView.icClass_Mercad.ItemsSource = lstSubclasse;
            classifcMercView.srvClassMercad.Visibility = lstSubclasse.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.btnVoltar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Third level: reads the groups using the codes of both the selected class and subclass,
        /// so selClasse and selSubClasse must already be set.
        /// </summary>
        private void fillSubclasse()
        {
            lstGrupo = Classificacao_MercadologicaBLL.listByGrupo(selClasse.Codigo, selSubClasse.Codigo, selClassMercad.Ide, false);
            classifcMercView.icClass_Mercad.ItemsSource = lstGrupo;
            classifcMercView.srvClassMercad.Visibility = lstGrupo.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Fourth level: reads the families using the class, subclass and group codes chosen at the
        /// levels above.
        /// </summary>
        private void fillGrupo()
        {

            lstFamilia = Classificacao_MercadologicaBLL.listByFamilia(selClasse.Codigo, selSubClasse.Codigo, selGrupo.Codigo, selClassMercad.Ide, false);
            classifcMercView.icClass_Mercad.ItemsSource = lstFamilia;
            classifcMercView.srvClassMercad.Visibility = lstFamilia.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Last level: lists the products of the selected classification for the default price
        /// table; the result is bound directly and is not stored in a field.
        /// </summary>
        private void fillFamilia()
        {
            classifcMercView.icClass_Mercad.ItemsSource = Classificacao_MercadologicaBLL.listByProduto(selClassMercad.Ide, Login.get.Gourmet.TabelaPadraoObj.Ide, false);
            classifcMercView.srvClassMercad.Visibility = lstFamilia.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the screen to the top classification level, sets the title and hides btnVoltar,
        /// because there is no level above this one.
        /// </summary>
        private void visaoClasses()
        {
            try
            {
                carregaClasses();

                this.txtTitulo.Text = "Classificação Mercadológica";
                this.btnVoltar.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // A failure while loading is handed to principal.setResult instead of propagating,
                // so the caller continues.
                principal.setResult(ex);
            }

        }

        /// <summary>
        /// An extra whose Adicional__Tipo is 0 is rejected with ExceptionFP before it can be
        /// included.
        /// </summary>
        private void validIncluiAdicional(Movimento_Produto movProdAdicional)
        {
            if (movProdAdicional.Adicional__Tipo.Equals(0))
                throw new ExceptionFP("É necessário informar o tipo de adicional");
        }
        
        /// <summary>
        /// Refreshes the screen after an extra, kit or combined item was included; with no
        /// arguments the current item is reselected after the reload.
        /// </summary>
        private void atualizaTelaAposIncluirAdicionalKitOuCombinacao(Movimento_Produto mpPai = null, Movimento_Produto mpFilho = null)
        {
            // The selected item panel is redrawn first so its header and extras list show the new
            // inclusion.
            selectedItemUI.fillCabecalho();
            selectedItemUI.fillListAdicionais();

            // The pending extra is replaced by a new empty object, so the next inclusion starts
            // from a blank entry; it is not null afterwards.
            selectedItemUI.selMovProdutoAdicional = new Movimento_Produto();

            //Incluiu produto relacionado a algum lançado, deve selecionar pai para atualizar saldo
            fillItens();

            // A plain child reselects the current item. A combo child is selected rallenorlly.
            // Otherwise the given parent is reselected, and with no arguments the current item is
            // used.
            if (mpPai == null && mpFilho != null && !mpFilho.Produto.Combinado)
                marcaItemComoSelecionado(selMov_Prod);
            else if (mpFilho != null && mpFilho.Produto.Combinado)
                selecionaItemRallenormente(mpFilho, true);
            else if (mpPai != null)
                marcaItemComoSelecionado(mpPai);
            else
                marcaItemComoSelecionado(selMov_Prod);

            // Totals are recomputed last, after the list reload and reselection.
            fillValorTotalVenda();
        }


        /// <summary>
        /// Combinados só podem ser adicionados a produtos lançados
        /// </summary>
        public void incluiAdicionalCombinadoOuKit(bool itemCombinado = false, bool itemKit = false)
        {
            // Combined and kit items go through the combined/kit transaction with the table, the
            // number of people of the movement or its split part, the current item and the chosen
            // combined product; itemKit tells that call which of the two it is.
            if (itemCombinado || itemKit)
            {
                BLL.Movimento_ProdutoBLL.incluirCombinadoOuKitTransaction(selObject, selMesa, movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas, this.selMov_Prod,
                                                                  selectedItemUI.selMovProdutoCombinado, itemKit);
                // The related parent and the combined item are both passed, so a combined child is
                // reselected through selecionaItemRallenormente and otherwise the parent is
                // reselected.
                atualizaTelaAposIncluirAdicionalKitOuCombinacao(selectedItemUI.selMovProdRelacionadoPai, selectedItemUI.selMovProdutoCombinado);
                //Foca no último item da lista para usuário saber que foi lançado
                selectedItemUI.srvAdicionaisLancados.ScrollToBottom();
            }
            else //Inclusão de adicional simples
            {
                // The returned movement replaces selMov_Prod, so later steps work on the item as
                // returned by the transaction.
                this.selMov_Prod = BLL.Movimento_ProdutoBLL.incluirAdicionalTransaction(selObject, this.selMov_Prod, selectedItemUI.selMovProdutoAdicional, false, true);
                // The item to reselect is the related parent when there is one, otherwise the
                // updated current item.
                var itemPaiParaSelecionar = selectedItemUI.selMovProdRelacionadoPai == null ? selMov_Prod : selectedItemUI.selMovProdRelacionadoPai;
                atualizaTelaAposIncluirAdicionalKitOuCombinacao(itemPaiParaSelecionar);
                //Foca no último item da lista para usuário saber que foi lançado
                selectedItemUI.srvAdicionaisLancados.ScrollToBottom();
            }
        }
        /// <summary>
        /// Adds an extra to a given repeated item through the non-transaction incluirAdicional,
        /// stores the returned item as selMov_Prod and refreshes with no arguments, so that
        /// returned item is the one reselected.
        /// </summary>
        public void incluiAdicionalItemRepetido(Movimento_Produto mov_prod, Movimento_Produto adicional)
        {
            try
            {
                this.selMov_Prod = BLL.Movimento_ProdutoBLL.incluirAdicional(selObject, mov_prod, adicional, false, true);
                atualizaTelaAposIncluirAdicionalKitOuCombinacao();
                //Foca no último item da lista para usuário saber que foi lançado
                selectedItemUI.srvAdicionaisLancados.ScrollToBottom();
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so the caller sees the same failure and
                // stack trace.
                throw;
            }
        }

        /// <summary>
        /// Removal needs a selected extra; only null is rejected, so the empty object left by the
        /// refresh after an inclusion passes this check.
        /// </summary>
        private void validHasAdicionalSelecionado()
        {
            if (this.selectedItemUI.selMovProdutoAdicional == null)
                throw new ExceptionFP("Selecione uma combinação/adicional lançado para removê-lo");
        }
       
        #endregion
    }
}
