/*
 * Manages the delivery order list and the header and item fields of the quick-sale screen.
 * Entering delivery mode starts an asynchronous reload of orders through MovimentoBLL, then
 * filterList narrows the loaded listDeliverys into listPedidos for the current filtroAtual and
 * refreshes the total. applyFilter decides whether a filter needs a fresh database query or only
 * an in-memory pass over the last loaded list. The fill methods copy client, table, seller and
 * item data from the selected objects into the screen's controls. The observation methods persist
 * Movimento.Observacao before moving to another screen or theme.
 */
using BLL;
using DevExpress.XtraPrinting;
using Entity;
using Entity.Enumerators;
using System;

using System.Collections.Generic;



using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Extensions;
using DevExpress.Xpf.Editors;
using System.Linq;
using Util.Exceptions;

namespace Gourmet
{
    /// <summary>
    /// Interaction logic for Venda_RapidaUI.xaml
    /// </summary>
    public partial class Venda_RapidaUI : UserControl
    {
        /// <summary>
        /// Puts the screen into delivery mode. updatePedidosDelivery is async void and is not
        /// awaited, so the lines after it run before the order list arrives. selObject and
        /// selCliente are replaced with empty instances, so the header shows no current order or
        /// client.
        /// </summary>
        private void callLayDeliveryEmAndamento()
        {
            setupHeader(TIPO_HEADER.DELIVERYS);
            btnCarregarItens.Visibility = Visibility.Collapsed;
            updatePedidosDelivery();
            callInformarEntregador(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR);
            selObject = new Movimento();
            selCliente = new Cli_For();
            fillCabecalho();
            principal.setIconsFooter(selObject);
        }

        /// <summary>
        /// Only the finished and cancelled filters get their own query filter. Every other UI
        /// filter queries all statuses and relies on filterList to narrow the result. Callers
        /// cannot await this method or catch its exceptions.
        /// </summary>
        private async void updatePedidosDelivery()
        {
            Movimento_Delivery_Status.FILTRO_QUERY filterStatus = Movimento_Delivery_Status.FILTRO_QUERY.TODOS;

            if (filtroAtual.Equals(Movimento_Delivery_Status.FILTRO_UI.FINALIZADOS))
                filterStatus = Movimento_Delivery_Status.FILTRO_QUERY.FINALIZADOS;
            else if (filtroAtual.Equals(Movimento_Delivery_Status.FILTRO_UI.CANCELADOS))
                filterStatus = Movimento_Delivery_Status.FILTRO_QUERY.CANCELADOS;

            List<Movimento> updatedList = new List<Movimento>(
                await MovimentoBLL.listPedidosEmEsperaAsync(false, false, filterStatus));

            // Delivery checkmarks are carried over by Ide. They are read from listPedidos, the
            // filtered view, so only orders visible under the current filter keep their mark.
            // Orders missing from the new query drop theirs.
            List<Guid> alreadyMarked = listPedidos.Where(i => i.SelectedForDelivery).Select(i => i.Ide).ToList();

            updatedList.Where(i => alreadyMarked.Contains(i.Ide)).ToList().ForEach(i => i.SelectedForDelivery = true);
            listDeliverys = updatedList;

            filterList();
        }

        /// <summary>
        /// Rebuilds listPedidos from listDeliverys without querying the database. Each
        /// single-status filter compares Delivery_Status with the enum's int value.
        /// </summary>
        private void filterList()
        {
            switch (filtroAtual)
            {
                case Movimento_Delivery_Status.FILTRO_UI.NOVOS:
                    listPedidos = listDeliverys.Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.NOVO.toInt())).ToList();
                    break;
                case Movimento_Delivery_Status.FILTRO_UI.ACEITOS:
                    listPedidos = listDeliverys.Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.ACEITO.toInt())).ToList();
                    break;
                case Movimento_Delivery_Status.FILTRO_UI.SAIU_PARA_ENTREGA:
                    listPedidos = listDeliverys.Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA.toInt())).ToList();
                    break;
                case Movimento_Delivery_Status.FILTRO_UI.FINALIZADOS:
                    // Finished and cancelled orders are listed newest first, by descending
                    // Sequencia.
                    listPedidos = listDeliverys
                      .Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.FINALIZADO.toInt()))
                      .OrderByDescending(i => i.Sequencia).ToList();
                    break;
                case Movimento_Delivery_Status.FILTRO_UI.CANCELADOS:
                    listPedidos = listDeliverys
                      .Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.CANCELADO.toInt()))
                      .OrderByDescending(i => i.Sequencia).ToList();
                    break;
                default:
                    listPedidos = listDeliverys.Where(i => Movimento_Delivery_StatusBLL.ListStatusDefault.Contains(i.Delivery_Status))
                    // Dá prioridade para os pedidos aguardando cancelamento/confirmação
                    .OrderByDescending(i => i.isAguardandoCancelamento() || i.isAguardandoConfirmacao() || i.isSolicitandoCancelamento())
                    .ThenBy(i => i.Sequencia).ToList();
                    break;
            }

            // The total is recalculated after every rebuild so it matches the visible list.
            fillValorTotalVenda();
        }

        /// <summary>
        /// Stores the filter first, because both updatePedidosDelivery and filterList read
        /// filtroAtual.
        /// </summary>
        private void applyFilter(Movimento_Delivery_Status.FILTRO_UI status = Movimento_Delivery_Status.FILTRO_UI.TODOS)
        {
            filtroAtual = status;

            // Se filtro for todos, finalizados ou cancelados, repopula a lista pela query no banco
            if (new List<Movimento_Delivery_Status.FILTRO_UI> {
          Movimento_Delivery_Status.FILTRO_UI.TODOS,
          Movimento_Delivery_Status.FILTRO_UI.FINALIZADOS,
          Movimento_Delivery_Status.FILTRO_UI.CANCELADOS
        }.Contains(filtroAtual))
            {
                // The early return avoids a second filterList call. updatePedidosDelivery already
                // calls filterList once its query completes.
                updatePedidosDelivery();
                return;
            }

            filterList(); // Apenas filtra a lista atual, sem repopulá-la
        }

        #region FILLS
        private void fillCabecalho()
        {
            fillCliente();
            fillMesa();
            fillVendedor();
        }

        /// <summary>
        /// The displayed name and CNPJ come from movimentoOrDesmembrado when it has an Ide, and
        /// otherwise from selCliente. The price table, seller and history button are always based
        /// on selCliente.
        /// </summary>
        public void fillCliente()
        {

            if (!movimentoOrDesmembrado.Ide.Equals(Guid.Empty))
            {
                txtCliente.Text = movimentoOrDesmembrado.Cli_For.Nome.ToUpper();
                txtCPF_CNPJ.Text = movimentoOrDesmembrado.Cli_For.CNPJ;
            }
            else
            {
                txtCliente.Text = selCliente.Nome.ToUpper();
                txtCPF_CNPJ.Text = selCliente.CNPJ;
            }

            // A client's mandatory price table overrides the default table from the login
            // configuration.
            if (!selCliente.Tabela_Obrigatoria.Ide.Equals(Guid.Empty))
                selTabela = selCliente.Tabela_Obrigatoria;
            else
                selTabela = Login.get.Gourmet.TabelaPadraoObj;

            // A mandatory seller replaces any current selVendedor, and the seller text is
            // refreshed at once.
            if (!selCliente.Vendedor_Obrigatorio.Ide.Equals(Guid.Empty))
            {
                selVendedor = selCliente.Vendedor_Obrigatorio;
                fillVendedor();
            }
            // The history button appears only outside the delivery list, and only for a real
            // client who is not the configured default client.
            if (!layDeliveryPedidos.IsVisible && selCliente.Ide.isNotEmpty() && !Login.get.Gourmet.ClientePadrao.Equals(selCliente.Ide))
                btnHistoricoPedidoCliente.Visibility = Visibility.Visible;
            else
                btnHistoricoPedidoCliente.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// When a seller is required and no table is selected, a zero seller code shows a prompt.
        /// In every other case a zero code falls back to the logged-in waiter's name.
        /// </summary>
        private void fillVendedor()
        {
            if (Login.get.Gourmet.Nao_Permite_Pedido_Sem_Vendedor && selMesa.Ide.isEmpty())
                txtVendedor.Text = selVendedor.Codigo.isZero() ? "Insira um vendedor" : selVendedor.Nome.ToUpper();
            else
                txtVendedor.Text = selVendedor.Codigo.isZero() ? Login.get.Garcom.Nome.ToUpper() : selVendedor.Nome.ToUpper();
        }

        /// <summary>
        /// Nothing is cleared when no table is selected, so the previous text stays.
        /// </summary>
        private void fillMesa()
        {
            if (selMesa.Ide.isNotEmpty())
            {
                txtTipoMesa.Text = ((Mesa.TIPO_MESA)selMesa.Tipo).toStringDescription().ToUpper();
                txtNumMesa.Text = selMesa.Numero.ToString();
            }
        }

        public void fillItens()
        {
            // Items are ordered by Linha, with Data_Lancamento breaking ties.
            lstMovProd = selObject
                .ProdutosOnlySaidaToGourmet
                .OrderBy(i => i.Linha)
                .ThenBy(i => i.Data_Lancamento)
                .ToList();

            icItens.ItemsSource = lstMovProd;

            // Comandas are rebound only when the list has entries. An empty list leaves the
            // earlier source in place.
            if (listComandas.Any())
                icComandas.ItemsSource = listComandas.OrderBy(i => i.Movimento_Mesa.Mesa.Numero).ToList();

        }
        #endregion

        /// <summary>
        /// Copies the text from the input view's observation box to selObject and saves the
        /// movement.
        /// </summary>
        private void saveObservacaoMov()
        {
            selObject.Observacao = principal.inputView.txtObs.DisplayText.ToString();
            MovimentoBLL.saveOnlyMovimentoWithGenSeq(selObject);
        }

        /// <summary>
        /// The save runs before the theme change. If the save throws, the theme stays unchanged and
        /// the exception reaches the caller.
        /// </summary>
        internal void fillObsMovimento()
        {
            try
            {
                saveObservacaoMov();
                changeTheme(Theme.LOGIN_SCREEN);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the observation and runs the print check before choosing the next screen from
        /// tipoInput. An unknown input type throws ExceptionFP only after the save and print check
        /// have already run, and the theme is not switched.
        /// </summary>
        internal void saveObsPedidoAndSelectComportamento(Input_View.TIPO_INPUT tipoInput)
        {
            try
            {
                saveObservacaoMov();

                MovimentoBLL.verificaNecessidadeDeImpressaoAoSairDaMesa(selObject);

                if (tipoInput.Equals(Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_EM_ESPERA))
                    principal.callVendaRapidaUI(COMPORTAMENTO_TELA.PEDIDOS_EM_ESPERA);
                else if (tipoInput.Equals(Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO))
                    principal.callOpenNewPedido();
                else if (tipoInput.Equals(Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_FECHAR))
                    callLoginScreen();
                else if (tipoInput.Equals(Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO))
                    callVoltarPLancamento();
                else if (tipoInput.Equals(Input_View.TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA))
                    principal.mesaView.callBuscarVendas();
                else
                    throw new ExceptionFP("Não foi possível selecionar um comportamento.");

                // This is reached only after one of the listed navigation branches has run.
                changeTheme(Theme.HOME_SCREEN);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Collapses the listed buttons in one chained assignment. Collapsed also removes them from
        /// the layout, not just from view.
        /// </summary>
        private void hideAllButtons()
        {
            btnOpcoes.Visibility =
                  btnFecharMesa.Visibility =
                  btnReceber.Visibility =
                  btnSearchProd.Visibility =
                  btnDesmembraMesa.Visibility =
                  btnConfDesmembrMesa.Visibility =
                  btnCancDesmembrMesa.Visibility =
                  btnMoverParaMesa.Visibility =
                  btnCancelarTodosRecebimentos.Visibility =
                  btnConcluirRecebimento.Visibility =
                  btnConfirmarDelivery.Visibility =
                  btnVoltar.Visibility =
                  btnInicio.Visibility =
                  btnSair.Visibility =
                  btnDelivery.Visibility =
                  btnBuscarEntregador.Visibility =
                  btnBuscarVendas.Visibility =
                  btnNovoPedido.Visibility =
                  btnSelecionarComandas.Visibility =
                  btnImportFromHistorico.Visibility =
                  btnCancelImportFromHistorico.Visibility =
                  btnHistoricoPedidoCliente.Visibility =
                  btnReservarMesa.Visibility =
                  btnLiberarReservaMesa.Visibility =
                  btnPedidosEmEspera.Visibility =
                  btnEmitirNfce.Visibility =
                  btnEmitirCfe.Visibility =
                  btnSelecionarEntregador.Visibility =
                  btnPedidosDoEntregador.Visibility =
                  btnConfirmarEntregador.Visibility =
                  btnImprimirConferencia.Visibility =
                  btnMonitorDelivery.Visibility =
                  btnEditarPedidoDelivery.Visibility =
                  btnSendToProntoParaEntrega.Visibility =
                  btnSendToSaiuParaEntrega.Visibility =
                  btnSendToBaixa.Visibility =
                  btnConfirmarSendToStatus.Visibility =
                  btnCancelarSendToStatus.Visibility = Visibility.Collapsed;
        }
    }
}
