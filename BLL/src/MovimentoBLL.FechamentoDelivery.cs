/*
 * Closes sales and moves orders through delivery. fechamentoVenda sends a finished sale to one of
 * four paths, chosen by permission and the PDV's delivery stock mode: a plain save, a stock
 * adjustment, full effectuation, or exchange handling. concluiRecebimentoGourmetTransaction takes
 * payment for a gourmet table inside one DbHelper transaction and can split the table first; on
 * failure it rolls back and resets the movement's in-memory effectuation fields.
 * setMovimentoAsDeliveryTransaction turns a movement into a delivery by removing couvert, setting
 * the fee and setting the first status. updateDeliveryStatus writes the status and then adds a
 * status log entry. The methods share Login.get (user, PDV, gourmet config, cash session) and the
 * DbHelper.get transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ApiCcmPedido;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Entity.Enumerators.EstoqueEnumerators;
using Util.Extensions;
using Util.Exceptions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        #region fechamentoVenda
        /// <summary>
        /// Returns false, changing nothing, when the operation is financial and part of the sale is
        /// still unpaid, for example 10.00 left to receive; every other path returns true once its
        /// work is done.
        /// </summary>
        public static bool fechamentoVenda(Movimento movimento, Movimento_Financeiro.TIPO troco, bool verificaEstoque)
        {
            if (movimento.Operacao.Financeiro && movimento.getValorRestanteVenda.isGreaterThanZero())
                return false;

            // Movements that contain more than exchanged items take the normal closing path;
            // movements made only of an exchange go to the else branch.
            if (movimento.isNotOnlyTroca())
            {
                // No cash session, or one with an empty Ide, keeps whatever session the movement already holds.
                if (Login.get.CaixaMov != null && Login.get.CaixaMov.Ide.isNotEmpty()) movimento.Caixa_MovIde = Login.get.CaixaMov.Ide;

                //Salvando o movimento para gerar a Sequencia antes do lançamento da Nota Fiscal rallenor
                saveOnlyMovimentoWithGenSeq(movimento);

                //quando tiver venda bloqueada no modo gourmet e tbm delivery no android, é necessario salvar a venda, pq o android ja lança o movimento como efetivado
                if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteEfetivarFinanceiroMovimento, Tipo._Obrigatorio) ||
                    movimento.isDelivery() && Login.get.PDV.TipoBaixaEstoqueDelivery.Equals(TipoBaixaEstoqueDelivery.NA_SAIDA_DO_MOVIMENTO.toInt()))
                    save(movimento, false);
                else if (movimento.isDelivery() && Login.get.PDV.TipoBaixaEstoqueDelivery.Equals(TipoBaixaEstoqueDelivery.NA_FINALIDADE_DELIVERY.toInt()))
                    inventoryAdjustmentProdutos(movimento, verificaEstoque);
                else
                    efetivarSaidaTransaction(movimento, troco, verificaEstoque);
            }
            else
            {
                //valida se esta com a permissao de receber movimento,
                //para fechar a venda e gerar a transacao com o troco, se tiver, zerando o restante a receber do movimento original;
                if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteEfetivarFinanceiroMovimento, Tipo._Obrigatorio))
                    throw new ExceptionFP("Não permite devolver itens sem a permissão de receber movimento.");

                // An exchange-only movement is closed by generating the exchange with the chosen
                // change type, after the permission check above.
                efetivarGenerateTroca(movimento, troco);
            }
            return true;
        }
        #endregion fechamentoVenda

        #region validPagamentoTEF
        /// <summary>
        /// Card payments can produce change only up to the cash received. Change is the TEF amount
        /// minus what is still due. For example, 80 due and 100 on TEF gives 20 change, which
        /// throws if Recebido_Dinheiro is 15.
        /// </summary>
        public static void validPagamentoTEF(Movimento mov, decimal valorTEF)
        {
            decimal troco = valorTEF - mov.getValorRestanteVenda;
            if (troco > mov.Recebido_Dinheiro)
                throw new ExceptionFP("Operação TEF e com troco maior que o dinheiro");
        }
        #endregion validPagamentoTEF

        #region aplicaDescontoVenda
        /// <summary>
        /// With desconto true, the discount is validated before Total_Desconto is assigned, so a
        /// rejected value leaves the movement untouched, and it is then spread over the items. With
        /// desconto false, the value is treated as an extra charge.
        /// </summary>
        public static void aplicaDescontoVenda(Movimento selMov, decimal descontoValor, decimal valorFinal, decimal valorPerc, bool desconto)
        {
            if (desconto)
            {
                validDiluirDesconto(selMov, valorPerc, descontoValor);
                selMov.Total_Desconto = descontoValor;
                diluirDesconto(selMov, valorPerc, descontoValor);
            }
            else
            {
                // Stored as an absolute value, so an input of -5 becomes 5 in Valor_Outro, which
                // calcFreteItens then spreads over the items.
                selMov.Valor_Outro = Math.Abs(descontoValor);
                calcFreteItens(selMov);
            }
        }
        #endregion aplicaDescontoVenda

        #region concluiRecebimentoGourmetTransaction
        /// <summary>
        /// selObject is passed by ref because, after a split, it is replaced with the saved copy,
        /// and the caller sees that copy. Split handling runs in two stages: the split movement is
        /// created before payment, and the original table is cleaned up after it.
        /// </summary>
        public static void concluiRecebimentoGourmetTransaction(Movimento selMovimento, ref Movimento movDesmembrado, ref Movimento selObject,
                                                                List<Guid> linhasADesmembrar, bool desmembrMesaAtivo, bool trocoViraCredito,
                                                                bool verificarEstoque)
        {
            try
            {
                // Runs before the transaction is opened.
                isValidConcluirRecebimentosGourmet(selMovimento, selObject);

                DbHelper.get.BeginTransaction();

                //Abertura de caixa por usuario, validar apenas na efetivação das vendas (faturamento de venda)
                Financeiro_Caixa_Mov caixaMov = Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide);

                // An empty Ide means the user has no open cash session. The throw goes through the
                // catch below, which rolls back and resets the movement.
                if (caixaMov.Ide.isEmpty())
                    throw new ExceptionFP("É necessário abrir o caixa do usuário para efetuar o recebimento de vendas");

                // The cash session is attached before efetivarSaida so that the payment entries
                // generated there point to it.
                selMovimento.Caixa = caixaMov.CaixaObj;
                selMovimento.Caixa_MovIde = caixaMov.Ide;

                //Desmembrar quando a opção estiver ativa
                if (desmembrMesaAtivo)
                {
                    //Criando o movimento desmembrado para poder gerar o financeiro corretamente e também gerar a sequencia do mesmo
                    save(selMovimento, true);

                    //voltando o ideMov pq qdo é criado o movimento desmembr. o ele limpa o ide e financeiro do mov.orginal
                    Guid ideMov = selMovimento.Ide;
                    selMovimento.FinanceiroOnlyAtivos.ForEach(i => i.Movimento__Ide = ideMov);
                    // The returned object replaces the split movement's table data.
                    movDesmembrado.Movimento_Mesa = Movimento_MesaBLL.save(movDesmembrado.Movimento_Mesa);

                    LogBLL.save(Tipo.Gravar, "O funcionário " + Login.get.User.Nome +
                        " desmembrou a Ide " + selObject.Ide + " para a sequência " + selMovimento.Sequencia, Tela.Modulo_Gourmet);
                }

                //Gerar o financeiro (condicao de pagamento) para poder gerar o valor de troco da venda
                Movimento_Financeiro.TIPO troco = trocoViraCredito ? Movimento_Financeiro.TIPO.VIRA_CREDITO_CLIENTE : Movimento_Financeiro.TIPO.SAIDA_TROCO_VENDA;
                // Runs inside the transaction opened above, so a failure here undoes the split
                // save as well.
                efetivarSaida(selMovimento, troco, verificarEstoque);

                //Eniva o log para o servidor para abertura da gaveta no caixa (SE TIVER NO CAIXA(USUARIO) - OPC_ABRIR_GAVETA)
                LogBLL.save(Tipo.Permitir, "Gaveta Aberta.", Tela.Permite_Abrir_Gaveta_PDV, Login.get.User);

                //Aciona gaveta do usuário na estação de gourmet
                WinSpool.Driver.AcionaGavetaNF();

                // The original table is trimmed only after payment succeeds; if anything before
                // the commit fails, the rollback keeps its items and headcount in the database.
                if (desmembrMesaAtivo)
                {
                    //limpando do movimento original os itens desmembrados.
                    limpaItensDesmembrados(selObject, linhasADesmembrar);

                    //Removendo as pessoas desmembradas da mesa do mov.original
                    removePessoasDesmembradas(selObject, movDesmembrado);

                    // The table record is saved before the movement, and the saved movement is
                    // handed back to the caller through the ref parameter.
                    selObject.Movimento_Mesa = Movimento_MesaBLL.save(selObject.Movimento_Mesa);
                    selObject = save(selObject, true);
                }

                DbHelper.get.Commit();
            }
            catch
            {
                // The rollback only undoes database writes. desefetivarSelMov then clears the
                // effectuation fields efetivarSaida may have set on the object, and the bare throw
                // rethrows the original exception.
                DbHelper.get.Rollback();
                desefetivarSelMov(selMovimento);
                throw;
            }
        }

        /// <summary>
        /// Each Ide is looked up among the entry/exit products. An Ide that is not found passes a
        /// new empty Movimento_Produto to cancelaItem instead of null. Items are cancelled with
        /// type DESMEMBRAMENTO under a copy of the logged user.
        /// </summary>
        private static void limpaItensDesmembrados(Movimento selObject, List<Guid> linhasADesmembrar)
        {
            foreach (Guid itemIde in linhasADesmembrar)
            {
                Movimento_Produto itemMDesm = selObject.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Ide.Equals(itemIde)) ?? new Movimento_Produto();
                cancelaItem(selObject, itemMDesm, Login.get.copyUser, null, true, Movimento_Produto.TIPO.DESMEMBRAMENTO);
            }
        }

        /// <summary>
        /// Subtracts the split table's headcount only when the original has more than one person.
        /// For example, 4 people with 1 split off leaves 3, while a table of 1 is left unchanged.
        /// </summary>
        private static void removePessoasDesmembradas(Movimento selObject, Movimento movDesmembrado)
        {
            if (selObject.Movimento_Mesa.Qtde_Pessoas > 1)
                selObject.Movimento_Mesa.Qtde_Pessoas -= movDesmembrado.Movimento_Mesa.Qtde_Pessoas;
        }

        /// <summary>
        /// Resets the effectuation fields to the sentinel date 1900-01-01, false and an empty
        /// Funcionario.
        /// </summary>
        private static void desefetivarSelMov(Movimento selMovimento)
        {
            selMovimento.Data_Alteracao = new DateTime(1900, 01, 01);
            selMovimento.Efetivado = false;
            selMovimento.Efetivado_Data = new DateTime(1900, 01, 01);
            selMovimento.Funcionario_Efetivacao = new Funcionario();

            #region Setando financeiro, caso o movimento tenha
            // The financial fields are copied from the general fields just reset above, so they
            // also become false, 1900-01-01 and an empty Funcionario.
            if (selMovimento.Operacao.Financeiro)
            {
                selMovimento.EfetivadoFinanceiro = selMovimento.Efetivado;
                selMovimento.EfetivadoFinanceiroData = selMovimento.Efetivado_Data;
                selMovimento.Funcionario_Efetivacao_Financeiro = selMovimento.Funcionario_Efetivacao;
            }
            #endregion

            #region Setando estoque, caso o movimento tenha
            if (selMovimento.Operacao.Estoque)
            {
                // Each entry/exit product's effectuation data is reset through
                // setaDadosDeEfetivacao, with both flags true.
                foreach (Movimento_Produto mp in selMovimento.ProdutosOnlyEntradaSaida)
                    Movimento_ProdutoBLL.setaDadosDeEfetivacao(mp, true, true);
            }
            #endregion
        }
        #endregion concluiRecebimentoGourmetTransaction

        #region setMovimentoAsDeliveryTransaction
        /// <summary>
        /// The area check applies when either the gourmet config or the PDV charges the fee by
        /// delivery area. A null config skips its own checks.
        /// </summary>
        private static void validSetMovimentoAsDelivery(Movimento mov)
        {
            bool fazValidAreaEntrega = (Login.get.Gourmet != null && Login.get.Gourmet.Tipo_Cobranca_Taxa_Entrega.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.AREA_ENTREGA.toInt())) ||
                   (Login.get.PDV != null && Login.get.PDV.TipoCobrancaTaxaEntrega.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.AREA_ENTREGA.toInt()));

            // Throws when delivery is switched off on any config that exists, even if the other
            // one has it on.
            if ((Login.get.Gourmet != null && !Login.get.Gourmet.Delivery_Ativo) || (Login.get.PDV != null && !Login.get.PDV.AtivarDelivery))
                throw new ExceptionFP("O modo delivery está desativado");

            if (fazValidAreaEntrega)
                Cli_ForBLL.validAreaEntregaToAddCliente(mov, mov.Cli_For, true);
        }

        /// <summary>
        /// FIXO takes the login's fee, AREA_ENTREGA prices by the customer address, INPUT uses the
        /// caller's value, and any other type sets the fee to 0. The freight is then marked CIF,
        /// spread over the items, the totals are recalculated, and the movement is saved.
        /// </summary>
        public static void setTaxaDelivery(Movimento movimento, Gourmet_Config.COBRANCA_TAXA_ENTREGA tipoCobranca, decimal inputValorSolicitado = 0m)
        {
            if (tipoCobranca.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.FIXO))
                movimento.Valor_Frete = Login.get.getValorTaxaEntrega();
            else if (tipoCobranca.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.AREA_ENTREGA))
                movimento.Valor_Frete = AreaEntregaBLL.getValorByEndereco(movimento);
            else if (tipoCobranca.Equals(Gourmet_Config.COBRANCA_TAXA_ENTREGA.INPUT))
                movimento.Valor_Frete = inputValorSolicitado;
            else
                movimento.Valor_Frete = 0m;

            movimento.Frete_Tipo = Movimento.TIPO_FRETE.CIF.toInt();

            // The freight is spread to the items before calcTotais, so the recalculated totals
            // include it.
            calcFreteItens(movimento);
            movimento.calcTotais();
            save(movimento, true);
        }

        /// <summary>
        /// Validation and courier setup run before BeginTransaction, so a disabled-delivery or area
        /// error never opens a transaction.
        /// </summary>
        public static void setMovimentoAsDeliveryTransaction(Movimento o, Gourmet_Config.COBRANCA_TAXA_ENTREGA tipoCobranca, decimal inputValorSolicitado)
        {
            try
            {
                validSetMovimentoAsDelivery(o);
                o.setarDadosDeEntregadorPelaFilial();

                DbHelper.get.BeginTransaction();

                removeCouvert(o);

                setTaxaDelivery(o, tipoCobranca, inputValorSolicitado);
                // CcmPedido and iFood orders start as F_ENTREGA_INSERIDO_NOVO; every other
                // movement starts as F_ENTREGA_EM_ABERTO.
                updateDeliveryStatus(o, ((o.isCcmPedido() || o.isIfood()) ? Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_INSERIDO_NOVO : Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_EM_ABERTO));

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Each couvert item is cancelled with type COUVERT_CANCELADO and attributed to
        /// Login.get.Garcom.
        /// </summary>
        private static void removeCouvert(Movimento movimento)
        {
            foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida.Where(i => i.Produto.Produto_Couvert))
                cancelaItem(movimento, item, Login.get.Garcom, null, true, Movimento_Produto.TIPO.COUVERT_CANCELADO);
        }
        #endregion setMovimentoAsDeliveryTransaction

        #region updateDeliveryStatus
        /// <summary>
        /// Returns true when the delivery has no movement whose status is other than
        /// F_ENTREGA_SAIUENTREGA or F_ENTREGA_ENTREGUE, ignoring the listed Ides. For example, one
        /// delivered movement plus one open movement returns false, unless the open one is in
        /// listIdeMovIgnorados.
        /// </summary>
        public static bool checkNotExistMovimentoInDelivery(Delivery delivery, List<Guid> listIdeMovIgnorados = null)
        {
            MovimentoDAL db = new MovimentoDAL();

            List<int> listaStatus = new List<int>
            {
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_SAIUENTREGA.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_ENTREGUE.toInt()
            };

            // The delivery Ide goes in as a SQL parameter; the two status codes are placed in the
            // NOT IN clause by notInForInt.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Delivery__Ide) + ") AND (" + SqlFilter.notInForInt(() => db.tbl.Delivery_Status, listaStatus) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Delivery__Ide), SqlDbType.UniqueIdentifier, delivery.Ide) };

            // A null or empty list adds no exclusion.
            if (listIdeMovIgnorados != null && listIdeMovIgnorados.Any())
                db.where += " AND (" + SqlFilter.notInForGuid(() => db.tbl.Ide, listIdeMovIgnorados) + ")";

            return db.notExists();
        }

        /// <summary>
        /// Updates only Delivery_Status and Delivery__Ide, and PendenteCcmPedido when it is set, on
        /// the row matching the movement's Ide, instead of saving the whole movement.
        /// </summary>
        public static void updateFieldsDelivery(Movimento movimento)
        {
            MovimentoDAL db = new MovimentoDAL();

            db.field = SqlFilter.equalOnlyField(() => db.tbl.Delivery_Status) + ", " +
                       SqlFilter.equalOnlyField(() => db.tbl.Delivery__Ide);

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Delivery_Status), SqlDbType.Int, movimento.Delivery_Status),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Delivery__Ide), SqlDbType.UniqueIdentifier, movimento.Delivery__Ide),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, movimento.Ide),
            };

            // PendenteCcmPedido is added to the update only when it is true; when it is false, the
            // stored column keeps its value.
            if (movimento.PendenteCcmPedido)
            {
                db.field += ", " + SqlFilter.equalOnlyField(() => db.tbl.PendenteCcmPedido);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.PendenteCcmPedido), SqlDbType.Bit, movimento.PendenteCcmPedido));
            }

            db.updateField();
        }

        /// <summary>
        /// Atualiza o pedido trazendo o update sobreposto(movimento pode ser uma classe desatualizado),
        /// recebe status para solicitar na api de delivery para atuaizar, 
        /// poder também gerar um novo status(log no banco de dados), somente se tiver preenchido o movimento recebido
        /// </summary>
        public static void updateDeliveryStatus(Movimento movimento, Movimento_Delivery_Status.DELIVERY_STATUS newStatus = Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_EM_ABERTO, bool onlySaveMovimento = true)
        {
            #region Status para api ifood
            // For iFood orders, reaching one of these statuses marks the new status log entry as
            // pending for the partner system.
            List<int> statusPendenteSistemaParceiro = new List<int>
            {
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_EM_ABERTO.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_IMPRESSO_CHAPA.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_CANCELAMENTO_SOLIC_CLIENTE.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_CANCELAMENTO_SOLIC_LOJA.toInt()
            };
            #endregion
            #region Status que precisa enviar para o Ccm
            // Statuses that CcmPedido orders must send to Ccm; PendenteCcmPedido is derived from
            // this list.
            List<int> statusPendenteIntegracaoCcm = new List<int>
            {
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_INSERIDO_NOVO.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_EM_ABERTO.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_CANCELAMENTO_SOLIC_CLIENTE.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_SAIUENTREGA.toInt()
            };
            #endregion
            // The status is assigned first so that the pending check reads the new value. For
            // example, a CcmPedido order moved to F_ENTREGA_SAIUENTREGA becomes pending, while one
            // moved to F_ENTREGA_ENTREGUE does not.
            movimento.Delivery_Status = newStatus.toInt();
            movimento.PendenteCcmPedido = movimento.isCcmPedido() && statusPendenteIntegracaoCcm.Contains(movimento.Delivery_Status);

            // With onlySaveMovimento true, only the delivery columns are written. Otherwise the
            // movement is reloaded from the database, except for F_ENTREGA_INSERIDO_NOVO, because
            // the passed object may be stale. The status is applied again after the reload, since
            // get returns the stored value, and then the whole movement is saved.
            if (onlySaveMovimento)
                updateFieldsDelivery(movimento);
            else
            {
                if (!newStatus.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.F_ENTREGA_INSERIDO_NOVO))
                    movimento = get(movimento.Ide);

                movimento.Delivery_Status = newStatus.toInt();
                save(movimento, true);
            }

            // Records the status change in the log. The pending flag is true only for iFood orders
            // whose new status is in the partner list above.
            Movimento_Delivery_StatusBLL.genNewDeliveryStatus(movimento.Ide, newStatus,
                movimento.isIfood() && statusPendenteSistemaParceiro.Contains(movimento.Delivery_Status));
        }
        #endregion updateDeliveryStatus
    }
}
