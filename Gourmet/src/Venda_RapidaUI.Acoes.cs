using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using Entity;
using Entity.Configs;
using MibeVio.Comercial;
using Util.Exceptions;
using Util.Extensions;

namespace Gourmet
{
    public partial class Venda_RapidaUI
    {
        #region Lançamento de itens
        /// <summary>
        /// A tile of the classification view opens the next level of the tree, or posts the
        /// product it carries.
        /// </summary>
        public void btnClass_Mercad_Click(object sender, EventArgs e)
        {
            principal.clearResult();
            try
            {
                var item = (Classificacao_MercadologicaWrapper)((Tile)sender).Content;
                switch (item.Tipo)
                {
                    case Classificacao_Mercadologica.TIPO.CLASSE:
                        selClasse = item.Classe;
                        viewClasse();
                        break;
                    case Classificacao_Mercadologica.TIPO.SUBCLASSE:
                        selSubClasse = item.Subclasse;
                        viewSubclasse();
                        break;
                    case Classificacao_Mercadologica.TIPO.GRUPO:
                        selGrupo = item.Grupo;
                        viewGrupo();
                        break;
                    case Classificacao_Mercadologica.TIPO.FAMILIA:
                        selFamilia = item.Familia;
                        viewFamilia();
                        break;
                    default:
                        callAddItem(item.Produto);
                        break;
                }
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        public void btnAddQtd_Click(object sender, RoutedEventArgs e) => somaQtde(1m);

        public void btnRemQtd_Click(object sender, RoutedEventArgs e) => somaQtde(-1m);

        /// <summary>The quantity for the next item never goes below 1.</summary>
        private void somaQtde(decimal valor)
        {
            decimal qtde = classifcMercView.txtQtde.getDecimalValue() + valor;
            classifcMercView.txtQtde.EditValue = (qtde < 1m ? 1m : qtde).ToString("0.###");
        }

        /// <summary>
        /// Enter on the quantity box posts the code typed in the barcode box with that quantity,
        /// or goes back to the barcode box when it is empty.
        /// </summary>
        public void addItemQtd(decimal qtde)
        {
            principal.clearResult();
            try
            {
                if (qtde <= 0m)
                    throw new ExceptionFP("A quantidade tem que ser maior que zero");

                if (classifcMercView.txtBarCode.DisplayText.isNotEmpty())
                    searchByBarCode(classifcMercView.txtBarCode.DisplayText);
                else
                    setTxtBarCode();
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// Looks the code up as a product code or EAN. With the scale in use, a 13-digit code
        /// starting with 2 is a scale label: the product code comes after the 2 and the label's
        /// value (price or weight, as configured) after it.
        /// </summary>
        public void searchByBarCode(string codigo)
        {
            principal.clearResult();
            decimal valorEtiqueta = 0m, qtdeEtiqueta = 0m;
            try
            {
                Gourmet_Config config = Login.get.Gourmet;
                Produto produto;

                if (config.BalancaUtiliza && codigo.Length == 13 && codigo.StartsWith("2"))
                {
                    string codProduto = Convert.ToInt32(codigo.Substring(1, config.BalancaDigitos)).ToString();
                    if (codProduto.Equals("0"))
                        throw new ExceptionFP("Código do produto da balança não pode ser 0");

                    produto = ProdutoBLL.getAllCodigoForMovimento(codProduto);
                    if (produto.Codigo.isNotEmpty() && !produto.Exportar_Balanca)
                        throw new ExceptionFP("Produto não está configurado como exportar para balança");

                    int inicio = config.BalancaDigitos + 1;
                    int tamanho = codigo.Length - inicio - 1;
                    // Mode 0 labels carry the price with two decimals; the others carry the weight
                    // with the product's decimals.
                    if (config.BalancaEtiquetaTipoRetorno == 0)
                        valorEtiqueta = codigo.Substring(inicio, tamanho).Insert(tamanho - 2, ",").toDecimal();
                    else
                        qtdeEtiqueta = codigo.Substring(inicio, tamanho).Insert(tamanho - produto.Qtde_Decimal, ",").toDecimal().getRound(produto.Qtde_Decimal);
                }
                else
                    produto = ProdutoBLL.getAllCodigoForMovimento(codigo);

                if (produto.Codigo.isEmpty())
                    throw new ExceptionFP("Produto " + codigo + " não encontrado.");

                selProduto = produto;
                validAddProduto(produto);
                addItem(qtdeEtiqueta, valorEtiqueta);
            }
            catch (Exception ex) { principal.setResult(ex); }
            finally
            {
                setTxtBarCode();
            }
        }

        /// <summary>
        /// Posts a product chosen on a tile or in the search. A product sold by price asks for
        /// the value, and a weighed one reads the scale or, without one, asks for the weight; the
        /// input then comes back through addItem.
        /// </summary>
        public void callAddItem(Produto produto)
        {
            principal.clearResult();
            try
            {
                selProduto = produto;
                validAddProduto(produto);

                if (produto.Venda_Por_Preco)
                    principal.callInputInformaPrecoProduto("n2");
                else if (produto.Exportar_Balanca && produto.Fracionado && balanca == null)
                    principal.callInputInformaPesoBalanca(produto.getMaskQtde);
                else
                {
                    verificaQtdeViaBalanca();
                    addItem(principal.qtdeProduto);
                }
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// Posts selProduto: the first item opens the table's movement, the others go into it.
        /// </summary>
        public void addItem(decimal qtd_informada = 0m, decimal valorEtiqueta = 0m)
        {
            if (selObject.Ide.isEmpty())
                lancaPrimeiroItem(qtd_informada, valorEtiqueta);
            else
                lancaDemaisItens(qtd_informada, valorEtiqueta);
        }

        /// <summary>
        /// Puts the cursor back on the barcode box. After a typed quantity the quantity box keeps
        /// decimals; resetQtde brings it back to 1.
        /// </summary>
        public void setTxtBarCode(bool selecionarTexto = false, bool limparTexto = true, bool focar = true, bool blnDecimalSeparator = false, bool resetQtde = false)
        {
            if (classifcMercView == null)
                return;

            if (limparTexto)
                classifcMercView.txtBarCode.EditValue = null;
            if (selecionarTexto)
                classifcMercView.txtBarCode.SelectAll();

            if (blnDecimalSeparator && principal.qtdeProduto.isNotZero())
            {
                classifcMercView.txtQtde.MaskType = MaskType.Numeric;
                classifcMercView.txtQtde.Mask = "n3";
                classifcMercView.txtQtde.EditValue = principal.qtdeProduto;
            }
            else if (resetQtde)
            {
                principal.qtdeProduto = decimal.Zero;
                classifcMercView.txtQtde.EditValue = "1";
                classifcMercView.txtQtde.MaskType = MaskType.RegEx;
                classifcMercView.txtQtde.Mask = "[0-9]{0,5}";
            }

            if (focar && classifcMercView.txtBarCode.IsVisible)
                classifcMercView.txtBarCode.Focus();
        }

        /// <summary>Recalculates the promotions of the order (or of the split part) and saves it.</summary>
        public void calcPromocao(Movimento movimento = null)
        {
            movimento = movimento ?? movimentoOrDesmembrado;
            if (movimento.Ide.isEmpty() || !MovimentoBLL.isNotEfetivadoDb(movimento.Ide))
                return;

            ProdutoPromocaoBLL.calcPromocao(movimento);
            MovimentoBLL.save(movimento);
            fillItens();
            fillValorTotalVenda();
        }

        public void gravarMovimentoGourmetAndRefreshValues()
        {
            MovimentoBLL.save(selObject);
            fillItens();
            fillValorTotalVenda();
            principal.setIconsFooter(selObject);
        }
        #endregion

        #region Descontos e comissão
        /// <summary>The discount was applied to the selected item by the input screen; it is saved here.</summary>
        public void aplicaDescontoItem()
        {
            gravarMovimentoGourmetAndRefreshValues();
            marcaItemComoSelecionado(selMov_Prod);
            if (selectedItemUI != null)
                selectedItemUI.fillCabecalho();
        }

        public void aplicaDescAcrescMovimento() => gravarMovimentoGourmetAndRefreshValues();

        /// <summary>
        /// A discount given up leaves the item as it was before the input opened: its totals and
        /// commission are worked out again.
        /// </summary>
        public void recalculaComissaoItemSelecionado()
        {
            if (selMov_Prod.Ide.isEmpty())
                return;

            new Movimento_ProdutoBLL().calcularTotais(movimentoOrDesmembrado, selMov_Prod, true, false, false);
            movimentoOrDesmembrado.calcTotais();
            fillValorTotalVenda();
        }
        #endregion

        #region Cliente e delivery
        /// <summary>
        /// Sets the customer of the order. gravarMovimento false leaves the save to the next step
        /// (delivery); receberVenda goes on to payment, as the tax ID prompt does.
        /// </summary>
        public void informaCliente(Cli_For cliente, bool gravarMovimento = true, bool receberVenda = false)
        {
            Cli_ForBLL.validTrocaClienteGourmet(movimentoOrDesmembrado, selMesa, listPedidos.Any());

            selCliente = cliente;
            if (movimentoOrDesmembrado.Ide.isNotEmpty())
                MovimentoBLL.changeClienteMovimento(movimentoOrDesmembrado, cliente, Login.get.Gourmet.VerificarEstoque, gravarMovimento);
            else
                movimentoOrDesmembrado.Cli_For = cliente;

            fillCliente();
            fillValorTotalVenda();

            if (receberVenda)
                this.receberVenda();
        }

        /// <summary>Marks the order as delivery, with the fee the branch's charging mode gives.</summary>
        public void setMovimentoAsDelivery(decimal valorDelivery)
        {
            Movimento_Delivery_StatusBLL.isValidIniciarDeliveryGourmet(selObject, desmembramentoMesaAtivo);
            MovimentoBLL.setMovimentoAsDeliveryTransaction(selObject, (Gourmet_Config.COBRANCA_TAXA_ENTREGA)Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega, valorDelivery);

            fillItens();
            fillValorTotalVenda();
            fillBotoesParaMesaAberta();
            principal.setIconsFooter(selObject);
        }

        public void callCancelarTaxaDelivery(Funcionario funcionario)
        {
            DeliveryBLL.cancelaTaxaDeliveryTransaction(selObject, funcionario);
            fillItens();
            fillValorTotalVenda();
        }

        public void callCancelarDelivery(Funcionario funcionario)
        {
            DeliveryBLL.cancelaDeliveryTransaction(ref selObject, funcionario);
            fillItens();
            fillValorTotalVenda();
            fillBotoesParaMesaAberta();
            principal.setIconsFooter(selObject);
        }

        /// <summary>An order that left for delivery goes back to ready for delivery.</summary>
        public void callCancelTransitoDelivery()
        {
            DeliveryBLL.setNewDeliveryStatusTransaction(new List<Movimento>() { selObject }, Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_PARA_ENTREGA);
            principal.setIconsFooter(selObject);
            callCloseTelasAuxiliares();
        }

        /// <summary>Shows the delivery list (all of them, or one courier's orders) in the side panel.</summary>
        public void callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR tipo, Funcionario entregador)
        {
            hideAllView();
            deliveryPedidos = new PedidosAndDeliverysUI(this, tipo, entregador);
            layClassMercadReceb.Children.Clear();
            layClassMercadReceb.Children.Add(deliveryPedidos);
            layClassMercadReceb.Visibility = Visibility.Visible;
            txtTitulo.Text = "Gerenciar delivery";
            txtTitulo.Visibility = Visibility.Visible;
            fillBotoes(tipo.Equals(Delivery.TIPO_GERENCIAR.PEDIDOS) ? COMPORTAMENTO_BOTOES.LISTA_PEDIDOS_DO_ENTREGADOR : COMPORTAMENTO_BOTOES.GERENCIAR_DELIVERY);
        }
        #endregion

        #region Documentos fiscais
        public void emitirDfe(Movimento_NFe.MODELO modelo)
        {
            principal.clearResult();
            try
            {
                if (selObject.Desefetivado)
                    throw new ExceptionFP("Sequência desefetivada não é possível enviar Nota Fiscal");

                MovimentoBLL.verificaDeliveryNaoRecebido(selObject, Login.get.Gourmet.VerificarEstoque);
                principal.sendDfe(selObject, modelo);
                selObject = MovimentoBLL.get(selObject.Ide);
                principal.setIconsFooter(selObject);
            }
            catch (Exception ex) { principal.setResult(ex); }
        }

        /// <summary>
        /// The sale whose document is cancelled: the one open on this screen, or the one chosen in
        /// the sale search.
        /// </summary>
        private Movimento getMovimentoCancelamento()
        {
            if (origem.Equals(ORIGEM_CANCELAMENTO_NFCE.Movimento))
                return MovimentoBLL.get(Guid.Parse(principal.mesaView.buscaVendaUI.cellSelected));
            return selObject;
        }

        private Movimento validCancelamentoDfe(ORIGEM_CANCELAMENTO_NFCE origem, bool validarMovimentoAtual, Movimento_NFe.MODELO modelo)
        {
            this.origem = origem;
            if (validarMovimentoAtual && selObject.Ide.isEmpty())
                throw new ExceptionFP("Encontre ou grave uma sequência antes");

            Movimento mov = getMovimentoCancelamento();
            mov.setTipo_NFe_Emissao = modelo;
            if (!mov.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");
            return mov;
        }

        /// <summary>The justification is asked next, by the input screen, which then calls cancelaNFCe.</summary>
        public void callCancelNFCe(ORIGEM_CANCELAMENTO_NFCE origem, bool validarMovimentoAtual)
        {
            validCancelamentoDfe(origem, validarMovimentoAtual, Movimento_NFe.MODELO.NFCe);

            if (CommonBLL.valPermissao(Tela.Cancelar_NFCe, Tipo.UPDATE, Login.get.User))
                principal.callInputJustificarCancelNFCe(Login.get.User);
            else
                principal.callInputUserAndPassword("Cancelar NFC-e", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_NFCE, Tela.Cancelar_NFCe, Tipo.UPDATE, false);
        }

        public void callCancelCfe(ORIGEM_CANCELAMENTO_NFCE origem, bool validarMovimentoAtual)
        {
            validCancelamentoDfe(origem, validarMovimentoAtual, Movimento_NFe.MODELO.CFe);

            if (CommonBLL.valPermissao(Tela.Cancelar_CFe, Tipo.Sistema, Login.get.User))
                cancelaCFe(Login.get.User);
            else
                principal.callInputUserAndPassword("Cancelar CF-e", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_CFE, Tela.Cancelar_CFe, Tipo.Sistema, false);
        }

        public void cancelaNFCe(string justificativa, Funcionario funcionario)
        {
            Movimento mov = getMovimentoCancelamento();
            mov.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;
            new SaidaUI_CancelarNFe(mov, justificativa) { Owner = principal }.ShowDialog();
            posCancelamentoDfe(mov, funcionario, "NFC-e", Tela.Cancelar_NFCe);
        }

        public void cancelaCFe(Funcionario funcionario)
        {
            Movimento mov = getMovimentoCancelamento();
            mov.setTipo_NFe_Emissao = Movimento_NFe.MODELO.CFe;
            new SaidaUI_CancelarNFe(mov) { Owner = principal }.ShowDialog();
            posCancelamentoDfe(mov, funcionario, "CF-e", Tela.Cancelar_CFe);
        }

        /// <summary>A document the window did cancel is logged and its sale undone.</summary>
        private void posCancelamentoDfe(Movimento mov, Funcionario funcionario, string documento, Tela tela)
        {
            if (!mov.Dados_NFe.Cancelado)
                return;

            LogBLL.save(Tipo.UPDATE, "Cancelou " + documento + " saída Filial " + mov.Filial.Codigo + " Ide " + mov.Ide, tela, funcionario);
            desefetivarMovimento(funcionario);
        }

        public void desefetivarMovimento(Funcionario funcionario)
        {
            Movimento mov = getMovimentoCancelamento();
            MovimentoBLL.desefetivarSaidaTransaction(mov, Tela.Desefetivar_Saida, true);
            LogBLL.save(Tipo.UPDATE, "Desefetivou saída Filial " + mov.Filial.Codigo + " Ide " + mov.Ide, Tela.Desefetivar_Saida, funcionario);

            if (origem.Equals(ORIGEM_CANCELAMENTO_NFCE.VendaRapida))
            {
                selObject = mov;
                fillItens();
                fillValorTotalVenda();
                fillBotoesParaMesaAberta();
                principal.setIconsFooter(selObject);
            }
            principal.bResult.Content = "Movimento desefetivado com sucesso.";
        }
        #endregion
        #region Botões da tela
        /// <summary>Runs a button's action, showing its error in the result bar.</summary>
        private void executaAcao(Action acao)
        {
            principal.clearResult();
            try { acao(); }
            catch (Exception ex) { principal.setResult(ex); }
        }

        private void btnInicio_Click(object sender, RoutedEventArgs e) => executaAcao(callInicio);
        private void btnSair_Click(object sender, RoutedEventArgs e) => executaAcao(callSair);
        private void btnNovoPedido_Click(object sender, RoutedEventArgs e) => executaAcao(callNovoPedido);
        private void btnOpcoes_Click(object sender, RoutedEventArgs e) => executaAcao(callOpenOpcoes);
        private void btnSearchProd_Click(object sender, RoutedEventArgs e) => executaAcao(principal.callInputSearchProduto);
        /// <summary>With SolicitaFreteAoReceber the freight is asked first; its input goes on to the payment (informaValorFretePrerecebimento).</summary>
        private void btnReceber_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (Login.get.Gourmet.SolicitaFreteAoReceber)
                principal.callInputInformaValorFrete(movimentoOrDesmembrado);
            else
                callReceberVenda();
        });
        private void btnEmitirNfce_Click(object sender, RoutedEventArgs e) => emitirDfe(Movimento_NFe.MODELO.NFCe);
        private void btnEmitirCfe_Click(object sender, RoutedEventArgs e) => emitirDfe(Movimento_NFe.MODELO.CFe);
        private void btnPedidosEmEspera_Click(object sender, RoutedEventArgs e) => executaAcao(() => principal.callTelaPedidosEmEspera(selObject));
        private void btnDelivery_Click(object sender, RoutedEventArgs e) => executaAcao(principal.callInputSearchClienteToDelivery);
        private void btnMonitorDelivery_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (Login.get.Gourmet.ComportamentoGerenciarDelivery.Equals((int)Gourmet_Config.COMPORTAMENTO_GERENCIAR_DELIVERY.BARRA_LATERAL))
                callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR.VER, new Funcionario());
            else
                principal.callDeliveryManagementUI();
        });

        /// <summary>The payment screen shows this button once the balance is covered.</summary>
        private void btnConcluirRecebimento_Click(object sender, RoutedEventArgs e) => executaAcao(() => recebUI.concluirRecebimentos());
        private void btnImprimirConferencia_Click(object sender, RoutedEventArgs e) => executaAcao(() => principal.printConferenciaFromList(listPedidosSelecionadosForDelivery));
        private void btnSelecionarEntregador_Click(object sender, RoutedEventArgs e) => executaAcao(() => callInformarEntregador(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR));
        private void btnLiberarReservaMesa_Click(object sender, RoutedEventArgs e) => executaAcao(principal.callInputLiberaReservaMesa);

        /// <summary>Every payment is cancelled as the payment screen cancels one: by the user with the permission, else by a releaser.</summary>
        private void btnCancelarTodosRecebimentos_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (CommonBLL.valPermissao(Tela.Cancela_Recebimento_Gourmet, Tipo.ALTERACAO, Login.get.User))
                principal.callInputPassword("Cancelar recebimentos", Login.get.copyUser, Input_View.TIPO_INPUT.CANCELAMENTO_TODOS_RECEBIMENTOS);
            else
                principal.callInputUserAndPassword("Cancelar recebimentos", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_TODOS_RECEBIMENTOS, Tela.Cancela_Recebimento_Gourmet, Tipo.ALTERACAO, false);
        });

        /// <summary>Reserving takes the reservation permission, as editing a reservation does.</summary>
        private void btnReservarMesa_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (CommonBLL.valPermissao(Tela.MesaReserva, Tipo.Update, Login.get.User))
                principal.callInputReservaMesa();
            else
                principal.callInputUserAndPassword("Reservar mesa", Input_View.TIPO_INPUT.LIBERA_PERMISSAO_RESERVAR_MESA, Tela.MesaReserva, Tipo.Update);
        });

        /// <summary>A table with associated tabs closes together with them.</summary>
        private void btnFecharMesa_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (selMovMesa_Associada.HasComandasAssociadas)
                callFechamentoMesaComAssociacao();
            else
                callFechamentoMesa();
        });

        /// <summary>In the classification tree Voltar goes back to the classes; elsewhere back to the items.</summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            if (visaoClassMercad())
                visaoClasses();
            else
                callReturnMovPrincipal();
        });

        /// <summary>
        /// A tapped item becomes the selected one and opens its panel (extras, discount, cancel); while
        /// a table is being split it is marked for the split part instead, or unmarked.
        /// </summary>
        private void btnItem_Click(object sender, EventArgs e) => executaAcao(() =>
        {
            if (desmembramentoMesaAtivo)
            {
                marcaItemDesmembramento((Movimento_Produto)((Tile)sender).Content);
                return;
            }
            selMov_Prod = (Movimento_Produto)((Tile)sender).Content;
            hideAllView();
            showSelectedItem();
            marcaItemComoSelecionado(selMov_Prod);
        });

        private void btnSelecionarComandas_Click(object sender, RoutedEventArgs e) => executaAcao(principal.callInputSelecaoMesaParaMoverItens_JuntarMesas);
        private void btnHistoricoPedidoCliente_Click(object sender, RoutedEventArgs e) => executaAcao(callLayHistoricoPedidosCliente);
        private void btnImportFromHistorico_Click(object sender, RoutedEventArgs e) => executaAcao(importaItensHistorico);
        private void btnCancelImportFromHistorico_Click(object sender, RoutedEventArgs e) => executaAcao(() => callCloseTelasAuxiliares(false, selObject.Ide.isEmpty()));
        private void btnConfirmarEntregador_Click(object sender, RoutedEventArgs e) => executaAcao(confirmaEntregador);
        private void btnPedidosDoEntregador_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            MesaBLL.validActionsEntregador(selecionaMesaUI.mesaSelecionada.Funcionario, true);
            callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR.PEDIDOS, selecionaMesaUI.mesaSelecionada.Funcionario);
        });
        private void btnSendToSaiuParaEntrega_Click(object sender, RoutedEventArgs e) => executaAcao(() => callInformarEntregador(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO));
        private void btnSendToProntoParaEntrega_Click(object sender, RoutedEventArgs e) => executaAcao(() => callChangeStatusDelivery(DELIVERY_CHANGE_STATUS.PRONTO_PRA_ENTREGA));
        private void btnSendToBaixa_Click(object sender, RoutedEventArgs e) => executaAcao(() => callChangeStatusDelivery(DELIVERY_CHANGE_STATUS.BAIXA));
        private void btnCancelarSendToStatus_Click(object sender, RoutedEventArgs e) => executaAcao(() => callChangeStatusDelivery(DELIVERY_CHANGE_STATUS.NONE));
        private void btnConfirmarSendToStatus_Click(object sender, RoutedEventArgs e) => executaAcao(confirmaStatusDelivery);
        private void btnEditarPedidoDelivery_Click(object sender, RoutedEventArgs e) => executaAcao(() => principal.callVendaRapidaUI(pedidoDelivery.Ide, true, false));

        /// <summary>In load-on-demand mode the sale opens without its items; they are loaded here as sending its fiscal document loads them.</summary>
        private void btnCarregarItens_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            selObject.Items_Carregados = true;
            MovimentoBLL.fillProdutosToGourmet(selObject);
            fillItens();
            fillValorTotalVenda();
        });
        #endregion

        #region Desmembramento de mesa
        /// <summary>
        /// Table split: the items tapped from now on make up a part of the table that is paid on its
        /// own (Confirmar, through the table's closing and payment), moved to another table (Mover) or
        /// given up (Cancelar).
        /// </summary>
        private void btnDesmembraMesa_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            linhasADesmembrar = new List<Guid>();
            desmembramentoMesaAtivo = true;
            fillMovimentoDesmembrado();
            qtdePessoasNaMesa = movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas;
            fillBotoes(COMPORTAMENTO_BOTOES.DESMEMBRAMENTO_MESA);
        });

        private void btnConfDesmembrMesa_Click(object sender, RoutedEventArgs e) => executaAcao(callFechamentoMesa);
        private void btnCancDesmembrMesa_Click(object sender, RoutedEventArgs e) => executaAcao(callReturnMovPrincipal);

        /// <summary>The items marked in the split move to another table: by the user with the permission, else by a releaser.</summary>
        private void btnMoverParaMesa_Click(object sender, RoutedEventArgs e) => executaAcao(() =>
        {
            validCallMoverItens();
            if (CommonBLL.valPermissao(Tela.Mover_Itens, Tipo.Especial, Login.get.User))
                callMoverItens(Login.get.User);
            else
                principal.callInputUserAndPassword("Mover itens", Input_View.TIPO_INPUT.LIBERA_MOVER_ITENS, Tela.Mover_Itens, Tipo.Especial, false);
        });

        private void marcaItemDesmembramento(Movimento_Produto movProd)
        {
            Movimento_ProdutoBLL.validItemCancelado(movProd);
            if (!linhasADesmembrar.Remove(movProd.Ide))
                linhasADesmembrar.Add(movProd.Ide);
            fillMovimentoDesmembrado();
        }

        /// <summary>The split part is built again from the marked items; its totals are shown and the marked tiles painted.</summary>
        private void fillMovimentoDesmembrado()
        {
            movDesmembrado = MovimentoBLL.getMovimentoDesmembrado(selObject, linhasADesmembrar);
            lstProdutosAMover = selObject.ProdutosOnlyEntradaSaida.Where(i => linhasADesmembrar.Contains(i.Ide)).ToList();
            totProdMovDesmembrado = movDesmembrado.getTotalProdutoMenosComissao;
            totDescontosMovDesmembrado = movDesmembrado.getTotalDescontoAndPromocao;
            totalMovDesmembrado = movDesmembrado.Total_Final;
            fillValorTotalVenda();
            desmarcaBotoesMovProd();
            App.FindVisualChildren<Tile>(icItens).Where(i => linhasADesmembrar.Contains(((Movimento_Produto)i.Content).Ide)).ToList().ForEach(i => i.Background = frmMarcada);
        }
        #endregion

        #region Histórico de pedidos do cliente
        /// <summary>The customer's last orders are shown in the side panel, their items to be marked for import.</summary>
        public void callLayHistoricoPedidosCliente()
        {
            historicoPedidosCliente = new Historico_Pedidos_ClienteUI(this);
            hideAllView();
            layClassMercadReceb.Children.Clear();
            layClassMercadReceb.Children.Add(historicoPedidosCliente);
            layClassMercadReceb.Visibility = Visibility.Visible;
            txtTitulo.Text = "Histórico de pedidos do cliente";
            txtTitulo.Visibility = Visibility.Visible;
            fillBotoes(COMPORTAMENTO_BOTOES.HISTORICO_PEDIDOS_CLIENTE);
        }

        /// <summary>
        /// The items marked in the history go into the sale through the item entry; one with extras or
        /// combinations is copied with them once the sale is open, so the plain ones go first.
        /// </summary>
        public void importaItensHistorico()
        {
            foreach (Movimento_Produto item in historicoPedidosCliente.listForImport.OrderBy(i => i.Adicionais.Any() || i.Combinacoes.Any()))
            {
                selProduto = item.Produto;
                validAddProduto(selProduto);
                if (selObject.Ide.isNotEmpty() && (item.Adicionais.Any() || item.Combinacoes.Any()))
                    Movimento_ProdutoBLL.createMovProdWithRelacionadosTransaction(item, selObject, null, 0, true);
                else
                    addItem(item.Qtde);
            }
            callCloseTelasAuxiliares();
            fillItens();
            fillValorTotalVenda();
        }
        #endregion

        #region Entregador e status do delivery
        /// <summary>
        /// The courier marked on the tiles takes the order open on the screen, which is shown again; from
        /// delivery management (btnSendToSaiuParaEntrega) he takes the orders picked there, which leave
        /// for delivery, and the list is shown again.
        /// </summary>
        private void confirmaEntregador()
        {
            Funcionario entregador = selecionaMesaUI.mesaSelecionada.Funcionario;
            MesaBLL.validActionsEntregador(entregador, true);
            if (selecionaMesaUI.modoSelecao.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO))
            {
                DeliveryBLL.setEntregadorForPedidoTransaction(listPedidosSelecionadosForDelivery, entregador, true);
                callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR.VER, new Funcionario());
            }
            else
            {
                DeliveryBLL.setEntregadorForPedidoTransaction(new List<Movimento> { selObject }, entregador);
                principal.setIconsFooter(selObject);
                callCloseTelasAuxiliares();
            }
        }

        /// <summary>Ready for delivery and settle ask for confirmation (CHANGE_STATUS_DELIVERY); NONE goes back to the management buttons.</summary>
        private void callChangeStatusDelivery(DELIVERY_CHANGE_STATUS status)
        {
            statusChange = status;
            fillBotoes(status.Equals(DELIVERY_CHANGE_STATUS.NONE) ? COMPORTAMENTO_BOTOES.GERENCIAR_DELIVERY : COMPORTAMENTO_BOTOES.CHANGE_STATUS_DELIVERY);
        }

        /// <summary>
        /// The orders picked in delivery management take the status chosen: ready for delivery, as the
        /// management screen confirms their preparation, or settled, as its return of the deliveries
        /// does; the list is shown again.
        /// </summary>
        private void confirmaStatusDelivery()
        {
            if (statusChange.Equals(DELIVERY_CHANGE_STATUS.PRONTO_PRA_ENTREGA))
                DeliveryBLL.setProntoPraEntregaTransaction(listPedidosSelecionadosForDelivery);
            else if (statusChange.Equals(DELIVERY_CHANGE_STATUS.BAIXA))
                principal.callConfirmRetornoDelivery(listPedidosSelecionadosForDelivery);
            statusChange = DELIVERY_CHANGE_STATUS.NONE;
            callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR.VER, new Funcionario());
        }
        #endregion
    }
}
