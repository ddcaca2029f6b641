/*
 * Handles keyboard input for the input panel and builds its on-screen keypads. UserControl_KeyUp
 * reads the current Tipo mode and sends Enter, or F13 from the on-screen OK key, to the confirm,
 * password, permission, search or discount step for that mode. It forwards plus keys to the
 * client-credit payment screen and sends F9 to the postal-code lookup on client screens. Each key
 * release clears the status text in principal, and an ExceptionFP raised by any step is written
 * back there. The numeric keypads built below emit F13 for OK, so their confirmation takes the
 * same path as a physical Enter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using WpfKb.Controls;
using WpfKb.LogicalKeys;
using WindowsInput;
using Entity;
using DevExpress.Xpf.Editors;
using Util.Exceptions;
using DevExpress.Xpf.Grid;
using MibeVio.Comercial.SaidaUIs;

namespace Gourmet
{
    public partial class Input_View : UserControl
    {
        /// <summary>
        /// The status is cleared before any check, so a message left by an earlier keystroke is
        /// gone even when this key release ends up doing nothing.
        /// </summary>
        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Limpa o status...
            principal.bResult.Content = string.Empty;

            // Every branch runs inside this try, so an ExceptionFP thrown by any validation or
            // confirmation step reaches the status area instead of escaping the event.
            try
            {
                // 
                // Caso o campo spinEdit contenha um Erro de Validação (que exibe mensagem que informe
                // o status do campo), não permite avançar...
                // 
                if (spinEdit.HasValidationError)
                    return;

                // The OK key on the numeric keypads sends VirtualKeyCode.F13, so the on-screen OK
                // and a physical Enter run the same dispatch.
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return)) //A exceção se dá pelo botão OK do teclado virtual
                {
                    // Any Tipo value not listed in this switch makes Enter do nothing.
                    switch (Tipo)
                    {
                        // In these numeric entry modes, confirming needs a value in spinEdit.
                        case TIPO_INPUT.INFORMA_QTDE_PRODUTO:
                        case TIPO_INPUT.RECEBIMENTO_VALOR:
                        case TIPO_INPUT.INFORMA_PESO_BALANCA:
                        case TIPO_INPUT.INFORMA_QTDE_ADICIONAL:
                        case TIPO_INPUT.INFORMA_VALOR_PRODUTO:
                        case TIPO_INPUT.ENTRADA_CAIXA:
                        case TIPO_INPUT.RETIRADA_CAIXA:
                        case TIPO_INPUT.INFORMA_QTDE_REPETIR_PRODUTO:
                        case TIPO_INPUT.INFORMA_PESO_BALANCA_REPETIR_PRODUTO:
                        case TIPO_INPUT.GERAR_CREDITO_CLIENTE:
                            // An empty display text does nothing, so pressing Enter on a blank
                            // field neither validates nor closes the panel.
                            if (!spinEdit.DisplayText.Equals(string.Empty) && !spinEdit.HasValidationError)
                            {
                                // validQtde runs before the panel closes, so if it throws an
                                // ExceptionFP, confirmAndCloseInput is skipped and the input stays
                                // open with the error shown.
                                validQtde();
                                principal.confirmAndCloseInput();
                            }
                            break;

                        // In these text, observation and lookup modes the panel is confirmed and
                        // closed with no check here.
                        case TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA:
                        case TIPO_INPUT.INFORMA_OBS_ADICIONAL:
                        case TIPO_INPUT.INFORMA_OBS_ITEM_KIT:
                        case TIPO_INPUT.INFORMA_NUMERO_MESA_OU_COMANDA_PARA_MOVER_ITENS_JUNTAR_MESAS:
                        case TIPO_INPUT.INFORMA_NUMERO_MESA_PARA_MESCLAR:
                        case TIPO_INPUT.JUSTIFICAR_CANCELAMENTO_NFCE:
                        case TIPO_INPUT.INFORMA_OBS_MOVIMENTO:
                        case TIPO_INPUT.INFORMA_VALOR_FRETE:
                        case TIPO_INPUT.INFORMA_OBS_PEDIDO:
                        case TIPO_INPUT.INFORMA_OBS_PEDIDO_EM_ESPERA:
                        case TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_FECHAR:
                        case TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_RETORNAR_INICIO:
                        case TIPO_INPUT.INFORMA_OBS_PEDIDO_AO_BUSCAR_VENDA:
                        case TIPO_INPUT.SOLICITA_VALOR_DELIVERY:
                            principal.confirmAndCloseInput();
                            break;

                        // These modes check a password with validaSenha.
                        case TIPO_INPUT.LOGIN:
                        case TIPO_INPUT.CANCELAMENTO_RECEBIMENTO:
                        case TIPO_INPUT.CANCELAMENTO_TODOS_RECEBIMENTOS:
                        case TIPO_INPUT.CANCELAMENTO_COMISSAO_MOVIMENTO:
                        case TIPO_INPUT.CANCELAMENTO_COMISSAO_ITEM:
                            validaSenha();
                            break;

                        // These authorisation modes all check the operator's permission using the
                        // main spinEdit and txtPassword pair.
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_RECEBIMENTO:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_TODOS_RECEBIMENTOS:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_MOVIMENTO:
                        case TIPO_INPUT.LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_ULTIMO_ITEM:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_QUALQUER_ITEM:
                        case TIPO_INPUT.LIBERA_HABILITAR_PRODUTO_COUVERT:
                        case TIPO_INPUT.LIBERA_DESABILITAR_PRODUTO_COUVERT:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_ITEM:
                        case TIPO_INPUT.LIBERA_JUNTAR_MESAS:
                        case TIPO_INPUT.LIBERA_MESA_EM_CONFERENCIA:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA_ASSOCIADA:
                        case TIPO_INPUT.LIBERA_MOVER_ITENS:
                        case TIPO_INPUT.LIBERA_REIMPRIMIR_ITEM:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_TAXA_DELIVERY:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY:
                        case TIPO_INPUT.LIBERA_ENTRADA_CAIXA:
                        case TIPO_INPUT.LIBERA_RETIRADA_CAIXA:
                        case TIPO_INPUT.LIBERA_RETIRADA_CAIXA_COM_CONTA:
                        case TIPO_INPUT.LIBERA_ABRIR_GAVETA:
                        case TIPO_INPUT.LIBERA_RESUMO_CAIXA:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_NFCE:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_CFE:
                        case TIPO_INPUT.LIBERA_GERAR_CREDITO_CLIENTE:
                        case TIPO_INPUT.LIBERA_CONSULTAR_MOVIMENTOS:
                        case TIPO_INPUT.LIBERA_DESEFETIVAR_MOVIMENTO:
                        case TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY_TELA_GERENCIAR_DELIVERY:
                        case TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO:
                        case TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_AO_BUSCAR_VENDA:
                        case TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_LANCAMENTO:
                        case TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_INICIO:
                        case TIPO_INPUT.LIBERA_ABRIR_MESA:
                        case TIPO_INPUT.LIBERA_ABRIR_MESA_SEARCH_COMANDA:
                        case TIPO_INPUT.LIBERA_ABRIR_PEDIDO:
                        case TIPO_INPUT.LIBERA_PERMISSAO_RESERVAR_MESA:
                        case TIPO_INPUT.LIBERA_PERMISSAO_FINALIZAR_RESERVA_MESA:
                        case TIPO_INPUT.LIBERA_PERMISSAO_EDITAR_RESERVA_MESA:
                        case TIPO_INPUT.LIBERA_ACESSAR_PEDIDO_EM_ESPERA:
                        case TIPO_INPUT.LIBERA_MOVER_PEDIDO_BALCAO_PARA_MESA:
                        case TIPO_INPUT.LIBERA_CANCELAR_TRANSITO_DELIVERY:
                        case TIPO_INPUT.CADASTRAR_AREA_ENTREGA:
                            checkPermissao(spinEdit, txtPassword);
                            break;

                        // These people-count modes are validated and confirmed by
                        // validPessoasNaMesa.
                        case TIPO_INPUT.INFORMA_QTDE_PESSOAS:
                        case TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_RECEBIMENTO:
                        case TIPO_INPUT.INFORMA_QTDE_PESSOAS_PARA_MOVER_ITENS:
                            validPessoasNaMesa();
                            break;

                        // In the search modes, Enter acts on the row selected in the data grid.
                        case TIPO_INPUT.SEARCH_PRODUTO:
                        case TIPO_INPUT.SEARCH_PRODUTO_COUVERT:
                        case TIPO_INPUT.SEARCH_CLIENTE:
                        case TIPO_INPUT.SEARCH_FORNECEDOR:
                        case TIPO_INPUT.SEARCH_PLANO_CONTAS:
                        case TIPO_INPUT.SEARCH_CLIENTE_TO_DELIVERY:
                        case TIPO_INPUT.SEARCH_CLIENTE_GERAR_CREDITO:
                            selectedRowDataGrid();
                            break;

                        // Both the item discount mode and the order discount or surcharge mode go
                        // through aplicaDescAcresc.
                        case TIPO_INPUT.APLICA_DESCONTO_ITEM:
                        case TIPO_INPUT.APLICA_DESC_ACRESC_MOVIMENTO:
                            aplicaDescAcresc();
                            break;

                        case TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE:
                            // Key.Return is passed even when F13 was pressed, so the credit screen
                            // only ever receives Return for a confirmation.
                            credClienteUI.atalhosTxtValorCredito(Key.Return);
                            break;

                        case TIPO_INPUT.GERAR_TEF:
                            // The TEF mode uses its own spinEditTEF and txtPasswordTEF controls
                            // for the same permission check.
                            checkPermissao(spinEditTEF, txtPasswordTEF);
                            break;

                        // These withdrawal-with-account and table-reservation steps each have
                        // their own confirm method.
                        case TIPO_INPUT.INFORMA_VALOR_RETIRADA_COM_CONTA:
                            confirmValorRetiradaComConta();
                            break;

                        case TIPO_INPUT.INFORMA_DESCRICAO_RETIRADA_COM_CONTA:
                            confirmDescricaoRetiradaComConta();
                            break;

                        case TIPO_INPUT.INFORMA_OBSERVACAO_PARA_RESERVA_MESA:
                            confirmObsReservaMesa();
                            break;

                    }
                }
                else if (e.Key.Equals(Key.OemPlus) || e.Key.Equals(Key.Add))
                {
                    // Plus keys are only acted on in client-credit payment mode, and the actual
                    // key is forwarded so the credit screen can tell OemPlus from Add.
                    switch (Tipo)
                    {
                        case TIPO_INPUT.PAGAMENTO_CREDITO_CLIENTE:
                            credClienteUI.atalhosTxtValorCredito(e.Key);
                            break;
                    }
                }
                else if (e.Key.Equals(Key.F9) && ((Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE) || Tipo.Equals(TIPO_INPUT.EDITAR_CLI_FOR) || Tipo.Equals(TIPO_INPUT.EDITAR_CLI_FOR_TO_DELIVERY) || Tipo.Equals(TIPO_INPUT.EDITAR_CLI_FOR_GERAR_CREDITO))))
                {
                    //Pesquisa pelo cep ...
                    searchEnderecoByCep();
                }
            }
            catch (ExceptionFP ex)
            {
                // Exceptions of type ExceptionFP are shown in the panel's status area through
                // principal.setResult.
                principal.setResult(ex);
            }
            catch (Exception ex)
            {
                // Any other exception is shown in a message box with the text from
                // getExceptionMessage.
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The same comma and plus options go to all four numeric keypads, so they always share one
        /// layout.
        /// </summary>
        private void criaTeclados(bool incluiVirgula, bool incluiMais)
        {
            criaTecladoOnlyNumbers(Keyboard, incluiVirgula, incluiMais);
            criaTecladoOnlyNumbers(KeyboardReserva, incluiVirgula, incluiMais);
            criaTecladoOnlyNumbers(KeyboardDescAcresc, incluiVirgula, incluiMais);
            criaTecladoOnlyNumbers(KeyboardTEF, incluiVirgula, incluiMais);
            // The two alphabetic keyboards are built by criaTecladoAlpha and take no options.
            KeyboardAlpha.criaTecladoAlpha();
            KeyboardAlphaSearch.criaTecladoAlpha();
        }

        /// <summary>
        /// Builds a calculator-style keypad on a three-column grid, with 7-8-9 on top and 1-2-3 on
        /// the third row.
        /// </summary>
        private void criaTecladoOnlyNumbers(UniformOnScreenKeyboard keyboard, bool incluiVirgula, bool incluiMais = false)
        {
            // A new collection is assigned on each call, so calling this again replaces the
            // keypad's keys instead of adding to them.
            ObservableCollection<OnScreenKey> keys = new ObservableCollection<OnScreenKey>();

            keys.Add(new OnScreenKey() { GridRow = 0, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_7, "7") });
            keys.Add(new OnScreenKey() { GridRow = 0, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_8, "8") });
            keys.Add(new OnScreenKey() { GridRow = 0, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_9, "9") });

            keys.Add(new OnScreenKey() { GridRow = 1, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_4, "4") });
            keys.Add(new OnScreenKey() { GridRow = 1, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_5, "5") });
            keys.Add(new OnScreenKey() { GridRow = 1, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_6, "6") });

            keys.Add(new OnScreenKey() { GridRow = 2, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_1, "1") });
            keys.Add(new OnScreenKey() { GridRow = 2, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_2, "2") });
            keys.Add(new OnScreenKey() { GridRow = 2, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_3, "3") });

            // The bottom fixed row has backspace, zero and OK, where OK sends F13 to
            // UserControl_KeyUp.
            keys.Add(new OnScreenKey() { GridRow = 3, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.BACK, "Del") });
            keys.Add(new OnScreenKey() { GridRow = 3, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_0, "0") });
            keys.Add(new OnScreenKey() { GridRow = 3, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.F13, "OK") });

            // The optional keys sit on a fifth row: comma in column 0 and plus in column 2, with
            // column 1 left empty. With both flags false the keypad has 12 keys on four rows, and
            // with both true it has 14.
            if (incluiVirgula)
                keys.Add(new OnScreenKey() { GridRow = 4, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.OEM_COMMA, ",") });

            // The plus key sends ADD, which reaches UserControl_KeyUp as Key.Add and is forwarded
            // only in client-credit payment mode.
            if (incluiMais)
                keys.Add(new OnScreenKey() { GridRow = 4, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.ADD, "+") });

            // Replacing the whole Keys property lets the keyboard control take the new layout in
            // one assignment.
            keyboard.Keys = keys;
        }
    }
}
