/*
 * Covers the order-settlement side of a movement: automatic saving, sequence and order-password
 * numbers, release-status checks, bridge stock sync, payment removal, interstate ICMS sharing, and
 * settlement of orders and deliveries. Settlement goes through efetivarDeliveryTransaction or
 * efetivaPedidoTransaction. Each opens a DbHelper transaction, reloads every movement, checks the
 * user's open cash session and calls efetivarSaida only for movements not yet settled. Payment
 * removal also runs TEF cancellation, deletion and interest/discount recalculation inside one
 * transaction, and any exception rolls back and is rethrown. Several methods read session state
 * from Login.get, such as the PDV and Gourmet settings, branch, user, cash session and bridge
 * token.
 */
using BLL.Configs;
using BLL.Tef;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL.Repositorys;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using Util;
using static Util.Enumerators.Registro;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Configs.Gourmet_Config;
using static Entity.Financeiro_Conta;
using static Entity.Movimento;
using static Entity.Movimento_Financeiro;
using static Entity.Operacao;
using static Entity.Produto;
using Util.CustomClasses;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Saves only when the PDV is not set to manual saving and the movement has at least one
        /// entry/exit product; otherwise nothing is written.
        /// </summary>
        public static void saveAutomatico(Movimento movimento)
        {
            if (!Login.get.PDV.GravarManual && movimento.ProdutosOnlyEntradaSaida.Any())
                save(movimento, true, false, true, LIBERAR_MOVIMENTO.SEMSTATUS);
        }

        /// <summary>
        /// Decides whether the in-memory status may overwrite the stored one, using the codes
        /// listed below. podeSalvar starts true, so any pair not matched stays savable. From the
        /// server, only memory 1 against stored 1 is refused. Locally, memory 2 against stored 2 or
        /// 3, and memory 1 against stored 2, are refused. Example: fromServidor false, memory 2,
        /// stored 3 gives false; fromServidor true with the same pair gives true.
        /// </summary>
        public static bool checkLiberacaoMovimento(int statusNaMemoria, int statusNoBD, bool fromServidor = false)
        {
            /**
             * STATUS MOVIMENTO 
             *  - REGISTRO_LIBERADO: 0
             *  - REGISTRO_BLOQUEADO_BALANCA: 1
             *  - REGISTRO_BLOQUEADO_WEB: 2
             *  - REGISTRO_LIBERADO_BALANCA: 3
             * */

            var podeSalvar = true;
            // Pairs listed here with true only make the allowed cases explicit; they give the same
            // result as the default.
            if (fromServidor)
            {
                if (statusNaMemoria == 2 && statusNoBD == 1)
                    podeSalvar = true;
                else if (statusNaMemoria == 2 && statusNoBD == 2)
                    podeSalvar = true;
                else if (statusNaMemoria == 0 && statusNoBD == 0)
                    podeSalvar = true;
                else if (statusNaMemoria == 1 && statusNoBD == 2)
                    podeSalvar = true;
                else if (statusNaMemoria == 3 && statusNoBD == 2)
                    podeSalvar = true;
                else if (statusNaMemoria == 1 && statusNoBD == 1)
                    podeSalvar = false;
            }
            else
            {
                // The same pair can give different answers in the two branches. For example,
                // memory 1 and stored 2 is allowed from the server but refused locally.
                if (statusNaMemoria == 2 && statusNoBD == 0)
                    podeSalvar = true;
                else if (statusNaMemoria == 1 && statusNoBD == 1)
                    podeSalvar = true;
                else if (statusNaMemoria == 0 && statusNoBD == 0)
                    podeSalvar = true;
                else if (statusNaMemoria == 2 && statusNoBD == 2)
                    podeSalvar = false;
                else if (statusNaMemoria == 2 && statusNoBD == 3)
                    podeSalvar = false;
                else if (statusNaMemoria == 1 && statusNoBD == 2)
                    podeSalvar = false;
            }

            return podeSalvar;
        }
        public static void genSequenciaSql(Movimento o)
        {
            // Reads the stored record even if it was deleted, so a bridge sync can reuse the
            // sequence already assigned to it.
            var movmemoria = getOnlyMovimentoMesmoApagado(o.Ide);
            // In bridge mode the stored record decides: a zero stored sequence takes a new branch
            // number, and any other value is copied onto o. Outside bridge mode, only a zero
            // sequence on o is replaced, and a non-zero one is left as it is.
            if ((Entity.Login.get.IsSyncBridge && movmemoria.Sequencia.isZero()) || (!Entity.Login.get.IsSyncBridge && o.Sequencia.isZero())) o.Sequencia = FilialBLL.upLastSequencia();
            else if (Entity.Login.get.IsSyncBridge) o.Sequencia = movmemoria.Sequencia;
        }
        
        /// <summary>
        /// Checks in a fixed order: PDV sequential first, then Gourmet sequential, then random for
        /// either one. If the PDV is sequential, the Gourmet setting is never read. The random
        /// value comes from the movement date.
        /// </summary>
        public static int geraSenhaPedido(Movimento mov)
        {
            if (Login.get.PDV != null && Login.get.PDV.TipoGerarSenhaPedido.Equals(TIPO_GERAR_SENHA.SEQUENCIAL.toInt()))
                return Venda_Rapida_PDV_ConfigBLL.generateNewSenhaPedido();
            else if (Login.get.Gourmet != null && Login.get.Gourmet.TipoGerarSenhaPedido.Equals(TIPO_GERAR_SENHA.SEQUENCIAL.toInt()))
                return Gourmet_ConfigBLL.generateNewSenhaPedido();

            else if ((Login.get.PDV != null && Login.get.PDV.TipoGerarSenhaPedido.Equals(TIPO_GERAR_SENHA.RANDOM.toInt())) ||
                (Login.get.Gourmet != null && Login.get.Gourmet.TipoGerarSenhaPedido.Equals(TIPO_GERAR_SENHA.RANDOM.toInt())))
                return mov.Data.generateRandomNumber();

            // Reached when neither PDV nor Gourmet is configured for a known password mode, so the
            // order gets 0.
            return 0;
        }
        
        /// <summary>
        /// Writes only the sequence and status fields through the repository, not the whole
        /// movement.
        /// </summary>
        public static void upMovimentoEstacao(Movimento obj)
        {
            MovimentoRepository rep = new MovimentoRepository();
            rep.upSequenciaAndStatus(obj);

        }
        
        public static void upLiberarMovimento(Movimento obj)
        {
            MovimentoRepository rep = new MovimentoRepository();
            rep.upLiberarMovimento(obj);
        }

        /// <summary>
        /// Replays stock changes that were made locally but not yet mirrored by the bridge. The
        /// *_Bridge flags record which settle and unsettle steps have already been applied.
        /// </summary>
        public static void ajustaEstoqueBridge(Movimento mov)
        {
            // The stored copy, including deleted rows, is read so that a movement unsettled in
            // storage does not move stock.
            var onlyNoMemoria = getOnlyMovimentoMesmoApagado(mov.Ide);

            //valida operação
            if (mov.Tipo_Operacao.Equals(Operacao.TIPO.SERVICOS.toStringDescription()) || mov.Tipo.Equals('T'.ToString()) || mov.Operacao.Estoque)
                foreach (var item in mov.ProdutosOnlyEntradaSaidaMaisEstorno)
                {
                    #region item

                    // Direction comes from the movement and item, then is inverted for a pending
                    // unsettle, so an undo reverses the original effect.
                    var isSaidaByValueMemory = Movimento_ProdutoBLL.isSaida(mov, item);

                    if (item.Desefetivado_Estoque && !item.Desefetivado_Estoque_Bridge) isSaidaByValueMemory = !isSaidaByValueMemory;

                    // Adjusts stock in two cases: a settle not yet bridged and not undone, or a
                    // bridged settle whose unsettle is still pending. It is skipped for movements
                    // marked NAOLIBERADO and when the stored copy is unsettled. The item itself is
                    // not written to the database here.
                    if (((item.Efetivado_Estoque && !item.Efetivado_Estoque_Bridge && !item.Desefetivado_Estoque) || (item.Efetivado_Estoque_Bridge && item.Desefetivado_Estoque && !item.Desefetivado_Estoque_Bridge)) && !mov.Liberar_Movimento.Equals((int)LIBERAR_MOVIMENTO.NAOLIBERADO) && !onlyNoMemoria.Desefetivado)
                        Estoque_AtualBLL.inventoryAdjustment(mov, item, false, isSaidaByValueMemory, false, skipValidation: true, updateItemDB: false);

                    // The pending-reversal test here reads the item's bridge flag, as the
                    // inner test does. The bridge flags are set after the
                    // adjustment, so the same change is not applied twice on the next sync.
                    if ((item.Efetivado_Estoque && !item.Efetivado_Estoque_Bridge) || (item.Desefetivado_Estoque && !item.Desefetivado_Estoque_Bridge))
                    {
                        if (item.Efetivado_Estoque && !item.Efetivado_Estoque_Bridge) item.Efetivado_Estoque_Bridge = true;
                        if (item.Desefetivado_Estoque && !item.Desefetivado_Estoque_Bridge) item.Desefetivado_Estoque_Bridge = true;
                    }
                    #endregion
                }
        }

        /// <summary>
        /// Never returns null: a missing row yields an empty Movimento. When a unit of work is
        /// passed, the lookup runs in its context, so rows pending in that unit are used.
        /// </summary>
        public static Movimento val(Guid ide, UnitOfWork unitOfWork = null)
        {
            MovimentoRepository rep = new MovimentoRepository();
            return unitOfWork == null ? rep.Find(ide) ?? new Movimento() :
                rep.Find(unitOfWork.Context, ide) ?? new Movimento();
        }

        /// <summary>
        /// Builds a parameterised WHERE on Ide with a uniqueidentifier parameter and returns true
        /// when no row matches.
        /// </summary>
        public static bool valNotExists(Guid pk)
        {
            var db = new MovimentoDAL();
            #region where
            db.where = $"({SqlFilter.equal<int>(() => db.tbl.Ide)})";
            #endregion

            #region param
            db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                };
            #endregion
            return db.notExists();
        }

        /// <summary>
        /// Adds one 'I' item for each ingredient in the product's composition, linked to the parent
        /// through Relacionado__Ide.
        /// </summary>
        public static void adicionaInsumos(Movimento_Produto o, Movimento movimento, TabelaPreco selTabela)
        {
            foreach (var i in o.Composicao.Insumos)
            {
                Movimento_Produto itemInsumo = new Movimento_Produto();
                itemInsumo.Ide = Guid.NewGuid();
                itemInsumo.Relacionado__Ide = o.Ide;
                itemInsumo.Vendedor = o.Vendedor;
                itemInsumo.Tipo = 'I'.ToString();
                itemInsumo.Filial = Login.get.copyFilial;
                itemInsumo.Linha = 0; //Forçando para calular depois
                itemInsumo.Produto = i.Produto;
                itemInsumo.Qtde = i.Qtde;
                // Unit price comes from the selected price table for the ingredient, not from the
                // parent item.
                var valor = i.Produto.getPrecoTabela(selTabela);
                itemInsumo.Valor_Unit = valor;
                // Cost scales by both the ingredient quantity and the parent quantity. For
                // example, Custo1 2.50, ingredient Qtde 3 and parent Qtde 2 give 15.00.
                itemInsumo.Total_Custo = i.Produto.Custo1 * i.Qtde * o.Qtde;
                // permiteInsumo lets addItem accept the ingredient type.
                addItem(movimento, itemInsumo, Saida_Config.TIPO_LANCA_ITEM.ADD_ITEM.toStringDescription(), permiteInsumo: true);
            }
        }

        public static void clearSelectedForDelivery(List<Movimento> listDeliverys) => listDeliverys.ForEach(i => i.SelectedForDelivery = false);

        /// <summary>
        /// Counts this branch's movements changed inside the bridge sync date range, bounds
        /// included.
        /// </summary>
        public static int countMovimentos(bool fromServer = false)
        {
            MovimentoRepository rep = new MovimentoRepository();

            System.Linq.Expressions.Expression<Func<Movimento, bool>> where = null;
            where = i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate 
            && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate
            && i.Filial__Codigo.Equals(Entity.Login.get.Filial.Codigo);
                
             // For server-side counts, the filter also keeps only active rows carrying the
             // session's bridge token.
             if (fromServer)
                where = where.And(i => i.TokenBridge.Equals(Login.get.TokenBridge) && i.Status.Equals(Util.Enumerators.Registro.Status.ATIVO.toInt()));
            return rep.Get(where).Count();
        }

        /// <summary>
        /// Removes one active payment line. Validation runs before the transaction opens, so a
        /// rejected movement leaves nothing to roll back.
        /// </summary>
        public static Movimento removeFinanceiro(Movimento movimento, Guid ideMovimentoFinanceiro, bool cancelaTef = false)
        {
            try
            {
                validMovimentoEfetivadoOuMesclado(movimento);
                DbHelper.get.BeginTransaction();

                var financeiro = movimento.FinanceiroOnlyAtivos.FirstOrDefault(i => i.Ide.Equals(ideMovimentoFinanceiro));

                // TEF is cancelled only when asked for and when the line is tied to a TEF record.
                if (cancelaTef && financeiro.Movimento_TEF__Ide.isNotEmpty())
                    CancelamentoVendaTefBLL.cancelarTEF(financeiro);

                Movimento_FinanceiroBLL.delByLinha(movimento, ideMovimentoFinanceiro);
                // Recalculates interest and discount of the payment method, passing the removed
                // line as the one taken out.
                Movimento_FinanceiroBLL.recalculeJurosDescontoFormaPagamentoMovimento(movimento, new List<Movimento_Financeiro>() { financeiro });

                // After the removal, any change ('troco') line is brought into line with the new
                // balance.
                if (movimento.FinanceiroOnlyAtivos.Any(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription())))
                {
                    var financeiroTroco = movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription())).FirstOrDefault();

                    // With an overpayment, for example 120 received on a total of 100, the change
                    // becomes the absolute remaining value, 20. Otherwise the change line is
                    // deleted.
                    if (movimento.Recebido_Total > movimento.Total_Final)
                    {
                        var valorTroco = Math.Abs(movimento.getValorRestanteVenda);
                        financeiroTroco.Valor = valorTroco;
                        Movimento_FinanceiroBLL.save(financeiroTroco);
                    }
                    else
                        Movimento_FinanceiroBLL.delByLinha(movimento, financeiroTroco.Ide);
                }

                DbHelper.get.Commit();
                return movimento;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every active payment line in one transaction, after the same validation as
        /// removeFinanceiro.
        /// </summary>
        public static Movimento removeAllFinanceiro(Movimento movimento, bool cancelaTef = false)
        {
            try
            {
                validMovimentoEfetivadoOuMesclado(movimento);
                DbHelper.get.BeginTransaction();

                // cancelaTef sits inside the filter, so with false no lines are selected and no
                // TEF is cancelled.
                foreach (var financeiroTef in movimento.FinanceiroOnlyAtivos.Where(i => !i.Movimento_TEF__Ide.Equals(Guid.Empty) && cancelaTef))
                    BLL.Tef.CancelamentoVendaTefBLL.cancelarTEF(financeiroTef);

                var financeiroRemove = new List<Movimento_Financeiro>();
                // Deep clones are taken before deletion, so the recalculation still sees the
                // removed lines' values.
                financeiroRemove.AddRange(movimento.FinanceiroOnlyAtivos.Select(i => i.deepClone()));
                Movimento_FinanceiroBLL.delByMovimento(movimento);
                Movimento_FinanceiroBLL.recalculeJurosDescontoFormaPagamentoMovimento(movimento, financeiroRemove);
                DbHelper.get.Commit();
                return movimento;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Fills the interstate ICMS sharing fields only when the movement requires the sharing,
        /// one product line at a time.
        /// </summary>
        public static void calcImposto(ref Movimento obj)
        {
            if (obj.checkExigePartilhaICMS())
            {
                foreach (var item in obj.ProdutosOnlyEntradaSaida)
                {
                    // The first lookup pairs the customer's UF with itself and gives the
                    // destination's internal rate and FCP. The second pairs the branch UF with the
                    // customer UF and gives the interstate rate.
                    var icmsUf = ICMS_UFsBLL.get(obj.Cli_For.UF, obj.Cli_For.UF);
                    var icmsInternoUFDest = ICMS_UFsBLL.get(Login.get.Filial.UF, obj.Cli_For.UF);

                    //A80 – Valor da BC do ICMS na UF de destino.
                    item.vBCUFDest = item.Base_ICMS;
                    //A83 – Valor da BC do FCP na UF de destino.
                    item.vBCFCPUFDest = item.Base_ICMS;

                    //A81 – Percentual do FCP na UF de destino.
                    item.pFCPUFDest = icmsUf.FundoCombatePobreza;
                    //A82 – Alíquota interna da UF de destino.
                    item.pICMSUFDest = icmsUf.Aliquota;
                    //A84 – Alíquota interestadual das UF envolvidas.
                    item.pICMSInter = icmsInternoUFDest.Aliquota;
                    //A86 – Percentual provisório de partilha do ICMS interestadual.
                    item.pICMSInterPart = DateTime.Now.Year == 2016 ? 40 : DateTime.Now.Year == 2017 ? 60 : DateTime.Now.Year == 2018 ? 80 : 100;

                    // FCP is set only when the destination has a percentage. For example, base
                    // 1000 at 2% gives 20.00, rounded away from zero.
                    if (icmsUf.FundoCombatePobreza > 0)
                        // A85 – Valor do ICMS relativo ao Fundo de Combate à Pobreza (FCP) da UF de destino.
                        item.vFCPUFDest = Math.Round(item.Base_ICMS * (icmsUf.FundoCombatePobreza / 100), 2, MidpointRounding.AwayFromZero);
                    //2. Valor do ICMS de partilha:

                    //A87 – Valor do ICMS Interestadual para a UF de destino
                    //A88 – Valor do ICMS Interestadual para a UF do remetente
                    if (item.Valor_ICMS > 0 || item.Valor_ICMS_ST_Ret > 0)
                    {
                        // The shared amount is the base times the gap between internal and
                        // interstate rates. For example, 18 minus 12 on a base of 1000 gives 60.
                        // In any year other than 2016 to 2018 the percentage is 100, so the
                        // destination gets 60.00 and the sender 0.00.
                        var Vicms_partilha_nodestino = icmsUf.Aliquota - icmsInternoUFDest.Aliquota;
                        var Vicms_partilha = item.Base_ICMS * (Vicms_partilha_nodestino / 100);

                        item.vICMSUFDest = Math.Round(Vicms_partilha * (item.pICMSInterPart / 100), 2, MidpointRounding.AwayFromZero);
                        item.vICMSUFRemet = Math.Round(Vicms_partilha * ((100 - item.pICMSInterPart) / 100), 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every Movimento row whose Ide is not the empty Guid and commits at once, outside
        /// any DbHelper transaction.
        /// </summary>
        public static void delAll()
        {
            MovimentoRepository rep = new MovimentoRepository();
            rep.Delete("Movimento", $"Ide <> '{Guid.Empty}'");
            rep.Commit();
        }

        /// <summary>
        /// Checks run in order: an open cash session, at least one movement, then full payment. The
        /// message names the sequence of the first unpaid movement.
        /// </summary>
        private static void validEfetivarPedido(List<Movimento> movimentos, Financeiro_Caixa_Mov financeiroCaixaMov)
        {
            if (financeiroCaixaMov.Ide.isEmpty())
                throw new ExceptionFP("É necessário abrir o caixa do usuário para efetuar o recebimento de vendas");

            if (!movimentos.Any())
                throw new ExceptionFP("Selecione um entregador com pedidos para a efetivação");

            if (movimentos.Where(i => i.isNotValidEfetivarDelivery()).Any())
                throw new ExceptionFP($"O movimento {movimentos.Where(i => i.isNotValidEfetivarDelivery()).FirstOrDefault().Sequencia} " +
                    $"deve ser pago completamente antes da efetivação!");
        }
        /// <summary>
        /// The delivery status check, settlement, status update to ENTREGUE and courier settlement
        /// all share one transaction, so a failure in any step undoes all of them.
        /// </summary>
        public static List<Movimento> efetivarDeliveryTransaction(List<Movimento> listMovimentos, bool carregarRecebiveis = false, bool isValidChangeStatusDelivery = true)
        {
            var movimentos = new List<Movimento>();
            try
            {
                DbHelper.get.BeginTransaction();

                DeliveryBLL.validActionsDelivery(listMovimentos, Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGUE, isValidChangeStatusDelivery);

                movimentos = efetivaPedido(listMovimentos, carregarRecebiveis);

                listMovimentos.ForEach(i =>
                {
                    // The status is updated on the list passed in, while the reloaded copies are
                    // what is returned.
                    updateDeliveryStatus(i, Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGUE);
                });

                DeliveryBLL.baixaDeliveryIfNecessary(new Delivery(), listMovimentos);

                DbHelper.get.Commit();
                return movimentos;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Same settlement without the delivery status steps. The caller gets the reloaded
        /// movements.
        /// </summary>
        public static List<Movimento> efetivaPedidoTransaction(List<Movimento> listMovimentos, bool carregarRecebiveis = false)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                var movimentos = efetivaPedido(listMovimentos, carregarRecebiveis);

                DbHelper.get.Commit();
                return movimentos;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Each movement is reloaded by Ide, so validation and settlement use stored data rather
        /// than the caller's copies.
        /// </summary>
        private static List<Movimento> efetivaPedido(List<Movimento> listMovimentos, bool carregarRecebiveis = false)
        {
            var caixaAberto = Financeiro_Caixa_MovBLL.getOnlyCaixaMovAbertoByUsuario(Login.get.User.Ide);
            var listAtualizada = new List<Movimento>();
            listMovimentos.ForEach(i => listAtualizada.Add(get(i.Ide)));

            validEfetivarPedido(listAtualizada, caixaAberto);

            listAtualizada.ForEach(movimento =>
            {
                Common.setSplashScreenState($"Efetivando pedido {movimento.Sequencia}");
                // Every movement is tied to the user's open cash session, but only those not yet
                // settled are sent to efetivarSaida.
                movimento.Caixa = caixaAberto.CaixaObj;
                movimento.Caixa_MovIde = caixaAberto.Ide;
                if (!movimento.Efetivado)
                    efetivarSaida(movimento, Movimento_Financeiro.TIPO.TROCO, false);
            });

            return listAtualizada;
        }

        /// <summary>
        /// Clears the PendenteCcmPedido bit for this movement alone, updating that single field
        /// through a parameterised WHERE on Ide.
        /// </summary>
        public static void updateToNotPendenteCcmPedido(Movimento obj)
        {
            var db = new MovimentoDAL();
            #region field
            db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.PendenteCcmPedido) ?? "";
            #endregion
            #region where
            db.where = SqlFilter.equalOnlyField<int>(() => db.tbl.Ide) ?? "";
            #endregion

            #region param
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.PendenteCcmPedido), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            #endregion
            db.updateField();
        }

        /// <summary>
        /// Runs only when the sale carries an exchange. It settles the returned goods as an entry
        /// and may add a sale payment line that covers the exchange credit.
        /// </summary>
        private static void efetivarGenerateTroca(Movimento obj, Movimento_Financeiro.TIPO troco)
        {
            if (obj.Troca__Ide.isNotEmpty())
            {
                obj.Troca.Financeiro = new List<Movimento_Financeiro>();
                // Takes the open cash session for the movement's cash register when none is set or
                // it differs from the logged-in session.
                if (obj.Caixa_MovIde.isEmpty() || Entity.Login.get.CaixaMov == null || !obj.Caixa_MovIde.Equals(Entity.Login.get.CaixaMov.Ide))
                    obj.Caixa_MovIde = Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(obj.Caixa.Codigo, obj.Filial.Codigo);
                if (obj.hasTroca())
                    obj.Troca.Caixa_MovIde = obj.Caixa_MovIde;
                var CaixaMov = Entity.Login.get.CaixaMov?.CaixaObj;
                // Without a logged-in session, the register is looked up from the movement's own
                // session.
                if ((Entity.Login.get.CaixaMov == null || Entity.Login.get.CaixaMov.Ide.isEmpty()) && obj.Caixa_MovIde.isNotEmpty())
                    CaixaMov = Financeiro_Caixa_MovBLL.get(obj.Caixa_MovIde).CaixaObj;
                if (Entity.Login.get.CaixaMov != null && Entity.Login.get.CaixaMov.Ide.isNotEmpty() && !obj.Caixa.Codigo.Equals(CaixaMov.Codigo))
                    obj.Caixa = Entity.Login.get.CaixaMov.CaixaObj;
                if (obj.hasTroca())
                    obj.Troca.Caixa = obj.Caixa;
                obj.Troca.Cli_For = obj.Cli_For;

                // With more exchange credit than the sale total, the credit is split into change
                // and refund lines. For example, a credit of 100 and a remaining value of -30 give
                // change 30 and refund 70. Lines with zero or negative values are left out.
                if (troco.Equals(Movimento_Financeiro.TIPO.TROCO_TROCA) && obj.Troca.Total_Final > obj.Total_Final)
                {
                    Movimento_Financeiro _troco = new Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = troco.toStringDescription(),
                        Situacao = Financeiro_Conta.SITUACAO.FECHADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.getValorRestanteVenda.isLessThanEqualToZero() ? obj.getValorRestanteVenda * -1 : obj.getValorRestanteVenda
                    };
                    if (_troco.Valor.isGreaterThanZero())
                        obj.Troca.Financeiro.Add(_troco);

                    Movimento_Financeiro _devolucao = new Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = Movimento_Financeiro.TIPO.DEVOLUCAO.toStringDescription(),
                        Situacao = Financeiro_Conta.SITUACAO.FECHADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Troca.Total_Final - (obj.getValorRestanteVenda.isLessThanEqualToZero() ? obj.getValorRestanteVenda * -1 : obj.getValorRestanteVenda)
                    };
                    if (_devolucao.Valor.isGreaterThanZero())
                        obj.Troca.Financeiro.Add(_devolucao);
                }
                else
                {
                    // Otherwise the whole exchange total becomes a single refund line.
                    Movimento_Financeiro _devolucao = new Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = Movimento_Financeiro.TIPO.DEVOLUCAO.toStringDescription(),
                        Situacao = Financeiro_Conta.SITUACAO.FECHADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Troca.Total_Final
                    };
                    obj.Troca.Financeiro.Add(_devolucao);
                }
                // The exchange is settled as an entry before the sale gets its payment line.
                efetivarEntrada(obj.Troca, false);
                //adiciona recebimento pagamento caso não seja troca pura
                if (obj.isNotOnlyTroca())
                {
                    // The 'V' line uses the smaller of the two totals. For example, a sale of 70
                    // with an exchange of 100 gives 70, and a sale of 150 with an exchange of 100
                    // gives 100.
                    obj.Financeiro.Add(new Movimento_Financeiro()
                    {
                        Ide = Guid.NewGuid(),
                        Movimento__Ide = obj.Ide,
                        Tipo = 'V'.ToString(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Total_Final > obj.Troca.Total_Final ? obj.Troca.Total_Final : obj.Total_Final,
                    });
                }
            }
        }
    }
}
