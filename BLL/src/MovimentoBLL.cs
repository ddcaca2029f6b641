/*
 * Validation rules for movements (entries, exits, service orders and table orders). Most methods
 * check a Movimento or related input and stop at the first broken rule by throwing ExceptionFP, or
 * a plain Exception in two methods, with a Portuguese message for the user. isValid runs
 * isValidBasico's in-memory checks first, then the bridge-mode checks, then the checks that read
 * the database. Every validator reads the shared Login.get state for bridge mode, the current user
 * and Gourmet settings. A few methods instead return whether matching movements exist, and one
 * loads movements for delivery labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Configs;
using Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Checks that need no database. valCliBloqueado lets a caller skip only the
        /// blocked-customer rule; isValid and isValid_old pass true. Rules before the
        /// isEntradaSaida block apply to every movement type.
        /// </summary>
        public static void isValidBasico(Entity.Movimento o, bool valCliBloqueado = true) {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Filial.Codigo.isZero()) throw new ExceptionFP("Filial inválida.");
            if (o.Tipo.isEmpty()) throw new ExceptionFP("Tipo da movimentação incorreto, entre em contato com o suporte");
            if (o.Tipo_Operacao.isEmpty()) throw new ExceptionFP("Tipo de operação incorreto, verifique com o suporte");
            // Outside sync bridge, each payment-form discount spread over the products must add up
            // to the discount on the active financial entries. For example, products carrying 5
            // and 3 need active entries summing to 8, or this throws.
            if ((Login.get.isNotSyncBridge() && o.ProdutosOnlyEntradaSaida.Sum(i => i.FormaPagamentoDesconto) != o.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoDesconto)))
                throw new ExceptionFP("Total de desconto por forma de pagamento dos produtos não confere com as formas lançadas.");

            // Same balance rule as the discount check above, applied to payment-form interest.
            if ((Login.get.isNotSyncBridge() && o.ProdutosOnlyEntradaSaida.Sum(i => i.FormaPagamentoJuros) != o.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoJuros)))
                throw new ExceptionFP("Total de juros por forma de pagamento dos produtos não confere com as formas lançadas.");
            // The totals are checked after the per-item balance, so a balanced but negative total
            // is still rejected here.
            if (o.FormaPagamentoTotalJuros.isLessThanZero()) throw new ExceptionFP("Total de juros aplicado não pode ser negativo.");
            if (o.FormaPagamentoTotalDesconto.isLessThanZero()) throw new ExceptionFP("Desconto não pode ser negativo.");

            // These rules apply only to entry or exit movements, which need an operation, a date,
            // a customer or supplier and a seller.
            if (o.isEntradaSaida()) {
                if (o.Operacao.Codigo.isZero()) throw new ExceptionFP("Operação é obrigatório");
                // Tipo must equal the operation's own Entrada_Saida value, so an exit operation
                // cannot be used on an entry movement.
                if (!o.Tipo.Equals(o.Operacao.Entrada_Saida)) throw new ExceptionFP("Tipo de operação selecionada não corresponde a operação a ser realizada");
                if (o.Data.isDefaultDate()) throw new ExceptionFP("Data do movimento inválido.");
                if (o.Cli_For.Ide.isEmpty()) throw new ExceptionFP("Cliente ou Fornecedor é obrigatório");
                // A blocked customer passes only if Liberou_Saida is set or the caller passed
                // valCliBloqueado false. Sync bridge sessions skip this rule.
                if (Login.get.isNotSyncBridge() && o.Cli_For.Bloqueado && !o.Liberou_Saida && valCliBloqueado) throw new ExceptionFP("Cliente bloqueado.");
                if (o.Vendedor.Ide.isEmpty()) throw new ExceptionFP("Vendedor é obrigatório");
                // Every active installment needs a positive value. Card entries also need a
                // positive card quantity.
                if (o.FinanceiroOnlyAtivos.Any(i => i.Valor.isLessThanEqualToZero())) throw new ExceptionFP("Valor de uma ou mais parcelas igual a 0");
                if (o.FinanceiroOnlyAtivos.Any(i => i.isCartao() && i.Cartao_Qtde.isLessThanEqualToZero())) throw new ExceptionFP("Recebimento tipo cartão e com qtde zerada");
                // The received total is capped at 999,999,999.
                if (o.Recebido_Total > 999999999) throw new ExceptionFP("Valor recebido maior que 999 milhões.");

                // When no user is logged in, a blank Funcionario is passed, so the permission
                // check runs against an empty user.
                FuncionarioBLL.validOperacao(Login.get?.User ?? new Funcionario(), o.Operacao.Codigo);
            }

        }

        

        /// <summary>
        /// Full check before saving. validaValor false skips only the positive-total rule.
        /// bypassVal is passed on to validOperacaoBloqueadaModoBridge.
        /// </summary>
        public static void isValid(Movimento o, bool validaValor = true, bool bypassVal = false) {
            // VALIDAÇÕES BÁSICAS SEM DB
            isValidBasico(o, true);
            // The bridge lock runs before the bridge-mode rules below and before any database
            // access.
            validOperacaoBloqueadaModoBridge(o, bypassVal);
            // In bridge mode, a movement whose release is pending emission cannot be edited
            // locally until that release is cancelled on the server.
            if (Login.get.ModoBridge && o.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            // Purchase-entry operations are refused outright in bridge mode.
            if (Login.get.ModoBridge && o.Tipo_Operacao.Equals(Operacao.TIPO.Entrada_Compra.toStringDescription())) throw new ExceptionFP("Operações do tipo compra bloqueadas no modo bridge");
            
            // VALIDAÇÕES COM DB
            if ((o.Tipo.Equals(((char)Movimento.TIPO_MOVIMENTO.SAIDA).ToString()) || (o.Tipo.Equals(((char)Movimento.TIPO_MOVIMENTO.ENTRADA).ToString()) && !o.Tipo_Operacao.Equals(Operacao.TIPO.Saida_Transferencia.toStringDescription()))) && !o.isOrdemServico()) {
                // Reached for exits, and for entries that are not transfers, outside service
                // orders. Such movements need at least one product and, unless validaValor is
                // false, a Total_Final above zero.
                if (!o.isOrdemServico() && o.Produtos.Count.Equals(0)) throw new ExceptionFP("Não existem produtos adicionados");
                if (validaValor && (o.Total_Final <= 0)) throw new ExceptionFP("Valor Total deve ser maior que zero");
            }
            // The database-backed checks come last, after every in-memory rule has passed:
            // effective state, stock write-off, closed service order, invoice-module permission
            // for the operation, and address ownership.
            isEfetivado(o, false);
            validMovimentoNotEditableDb(o);
            OperacaoBLL.validModuloEmissaoNF(o.Operacao);
            validEnderecos(o);
        }
        
        /// <summary>
        /// Same sequence as isValid, but the database checks go through the old_ variants, which
        /// take an optional UnitOfWork.
        /// </summary>
        [Obsolete("Migramos para o isValid")]
        public static void isValid_old(Entity.Movimento o, bool validaValor = true, UnitOfWork unitOfWork = null, bool bypassVal = false) {
            isValidBasico(o, true);
            validOperacaoBloqueadaModoBridge(o, bypassVal);
            if (Login.get.ModoBridge && o.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            if (Login.get.ModoBridge && o.Tipo_Operacao.Equals(Operacao.TIPO.Entrada_Compra.toStringDescription())) throw new ExceptionFP("Operações do tipo compra bloqueadas no modo bridge");
            
            // Same condition as in isValid: exits, or entries other than transfers, excluding
            // service orders.
            if ((o.Tipo.Equals(((char)Movimento.TIPO_MOVIMENTO.SAIDA).ToString()) || (o.Tipo.Equals(((char)Movimento.TIPO_MOVIMENTO.ENTRADA).ToString()) && !o.Tipo_Operacao.Equals(Operacao.TIPO.Saida_Transferencia.toStringDescription()))) && !o.isOrdemServico()) {
                if (!o.isOrdemServico() && o.Produtos.Count.Equals(0)) throw new ExceptionFP("Não existem produtos adicionados");
                if (validaValor && (o.Total_Final <= 0)) throw new ExceptionFP("Valor Total deve ser maior que zero");
            }
            // The UnitOfWork is handed on so these database reads can share the caller's unit of
            // work.
            isEfetivado_old(o, unitOfWork, false);
            old_validMovimentoNotEditableDB(o, unitOfWork);
            OperacaoBLL.validModuloEmissaoNF(o.Operacao);
            validEnderecos(o);
        }

        /// <summary>
        /// An empty address Ide means no address is set, and that case passes. A set address must
        /// belong to the movement's Cli_For.
        /// </summary>
        private static void validEnderecos(Entity.Movimento movimento) {
            if (movimento.EnderecoEntrega.Ide.isNotEmpty() && !movimento.EnderecoEntrega.Pessoa__Ide.Equals(movimento.Cli_For.Ide))
                throw new ExceptionFP("O endereço de entrega não pertence ao cliente informado no movimento.");

            if (movimento.EnderecoCobranca.Ide.isNotEmpty() && !movimento.EnderecoCobranca.Pessoa__Ide.Equals(movimento.Cli_For.Ide))
                throw new ExceptionFP("O endereço de cobrança não pertence ao cliente informado no movimento.");
        }

        /// <summary>
        /// Throws only when all of these hold: bypassVal is false, the movement is active, this
        /// session is not in bridge mode, it is a bridge server, and the release is not pending
        /// emission. isValidEfetivar, isValidDesefetivar, validImportProdutos and
        /// isValidOperacoesBridge repeat this predicate without the bypass.
        /// </summary>
        public static void validOperacaoBloqueadaModoBridge(Movimento o, bool bypassVal = false) {
            // Movimento efetivado no modo Server só pode alterar se estiver marcado com liberar para alterar, no modo bridge
            if (!bypassVal && o.Status.Equals((int)Registro.Status.Ativo) && Login.get.ModoBridge.IsFalse() && (Login.get.BridgeServer && !o.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
        }

        [Obsolete("Migrado para o validMovimentoNotEditableDb que está em Sql.")]
        public static void old_validMovimentoNotEditableDB(Entity.Movimento o, UnitOfWork unitOfWork = null) { // Valida se o movimento pode ser gravado
            if (old_isEfetivadoEstoqueDB(o, unitOfWork)) throw new ExceptionFP("Não é possível alterar movimentos com baixa de estoque ao gravar");
            if (o.isOrdemServico() && Movimento_OSBLL.old_isFechadaDB(o.Movimento_OS, unitOfWork)) throw new ExceptionFP("Não é possível alterar ordem de serviço fechada");
        }

        /// <summary>
        /// Same two rules as old_validMovimentoNotEditableDB, but through the Db helpers, which
        /// take no UnitOfWork.
        /// </summary>
        public static void validMovimentoNotEditableDb(Entity.Movimento obj) { // Valida se o movimento pode ser gravado
            if (isEfetivadoEstoqueDb(obj)) throw new ExceptionFP("Não é possível alterar movimentos com baixa de estoque ao gravar");
            if (obj.isOrdemServico() && Movimento_OSBLL.isFechadaDb(obj.Movimento_OS)) throw new ExceptionFP("Não é possível alterar ordem de serviço fechada");
        }

        /// <summary>
        /// Point-of-sale save check. forceGravar lifts only the receiving-mode rule; an uneditable
        /// movement or one with no items or exchanges still throws.
        /// </summary>
        public static void validForSavePdv(Movimento movimento, bool forceGravar) {
            if (movimento.isNotEditable) throw new ExceptionFP("Movimento já efetivado.");
            if (!forceGravar && movimento.ModoRecebimento) throw new ExceptionFP("Modo recebeimento ativado, não é permitido executar essa função.");
            if (movimento.hasNotItemMovimentoOrTroca())  throw new ExceptionFP("Não há itens lançados no movimento");
        }

        /// <summary>
        /// Sequencia may be zero only in bridge mode. isValidEfetivar, isValidDesefetivar and
        /// isSaveMovimento repeat this rule inline.
        /// </summary>
        private static void isValidSequencia(Movimento o) {
            if (o.Sequencia.isZero() && !Login.get.ModoBridge) throw new ExceptionFP("Sequencia é obrigatório fora do modo Bridge");
        }

        /// <summary>
        /// Check before confirming a movement. troco is the payment type used for change, and the
        /// change rule applies only when it is Dinheiro.
        /// </summary>
        public static void isValidEfetivar(Movimento obj, Entity.Movimento_Financeiro.TIPO troco, UnitOfWork unitOfWork = null) {
            if (obj.Status.Equals((int)Registro.Status.Ativo) && Login.get.ModoBridge.IsFalse() && (Login.get.BridgeServer && !obj.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao))) throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
            if (Login.get.ModoBridge && obj.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            if (obj.Filial.Codigo.isZero()) throw new ExceptionFP("Filial é obrigatório");
            if (obj.Sequencia.isZero() && !Login.get.ModoBridge) throw new ExceptionFP("Sequencia é obrigatório fora do modo Bridge");
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado o identificador para o movimento");
            // A financial operation must have some payment recorded before it can be confirmed.
            if (obj.Operacao.Financeiro && obj.getTotalPago.Equals(0)) throw new ExceptionFP("Não foi adicionado recebimento na operação");
            // For financial non-entry movements with cash change, change plus any surplus of
            // exchanged goods over Total_Final must not exceed the cash received. Example:
            // Total_Final 100, exchange total 130, troco 10, cash 35 gives 10 + 30 = 40 > 35,
            // which throws.
            if (obj.Operacao.Financeiro && !obj.Tipo.Equals(((char)Movimento.TIPO_MOVIMENTO.ENTRADA).ToString()) && troco.Equals(Movimento_Financeiro.TIPO.Dinheiro) && obj.Recebido_Troco + (obj.getTroca__Total_Final > 0 && obj.getTroca__Total_Final > obj.Total_Final ? (obj.getTroca__Total_Final - obj.Total_Final) : 0) > obj.Recebido_Dinheiro) throw new ExceptionFP("Sem crédito e com troco maior que o dinheiro");
            // The customer rules apply only to exits and entries. Unlike isValidBasico, this
            // blocked-customer check also applies in sync bridge.
            if (new List<String> {((char)Movimento.TIPO_MOVIMENTO.SAIDA).ToString(), ((char)Movimento.TIPO_MOVIMENTO.ENTRADA).ToString()}.Contains(obj.Tipo)) {
                if (obj.Cli_For.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Cliente ou Fornecedor é obrigatório");
                if (obj.Cli_For.Bloqueado && !obj.Liberou_Saida) throw new ExceptionFP("Cliente bloqueado para movimento.");
            }
            // Runs after all the in-memory rules, with true as the second argument, where isValid
            // passes false.
            isEfetivado(obj, true);
        }
        
        /// <summary>
        /// Check before reversing a confirmed movement. The cheap field checks run first, and the
        /// database lookup isDesefetivadoDb runs only once they pass.
        /// </summary>
        public static void isValidDesefetivar(Movimento obj) {
            // An NFe or NFCe whose NFe_Situacao is in this list blocks the reversal. The message
            // shows the readable status from getNFe_Situacao.
            var nfeStatusNotPermited = new List<string> { "A", "P", "T" };

            if (obj.Status.Equals((int)Registro.Status.Ativo) && Login.get.ModoBridge.IsFalse() && (Login.get.BridgeServer && !obj.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao))) throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge.");
            if (Login.get.ModoBridge && obj.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento.");
            if (obj.Filial.Codigo.isZero()) throw new ExceptionFP("Filial é obrigatório.");
            if (obj.Sequencia.isZero() && !Login.get.ModoBridge) throw new ExceptionFP("Sequencia é obrigatório fora do modo Bridge");
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado o identificador para o movimento.");
            if (nfeStatusNotPermited.Contains(obj.NFe.NFe_Situacao)) throw new ExceptionFP($"Existe uma NFe {obj.NFe.getNFe_Situacao}, não é permitido desefetivar");
            if (nfeStatusNotPermited.Contains(obj.NFCe.NFe_Situacao)) throw new ExceptionFP($"Existe uma NFCe {obj.NFCe.getNFe_Situacao}, não é permitido desefetivar");
            // Checked before isNotEfetivado, so a sequence that was already reversed gets the more
            // specific message.
            if (isDesefetivadoDb(obj.Ide)) throw new ExceptionFP("Sequencia já foi desefetivada.");
            if (obj.isNotEfetivado()) throw new ExceptionFP("A operação deve estar efetivada para ser desfeita");

        }

        /// <summary>
        /// Quick-close check for a table order with one payment form. A form that asks for a
        /// customer cannot be used once stock has been written off.
        /// </summary>
        public static void isValidFechamentoRapido(Movimento obj, FormaPagamento formaPagamento) {
            isValidOperacaoMesaComAssociacao(obj);
            validMovimentoEfetivadoOuMesclado(obj, true);
            if (obj.isEfetivadoEstoque() && formaPagamento.SolicitarCliente) throw new ExceptionFP("Movimento com estoque efetivado não pode usar forma com pedir cliente.");
            // A zero total passes only when the movement holds nothing but exchanges.
            if (obj.Total_Final.isZero() && obj.isNotOnlyTroca()) throw new ExceptionFP("Valor deve ser maior que 0 (zero)");
            // Called through the negative-permission helper, so holding the
            // Nao_Permite_Recebimento permission blocks the quick close.
            CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento, Tipo.Permitir);
        }
        
        
        /// <summary>
        /// Checks whether the movement's operation can be switched to operacao. verificarPermissao
        /// false skips the screen-permission check, but the user's right to the new operation is
        /// always checked.
        /// </summary>
        public static void isValidChangeOperacao(Movimento obj, Operacao operacao, bool verificarPermissao = true) {
            if(verificarPermissao) CommonBLL.valPermissao(Tela.Trocar_Operacao, Tipo.Permitir);
            if (obj.isNotEditable) throw new ExceptionFP("Movimento já efetivado.");
            if (obj.ModoRecebimento) throw new ExceptionFP("Movimento em modo recebimento.");

            FuncionarioBLL.validOperacao(Login.get.User, operacao.Codigo);
            // Every entry or exit item must have a tax-class setup for the new operation and the
            // customer's UF. ClasseImpostoOperacaoBLL.get returns a record whose Operacao.Codigo
            // is zero when none exists.
            foreach (var p in obj.ProdutosOnlyEntradaSaida) {
                var classeImpostoOperacao = ClasseImpostoOperacaoBLL.get(
                    p.Produto.ClasseImposto.Ide, operacao.Codigo, obj.Cli_For.UF);

                if(classeImpostoOperacao.Operacao.Codigo.isZero()) throw new ExceptionFP($"Item {p.Linha} não possui classe de imposto configurada para a nova operação");
                // On entry movements whose new operation moves stock, manufactured, kit and
                // combined products are refused.
                if (p.Produto.Fabricado && operacao.Estoque && obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription())) throw new ExceptionFP("Não é permitido adicionar item fabricado em movimento de entrada com estoque.");
                if ((p.Produto.UtilizaKit || p.Produto.Combinado) && operacao.Estoque && obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription())) throw new ExceptionFP("Não é permitido lançamento de Kit.");
            }
        }
        
        /// <summary>
        /// Same rules as isValidCancelaItem, with the database checks run through the
        /// UnitOfWork-aware old_ variants.
        /// </summary>
        [Obsolete("Migrado para isValidCancelaItem")]
        public static void old_isValidCancelaItem(Movimento selObject, Movimento_Produto selMov_Prod, UnitOfWork unitOfWork = null) {
            if (selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.MESCLADA)) throw new ExceptionFP("Movimento mesclado para outra mesa/comanda. Não é possível alterar");
            if (selMov_Prod.Produto__Codigo.Equals(String.Empty)) throw new ExceptionFP("Selecione um item para o cancelamento");
            if (selMov_Prod.Tipo.Equals(((char)Movimento_Produto.TIPO.Cancelada).ToString())) throw new ExceptionFP("O item já se encontra cancelado");
            if (!selObject.Items_Carregados) throw new ExceptionFP("Carregue todos os itens para cancelar.");
            if (Movimento_ProdutoBLL.old_isEfetivadoEstoqueDB(selMov_Prod, unitOfWork)) throw new ExceptionFP("O item já se encontra efetivado, não é possível cancelar");
            old_validMovimentoNotEditableDB(selObject, unitOfWork);
        }
        
        /// <summary>
        /// Checks before cancelling one item. It needs a selected product code, the item not
        /// already cancelled, all items loaded, the item's stock not yet written off, and the whole
        /// movement still editable.
        /// </summary>
        public static void isValidCancelaItem(Movimento selObject, Movimento_Produto selMov_Prod) {
            if (selObject.Movimento_Mesa.StatusMesa.Equals((int)Movimento_Mesa.STATUS_MESA.MESCLADA)) throw new ExceptionFP("Movimento mesclado para outra mesa/comanda. Não é possível alterar");
            if (selMov_Prod.Produto__Codigo.Equals(String.Empty)) throw new ExceptionFP("Selecione um item para o cancelamento");
            if (selMov_Prod.Tipo.Equals(((char)Movimento_Produto.TIPO.Cancelada).ToString())) throw new ExceptionFP("O item já se encontra cancelado");
            if (!selObject.Items_Carregados) throw new ExceptionFP("Carregue todos os itens para cancelar.");
            if (Movimento_ProdutoBLL.isEfetivadoEstoqueDb(selMov_Prod)) throw new ExceptionFP("O item já se encontra efetivado, não é possível cancelar");
            validMovimentoNotEditableDb(selObject);
        }
        
        /// <summary>
        /// Closing check for Gourmet payments. Lancamento terminals cannot receive, and the paid
        /// amount must cover Total_Final.
        /// </summary>
        private static void isValidConcluirRecebimentosGourmet(Movimento selMovimento, Movimento movimentoOriginal) {
            if (Login.get.Gourmet.Tipo.Equals(Gourmet_Config.TIPO_INICIA_GOURMET.Terminal_Lancamento.toInt())) throw new ExceptionFP("Não é possivel efetuar recebimento em terminais de lançamento");
            var valorPago = getValorPagoVenda(selMovimento);
            if (selMovimento.Total_Final > valorPago) throw new ExceptionFP("Falta receber R$ " + selMovimento.getValorRestanteVenda.ToString("n2"));
            // Applies when the exit was not released and Gourmet checks credit limits, and either
            // the customer has a limit or selling without one is blocked, and installments or
            // cheques are used. Example: limit 500, installments 200, cheques 0 and open debt 400
            // give 600 > 500, which throws.
            if (!selMovimento.Liberou_Saida && Login.get.Gourmet.VerificarLimiteCredito && (selMovimento.Cli_For.Limite_Credito > 0 || Login.get.Gourmet.NaoVenderSemLimite) && (selMovimento.Recebido_Parcelamento > 0 || selMovimento.Recebido_Cheques > 0) && selMovimento.Recebido_Parcelamento + selMovimento.Recebido_Cheques + Financeiro_ContaBLL.getTotalDebitoServer(selMovimento.Cli_For, "") > selMovimento.Cli_For.Limite_Credito)
                throw new ExceptionFP("O total das contas em aberto ultrapassará o limite de crédito disponível do cliente");
            // The original movement is checked when it exists (non-empty Ide); otherwise the one
            // being received is checked.
            if (movimentoOriginal.Ide.isEmpty()) isEfetivado(selMovimento, true);
            else isEfetivado(movimentoOriginal, true);
            // The cash register check comes last, after all payment rules.
            Financeiro_Caixa_MovBLL.validCaixaAberto();
        }

        /// <summary>
        /// These throw plain Exception, not ExceptionFP, so a catch for ExceptionFP alone will not
        /// handle them.
        /// </summary>
        private static void isValidData(DateTime dataIn, DateTime dataFn) {
            // A default (unset) date fails as missing. Equal start and end dates pass.
            if (dataIn.isDefaultDate()) throw new Exception("Data inicial é obrigatória.");
            if (dataFn.isDefaultDate()) throw new Exception("Data final é obrigatória.");
            if (dataIn > dataFn) throw new Exception("A data inicial não pode ser maior que a data final.");
        }

        /// <summary>
        /// Checks before importing products into a movement. Most failures raise plain Exception;
        /// only the receiving-mode rule raises ExceptionFP.
        /// </summary>
        public static void validImportProdutos(Movimento selObject) {
            if (selObject.Status.Equals((int) Registro.Status.Ativo) && Login.get.ModoBridge.IsFalse() && (Login.get.BridgeServer && !selObject.Liberar_Movimento.Equals(Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao.toInt()))) throw new Exception("Operação bloqueada para movimentos gerados em modo bridge");
            if (Login.get.ModoBridge && selObject.Liberar_Movimento.Equals(Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao.toInt())) throw new Exception("Necessário cancelar a liberação no servidor para poder editar o movimento.");
            // isEfetivado is used here as a condition, and a true result is turned into this
            // message.
            if (isEfetivado(selObject, false)) throw new Exception("Movimento já efetivado.");
            if (selObject.Operacao.Codigo.isZero()) throw new Exception("Não foi possível identificar a operação selecionada.");
            if (selObject.Cli_For.Codigo.isZero()) throw new Exception("Não foi possível identificar o cliente selecionado");
            if (selObject.Vendedor.Codigo.isZero()) throw new Exception("Não foi possível identificar o funcionário selecionado.");
            // The customer's UF is needed to work out taxes for the imported items.
            if (selObject.Cli_For.UF.isEmpty()) throw new Exception("Cliente não possui UF, portanto não é possível determinar os impostos");
            // A new movement (empty Ide) tied to a table checks that the table is still open. The
            // receiving-mode rule is checked only when that branch is not taken.
            if (selObject.Ide.isEmpty() && selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty()) validMesaEmAberto(selObject.Movimento_Mesa.Mesa, selObject);
            else if (selObject.ModoRecebimento) throw new ExceptionFP("Modo recebeimento ativado, não é permitido executar essa função.");
        }

        /// <summary>
        /// True as soon as any movement references the person as customer or supplier.
        /// </summary>
        public static bool valExisteMovByCliente (Guid ide) {
            var dao = new MovimentoRepository();
            return dao.Get(i => i.Cli_For__Ide.Equals(ide)).Any();
        }

        /// <summary>
        /// True when any movement uses the operation code.
        /// </summary>
        public static bool valExisteMovByOperacao(int codigo) {
            var dao = new MovimentoRepository();
            return dao.Get(i => i.Operacao__Codigo == codigo).Any();
        }

        /// <summary>
        /// True when a movement that is not deleted belongs to the given delivery run (romaneio).
        /// </summary>
        public static bool valExistsRomaneio(Guid ideRomaneio) {
            // Builds a parameterized query: Romaneio__Ide equals ideRomaneio (uniqueidentifier)
            // and Status differs from Apagado (int). Each parameter is named through SqlFilter.get
            // so it matches the placeholder in the where text.
            var db = new DAL.MovimentoDAL();
            db.where = $"({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Romaneio__Ide)}) AND ({DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<System.Data.SqlClient.SqlParameter>() {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Romaneio__Ide), System.Data.SqlDbType.UniqueIdentifier, ideRomaneio),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// Seller-level movements are checked first. Product-level movements linked to the employee
        /// are queried only when none are found.
        /// </summary>
        public static bool valExisteMovByFuncionario(Funcionario func) {
            var dao = new MovimentoRepository();
            var retorno =  dao.Get(i => i.Vendedor__Ide == func.Ide).Any();
            if (!retorno) retorno = Movimento_ProdutoBLL.valExisteMovProdByFuncionario(func);

            return retorno;
        }

        /// <summary>
        /// Shared precondition for actions on a saved movement: an Ide, a Sequencia outside bridge
        /// mode and a chosen customer.
        /// </summary>
        public static void isSaveMovimento (Movimento obj) {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Encontre ou grave uma Saída antes");
            if (obj.Sequencia.isZero() && !Login.get.ModoBridge) throw new ExceptionFP("Sequencia é obrigatório fora do modo Bridge");
            if (obj.Cli_For.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Escolha um cliente/fornecedor antes");
        }



        /// <summary>
        /// Runs the save precondition, then the basic exchange rules, then the editable check, so
        /// an unsaved movement is reported first.
        /// </summary>
        public static void isValidTroca(Movimento obj) {
            isSaveMovimento(obj);
            isValidTrocaBasic(obj);
            if (obj.isNotEditable) throw new ExceptionFP("Movimento já efetivado.");
        }

        public static void isValidTrocaBasic(Movimento obj) {
            if (obj.ModoRecebimento) throw new ExceptionFP("Movimento em modo recebimento.");
            // Throws only when the operation has neither stock nor financial effect; one of the
            // two is enough to pass.
            if (obj.Operacao.Estoque.IsFalse() && obj.Operacao.Financeiro.IsFalse()) throw new ExceptionFP("Operação para troca precisa de Financeiro e Estoque.");
        }

        /// <summary>
        /// apagarmov selects between the delete rules and the edit rules. The edit branch is the
        /// same lock as validOperacaoBloqueadaModoBridge, without bypass, plus the pending-release
        /// rule.
        /// </summary>
        public static void isValidOperacoesBridge(Movimento o, bool apagarmov = false) {
            if (apagarmov) {
                if (Login.get.BridgeOn) throw new ExceptionFP("Não é possível apagar o movimento utilizando o modo Bridge");
                // Movements with TEF card-transaction data cannot be deleted.
                if (Movimento_FinanceiroBLL.valExisteTEF(o)) throw new ExceptionFP("Não é possível apagar o movimento que possui dados de operações TEF");
            }
            else {
                // Movimento efetivado no modo Server só pode alterar se estiver marcado com liberar para alterar, no modo bridge
                if (o.Status.Equals((int)Registro.Status.Ativo) && Login.get.ModoBridge.IsFalse() && (Login.get.BridgeServer && !o.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao))) throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
                if (Login.get.ModoBridge && o.Liberar_Movimento.Equals((int)Entity.Movimento.LIBERAR_MOVIMENTO.Pendente_Emissao)) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            }
        }

        /// <summary>
        /// Loads each movement in list order through get, one call per Ide, so the result matches
        /// the input order.
        /// </summary>
        public static List<Movimento> listMovimentosToEtiquetaEntrega (List<Guid> ides) {
            var listMovs = new List<Movimento>();
            foreach (var ide in ides) {
                // IndexOf is zero-based and finds the first match, so three ides show 0, 1 and 2
                // de 3, and a repeated Ide repeats the first position.
                if (DXSplashScreen.IsActive) DXSplashScreen.SetState($"{"Carregando movimentos para impressão de etiquetas: "} {ides.IndexOf(ide)} de {ides.Count}");
                listMovs.Add(get(ide));
            }
            return listMovs;
        }

        /// <summary>
        /// Checks before opening a simplified exchange. skipValidPermissao skips only the screen
        /// permission. Both the return operation and the original movement's operation need stock
        /// or financial effect.
        /// </summary>
        public static void isValidOpenTroca(Movimento objOriginal, Operacao operacaoDev, bool skipValidPermissao) {
            isValidOperacoesBridge(objOriginal, false);
            if(!skipValidPermissao) CommonBLL.valPermissao(Tela.Troca_Simplificada, Tipo.Permitir);
            if (operacaoDev.Codigo.isZero()) throw new ExceptionFP("Operação de devolução não configurada");
            if (operacaoDev.Estoque.IsFalse() && operacaoDev.Financeiro.IsFalse()) throw new ExceptionFP("Operação para troca precisa de Financeiro e Estoque.");
            if (objOriginal.Operacao.Estoque.IsFalse() && objOriginal.Operacao.Financeiro.IsFalse()) throw new ExceptionFP("Operação para troca precisa de Financeiro e Estoque.");
        }

        /// <summary>
        /// Checks adding a credit payment. Customer code 1 skips the balance check. Otherwise the
        /// credit already used on active entries plus valorCredito must not exceed the server
        /// balance; for example, 60 used plus 50 new against 100 available throws.
        /// </summary>
        internal static void isValidRecebCredito(Movimento mov, decimal valorCredito) {
            if (mov.Operacao.Financeiro.IsFalse()) throw new ExceptionFP("Operação selecionada não permite movimentação financeira");
            if (valorCredito <= 0) throw new ExceptionFP("Valor de crédito inválido");
            if (!mov.Cli_For.Codigo.Equals(1)) {
                var creditoExistente = Financeiro_ContaBLL.getTotalCreditoServer(mov.Cli_For, true);
                var utilizaCredito = mov.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Entity.Movimento_Financeiro.TIPO.Credito.toStringDescription())).Sum(i => i.Valor) + valorCredito;
                if (utilizaCredito > creditoExistente) throw new ExceptionFP("Saldo insuficiente");
            }
        }

        /// <summary>
        /// Editing needs exactly one selected order; zero or several both throw.
        /// </summary>
        public static void validEditPedido(List<Movimento> listPedidosSelecionadosForDelivery) {
            if (listPedidosSelecionadosForDelivery.Count.IsNotEqual(1)) throw new ExceptionFP("Selecione apenas um registro.");
        }
    }
}
