/*
 * Validates and saves delivery runs (entregas) and moves orders (Movimento) through delivery
 * statuses, with stricter transition rules for Ifood orders. The public "Transaction" methods
 * follow one pattern: validate the whole batch first, then begin a transaction on the shared
 * DbHelper, call the save and status-update helpers, and commit, or roll back and rethrow on any
 * error. A delivery is written through save, which fills in a missing Ide and then chooses insert
 * or update with an existence query. The static repository field db serves only the older
 * UnitOfWork paths. Cancellation zeroes the freight, recalculates totals, sets the cancelled
 * status and then closes, through baixaDeliveryIfNecessary, any delivery the order belonged to.
 */
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using static Entity.LayoutImpressao;
using static Entity.Movimento_Financeiro;
using static Entity.Movimento_Delivery_Status;
using static Entity.Configs.Gourmet_Config;

namespace BLL
{
    /// <summary>
    /// Every member is static, so the only state kept between calls is the db repository field; the
    /// login and DbHelper singletons are read from outside.
    /// </summary>
    public class DeliveryBLL
    {
        /// <summary>
        /// Checks the required fields in a fixed order and throws ExceptionFP for the first one
        /// that fails. The flags let callers skip checks: setEntregadorForPedidoTransaction skips
        /// the date because a run in preparation has none yet, and baixaDeliveryIfNecessary skips
        /// both the date and the movements check.
        /// </summary>
        public static void isValid(Entity.Delivery o, bool validMovOuProds = true, bool validData = true)
        {            
            if (o.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Não foi gerado identificador para a entrega");
            if (o.Entregador.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("O entregador é obrigatório");
            if (validData && o.Data.isDefaultDate())
                throw new ExceptionFP("Informe a data/hora da entrega");
            if (o.ResponsavelObj.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("O responsável pela entrega é obrigatório");
            // A delivery fails only when both lists are empty; either movements alone or products
            // alone are enough.
            if (validMovOuProds && o.Movimentos.isEmpty() && o.Movimento_Produtos.isEmpty())
                throw new ExceptionFP("Não há movimentos ou produtos para a entrega");
        }

        /// <summary>
        /// Rejects the whole batch if even one order is already cancelled or settled (CANCELADO or
        /// BAIXADO).
        /// </summary>
        private static void validSetEntregador(List<Movimento> listMovimentos)
        {
            // The statuses are converted with toInt because Movimento.Delivery_Status holds an
            // int, not the enum.
            List<int> listStatusNegados = new List<int> { DELIVERY_STATUS.CANCELADO.toInt(), DELIVERY_STATUS.BAIXADO.toInt() };

            if (listMovimentos.Any(i => listStatusNegados.Contains(i.Delivery_Status)))
                throw new ExceptionFP("Não é possível atribuir delivery para pedidos com o delivery cancelado ou baixado.");
        }

        /// <summary>
        /// Shared repository used by old_save, del, delAll and existeEntregaParaOFuncionario; the
        /// other methods build a new DeliveryDAL on every call.
        /// </summary>
        static DeliveryRepository db = new DeliveryRepository();

        /// <summary>
        /// Returns true when no Delivery row has obj.Ide. save relies on this result to choose
        /// between insert and update.
        /// </summary>
        public static bool valNotExists(Entity.Delivery obj)
        {
            DeliveryDAL db = new DeliveryDAL();
            // The Ide is bound as a UniqueIdentifier parameter, not written into the SQL text.
            db.where = @"(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            return db.xparam(
                SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, obj.Ide)
                ).notExists();
        }

        /// <summary>
        /// Batch guard that runs before any transaction starts. It fails on an empty selection and
        /// when the caller is in edit mode (isValidChangeStatusDelivery false). It allows
        /// SOLICITANDO_CANCELAR only for Ifood orders, and for any target other than NENHUM it
        /// applies the Ifood rules whenever the selection holds at least one Ifood order.
        /// </summary>
        public static void validActionsDelivery(List<Movimento> listPedidosSelecionadosForDelivery, DELIVERY_STATUS newStatus, bool isValidChangeStatusDelivery = true)
        {            
            if (listPedidosSelecionadosForDelivery.isEmpty())
                throw new ExceptionFP("Selecione ao menos um registro.");

            if (!isValidChangeStatusDelivery)
                throw new ExceptionFP("Não é possível alterar o delivery status de um pedido em modo de edição.");

            // Example: one Ifood order plus one counter order with target SOLICITANDO_CANCELAR
            // throws because of the counter order, even though the Ifood order alone would be
            // allowed.
            if (listPedidosSelecionadosForDelivery.Any(i => i.isNotIfood() && newStatus.Equals(DELIVERY_STATUS.SOLICITANDO_CANCELAR)))            
                throw new ExceptionFP(@"Somente pedidos Ifood devem ser colocados no status de ""Solicitando cancelar"".");
            
            // A target of NENHUM skips the Ifood transition rules entirely.
            if (!newStatus.Equals(DELIVERY_STATUS.NENHUM))
            {
                if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood()))
                    validPedidosIfood(listPedidosSelecionadosForDelivery, newStatus);
            }
        }

        /// <summary>
        /// Each rule scans the whole list and throws on the first Ifood order that breaks it, so
        /// non-Ifood orders in the list never trigger these errors. An order awaiting confirmation
        /// may go only to EM_PREPARACAO or SOLICITANDO_CANCELAR. An order awaiting cancellation may
        /// go only to CANCELADO or EM_PREPARACAO. An order already requesting cancellation may not
        /// change at all. A pickup order in preparation may go only to SOLICITANDO_CANCELAR or
        /// PREPARACAO. Orders awaiting pickup or out for delivery may go only to
        /// SOLICITANDO_CANCELAR or BAIXADO.
        /// </summary>
        public static void validPedidosIfood(List<Movimento> listPedidosSelecionadosForDelivery, DELIVERY_STATUS newStatus)
        {
            // BAIXADO is restricted further by the last rule. Example: an Ifood delivery order
            // (not pickup) in preparation with target BAIXADO passes every earlier check, but is
            // rejected because it is neither out for delivery nor awaiting pickup.
            List<DELIVERY_STATUS> statusPosPreparacao = new List<DELIVERY_STATUS> { DELIVERY_STATUS.EM_PREPARACAO, DELIVERY_STATUS.SOLICITANDO_CANCELAR },
                statusPosCancelamento = new List<DELIVERY_STATUS> { DELIVERY_STATUS.CANCELADO, DELIVERY_STATUS.EM_PREPARACAO },
                statusRetiradaProntoOuCancelamento = new List<DELIVERY_STATUS> { DELIVERY_STATUS.SOLICITANDO_CANCELAR, DELIVERY_STATUS.PREPARACAO }, 
                statusFinal = new List<DELIVERY_STATUS> { DELIVERY_STATUS.SOLICITANDO_CANCELAR, DELIVERY_STATUS.BAIXADO };

            //Seja para entrega, para retirada na loja, esperando ajuste na loja ou 
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isAguardandoConfirmacao() && !statusPosPreparacao.Contains(newStatus)))
                throw new ExceptionFP(@"Pedidos Ifood em espera devem ser colocados no status de ""Em preparação"" ou ""Solicitando cancelar"".");
            
            //Nesse status só é possivel alterar para mesmo status que ira atualizar o delivery na Ifood, ou cancelado
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isAguardandoCancelamento() && !statusPosCancelamento.Contains(newStatus)))
                throw new ExceptionFP($@"Pedidos do Ifood aguardando cancelamento só podem ser cancelados.");

            //Esse status só pode ser alterado internamente apartir do evento requerido pelo Ifood
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isSolicitandoCancelamento()))
                throw new ExceptionFP($@"Pedidos do Ifood solicitando cancelamento não podem ter seu status alterado.");

            //Seja para delivery ou para retirada, primeiro esses pedidos vão pro status de PSPLocal.EM_PREPARACAO
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isPreparacao() && i.RetiradaLoja && !statusRetiradaProntoOuCancelamento.Contains(newStatus)))
                throw new ExceptionFP(@"Pedidos do Ifood para retirada que estão em preparação só podem ser colocados em ""Pronto para retirada"".");

            //Esse é um status final onde só é possivel baixar o pedido, mas esperando primeiro o Ifood
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isAguardandoRetirada() && !statusFinal.Contains(newStatus)))
                throw new ExceptionFP($@"Pedidos do Ifood aguardando retirada só podem ser baixados ou cancelados.");

            //Esse é um status final onde só é possivel baixar o pedido, mas esperando primeiro o Ifood
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && i.isSaiuPraEntrega() && !statusFinal.Contains(newStatus)))
                throw new ExceptionFP($@"Pedidos do Ifood que sairam para entrega ou estão aguardando retirada só podem ser baixados ou cancelados.");            
            
            //Esse é um status onde o pedido do Ifood só chega quando o Ifood dá baixa primeiro no pedido, caso contrario, nada acontece.
            if (listPedidosSelecionadosForDelivery.Any(i => i.isIfood() && newStatus.Equals(DELIVERY_STATUS.BAIXADO)
                                                  && !i.isSaiuPraEntrega() && !i.isAguardandoRetirada()))
                throw new ExceptionFP(@"Só é possivel dar baixa em pedidos do Ifood que estejam como ""Aguardando retirada"" ou ""Saiu para entrega"".");
        }

        /// <summary>
        /// The activation flag is checked only when a PDV is logged in; with no PDV this check
        /// passes. Both failures throw a plain Exception, not ExceptionFP.
        /// </summary>
        public static void validDeliveryPdv(Movimento movimento, bool validMovimentoAtual = true)
        {
            if (Login.get.PDV != null && !Login.get.PDV.AtivarDelivery)
                throw new Exception("Delivery não está ativo.");
            if (validMovimentoAtual && movimento.Ide.isEmpty())
                throw new Exception("Não foi possível identificar o movimento selecionado.");
        }

        public static void validAlterarStatusDelivery(Movimento movimento, bool validEfetivado = true)
        {
            // Reloads the order by Ide, so the checks use the stored status and not the caller's
            // possibly stale copy.
            Movimento model = MovimentoBLL.getOnlyMovimentoMesmoApagado(movimento.Ide);
            if (model.isCancelado())
                throw new ExceptionFP("Delivery já cancelado.");
            if (model.isBaixado())
                throw new ExceptionFP("Delivery já baixado.");
            if (model.isNotDelivery())
                throw new ExceptionFP("O pedido não está marcado para delivery.");
            // The desefetivado check applies only when validEfetivado is true;
            // setNewDeliveryStatusTransaction passes false, so it still updates such orders. The
            // message uses the caller's Sequencia, not the reloaded one.
            if (model.Desefetivado && validEfetivado)
                throw new ExceptionFP(string.Format("O movimento {0} já está desefetivado", movimento.Sequencia));
        }

        private static void validPreparacao(Movimento movimento)
        {
            // Reloads before checking so the status tested is the stored one; confirmPreparacao
            // calls this before each update.
            Movimento model = MovimentoBLL.getOnlyMovimentoMesmoApagado(movimento.Ide);
            validStatusFinais(model);
            // After the final-status checks, this rejects orders already ready for delivery or
            // already out, so preparation cannot be confirmed twice.
            if (model.isProntoPraEntrega())
                throw new ExceptionFP(string.Format("O movimento {0} já foi preparado", model.Sequencia));
            else if (model.isSaiuPraEntrega())
                throw new ExceptionFP(string.Format("O movimento {0} já saiu para entrega", model.Sequencia));
        }

        public static void validDespacharDelivery(Movimento movimento)
        {
            // Applies only the final-status checks; unlike validPreparacao, an order already ready
            // or out for delivery passes.
            Movimento model = MovimentoBLL.getOnlyMovimentoMesmoApagado(movimento.Ide);
            validStatusFinais(model);
        }

        private static void validStatusFinais(Movimento movimento)
        {
            // The else-if chain reports only the first matching condition, checked in the order:
            // not delivery, settled, cancelled.
            if (movimento.isNotDelivery())
                throw new ExceptionFP(string.Format("O movimento {0} não está marcado para delivery", movimento.Sequencia));
            else if (movimento.isBaixado())
                throw new ExceptionFP(string.Format("O movimento {0} já está baixado", movimento.Sequencia));
            else if (movimento.isCancelado())
                throw new ExceptionFP(string.Format("O movimento {0} está com a entrega cancelada", movimento.Sequencia));            
        }

        public static void save(Entity.Delivery obj, bool validMovOuProds = true, bool validData = true)
        {
            try
            {
                // The Ide is filled in before validation so isValid's empty-Ide check passes for
                // new deliveries and valNotExists has a key to look up.
                obj.Ide = obj.Ide.genGuidIfEmpty();
                // When the login is a sync bridge, Data_Alteracao is kept as it came in instead of
                // being set to now.
                if (!Login.get.IsSyncBridge)
                    obj.Data_Alteracao = DateTime.Now;

                BLL.DeliveryBLL.isValid(obj, validMovOuProds, validData);

                DeliveryDAL db = new DeliveryDAL();
                // Existence is read in a separate query just before the write, so the
                // insert/update choice reflects the row as it is at that moment.
                if (valNotExists(obj))
                    db.insert(obj);
                else
                    db.update(obj);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same steps as save, but uses the repository with the caller's UnitOfWork context and
        /// commits the repository itself.
        /// </summary>
        [Obsolete("Passa a usar a rotina save sem utilizar o UnitOfWork Context")]
        public static void old_save(Entity.Delivery o, UnitOfWork unitOfWork, bool validMovOuProds = true)
        {
            try
            {
                if (o.Ide.Equals(Guid.Empty))
                    o.Ide = Guid.NewGuid();

                if (!Login.get.IsSyncBridge)
                    o.Data_Alteracao = DateTime.Now;

                BLL.DeliveryBLL.isValid(o, validMovOuProds, true);

                // A Find that returns null means the row is new, so Add is used; otherwise Update.
                if (db.Find(unitOfWork.Context, o.Ide) == null)
                    db.Add(o, unitOfWork.Context);
                else
                    db.Update(o, unitOfWork.Context);

                db.Commit();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the delivery and dispatches its orders in a single transaction, so a failure in
        /// either step rolls back both.
        /// </summary>
        public static void saveAndConfirmaEntregaTransaction(Entity.Delivery obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                // A run with no departure time gets the current time, which satisfies isValid's
                // date check in save.
                if (obj.Data.isDefaultDate())
                    obj.Data = DateTime.Now;

                BLL.DeliveryBLL.save(obj);
                // Runs after save, which has guaranteed obj.Ide is not empty, so
                // confirmSaidaParaEntrega's empty-Ide check does not fail.
                confirmSaidaParaEntrega(obj.Ide, obj.Movimentos);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves every delivery reference from one employee Ide to another, in both the responsible
        /// and the driver columns.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateResponsavel__Ide(ideAntigo, ideNovo);
            updateEntregador__Ide(ideAntigo, ideNovo);
        }

        public static void updateResponsavel__Ide(Guid ideAntigo, Guid ideNovo)
        {
            DeliveryDAL db = new DeliveryDAL();
            // field holds the SET part for the new value. The where clause matches the same column
            // under the parameter suffix "old", so the new value and the old value can both be
            // bound to one column name.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Responsavel__Ide) ?? "";
            db.where = @"(" + SqlFilter.equalOnlyField(() => db.tbl.Responsavel__Ide, "old") + @")";
            // Example: ideAntigo A and ideNovo B turn every row with Responsavel__Ide = A into B,
            // and rows with any other value stay as they are.
            db.xparam(
                SqlDbParameter.create(() => db.tbl.Responsavel__Ide, SqlDbType.UniqueIdentifier, ideNovo),              
                SqlDbParameter.create(() => db.tbl.Responsavel__Ide, "old", SqlDbType.UniqueIdentifier, ideAntigo)
            ).updateField();
        }

        public static void updateEntregador__Ide(Guid ideAntigo, Guid ideNovo)
        {
            DeliveryDAL db = new DeliveryDAL();
            // Same pattern as updateResponsavel__Ide, applied to the Entregador__Ide column.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Entregador__Ide) ?? "";
            db.where = @"(" + SqlFilter.equalOnlyField(() => db.tbl.Entregador__Ide, "old") + @")";
            db.xparam(
                SqlDbParameter.create(() => db.tbl.Entregador__Ide, SqlDbType.UniqueIdentifier, ideNovo),                
                SqlDbParameter.create(() => db.tbl.Entregador__Ide, "old", SqlDbType.UniqueIdentifier, ideAntigo)
            ).updateField();
        }

        /// <summary>
        /// Loads a single delivery together with its driver through the join, filtered by Ide.
        /// </summary>
        public static Entity.Delivery get(Guid ide)
        {
            try
            {
                DeliveryDAL db = new DeliveryDAL();
                db.select = db.tbl.selectJoinEntregador();
                db.join = db.tbl.joinEntregador();
                db.where = @"(" + SqlFilter.equal(() => db.tbl.Ide) + @")";
                return db.xparam(
                    SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, ide)
                ).getJoin();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// An open run for a driver is one with that driver, no return recorded (Retorno_Por__Ide
        /// bound to Guid.Empty) and Status not EXCLUIDO. setEntregadorForPedidoTransaction treats a
        /// result with an empty Ide as "no open run".
        /// </summary>
        public static Delivery getLastDeliveryEmAbertoFromEntregador(Funcionario entregador)
        {
            DeliveryDAL db = new DeliveryDAL();
            db.select = db.tbl.selectJoinEntregador();
            db.join = db.tbl.joinEntregador();
            db.where = $@"
                         {SqlFilter.equal(() => db.tbl.Entregador__Ide)} AND
                         {SqlFilter.equal(() => db.tbl.Retorno_Por__Ide)} AND 
                         {SqlFilter.notEqual(() => db.tbl.Status)}
                         ";
            return db.xparam(
                SqlDbParameter.create(() => db.tbl.Entregador__Ide, SqlDbType.UniqueIdentifier, entregador.Ide),
                SqlDbParameter.create(() => db.tbl.Retorno_Por__Ide, SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
                ).getJoin();
        }

        public static void del(Guid ide, UnitOfWork unitOfWork)
        {
            try
            {
                // Without the bridge the row is deleted; with the bridge it is kept and marked as
                // deleted.
                if (!Login.get.BridgeOn)
                    db.Delete(i => i.Ide.Equals(ide), unitOfWork.Context);
                else
                {
                    Entity.Delivery entity = BLL.DeliveryBLL.get(ide);
                    // The soft delete sets Status to EXCLUIDO, which also makes
                    // getLastDeliveryEmAbertoFromEntregador skip the run.
                    entity.Status = Util.Enumerators.Registro.Status.EXCLUIDO.toInt();
                    BLL.DeliveryBLL.old_save(entity, unitOfWork);
                }
                db.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void delAll()
        {
            // Removes the Delivery rows through the shared repository and then commits.
            db.Delete("Delivery", "Ide <> '" + Guid.Empty + "'");
            db.Commit();
        }

        #region Utils

        public static bool existeEntregaParaOFuncionario(Guid pk)
        {
            // Returns true if any delivery names pk as its driver.
            return db.Get(i => i.Entregador__Ide.Equals(pk)).Any();
        }

        #endregion

        /// <summary>
        /// Revisits each delivery the given orders are linked to, except exceptDelivery. When
        /// MovimentoBLL.checkNotExistMovimentoInDelivery returns true, the return is recorded (now,
        /// current user), so the run is no longer found as open. Otherwise its Data is reset to the
        /// default date.
        /// </summary>
        public static void baixaDeliveryIfNecessary(Delivery exceptDelivery, List<Movimento> listMovimentos)
        {
            // Grouping by Delivery yields one entry per distinct delivery, as compared by
            // Delivery's equality, before the exception is filtered out.
            List<Delivery> listDeliverys = listMovimentos.GroupBy(i => i.Delivery).Select(i => i.FirstOrDefault().Delivery).Where(i => !i.Ide.Equals(exceptDelivery.Ide)).ToList();
            // Removes duplicate order Ides so each order is passed once to the existence check.
            List<Guid> listMovIdes = listMovimentos.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault().Ide).ToList();

            if (listDeliverys.isEmpty())
                return;

            foreach (Delivery i in listDeliverys)
            {
                if (MovimentoBLL.checkNotExistMovimentoInDelivery(i, listMovIdes))
                {
                    i.Retorno_Data = DateTime.Now;
                    i.Retorno_PorObj = Login.get.copyUser;
                }
                else
                    i.Data = Tool.getDefaultDateTime();

                // Saved without the movements and date checks, because the run may now be empty or
                // its date has just been reset.
                save(i, false, false);
            }
        }

        /// <summary>
        /// Seta o entregador para o pedido que queira. E caso o <paramref name="setSaidaEntrega"></paramref> seja true, irá colocar os
        /// pedidos em saida de entrega.
        /// </summary>
        /// <param name="listMovimentos"></param>
        /// <param name="entregador"></param>
        /// <param name="setSaidaEntrega"></param>
        /// <param name="isValidChangeStatusDelivery"></param>
        public static void setEntregadorForPedidoTransaction(List<Movimento> listMovimentos, Funcionario entregador, bool setSaidaEntrega = false, bool isValidChangeStatusDelivery = true)
        {
            try
            {
                // The target passed to validation is the status that will actually be written:
                // EM_ENTREGA when dispatching now, PREPARACAO otherwise.
                validActionsDelivery(listMovimentos, setSaidaEntrega ? DELIVERY_STATUS.EM_ENTREGA : DELIVERY_STATUS.PREPARACAO, isValidChangeStatusDelivery);
                //Essa validação ta aqui por que ela é meio que independente de estar no validActionsDelivery
                validSetEntregador(listMovimentos);

                // Validation runs before the transaction begins, so a rejected batch never opens
                // one.
                DbHelper.get.BeginTransaction();

                //Também não pode passar a trazer a entrega da loja com o entregador, por que se não a entrega aparece e
                //é necessário desativar essa linha 
                Delivery deliveryEntregador = getLastDeliveryEmAbertoFromEntregador(entregador);

                // Reuses the driver's open run when one exists; otherwise a new run is built with
                // the logged-in user as responsible, and save gives it an Ide.
                if (deliveryEntregador.Ide.isEmpty())
                {
                    //O responsavel pela montagem da entrega diferente do pedido
                    deliveryEntregador = new Delivery { Entregador = entregador,  ResponsavelObj = Login.get.copyUser };
                }

                // The departure time is set only when dispatching and only if it is still unset,
                // so an open run keeps its first departure time.
                if (setSaidaEntrega && deliveryEntregador.Data.isDefaultDate())
                    deliveryEntregador.Data = DateTime.Now;

                // The orders are added before saving so the movements check in isValid passes; the
                // date check is off because a run in preparation has no date yet.
                deliveryEntregador.Movimentos.AddRange(listMovimentos);
                BLL.DeliveryBLL.save(deliveryEntregador, true, false);

                // Read once, before the loop, from the Gourmet configuration; with no Gourmet
                // config no ticket is printed.
                bool isImprRomaneio = Login.get.Gourmet != null && Login.get.Gourmet.ImprConferenciaDespacharDelivery;

                foreach (Movimento i in listMovimentos)
                {
                    i.Delivery = deliveryEntregador;
                    if (setSaidaEntrega)
                        MovimentoBLL.updateDeliveryStatus(i, DELIVERY_STATUS.EM_ENTREGA, true);
                    else
                        MovimentoBLL.updateDeliveryStatus(i, DELIVERY_STATUS.PREPARACAO, true);

                    // Reloads the order so the conference ticket shows the saved data. Printing
                    // happens inside the transaction, so a later rollback does not undo tickets
                    // already printed.
                    if (isImprRomaneio)
                        TicketBLL.printTermica_Ticket(MovimentoBLL.get(i.Ide), "", TIPO_IMPRESSAO_TICKET.CONFERENCIA); //Não precisa efetivar o delivery, por que mais acima ele está moldando os pedidos dessa conferência numa entrega.
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }            
        }

        public static void saveMovimentoForDeliveryTransaction(Movimento movimento, decimal valorDelivery)
        {
            try
            {
                // Runs before the transaction begins.
                movimento.setarDadosDeEntregadorPelaFilial();
                DbHelper.get.BeginTransaction();

                //Garante que o valor do delivery sempre será dinheiro
                MovimentoBLL.setTaxaDelivery(movimento, COBRANCA_TAXA_ENTREGA.IMPOSTO_EM_DINHEIRO, valorDelivery);
                // Order of steps: the cash delivery fee is set first, then PRONTO_PARA_ENTREGA,
                // then efetivarSaida with the DELIVERY financial type, all inside one transaction.
                MovimentoBLL.updateDeliveryStatus(movimento, DELIVERY_STATUS.PRONTO_PARA_ENTREGA, false);

                MovimentoBLL.efetivarSaida(movimento, Movimento_Financeiro.TIPO.DELIVERY, false);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void setNewDeliveryStatusTransaction(List<Movimento> listMovimentos, DELIVERY_STATUS newStatus, bool isValidChangeStatusDelivery = true)
        {
            try
            {
                validActionsDelivery(listMovimentos, newStatus, isValidChangeStatusDelivery);
                DbHelper.get.BeginTransaction();
                // Orders already at the target status are skipped, by comparing the int column
                // with newStatus.toInt(). ToList fixes the set of orders before the updates begin.
                foreach (Movimento i in listMovimentos.Where(i => !i.Delivery_Status.Equals(newStatus.toInt())).ToList())
                {
                    // Passes false so desefetivado orders can still change status; cancelled,
                    // settled and non-delivery orders are still rejected.
                    validAlterarStatusDelivery(i, false);
                    DELIVERY_STATUS statusMovimento = newStatus;
                    // Example: an Ifood order awaiting cancellation with target EM_PREPARACAO,
                    // which validPedidosIfood allows, is written as CANCELADO here.
                    if (i.isAguardandoCancelamento())
                        statusMovimento = DELIVERY_STATUS.CANCELADO;
                    MovimentoBLL.updateDeliveryStatus(i, statusMovimento, true);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Has no transaction of its own; setProntoPraEntregaTransaction wraps it. Pickup orders
        /// move to AGUARDANDO_RETIRADA and all others to PREPARACAO. Each order is validated just
        /// before its update, so a failure partway through leaves the earlier updates for the
        /// caller's rollback.
        /// </summary>
        public static void confirmPreparacao(List<Movimento> movs)
        {
            foreach (Movimento i in movs)
            {
                validPreparacao(i);

                MovimentoBLL.updateDeliveryStatus(i, i.RetiradaLoja ? DELIVERY_STATUS.AGUARDANDO_RETIRADA : DELIVERY_STATUS.PREPARACAO, true);
            }
        }

        public static void setProntoPraEntregaTransaction(List<Movimento> listMovimento, bool isValidChangeStatusDelivery = true)
        {
            try
            {
                // Validation uses PREPARACAO as the target even for pickup orders, which
                // confirmPreparacao actually moves to AGUARDANDO_RETIRADA.
                validActionsDelivery(listMovimento, DELIVERY_STATUS.PREPARACAO, isValidChangeStatusDelivery);
                DbHelper.get.BeginTransaction();

                confirmPreparacao(listMovimento);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Has no transaction of its own; saveAndConfirmaEntregaTransaction supplies one. Each
        /// order is checked, linked to the run by Delivery__Ide and moved to EM_ENTREGA.
        /// </summary>
        public static void confirmSaidaParaEntrega(Guid deliveryIde, List<Movimento> movs)
        {
            try
            {
                if (deliveryIde.isEmpty())
                    throw new ExceptionFP("Não foi informado o identificador da entrega para os movimentos.");

                foreach (Movimento i in movs)
                {
                    validDespacharDelivery(i);

                    i.Delivery__Ide = deliveryIde;
                    MovimentoBLL.updateDeliveryStatus(i, DELIVERY_STATUS.EM_ENTREGA, true);
                }
            }
            catch
            {
                // On failure, Delivery.Ide is cleared on every order in the list, including orders
                // handled before the error, and the exception is rethrown.
                movs.ForEach(i => i.Delivery.Ide = Guid.Empty);
                throw;
            }
        }

        #region Cancelar Movimento Delivery

        /// <summary>
        /// Called by cancelaDeliveryTransaction after cancelarTaxaDelivery. It checks the stored
        /// order with validEfetivado true, so desefetivado orders are rejected. It then zeroes the
        /// header freight, recalculates item freight and totals, sets CANCELADO, closes any linked
        /// run and writes a permission log.
        /// </summary>
        private static void cancelaDeliveryAndTaxa(Movimento movimento, Funcionario funcionario)
        {
            validAlterarStatusDelivery(movimento, true);

            movimento.Valor_Frete = 0;
            MovimentoBLL.calcFreteItens(movimento, false, false);
            movimento.calcTotais();

            //Já cancela o delivery e o pedido aqui
            MovimentoBLL.updateDeliveryStatus(movimento, DELIVERY_STATUS.CANCELADO, false);
            // Runs the run-closing step for this one order, so a run left without orders gets its
            // return recorded.
            BLL.DeliveryBLL.baixaDeliveryIfNecessary(new Delivery(), new List<Movimento> { movimento });

            BLL.LogBLL.save(Tipo.Permitir, Tela.Cancelar_Delivery.logPermitiu("Cancelou delivery do movimento " + movimento.getSeqOrIde), Tela.Cancelar_Delivery, funcionario, movimento.Ide);
        }

        public static void cancelaDeliverySemCancelarTaxa(Movimento movimento, bool pendenteCancelarIfood)
        {
            // Only an Ifood order with pendenteCancelarIfood goes to SOLICITANDO_CANCELAR; every
            // other case goes to CANCELADO. The freight is kept and nothing is logged here.
            DELIVERY_STATUS newDelStatus = movimento.isIfood() && pendenteCancelarIfood ? DELIVERY_STATUS.SOLICITANDO_CANCELAR : DELIVERY_STATUS.CANCELADO;

            //Já cancela o delivery e o pedido aqui
            MovimentoBLL.updateDeliveryStatus(movimento, newDelStatus, true);
            BLL.DeliveryBLL.baixaDeliveryIfNecessary(new Delivery(), new List<Movimento>() { movimento });
        }

        /// <summary>
        /// Each order is reloaded and cancelled in its own transaction, so a failure stops the loop
        /// but earlier cancellations stay committed.
        /// </summary>
        public static void cancelListDeliveryTransaction(List<Movimento> movs, Funcionario funcionario)
        {
            foreach(Movimento i in movs)
            {
                // Updates the splash screen text so progress is shown for each order.
                Entity.Common.setSplashScreenState($@"Cancelando movimento {i.Sequencia}");
                Movimento mov = MovimentoBLL.getMovimentoLightToGourmet(i.Ide, true);
                cancelaDeliveryTransaction(ref mov, funcionario);
            }            
        }

        /// <summary>
        /// Order of steps inside one transaction: cancel the fee (which saves the order), then
        /// cancel the delivery status and close runs.
        /// </summary>
        public static void cancelaDeliveryTransaction(ref Movimento movimento, Funcionario funcionario)
        {
            // A deep copy is taken before any change so the caller's reference can be restored on
            // failure.
            Movimento oldMov = movimento.deepClone<Movimento>();
            try
            {                
                DbHelper.get.BeginTransaction();

                //Cancela as taxas do movimento
                cancelarTaxaDelivery(movimento, funcionario);                

                //Cancela o status do delivery e qualquer entrega que possa estar em aberto.
                cancelaDeliveryAndTaxa(movimento, funcionario);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                // Because movimento is passed by ref, the caller's variable is replaced with the
                // pre-call copy, undoing the in-memory freight and total changes.
                movimento = oldMov;
                throw;
            }
        }

        /// <summary>
        /// Cancela somente a taxa de delivery de um determinado movimento.
        /// </summary>
        /// <param name="movimento"></param>
        /// <param name="funcionario"></param>
        public static void cancelaTaxaDeliveryTransaction(Movimento movimento, Funcionario funcionario)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                //Cancela as taxas do movimento
                cancelarTaxaDelivery(movimento, funcionario);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The only condition checked is that the order is marked for delivery.
        /// </summary>
        private static void validCancelarTaxaDelivery(Movimento o)
        {
            if (o.isNotDelivery())
                throw new ExceptionFP("O pedido não está marcado para delivery");
        }

        /// <summary>
        /// Cancela somente a taxa de delivery de um determinado movimento
        /// </summary>
        /// <param name="movimento"></param>
        /// <param name="funcionario"></param>
        private static void cancelarTaxaDelivery(Movimento movimento, Funcionario funcionario)
        {
            Movimento oldMov = movimento.deepClone<Movimento>();
            try
            {
                validCancelarTaxaDelivery(movimento);

                // The header freight is zeroed before the item freight is recalculated from it.
                movimento.Valor_Frete = 0;

                //Para que o frete também seja zerado nos produtos
                foreach (Movimento_Produto i in movimento.ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml))
                    i.Valor_Frete = 0;

                MovimentoBLL.calcFreteItens(movimento, false, false);
                movimento.calcTotais();

                // Saved within the caller's transaction, followed by a permission log for
                // Cancelar_Taxa_Delivery that records the order Ide.
                MovimentoBLL.save(movimento, true, false);

                BLL.LogBLL.save(Tipo.Permitir, Tela.Cancelar_Taxa_Delivery.logPermitiu($@"Cancelou a taxa de delivery do movimento {movimento.Ide}"), Tela.Cancelar_Taxa_Delivery, funcionario, movimento.Ide);
            }
            catch (Exception)
            {
                movimento = oldMov;           
                throw;
            }
        }

        /// <summary>
        /// Ifood orders are not cancelled directly; they move to SOLICITANDO_CANCELAR through the
        /// validated status path. Other orders are reloaded in full and cancelled with their fee
        /// under the logged-in user.
        /// </summary>
        public static void cancelDeliveryFromMonitorDeliveryTransaction(Movimento pedidoSelecionadoForDelivery)
        {
            if (pedidoSelecionadoForDelivery.isIfood())
                setNewDeliveryStatusTransaction(new List<Movimento> { pedidoSelecionadoForDelivery }, DELIVERY_STATUS.SOLICITANDO_CANCELAR);
            else
            {
                Movimento mov = MovimentoBLL.get(pedidoSelecionadoForDelivery.Ide);
                BLL.DeliveryBLL.cancelaDeliveryTransaction(ref mov, Login.get.User);
            }
        }

        #endregion
    }
}
