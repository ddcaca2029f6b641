/*
 * Holds the business rules for stock transfers between branches: validation, saving with sequence
 * numbers, and the lifecycle steps. Effecting (efetivar) writes an outgoing stock movement from
 * the origin branch. Confirming (confirmar) writes an incoming movement at the destination and
 * sets Concluido. Reversing (desefetivarTransferencia) undoes those movements and marks the
 * transfer cancelled. Every step reads the current branch, user and bridge flags from Login.get.
 * The *Transaction wrappers open the shared DbHelper.get transaction, call the plain method, and
 * commit or roll back. Other members edit item lines, count conference scans, and feed listing
 * screens and bridge synchronisation.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class TransferenciaBLL
    {
        /// <summary>
        /// Builds a parameterised filter on Ide and returns true when no stored row has obj.Ide.
        /// save and saveToBridge use it to choose insert over update.
        /// </summary>
        public static bool valNotExists(Transferencia obj)
        {
            TransferenciaDAL db = new TransferenciaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }

        /// <summary>
        /// Throws ExceptionFP at the first rule broken, so the message always reflects the earliest
        /// failing check. validConfirmar is false when efetivar, confirmar and desefetivar save
        /// through save. That skips the two checks that reject already desefetivado or recebido
        /// transfers, because those flows set the flags themselves just before saving.
        /// </summary>
        private static void isValid(Transferencia selObj, bool validConfirmar = true)
        {
            // A Codigo of 0 means no destination branch was chosen.
            if (selObj.Destino.Codigo.Equals(0))
                throw new ExceptionFP("Informe a filial de Destino.");

            if (selObj.Origem.Codigo.Equals(selObj.Destino.Codigo))
                throw new ExceptionFP("A filial de Destino deve ser diferente da filial de Origem.");

            // 1900-01-01 serves as the unset date here. efetivar writes the same value back to
            // Efetivado_Data when it fails.
            if (selObj.Data == new DateTime(1900, 1, 1))
                throw new ExceptionFP("Data de transferência inválida.");

            if (!selObj.Transferencia_Produtos.Any())
                throw new ExceptionFP("A transferência não possui produto.");

            // The logged-in branch must be either the origin or the destination of the transfer.
            if (selObj.Origem.Codigo != Login.get.Filial.Codigo && selObj.Destino.Codigo != Login.get.Filial.Codigo)
                throw new ExceptionFP("Não é possível salvar a partir de outra filial.");

            // Outside a bridge sync run, an active bridge demands that the transfer require
            // receipt confirmation.
            if (!Login.get.IsSyncBridge && Login.get.BridgeOn && !selObj.Confirmacao_Recebimento)
                throw new ExceptionFP("Com Bridge ativo só permite Transf. com confirmação de recebimento.");

            // These four checks compare Situacao as an int, so they depend on the numeric order of
            // the SITUACAO values relative to the Efetivado and Recebido flags.
            if (selObj.Efetivado && selObj.Situacao < (int)Transferencia.SITUACAO.Enviado)
                throw new ExceptionFP("Essa situação só é permitida antes de efetivado a transferência");

            if (!selObj.Efetivado && selObj.Situacao > (int)Transferencia.SITUACAO.Confirmada)
                throw new ExceptionFP("Essa situação só é permitida depois de efetivar a transferência.");

            if (!selObj.Recebido && selObj.Situacao == (int)Transferencia.SITUACAO.Concluido)
                throw new ExceptionFP("A situação Concluído só pode ser atribuída depois de recebido.");

            if (selObj.Efetivado && selObj.Recebido && selObj.Situacao < Transferencia.SITUACAO.Concluido.toInt())
                throw new ExceptionFP("Transferências recebidas só podem ter situação de concluídas ou  desefetivadas");

            //se for desefetivar (validConfirmar = false) passa essa validação
            if (!Login.get.IsSyncBridge & validConfirmar && selObj.Desefetivado)
                throw new ExceptionFP("Esta transferência já foi desefetivada.");

            if (!Login.get.IsSyncBridge & validConfirmar && selObj.Recebido)
                throw new ExceptionFP("Transferência concluída, não é possível alterar.");

            // Outside sync, only the destination branch may put a transfer into Conferencia.
            if (!Login.get.IsSyncBridge && selObj.Destino.Codigo != Login.get.Filial.Codigo && selObj.Situacao == (int)Transferencia.SITUACAO.Conferencia)
                throw new ExceptionFP("A situação Conferencia só pode ser atribuída depois de recebido.");
        }

        /// <summary>
        /// Receipt preconditions: the transfer is effected, not yet received and not reversed, and
        /// finally it passes the conference check. The branch check applies only when
        /// Confirmacao_Recebimento is set. That lets efetivar call confirmar from the origin branch
        /// for transfers that skip confirmation.
        /// </summary>
        private static void isValidConfirmar(Transferencia selObj)
        {
            if (!selObj.Efetivado)
                throw new ExceptionFP("É preciso que a filial de origem efetive a tranferência.");

            // Compares against copyFilial, while the other checks in this class use Filial.
            if (selObj.Destino.Codigo != Login.get.copyFilial.Codigo && selObj.Confirmacao_Recebimento)
                throw new ExceptionFP("Não é possível confimar a partir de outra filial.");

            if (selObj.Recebido)
                throw new ExceptionFP("Transferência já confirmada, não é permitido alterar.");

            if (selObj.Desefetivado)
                throw new ExceptionFP("Esta transferência já foi desefetivada.");

            isValidConferencia(selObj);
        }

        /// <summary>
        /// isEfetivado reads the stored row rather than obj.Efetivado, so a stale in-memory copy
        /// cannot effect the same transfer twice.
        /// </summary>
        private static void isValidEfetivar(Transferencia selObj)
        {
            if (!(selObj.Origem.Codigo == Login.get.Filial.Codigo))
                throw new ExceptionFP("Não é possível efetivar a partir de outra filial.");

            if (isEfetivado(selObj.Ide))
                throw new ExceptionFP("Transferência já efetivada, não é permitido alterar.");
        }

        private static void isValidDesefetivar(Transferencia selObj)
        {
            if (selObj.Desefetivado)
                throw new ExceptionFP("Esta transferência já foi desefetivada.");
        }

        /// <summary>
        /// Outside bridge mode the sequence must be nonzero and not used by any other transfer. In
        /// bridge mode nothing is checked.
        /// </summary>
        private static void isValidSequencia(Transferencia obj)
        {
            if (!Login.get.ModoBridge)
            {
                if (obj.Sequencia.isZero())
                    throw new ExceptionFP("Sequência é obrigatório fora do modo Bridge");

                TransferenciaDAL db = new TransferenciaDAL();
                // The Ide inequality excludes the transfer itself, so re-saving an existing row
                // with its own sequence does not count as a duplicate.
                db.where = SqlFilter.equal(() => db.tbl.Sequencia) + @" AND 
                              " + SqlFilter.notEqual(() => db.tbl.Ide);
                db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), System.Data.SqlDbType.Int, obj.Sequencia)
                    , SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier,obj.Ide)
                };
                if (db.exists())
                    throw new ExceptionFP("Sequência já existe");
            }
        }

        /// <summary>
        /// Only an upper bound on qtde is checked here; zero and negative quantities pass. Products
        /// with a grade must have a selected grade with a non-empty Ide.
        /// </summary>
        private static void isValidAddItem(Produto produto, decimal qtde)
        {
            if (produto.isServico())
                throw new ExceptionFP("Não é possível adicionar serviço em transferências");

            if (produto.Bloqueado)
                throw new ExceptionFP("Produto encontra-se bloqueado para movimento.");

            // Reads ProdutosComposicao.BaixarEstoque. addItem and addConferencia load the
            // composition first when it is missing.
            if (produto.Fabricado && !produto.ProdutosComposicao.BaixarEstoque)
                throw new ExceptionFP("Não é possível adicionar itens fabricados sem baixa de estoque por ordem de produção.");

            if (qtde > 99999999)
                throw new ExceptionFP("A quantidade informada não é válida.");

            if (produto.isGrade() && produto.SelectedGrade.Ide.isEmpty())
                throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");
        }

        /// <summary>
        /// Applies only when the Exigir_Conferencia_Transf permission is granted. Then every
        /// non-cancelled line must have Qtde equal to Qtde_Conferencia; for example, Qtde 10 with
        /// Qtde_Conferencia 9 fails.
        /// </summary>
        private static void isValidConferencia(Transferencia selObj)
        {
            if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.Exigir_Conferencia_Transf, Tipo.Permitir)
                && selObj.TransferenciaProdutoOnlyNaoCancelado.Any(i => !i.Qtde.Equals(i.Qtde_Conferencia)))
                throw new ExceptionFP("Conferência de produtos inválida.");
        }

        /// <summary>
        /// The conference check is skipped only when printing unconferred transfers is explicitly
        /// permitted.
        /// </summary>
        public static void isValidForPrint(Transferencia selObj)
        {
            if (!CommonBLL.valPermissaoBool(Tela.PermiteImprimirTransferencenciaSemConferir, Tipo.Permitir))
                isValidConferencia(selObj);
        }

        /// <summary>
        /// Runs save inside the shared DbHelper transaction. prev is a deep clone taken before save
        /// changes Ide, Sequencia and Data_Alteracao on obj.
        /// </summary>
        public static Transferencia saveTransaction(Transferencia obj, bool validConfirmar = true)
        {
            Transferencia prev = obj.deepCloneByExpressionTree();
            try
            {
                DbHelper.get.BeginTransaction();
                obj = save(obj, validConfirmar);
                DbHelper.get.Commit();
                return obj;
            }
            catch
            {
                // Rolling back also undoes the item rows written by save, and the original
                // exception is rethrown.
                DbHelper.get.Rollback();
                obj = prev;
                throw;
            }
        }

        /// <summary>
        /// Steps run in order: generate the Ide, validate, stamp Data_Alteracao, load the stored
        /// copy, assign and check the sequence, write the header, then write the items. get returns
        /// an empty Transferencia for a new Ide, so selObj.Situacao then holds that object's
        /// default.
        /// </summary>
        public static Transferencia save(Transferencia obj, bool validConfirmar = true)
        {
            try
            {
                TransferenciaDAL db = new TransferenciaDAL();

                // The Ide must exist before get, valNotExists and the item foreign keys below use
                // it.
                obj.Ide = obj.Ide.genGuidIfEmpty();

                isValid(obj, validConfirmar);

                // During a bridge sync the incoming Data_Alteracao is kept unchanged. The bridge
                // queries in this class select rows by that field.
                if (!Login.get.IsSyncBridge)
                    obj.Data_Alteracao = DateTime.Now;

                Transferencia selObj = get(obj.Ide);

                // nextSequencia returns 0 for bridge-mode clients outside sync. isValidSequencia
                // accepts that, because it demands a nonzero value only outside bridge mode.
                if (obj.Sequencia.isZero())
                    obj.Sequencia = nextSequencia();

                isValidSequencia(obj);

                bool saveSituacao = obj.Situacao >= selObj.Situacao;//Foi criado essa validação por causa do bridge caso o registro seja mais antigo no caso desatualizado a situação não é atualizada

                // An existing row is rewritten only when saveSituacao holds. For example, a stored
                // Situacao of 3 with an incoming value of 2 writes neither the header nor the
                // items, but obj is still returned.
                if (valNotExists(obj))
                    db.insert(obj);
                else if (saveSituacao) //se saveSitutação não salva nada
                    db.update(obj);

                if (saveSituacao)//Se add itens gera erro de relógio adiantado
                {
                    // Each line gets the header's Ide before it is saved. Lines created by addItem
                    // with Transferencia__Ide Guid.Empty are linked here.
                    obj.Transferencia_Produtos.ForEach(i => { i.Transferencia__Ide = obj.Ide; Transferencia_ProdutoBLL.save(i); });
                }
                return obj;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Bridge-side save that runs neither isValid nor isValidSequencia. In bridge mode the
        /// stored sequence wins, unless no stored sequence exists (Sequencia 0), in which case a
        /// fresh one is taken. Outside bridge mode a zero sequence gets nextSequencia and any other
        /// incoming value is kept.
        /// </summary>
        public static Transferencia saveToBridge(Transferencia obj)
        {
            TransferenciaDAL db = new TransferenciaDAL();
            Transferencia selObj = get(obj.Ide);

            //Se for ModoBridge e for Insert pega a sequencia do server - Ou se não for ModoBridge e a seq estiver vazio pega a do server
            if ((Login.get.ModoBridge && selObj.Sequencia.isZero()) | (!Login.get.ModoBridge && obj.Sequencia.isZero()))
                obj.Sequencia = nextSequencia();
            else if (Login.get.ModoBridge) //O que veio no objeto é o correto
                obj.Sequencia = selObj.Sequencia;

            bool saveSituacao = obj.Situacao >= selObj.Situacao;//Foi criado essa validação por causa do bridge caso o registro seja mais antigo no caso desatualizado a situação não é atualizada

            if (valNotExists(obj))
                db.insert(obj);
            else if (saveSituacao)
            {
                // An existing transfer arriving as Cancelado, when the stored Situacao was lower,
                // first has its stock movements reversed through the stored copy. The incoming row
                // then overwrites it.
                if (obj.Situacao.Equals(Transferencia.SITUACAO.Cancelado.toInt())
                    && obj.Situacao > selObj.Situacao) //Desefetiva apenas se foi cancelada
                    desefetivarTransferencia(selObj);
                db.update(obj);
            }

            if (saveSituacao) //Salva itens apenas se salvou alterações
            {
                obj.Transferencia_Produtos.ForEach(i => { i.Transferencia__Ide = obj.Ide; Transferencia_ProdutoBLL.save(i); });
            }

            return obj;
        }

        /// <summary>
        /// Validation runs before the try, so a rejection leaves obj untouched. Next come: reload
        /// from the database, set the effected fields, write the outgoing movement, and set
        /// Enviado. When no receipt confirmation is required, confirmar then writes the incoming
        /// movement and Concluido. A last save with validConfirmar false follows.
        /// </summary>
        public static Transferencia efetivar(Transferencia obj)
        {
            isValidEfetivar(obj);
            try
            {
                // Reloading discards any unsaved edits on the passed object. Only stored values
                // plus the effecting fields set below are persisted.
                obj = get(obj.Ide); //força pegar valores atualizados
                obj.Efetivado = true;
                obj.Efetivado_Data = DateTime.Now;
                obj.FuncionarioEfetivacao = Login.get.copyUser;

                saveMovimento(obj, Operacao.TIPO.TransferenciaSAIDA);
                obj.Situacao = (int)Transferencia.SITUACAO.Enviado;

                // confirmar calls save itself, so in this path the transfer is saved twice.
                if (!obj.Confirmacao_Recebimento)
                    confirmar(obj);

                save(obj, false);
                return obj;
            }
            catch
            {
                // Only the in-memory fields are reset to unset values. Movements and rows already
                // written stay unless an enclosing transaction is rolled back.
                obj.Efetivado = false;
                obj.Efetivado_Data = new DateTime(1900, 1, 1);
                obj.FuncionarioEfetivacao = new Funcionario();
                throw;
            }
        }

        /// <summary>
        /// Transaction wrapper: the reversal of movements and the cancelled state are committed
        /// together or rolled back together.
        /// </summary>
        public static void desefetivarTransferenciaTransaction(Transferencia transferencia)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                desefetivarTransferencia(transferencia);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Reverses every movement linked to the transfer. Entry movements go through
        /// desefetivarEntrada; any other type, such as the outgoing movement from efetivar, goes
        /// through desefetivarSaida. The transfer is then marked cancelled.
        /// </summary>
        public static void desefetivarTransferencia(Transferencia transferencia)
        {
            isValidDesefetivar(transferencia);

            // A transfer that was never effected has no movements, so the loop is skipped and only
            // the cancelled state is saved.
            List<Movimento> movs = MovimentoBLL.getByTransferencia(transferencia.Ide);
            foreach (var mov in movs)
            {
                // Operacao.Estoque is forced to true on each movement before it is handed to the
                // reversal calls.
                mov.Operacao.Estoque = true;

                if (mov.Tipo_Operacao.Equals(Operacao.TIPO.TransferenciaENTRADA.toStringDescription()))
                    MovimentoBLL.desefetivarEntrada(mov);
                else
                    MovimentoBLL.desefetivarSaida(mov, Tela.Transferencia, true);
            }

            desefetivar(transferencia);
        }

        /// <summary>
        /// Sets Cancelado and the reversal audit fields. It also stamps every non-cancelled line
        /// with stock-reversal data, marking DesefetivadoEstoqueBridge only when running inside a
        /// bridge sync. Saving with validConfirmar false keeps isValid from rejecting the now
        /// desefetivado transfer.
        /// </summary>
        private static void desefetivar(Transferencia transf)
        {
            transf.Situacao = (int)Transferencia.SITUACAO.Cancelado;
            transf.Desefetivado = true;
            transf.DesefetivadoData = DateTime.Now;
            transf.FuncionarioDesefetivacao = Login.get.copyUser;
            transf.DesefetivadoVersao = Login.get.AppVersion;

            transf.TransferenciaProdutoOnlyNaoCancelado.ForEach(i =>
            {
                i.DesefetivadoEstoque = transf.Desefetivado;

                if (Login.get.IsSyncBridge)
                    i.DesefetivadoEstoqueBridge = true;
                else
                    i.DesefetivadoEstoqueBridge = false;

                i.DesefetivadoEstoqueData = DateTime.Now;
                i.DesefetivadoEstoqueMachineMac = Login.get.Machine_Mac;
                i.DesefetivadoEstoqueMachineName = Login.get.Machine_Name;
                i.DesefetivadoEstoquePor__Ide = Login.get.copyUser.Ide;
                i.DesefetivadoEstoqueVersao = Login.get.AppVersion;
            });
            save(transf, false);
        }

        /// <summary>
        /// Transaction wrapper: the incoming movement and the received state are committed together
        /// or rolled back together.
        /// </summary>
        public static void confirmarTransaction(Transferencia obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                confirmar(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();

                throw;
            }
        }

        /// <summary>
        /// Validation runs before the try. Received fields and Concluido are set, and the transfer
        /// is saved with validConfirmar false so the Recebido check in isValid passes.
        /// isValidConfirmar already demands Efetivado, so the incoming movement is written on every
        /// successful path.
        /// </summary>
        public static void confirmar(Transferencia obj)
        {
            isValidConfirmar(obj);
            try
            {
                obj.Recebido = true;
                obj.Recebido_Data = DateTime.Now;
                obj.FuncionarioRecebimento = Login.get.copyUser;

                if (obj.Efetivado)
                    saveMovimento(obj, Operacao.TIPO.TransferenciaENTRADA);

                obj.Situacao = Transferencia.SITUACAO.Concluido.toInt();

                save(obj, false);
            }
            catch
            {
                // On failure the received fields go back to unset values and the exception is
                // rethrown. Rows already written are left to any enclosing transaction.
                obj.Recebido = false;
                obj.Recebido_Data = Tool.getDefaultDateTime();
                obj.FuncionarioRecebimento = new Funcionario();
                throw;
            }
        }

        /// <summary>
        /// Writes one stock movement header of Tipo "T", already marked effected for stock, and
        /// then a product movement for each line.
        /// </summary>
        public static void saveMovimento(Transferencia obj, Operacao.TIPO tipo)
        {
            Movimento moviment = new Movimento
            {
                Ide = Guid.NewGuid(),
                Transferencia__Ide = obj.Ide,
                Data = obj.Data,
                Observacao = obj.Descricao,
                Vendedor = Login.get.User,
                Efetivado = true,
                Efetivado_Data = DateTime.Now,
                Funcionario_Efetivacao = Login.get.copyUser,
                Tipo = 'T'.ToString(),
                Tipo_Operacao = tipo.toStringDescription(),
                EfetivadoEstoque = true,
                EfetivadoEstoqueData = DateTime.Now,
                Funcionario_Efetivacao_Estoque = Login.get.copyUser,
            };

            // semEstoque keeps its true default for an entry. For an exit it comes from the
            // transfer configuration's Produto_Sem_Estoque. Any other tipo throws before anything
            // is written.
            bool semEstoque = true;
            if (tipo == Operacao.TIPO.TransferenciaSAIDA)
            {
                moviment.Filial = obj.Origem;
                semEstoque = BLL.Configs.Transferencia_ConfigBLL.get().Produto_Sem_Estoque;
            }
            else if (tipo == Operacao.TIPO.TransferenciaENTRADA)
                moviment.Filial = obj.Destino;
            else
                throw new ExceptionFP("Não foi possível determinar o tipo da operação");

            //AJUSTE REALIZADO PARA SOLUCIONAR O PROBLEMA DA SEQUENCIA NUMERICA - DISPONIBILIZANDO A ULTIMA SEQUENCIA CONFORME OS ULTIMOS CAIXAS E VENDAS REALIZADATS.
            moviment.Sequencia = FilialBLL.upLastSequencia(moviment.Filial.Codigo);

            MovimentoBLL.saveOnlyMovimentoWithGenSeq(moviment, false, false);
            // Lines whose Tipo is "C" are skipped; each remaining line becomes a product movement
            // under this header.
            obj.Transferencia_Produtos.Where(i => !i.Tipo.Equals('C'.ToString())).ToList().ForEach(i =>
            {
                Transferencia_ProdutoBLL.saveMovimento_Produto(moviment, i, semEstoque);
            });
        }

        /// <summary>
        /// Builds an unsaved outgoing movement of Tipo "S" in the current branch for the given
        /// client and operation. Ide stays Guid.Empty and nothing is persisted here.
        /// </summary>
        public static Movimento gerarSaida(Transferencia o, Operacao operacao, Cli_For cliente)
        {
            Movimento mov = new Movimento
            {
                Filial = Login.get.Filial,
                Ide = Guid.Empty,
                Transferencia__Ide = o.Ide,
                Data = DateTime.Now,
                Observacao = "Referente à transferência seq. " + o.Sequencia,
                Vendedor = Login.get.User,
                Tipo = 'S'.ToString(),
                Cli_For = cliente,
                Operacao = operacao,
                Tipo_Operacao = operacao.Tipo
            };

            #region ITENS
            // Lines whose Tipo is "C" are skipped. Each remaining line is added with its quantity,
            // price table and unit value.
            o.Transferencia_Produtos.Where(i => !i.Tipo.Equals('C'.ToString())).ToList().ForEach(i =>
            {
                MovimentoBLL.old_addOutgoingItem(mov, i.Produto, mov.Vendedor, i.Qtde, i.Tabela_Preco, Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.Inclusao.toStringDescription(), 0, true, true,
                    false, i.Valor_Unit, Movimento_Produto.TIPO.Normal);
            });

            #endregion ITENS
            // Totals are computed only after all items are added.
            mov.calcTotais();
            return mov;
        }

        /// <summary>
        /// Repoints both employee foreign keys from the old Ide to the new one inside the caller's
        /// unit of work, which decides whether the change commits.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo, UnitOfWork unitOfWork)
        {
            updateFuncionario__Ide(ideAntigo, ideNovo, unitOfWork);
            updateRecebido_Por__Ide(ideAntigo, ideNovo, unitOfWork);
        }

        public static void updateFuncionario__Ide(Guid ideAntigo, Guid ideNovo, UnitOfWork unitOfWork)
        {
            TransferenciaRepository repository = new TransferenciaRepository();
            // Updates every Transferencia row whose Funcionario__Ide equals ideAntigo. Both Guids
            // are formatted straight into the statement text.
            repository.Update("Transferencia", $"Funcionario__Ide = '{ideNovo}'", $"Funcionario__Ide = '{ideAntigo}'", unitOfWork.Context);
        }

        public static void updateRecebido_Por__Ide(Guid ideAntigo, Guid ideNovo, UnitOfWork unitOfWork)
        {
            TransferenciaRepository repository = new TransferenciaRepository();
            // Same update as above, applied to the Recebido_Por__Ide column.
            repository.Update("Transferencia", $"Recebido_Por__Ide = '{ideNovo}'", $"Recebido_Por__Ide = '{ideAntigo}'", unitOfWork.Context);
        }

        public static int nextSequencia()
        {
            //Evita que a sequencia maior do server interfira no PDV no modo ODD, POIS no modo bridge a sequencia é gerada pelo server 
            if (!Login.get.IsSyncBridge && Login.get.ModoBridge)
                return 0;

            // Otherwise returns what getLastAll gives for the Sequencia field plus one; for
            // example, 41 yields 42. Nothing is reserved until the transfer is saved.
            TransferenciaDAL db = new TransferenciaDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Sequencia) ?? "";
            return db.getLastAll() + 1;
        }

        /// <summary>
        /// Delegates the sequence update for obj to the repository.
        /// </summary>
        public static void upSequencia(Transferencia obj)
        {
            TransferenciaRepository repository = new TransferenciaRepository();
            repository.upSequencia(obj);
        }

        public static int countTotalTransferenciaEmAberto()
        {
            TransferenciaDAL db = new TransferenciaDAL();
            // Counts transfers that are not deleted and not yet received.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ") AND (" + SqlFilter.equal(() => db.tbl.Recebido) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt())
                                                , SqlDbParameter.create(SqlFilter.get(() => db.tbl.Recebido), System.Data.SqlDbType.Bit, false) };
            return db.count();
        }

        /// <summary>
        /// Adds qtde to the matching non-cancelled line, or appends a new line. The lookup uses the
        /// grade Ide when a grade code is selected and the product code otherwise. For example, an
        /// existing line with quantity 3 plus 2 becomes 5.
        /// </summary>
        public static void addItem(Transferencia obj, Produto produto, Transferencia_Config configTela, decimal qtde, decimal valorUnitario)
        {
            // isValidAddItem reads ProdutosComposicao.BaixarEstoque, so the composition is loaded
            // when missing or empty.
            if (produto.Fabricado && (produto.ProdutosComposicao == null || produto.ProdutosComposicao.Ide.Equals(Guid.Empty)))
                produto.ProdutosComposicao = ProdutoComposicaoBLL.getByProdutoToLight(produto.Codigo);

            isValidAddItem(produto, qtde);

            Transferencia_Produto item = new Transferencia_Produto();

            if (!produto.SelectedGrade.Codigo.Equals(string.Empty))
                item = obj.Transferencia_Produtos.FirstOrDefault(i => i.ProdutoGrade__Ide.Equals(produto.SelectedGrade.Ide) && !i.Tipo.Equals(Movimento_Produto.TIPO.Cancelado.toStringDescription()));
            else
                item = obj.Transferencia_Produtos.FirstOrDefault(i => i.Produto__Codigo.Equals(produto.Codigo) && !i.Tipo.Equals(Movimento_Produto.TIPO.Cancelado.toStringDescription()));


            if (item == null)//Senão existe adicionar novo iten caso exista apenas soma a qtde informada.
            {
                // Transferencia__Ide stays Guid.Empty until save links the line to the header.
                item = new Transferencia_Produto
                {
                    Ide = Guid.NewGuid(),
                    Transferencia__Ide = Guid.Empty,
                    Tipo = string.Empty,
                    Produto = produto,
                    Qtde = qtde,
                    Produto__Tipo = produto.Tipo,
                    ProdutoGrade__Ide = produto.SelectedGrade.Ide,
                    Produto__Codigo_Grade = produto.SelectedGrade.Codigo,
                };

                // Prices are set only when the screen configuration enables them. Valor_Total is
                // unit price times the line quantity rounded to 2 decimals; for example, 2.50 × 4
                // gives 10.00.
                if (configTela.Transferencia_Com_Preco)
                {
                    item.Valor_Unit = valorUnitario;
                    item.Valor_Total = (valorUnitario * item.Qtde).getRound(2);
                    item.Tabela_Preco = produto.SelectedTabela_Preco;
                }
                obj.Transferencia_Produtos.Add(item);
            }
            else
            {
                if (item.Tipo.Equals(Movimento_Produto.TIPO.Cancelado.toStringDescription()))
                {
                    item.Tipo = string.Empty;
                    item.Qtde = qtde;
                }
                else
                    item.Qtde += qtde;

                // When prices are on, Valor_Total is recomputed from the accumulated quantity, and
                // the latest unit price and price table replace the old ones.
                if (configTela.Transferencia_Com_Preco)
                {
                    item.Valor_Unit = valorUnitario;
                    item.Valor_Total = (valorUnitario * item.Qtde).getRound(2);
                    item.Tabela_Preco = produto.SelectedTabela_Preco;
                }
            }
        }

        /// <summary>
        /// Gate for conference scans: rejects reversed transfers, services, a missing product and
        /// quantities of zero or less.
        /// </summary>
        private static void validProdutoAddItemConferencia(Transferencia transferencia, Produto produto, decimal qtde)
        {
            if (transferencia.Desefetivado)
                throw new ExceptionFP("Esta transferência já foi desefetivada.");

            if (produto.isServico())
                throw new ExceptionFP("Não é possível adicionar serviço em transferências.");

            if (produto.Ide.isEmpty())
                throw new ExceptionFP("Informe o produto.");

            if (qtde.isLessThanEqualToZero())
                throw new ExceptionFP("Informe a quantidade.");
        }

        /// <summary>
        /// Adds a scanned quantity to the conference count. The count on the matching non-cancelled
        /// line grows while it is still below Qtde; the check runs before adding, so Qtde 5 with
        /// count 4 and a scan of 3 gives 7. Otherwise addConferencia handles the scan.
        /// </summary>
        public static void addOrIncrementaItemConferencia(Transferencia transferencia, Produto produto, decimal qtde)
        {
            validProdutoAddItemConferencia(transferencia, produto, qtde);

            Transferencia_Produto item = new Transferencia_Produto();
            // A missing match becomes an empty line with an empty Ide, which sends the scan to
            // addConferencia.
            if (produto.isNotGrade())
                item = transferencia.TransferenciaProdutoOnlyNaoCancelado.FirstOrDefault(i => i.Produto__Codigo.Equals(produto.Codigo)) ?? new Transferencia_Produto();
            else if (produto.isGrade())
                item = transferencia.TransferenciaProdutoOnlyNaoCancelado.FirstOrDefault(i => i.ProdutoGrade__Ide.Equals(produto.SelectedGrade.Ide)) ?? new Transferencia_Produto();

            if (item.Ide.isNotEmpty() && item.Qtde_Conferencia < item.Qtde)
                item.Qtde_Conferencia += qtde;
            else
                addConferencia(transferencia, produto, qtde);
        }

        /// <summary>
        /// Works like addItem but touches only Qtde_Conferencia. A new line records a scanned
        /// product that was not in the sent list, and an existing non-cancelled line has its Tipo
        /// cleared and its count increased.
        /// </summary>
        private static void addConferencia(Transferencia obj, Produto produto, decimal qtde)
        {
            if (produto.Fabricado && (produto.ProdutosComposicao == null || produto.ProdutosComposicao.Ide.Equals(Guid.Empty)))
                produto.ProdutosComposicao = ProdutoComposicaoBLL.getByProdutoToLight(produto.Codigo);

            isValidAddItem(produto, qtde);

            Transferencia_Produto item = new Transferencia_Produto();

            if (!produto.SelectedGrade.Codigo.Equals(string.Empty))
                item = obj.Transferencia_Produtos.FirstOrDefault(i => i.ProdutoGrade__Ide.Equals(produto.SelectedGrade.Ide) && !i.Tipo.Equals(Movimento_Produto.TIPO.Cancelado.toStringDescription()));
            else
                item = obj.Transferencia_Produtos.FirstOrDefault(i => i.Produto__Codigo.Equals(produto.Codigo) && !i.Tipo.Equals(Movimento_Produto.TIPO.Cancelado.toStringDescription()));

            if (item == null)//Senão existe adicionar novo iten caso exista apenas soma a qtde informada.
            {
                item = new Transferencia_Produto
                {
                    Ide = Guid.NewGuid(),
                    Transferencia__Ide = Guid.Empty,
                    Tipo = string.Empty,
                    Produto = produto,
                    Qtde_Conferencia = qtde,
                    Produto__Tipo = produto.Tipo,
                    ProdutoGrade__Ide = produto.SelectedGrade.Ide,
                    Produto__Codigo_Grade = produto.SelectedGrade.Codigo
                };
                obj.Transferencia_Produtos.Add(item);
            }
            else
            {
                item.Tipo = string.Empty;
                item.Qtde_Conferencia += qtde;
            }
        }

        /// <summary>
        /// Loads the lines and the origin and destination branches from the stored branch codes. A
        /// transfer with an empty Ide, such as the placeholder from get, is returned as it is.
        /// </summary>
        public static Transferencia fill(Transferencia obj)
        {
            if (!obj.Ide.Equals(Guid.Empty))
            {
                obj.Transferencia_Produtos = Transferencia_ProdutoBLL.list(obj.Ide);
                obj.Origem = FilialBLL.get(obj.Filial_Origem);
                obj.Destino = FilialBLL.get(obj.Filial_Destino);
            }

            return obj;
        }

        public static List<Transferencia> fillList(List<Transferencia> list)
        {
            // Fills each element in place and returns the same list.
            list.ForEach(i => fill(i));
            return list;
        }

        public static Transferencia get(Guid ide)
        {
            TransferenciaRepository db = new TransferenciaRepository();
            // Never returns null: a missing row yields a new Transferencia. save and saveToBridge
            // rely on that for their selObj comparison.
            return fill(db.Find(ide) ?? new Transferencia());
        }

        public static List<Transferencia> getAll()
        {
            TransferenciaRepository db = new TransferenciaRepository();
            // Rows with an empty Ide are excluded, and the results are not filled.
            return db.Get(i => !i.Ide.Equals(Guid.Empty)).ToList() ?? new List<Transferencia>();
        }

        public static int countTransferencia(bool upload = false)
        {
            TransferenciaRepository db = new TransferenciaRepository();

            // Counts effected transfers of the current branch, as origin or destination, whose
            // Data_Alteracao falls in the bridge sync window. When upload is false, it also
            // requires Confirmacao_Recebimento. These are the same filters listByBridge pages
            // through.
            if (upload)
                return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate
                && (i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate) &&
                (i.Filial_Origem.Equals(Login.get.Filial.Codigo) || i.Filial_Destino.Equals(Login.get.Filial.Codigo)) && i.Efetivado)
                .Count();
            else
                return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate
                && (i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate) &&
                (i.Filial_Origem.Equals(Login.get.Filial.Codigo) || i.Filial_Destino.Equals(Login.get.Filial.Codigo)) && i.Efetivado && i.Confirmacao_Recebimento)
                .Count();
        }

        public static List<Transferencia> listByBridge(bool upload = false)
        {
            TransferenciaRepository db = new TransferenciaRepository();

            // Returns one page of BridgeBLL.TAKE rows after skipping BridgeBLL.SKIP. Rows are
            // ordered by Data_Alteracao and then Sequencia so that successive pages follow a fixed
            // order, and every row is filled.
            if (upload)
                return fillList(db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate
                && (i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate) && (i.Filial_Destino.Equals(Login.get.Filial.Codigo)
                || i.Filial_Origem.Equals(Login.get.Filial.Codigo)) && i.Efetivado).OrderBy(i => i.Data_Alteracao).ThenBy(i => i.Sequencia)
                .Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList());
            else
                return fillList(db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate
                && (i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate)
                && (i.Filial_Destino.Equals(Login.get.Filial.Codigo) || i.Filial_Origem.Equals(Login.get.Filial.Codigo))
                && i.Efetivado && i.Confirmacao_Recebimento)
                    .OrderBy(i => i.Data_Alteracao).ThenBy(i => i.Sequencia)
                .Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList());

        }

        public static IQueryable<TransferenciaWrapper> list(DateTime datain, DateTime datafn, int seq)
        {
            TransferenciaRepository db = new TransferenciaRepository();

            int ativo = (Util.Enumerators.Registro.Status.Ativo).toInt();

            Expression<Func<TransferenciaWrapper, bool>> clausula = null;

            Expression<Func<TransferenciaWrapper, bool>> stats = i => i.Transferencia.Status == ativo;
            // TruncateTime compares date parts only, so both bounds are inclusive whole days.
            Expression<Func<TransferenciaWrapper, bool>> exp = i => DbFunctions.TruncateTime(i.Transferencia.Data) >= datain.Date && DbFunctions.TruncateTime(i.Transferencia.Data) <= datafn.Date;
            clausula = exp;
            clausula = clausula.And(stats);

            //mostra transf Enviadas
            //mostra transf Recebidas
            clausula = clausula.And(i => i.Origem.Codigo == Login.get.Filial.Codigo
                                        || i.Destino.Codigo == Login.get.Filial.Codigo && i.Transferencia.Efetivado);

            #region Filtros
            // A seq of 0 means no sequence filter.
            if (seq != 0)
                clausula = clausula.And(i => i.Transferencia.Sequencia == seq);

            #endregion Filtros

            // The query is materialised and then wrapped with AsQueryable, so any further LINQ on
            // the result runs in memory.
            return db.list(clausula).ToList().AsQueryable();
        }

        /// <summary>
        /// Soft delete: the header gets Status Excluido and its lines are deleted through
        /// delProdutos within the same unit of work. On any failure the unit of work is rolled back
        /// and the exception rethrown.
        /// </summary>
        public static void del(Guid ide)
        {
            TransferenciaRepository repository = new TransferenciaRepository();
            UnitOfWork unitOfWork = null;
            try
            {
                unitOfWork = new UnitOfWork();
                unitOfWork.BeginTransaction();

                Transferencia obj = get(ide);
                obj.Status = Util.Enumerators.Registro.Status.Excluido.toInt();

                Transferencia_ProdutoBLL.delProdutos(ide, unitOfWork);

                repository.Update(obj, unitOfWork.Context);
                repository.Commit();
                unitOfWork.CommitAndSave();
            }
            catch
            {
                if (unitOfWork != null)
                    unitOfWork.Rollback();
                throw;
            }
        }

        /// <summary>
        /// A missing row counts as not effected. Passing a unit of work reads through its context.
        /// </summary>
        public static bool isEfetivado(Guid ide, UnitOfWork unitOfWork = null)
        {
            TransferenciaRepository db = new TransferenciaRepository();
            if (unitOfWork == null)
                return (db.Find(ide) ?? new Transferencia()).Efetivado;
            else
                return (db.Find(unitOfWork.Context, ide) ?? new Transferencia()).Efetivado;
        }

        /// <summary>
        /// Gera tranferência a partir de um pedido
        /// por enquanto apenas para Compra e Pedidos
        /// </summary>
        public static Transferencia newTransferenciaByMovimento(int filialDestino, Movimento mov)
        {
            // Builds an unsaved transfer from the current branch to filialDestino, with a
            // description citing the movement's sequence and branch. Sequencia stays 0 so that
            // save assigns it.
            try
            {
                Transferencia transferencia = new Transferencia
                {
                    Ide = Guid.NewGuid(),
                    Origem = Login.get.copyFilial,
                    Data = DateTime.Now,
                    Filial_Destino = filialDestino,
                    Descricao = string.Format("Transferência do pedido de compra seq.:{0} da filial {1}", mov.Sequencia, mov.Filial.Codigo)
                };
                return transferencia;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Transferencia geraTransferenciaByListMovimento_Produto(int filialDestino, List<Movimento_Produto> lo, Movimento mov)
        {
            try
            {
                // The header is created first so that the item generator can attach lines built
                // from the movement's product lines.
                Transferencia transferencia = newTransferenciaByMovimento(filialDestino, mov);
                Transferencia_ProdutoBLL.geraTransferencia_ProdutosByListMovimento_Produto(transferencia, lo);

                return transferencia;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cancels a line instead of removing it: Tipo is set to the cancelled description, and the
        /// line is written that way on the next save. The stored effected state is checked
        /// alongside the in-memory Recebido flag.
        /// </summary>
        public static void delTransferenciaProduto(Transferencia transferencia, Transferencia_Produto transferenciaProduto)
        {
            if (isEfetivado(transferencia.Ide) || transferencia.Recebido)
                throw new ExceptionFP("Transferência já efetivada, não é possível alterar itens.");

            string canc = Movimento_Produto.TIPO.Cancelado.toStringDescription();

            transferencia.Transferencia_Produtos.FirstOrDefault(i => i.Ide.Equals(transferenciaProduto.Ide)).Tipo = canc;
        }
    }
}
