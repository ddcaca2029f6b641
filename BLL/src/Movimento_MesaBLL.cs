/*
 * Runs the session of a table or tab as it moves through open, conference, merged, cancelled and
 * closed states, and keeps it tied to the sale movement that holds its items. Opening a table goes
 * from lancaPrimeiroItemTransaction to addOutgoingItem, then abrirMovimentoMesa, which saves the
 * session and posts the cover charge, then MovimentoBLL.save and autoIncluirAdicionais. Every
 * query is built on a new DAL object by setting where and param. The public methods ending in
 * Transaction, and most other public writers, run BeginTransaction, Commit, or Rollback and
 * rethrow on DbHelper.get; the private helpers join whatever transaction the caller holds. Branch,
 * waiter and Gourmet configuration are read from Login.get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ConstantManager.Exceptions;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the session of a table or tab (Movimento_Mesa): opening it with the
    /// first item, later items, tab-to-table association, merging and moving items, conference,
    /// closing and the cover charge. Every member is static and works through fresh DAL objects,
    /// so callers share the ambient transaction held by DbHelper.get.
    /// </summary>
    public class Movimento_MesaBLL
    {
        /// <summary>
        /// Sentinel for "no date". A running session always has Data_Fechamento equal to this
        /// value, and the open-session queries filter on that equality. A Data_Abertura_Original at
        /// or before it is treated as never set.
        /// </summary>
        private static readonly DateTime DATA_VAZIA = new DateTime(1900, 1, 1);

        /// <summary>
        /// Statuses of a session that is still running.
        /// </summary>
        private static List<int> statusAbertos => new List<int> { Movimento_Mesa.STATUS_MESA.ABERTA.toInt(), Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt() };

        #region validações
        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP. A null obj short-circuits
        /// before Mesa__Ide is read. validEdicao adds the checks for a session that already exists.
        /// </summary>
        public static void isValid(Movimento_Mesa obj, bool validEdicao = false)
        {
            if (obj == null || obj.Mesa__Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (obj.Mesa.isEntregador())
                throw new ExceptionFP(MesaExceptionConstant.IMPOSSIVEL_ABRIR_ENTREGADOR);
            // Lugares limits seating only when it is positive. For example, with Lugares 4,
            // Qtde_Pessoas 5 throws; with Lugares 0, even 20 people pass.
            if (obj.Mesa.Lugares.isGreaterThanZero() && obj.Qtde_Pessoas > obj.Mesa.Lugares)
                throw new ExceptionFP(MesaExceptionConstant.QUANTIDADE_LUGARES_EXCEDIDO);
            // The edit check asks for a session that is stored and not in conference.
            if (validEdicao)
            {
                if (obj.Ide.isEmpty())
                    throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
                // StatusMesa holds the int form of STATUS_MESA, so it is compared with toInt() and
                // not with the enum value.
                if (obj.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt()))
                    throw new ExceptionFP(MesaExceptionConstant.MESA_EM_CONFERENCIA);
            }
        }

        /// <summary>
        /// Only values below zero are rejected; zero passes.
        /// </summary>
        public static void validValorNegativoInformarDelivery(decimal valor)
        {
            if (valor < 0)
                throw new ExceptionFP(CommonExceptionConstant.NaoPermiteValorNegativo);
        }

        /// <summary>
        /// A table whose reservation time has come can only be used by the movement already open
        /// on it. With lancaExcecao false the answer is returned instead of thrown.
        /// </summary>
        public static bool validMesaReservada(Mesa mesa, Movimento movimento, bool lancaExcecao = false)
        {
            // A reservation is due when it has an id, a real date, and that date has come. For
            // example, a reservation ten minutes in the past makes a new movement (empty Ide) see
            // the table as reserved. A stored movement whose session already sits on this table is
            // exempt, so the party that took the reservation can keep posting items.
            bool reservada = mesa.Reserva__Ide.isNotEmpty() && mesa.ReservaData.isNotDefaultDate() && mesa.ReservaData <= DateTime.Now
                             && !(movimento != null && movimento.Movimento_Mesa.Mesa__Ide.Equals(mesa.Ide) && movimento.Ide.isNotEmpty());
            // With lancaExcecao the caller gets an ExceptionFP naming the table type (lower-cased)
            // and number, and no bool.
            if (reservada && lancaExcecao)
                throw new ExceptionFP(string.Format("A {0} {1} está reservada.", mesa.getTipoMesa.ToLower(), mesa.Numero));
            return reservada;
        }

        /// <summary>
        /// True when the table has a movement still open.
        /// </summary>
        public static bool verificaMesaAberta(Mesa mesa)
        {
            // Both conditions are needed. A session opened by associarMesa only to hold tabs has
            // no Movimento of its own, so it does not count as an open table.
            Movimento_Mesa sessao = getSessaoAberta(mesa);
            return sessao.Ide.isNotEmpty() && hasMovimento(sessao.Ide);
        }

        internal static void validEmConferencia(Movimento movimento)
        {
            // Only a stored session can be in conference, so a movement whose session has no Ide
            // yet always passes.
            if (movimento.Movimento_Mesa.Ide.isNotEmpty() && movimento.Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt()))
                throw new ExceptionFP(MesaExceptionConstant.MESA_EM_CONFERENCIA);
        }
        #endregion

        #region save
        /// <summary>
        /// Inserts or updates the session. The bridge sync passes valid false and
        /// setSaveProperties false so the incoming row is written as it came.
        /// </summary>
        public static Movimento_Mesa save(Movimento_Mesa obj, bool valid = true, bool setSaveProperties = true, bool fromBridge = false)
        {
            // The Ide is set before valNotExists runs, so a new object takes the insert branch
            // under the generated id.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // fromBridge skips setSaveProperties even when setSaveProperties is true, so synced
            // rows keep their own values.
            if (setSaveProperties && !fromBridge)
                obj.setSaveProperties();
            if (valid)
                isValid(obj);

            Movimento_MesaDAL db = new Movimento_MesaDAL();
            // The choice between insert and update costs one existence query per save. The check
            // also matches soft-deleted rows, so such a row is updated and never inserted again.
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
            return obj;
        }

        /// <summary>
        /// The filter is on Ide alone with no Status condition, so deleted rows also count as
        /// existing.
        /// </summary>
        public static bool valNotExists(Guid ide)
        {
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void del(Guid ide)
        {
            // An empty id returns without touching the database.
            if (ide.isEmpty()) return;
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            // This is a soft delete: only Status and Data_Alteracao change. Bumping Data_Alteracao
            // places the row inside the bridge range that setWhereBridge selects, so the deletion
            // is synced too. Each parameter name below must match the SqlFilter.get name of its
            // field.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Status) + ", " + SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao);
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Moves the opening-waiter reference from one employee id to another on every row, deleted
        /// ones included, because there is no Status filter.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            var db = new Movimento_MesaDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Garcom_Abertura__Ide);
            // The "old" suffix gives the WHERE parameter a name different from the SET parameter,
            // since both refer to the same column.
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Garcom_Abertura__Ide, "old") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Garcom_Abertura__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Garcom_Abertura__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        #endregion

        #region leitura
        /// <summary>
        /// The session with its table, or an empty Movimento_Mesa.
        /// </summary>
        public static Movimento_Mesa get(Guid ide)
        {
            // An empty id returns an empty session with no query; callers test Ide.isEmpty() on
            // the result.
            if (ide.isEmpty()) return new Movimento_Mesa();
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            setJoinMesa(db);
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            // Returns the first row of the join. When nothing matches, callers expect an object
            // whose Ide is empty.
            return db.getFirstJoinWithMesa();
        }

        private static void setJoinMesa(Movimento_MesaDAL db)
        {
            db.select = db.tbl.allFields() + ", " + db.tbl.MesaDR.allFields();
            // A LEFT join, so a session is still returned when its Mesa row is missing.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MesaDR.TABLE_ALIAS, () => db.tbl.Mesa__Ide, () => db.tbl.MesaDR.Ide, db.tbl.TABLE_ALIAS);
        }

        /// <summary>
        /// The running session of the table (open or in conference, not closed), with the tabs
        /// associated with it; an empty Movimento_Mesa when the table has none.
        /// </summary>
        public static Movimento_Mesa returnMesaIfAssociada(Mesa mesa)
        {
            // Tabs are listed only when a session was found; an empty result keeps the default
            // list.
            Movimento_Mesa o = getSessaoAberta(mesa);
            if (o.Ide.isNotEmpty())
                o.ListaComandasAssocidas = MovimentoBLL.listMovimentosWithComandas(o);
            return o;
        }

        /// <summary>
        /// The latest running root session of the table, an empty one when there is none.
        /// </summary>
        private static Movimento_Mesa getSessaoAberta(Mesa mesa)
        {
            // A null table or a table without an id gets an empty session with no query.
            if (mesa == null || mesa.Ide.isEmpty()) return new Movimento_Mesa();
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            setJoinMesa(db);
            // Only root sessions count (no parent session), as in the open-table queries.
            db.where = SqlFilter.equal(() => db.tbl.Mesa__Ide) + " AND " +
                       SqlFilter.equal(() => db.tbl.Movimento_Pai__Ide) + " AND " +
                       SqlFilter.inForInt(() => db.tbl.StatusMesa, statusAbertos) + " AND " +
                       SqlFilter.equal(() => db.tbl.Data_Fechamento) + " AND " +
                       SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Mesa__Ide), SqlDbType.UniqueIdentifier, mesa.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_Pai__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Fechamento), SqlDbType.DateTime, DATA_VAZIA),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            // The ORDER BY is appended to the where text because this DAL query has no separate
            // orderby here. Sorting newest Data_Abertura first makes the latest session win when
            // more than one matches.
            db.where += " ORDER BY " + SqlOrderBy.descending(() => db.tbl.Data_Abertura);
            return db.getFirstJoinWithMesa();
        }

        /// <summary>
        /// True when some open tab is still associated with the session.
        /// </summary>
        public static bool old_checkAnyComandaAssociada(Guid ideMovMesaAssociada)
        {
            // An empty id is answered false without a query.
            if (ideMovMesaAssociada.isEmpty()) return false;
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            // Unlike getSessaoAberta, this query has no Data_Fechamento or parent filter. It
            // matches any non-deleted session whose Mesa_Associada__Ide points here and whose
            // StatusMesa is open or in conference.
            db.where = SqlFilter.equal(() => db.tbl.Mesa_Associada__Ide) + " AND " +
                       SqlFilter.inForInt(() => db.tbl.StatusMesa, statusAbertos) + " AND " +
                       SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Mesa_Associada__Ide), SqlDbType.UniqueIdentifier, ideMovMesaAssociada),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        public static int countTotalMesasEmAberto()
        {
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            // Counts every running, non-deleted session row with no table or parent filter, so tab
            // sessions and child sessions are included.
            db.where = SqlFilter.inForInt(() => db.tbl.StatusMesa, statusAbertos) + " AND " +
                       SqlFilter.equal(() => db.tbl.Data_Fechamento) + " AND " +
                       SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Fechamento), SqlDbType.DateTime, DATA_VAZIA),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.count();
        }

        #region bridge
        private static void setWhereBridge(Movimento_MesaDAL db)
        {
            // Selects rows whose Data_Alteracao lies in BridgeBLL.DateRangeToSync. The IN and FN
            // suffixes name the two bounds. Deleted rows are not excluded, so soft deletes are
            // synced as well.
            db.where = SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN");
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
        }

        /// <summary>
        /// Counts the same range that listByBridge pages through.
        /// </summary>
        public static int countMovimentoMesa()
        {
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            setWhereBridge(db);
            return db.count();
        }

        /// <summary>
        /// One page (BridgeBLL.SKIP, TAKE) of the sessions changed in the sync range.
        /// </summary>
        public static List<Movimento_Mesa> listByBridge()
        {
            Movimento_MesaDAL db = new Movimento_MesaDAL();
            setWhereBridge(db);
            // Ordering by Data_Alteracao gives the SKIP and TAKE pages a fixed sequence. The
            // values are read from BridgeBLL as they stand at the time of the call.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Data_Alteracao);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
        #endregion

        #region abertura e lançamentos
        /// <summary>
        /// Opens the session of the table for the movement and, with a cover product active,
        /// posts the cover charge. isReserva asks the stock check for that item. Runs inside the
        /// caller's transaction.
        /// </summary>
        public static Movimento abrirMovimentoMesa(Mesa mesa, Filial filial, Movimento movimento, int qtdePessoasNaMesa, Movimento_Mesa mesaAssociada = null, bool isReserva = false)
        {
            // The table checks are repeated here because old_moverItens calls this method
            // directly, without going through lancaPrimeiroItemTransaction.
            if (mesa == null || mesa.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (mesa.isEntregador())
                throw new ExceptionFP(MesaExceptionConstant.IMPOSSIVEL_ABRIR_ENTREGADOR);
            validMesaReservada(mesa, movimento, true);

            // A branch already set on the movement (non-zero Codigo) is kept; only a missing one
            // takes the filial argument.
            if (movimento.Filial == null || movimento.Filial.Codigo.isZero())
                movimento.Filial = filial;

            DateTime agora = DateTime.Now;
            // An existing session object is reused, so reopening keeps its Ide and
            // Data_Abertura_Original while Data_Abertura moves to now.
            Movimento_Mesa movMesa = movimento.Movimento_Mesa ?? new Movimento_Mesa();
            movMesa.Ide = movMesa.Ide.genGuidIfEmpty();
            movMesa.Mesa = mesa;
            movMesa.Data_Abertura = agora;
            // On a first opening both dates become agora. On a reopening the first opening time
            // survives.
            movMesa.Data_Abertura_Original = movMesa.Data_Abertura_Original <= DATA_VAZIA ? agora : movMesa.Data_Abertura_Original;
            // Resetting Data_Fechamento to DATA_VAZIA is what lets getSessaoAberta and
            // countTotalMesasEmAberto find the session again.
            movMesa.Data_Fechamento = DATA_VAZIA;
            movMesa.StatusMesa = Movimento_Mesa.STATUS_MESA.ABERTA.toInt();
            movMesa.Qtde_Pessoas = qtdePessoasNaMesa;
            // Waiter precedence: the session's own waiter, then the logged-in waiter, then the
            // movement's seller, then the logged-in user.
            if (movMesa.Garcom == null || movMesa.Garcom.Ide.isEmpty())
                movMesa.Garcom = Login.get.Garcom != null && Login.get.Garcom.Ide.isNotEmpty() ? Login.get.Garcom : (movimento.Vendedor ?? Login.get.User);
            if (mesaAssociada != null && mesaAssociada.Ide.isNotEmpty())
            {
                movMesa.Mesa_Associada = mesaAssociada;
                movMesa.Mesa_Associada__Ide = mesaAssociada.Ide;
            }
            // save runs with validation, so the Lugares and delivery checks of isValid apply here.
            // Its result replaces the movement's session.
            movimento.Movimento_Mesa = save(movMesa);

            // Cover charge goes in after the session is saved, because lancaCouvert reads
            // movimento.Movimento_Mesa.Mesa. For a reservation, the stock flag is passed as false.
            lancaCouvert(movimento, qtdePessoasNaMesa, !isReserva);
            return movimento;
        }

        /// <summary>
        /// Posts the active cover product: one per person, or one per table.
        /// </summary>
        private static void lancaCouvert(Movimento movimento, int qtdePessoas, bool permiteSaidaSemEstoque)
        {
            Gourmet_Config gourmet = Login.get.Gourmet;
            // No cover charge without Gourmet config or an active product, and none on order or
            // delivery tables.
            if (gourmet == null || gourmet.Produto_Couvert_Ativo.isEmpty() || movimento.Movimento_Mesa.Mesa.isPedido() || movimento.Movimento_Mesa.Mesa.isEntregador())
                return;
            // The cached product is used only when its Codigo matches the configured code;
            // otherwise it is loaded by code. An unknown code yields an empty product and the
            // method stops.
            Produto couvert = gourmet.Produto_Couvert_AtivoObj != null && gourmet.Produto_Couvert_AtivoObj.Codigo.Equals(gourmet.Produto_Couvert_Ativo)
                ? gourmet.Produto_Couvert_AtivoObj : ProdutoBLL.get(gourmet.Produto_Couvert_Ativo);
            if (couvert.Ide.isEmpty()) return;

            // Per-person billing posts one unit per person, so 4 people give qtde 4; per-table
            // billing always posts 1. Per person with 0 people posts nothing.
            decimal qtde = gourmet.Tipo_Cobranca_Couvert.Equals(Gourmet_Config.TIPO_COBRANCA_COUVERT.PESSOA.toInt()) ? qtdePessoas : 1;
            if (qtde <= 0) return;
            // Items are already in the movement when the table is opened with its first one.
            if (movimento.ProdutosOnlyEntradaSaida.Any(i => i.Produto.Codigo.Equals(couvert.Codigo))) return;

            // Without a default table, an empty TabelaPreco is passed. The line is added through
            // addOutgoingItem, and each caller then saves the movement or the new line itself.
            TabelaPreco tabela = gourmet.TabelaPadraoObj ?? new TabelaPreco();
            MovimentoBLL.addOutgoingItem(movimento, couvert, movimento.Vendedor ?? Login.get.User, qtde, tabela,
                Saida_Config.TIPO_LANCA_ITEM.INCLUIR_NOVO.toStringDescription(), 0, permiteSaidaSemEstoque, false, true);
        }

        /// <summary>
        /// The informed quantity wins, then the classification quantity, then 1. For example, (0,
        /// 0.350) gives 0.350, (2, 0.350) gives 2, and (0, 0) gives 1.
        /// </summary>
        private static decimal getQtde(decimal qtdeInformada, decimal qtdeClassificacao)
        {
            if (qtdeInformada.isGreaterThanZero()) return qtdeInformada;
            if (qtdeClassificacao.isGreaterThanZero()) return qtdeClassificacao;
            return 1;
        }

        /// <summary>
        /// Creates the movement of the table with its first item, opens the session and posts the
        /// automatic extras, all in one transaction.
        /// </summary>
        public static Movimento lancaPrimeiroItemTransaction(Mesa mesa, Produto produto, Funcionario vendedor, Cli_For cliente, Operacao operacao,
            TabelaPreco tabela, decimal qtde, int qtdePessoasNaMesa, Movimento_Mesa mesaAssociada, decimal qtdeClassificacao = 0, bool isReserva = false, decimal valorEtiqueta = 0)
        {
            // These checks run before any object is built or any transaction starts, so a bad
            // table costs nothing.
            if (mesa == null || mesa.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (mesa.isEntregador())
                throw new ExceptionFP(MesaExceptionConstant.IMPOSSIVEL_ABRIR_ENTREGADOR);
            if (mesa.Lugares.isGreaterThanZero() && qtdePessoasNaMesa > mesa.Lugares)
                throw new ExceptionFP(MesaExceptionConstant.QUANTIDADE_LUGARES_EXCEDIDO);

            // Tipo and Tipo_Operacao come from the operation; only the price table's name is
            // stored on the movement.
            Movimento movimento = new Movimento
            {
                Filial = Login.get.Filial,
                Operacao = operacao,
                Tipo = operacao.Entrada_Saida,
                Tipo_Operacao = operacao.Tipo,
                Cli_For = cliente,
                Vendedor = vendedor,
                Tabela_Preco = tabela.Nome,
                Data = DateTime.Now
            };
            // The table is placed on the new movement's session before validMesaEmAberto, so that
            // check knows which table is meant.
            movimento.Movimento_Mesa.Mesa = mesa;
            MovimentoBLL.validMesaEmAberto(mesa, movimento);

            try
            {
                // Order matters. The item is added first, so lancaCouvert's duplicate test sees
                // it. abrirMovimentoMesa then saves the session and posts the cover charge.
                // MovimentoBLL.save stores the movement with its lines. The automatic extras come
                // last, when autoIncluirAdicionais checks movimento.Ide to decide whether to save
                // them.
                DbHelper.get.BeginTransaction();
                Movimento_Produto mp = MovimentoBLL.addOutgoingItem(movimento, produto, vendedor, getQtde(qtde, qtdeClassificacao), tabela,
                    Saida_Config.TIPO_LANCA_ITEM.INCLUIR_NOVO.toStringDescription(), 0, !isReserva, dcmValorFinal: valorEtiqueta);
                abrirMovimentoMesa(mesa, Login.get.Filial, movimento, qtdePessoasNaMesa, mesaAssociada, isReserva);
                MovimentoBLL.save(movimento, true, false, false);
                autoIncluirAdicionais(movimento, mp, tabela);
                DbHelper.get.Commit();
                return movimento;
            }
            catch
            {
                // The transaction is undone and the original exception rethrown. The in-memory
                // movement keeps whatever was changed before the failure.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds one more item to the open movement of the table and saves it with its automatic
        /// extras.
        /// </summary>
        public static Movimento_Produto lancaDemaisItens(Movimento movimento, Produto produto, Funcionario vendedor, TabelaPreco tabela, decimal qtde, decimal qtdeClassificacao = 0, decimal valorEtiqueta = 0)
        {
            // Merged, effective or in-conference movements are rejected before any transaction
            // starts.
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento);
            validEmConferencia(movimento);
            // Stock permission comes from the Gourmet config, else from the PDV config, else
            // defaults to true.
            bool permiteSemEstoque = Login.get.Gourmet?.ProdSemEstoque ?? Login.get.PDV?.ProdSemEstoque ?? true;
            try
            {
                DbHelper.get.BeginTransaction();
                Movimento_Produto mp = MovimentoBLL.addOutgoingItem(movimento, produto, vendedor, getQtde(qtde, qtdeClassificacao), tabela,
                    Saida_Config.TIPO_LANCA_ITEM.INCLUIR_NOVO.toStringDescription(), 0, permiteSemEstoque, dcmValorFinal: valorEtiqueta);
                // Only the new line is passed to saveLight, not the whole movement.
                MovimentoBLL.saveLight(movimento, mp);
                autoIncluirAdicionais(movimento, mp, tabela);
                DbHelper.get.Commit();
                return mp;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Builds (does not include) an extra for the item ideMovProdPrincipal, or a kit part with
        /// isKit. A price of zero takes the price table; tipo is an Adicional.TIPO_ADICIONAL value.
        /// </summary>
        public static Movimento_Produto criaMovimentoProdutoAdicional(Produto produto, Guid ideMovProdPrincipal, int tipo, Funcionario vendedor, Movimento movimento,
            TabelaPreco tabela, decimal qtde = 1, decimal valorUnit = 0, string observacao = "", bool isKit = false, bool permiteRemover = false)
        {
            // Both identities are checked before building, so an extra never exists without a
            // product and a main line.
            if (produto == null || produto.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
            if (ideMovProdPrincipal.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o item selecionado.");

            // Seller falls back to the logged-in waiter when missing or Codigo 0. A quantity of
            // zero or less becomes 1. Price is valorUnit when positive, else the table price: qtde
            // 2 at a table price of 3.50 gives Valor_Total 7.00. Commission is off for extras.
            Movimento_Produto adicional = new Movimento_Produto
            {
                Filial = Login.get.copyFilial,
                Ide = Guid.NewGuid(),
                Vendedor = vendedor == null || vendedor.Codigo.Equals(0) ? Login.get.Garcom : vendedor,
                SomaComissao = false,
                Linha = 0,
                Produto = produto,
                Qtde = qtde <= 0 ? 1 : qtde,
                Valor_Unit = valorUnit.isGreaterThanZero() ? valorUnit : produto.getPrecoTabela(tabela),
                Relacionado__Ide = ideMovProdPrincipal,
                Movimento__Ide = movimento.Ide,
                Calcula_Comissao = false,
                Complemento = observacao ?? string.Empty,
                Tipo = (isKit ? Movimento_Produto.TIPO.KIT : Movimento_Produto.TIPO.ADICIONAL).toStringDescription(),
                Adicional__Tipo = tipo,
                Adicional__PermiteRemover = permiteRemover
            };
            // The total is plain Qtde times Valor_Unit, set before the tax estimate is updated
            // from the line.
            adicional.Valor_Total = adicional.Qtde * adicional.Valor_Unit;
            Movimento_ProdutoBLL.atualizaValorAproximadoTributo(adicional);
            return adicional;
        }

        /// <summary>
        /// Includes the extras marked AutoIncluir for the product of the item.
        /// </summary>
        public static void autoIncluirAdicionais(Movimento movimento, Movimento_Produto movProd, TabelaPreco tabela)
        {
            // Without a line id there is nothing for extras to hang from, so it returns.
            if (movProd == null || movProd.Ide.isEmpty()) return;
            // A movement not saved yet (the sale screens save it later) only gets them in memory.
            bool salvar = movimento.Ide.isNotEmpty();
            // Each automatic extra is built with quantity 1 and price 0, so the table price
            // applies, and it keeps the extra's PermiteRemover flag.
            foreach (var adc in AdicionalBLL.getListAdicionaisToGourmet(movProd.Produto).Where(i => i.AutoIncluir))
            {
                var adicional = criaMovimentoProdutoAdicional(adc.ProdutoAdicional, movProd.Ide, adc.Tipo, movProd.Vendedor, movimento, tabela, 1, 0, string.Empty, false, adc.PermiteRemover);
                Movimento_ProdutoBLL.incluirAdicional(movimento, movProd, adicional, false, salvar);
            }
        }
        #endregion

        #region associação
        /// <summary>
        /// Associates the tab session with the running session of the table, opening one for the
        /// table when it has none. Returns the table's session.
        /// </summary>
        public static Movimento_Mesa associarMesa(Movimento_Mesa movMesaComanda, Mesa mesa)
        {
            // Only a real table can receive tabs, the source must not itself be a table, and
            // source and destination must differ.
            if (mesa == null || mesa.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (mesa.isNotMesa())
                throw new ExceptionFP(MesaExceptionConstant.IMPOSSIVEL_ASSOCIAR_COMANDA);
            if (movMesaComanda.Mesa.isMesa())
                throw new ExceptionFP(MesaExceptionConstant.IMPOSSIVEL_ASSOCIAR_MESA);
            if (movMesaComanda.Mesa__Ide.Equals(mesa.Ide))
                throw new ExceptionFP(MesaExceptionConstant.MESA_ORIGEM_E_DESTINO_IGUAIS);

            try
            {
                DbHelper.get.BeginTransaction();
                // The lookup runs inside the transaction, so creating the table session and saving
                // the association commit or fail together.
                Movimento_Mesa movMesa = returnMesaIfAssociada(mesa);
                if (movMesa.Ide.isEmpty())
                {
                    // A session opened here has no Movimento of its own. That is why
                    // fechaMesaAssociadaSemUso can close it once its last tab leaves.
                    movMesa = new Movimento_Mesa
                    {
                        Mesa = mesa,
                        Data_Abertura = DateTime.Now,
                        Data_Abertura_Original = DateTime.Now,
                        StatusMesa = Movimento_Mesa.STATUS_MESA.ABERTA.toInt(),
                        Garcom = Login.get.Garcom ?? Login.get.User
                    };
                    // Saved without isValid; the table has no people count yet.
                    movMesa = save(movMesa, false);
                }
                // A session created just above is ABERTA, so this check can only fail for a
                // session that already existed.
                if (movMesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.CONFERENCIA.toInt()))
                    throw new ExceptionFP(MesaExceptionConstant.MESA_EM_CONFERENCIA);

                // The object and the id are set together; save writes the id and later readers use
                // the object.
                movMesaComanda.Mesa_Associada = movMesa;
                movMesaComanda.Mesa_Associada__Ide = movMesa.Ide;
                // An unsaved tab keeps the association in memory until its first item opens it.
                if (movMesaComanda.Ide.isNotEmpty())
                    save(movMesaComanda, false);
                DbHelper.get.Commit();
                return movMesa;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Takes the tab out of its table; the table's session closes when no tab and no movement
        /// is left on it.
        /// </summary>
        public static Movimento_Mesa removeAssociacaoComMesa(Movimento_Mesa movMesaComanda)
        {
            // The old table session id is kept before it is cleared, so that session can be
            // checked for closing afterwards.
            Guid ideAssociada = movMesaComanda.Mesa_Associada__Ide;
            if (ideAssociada.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.COMANDA_ASSOCIADA_NAO_ENCONTRADA);
            try
            {
                DbHelper.get.BeginTransaction();
                movMesaComanda.Mesa_Associada__Ide = Guid.Empty;
                movMesaComanda.Mesa_Associada = new Movimento_Mesa();
                if (movMesaComanda.Ide.isNotEmpty())
                    save(movMesaComanda, false);
                // Runs after the tab is saved, so old_checkAnyComandaAssociada no longer finds
                // this tab in the database.
                fechaMesaAssociadaSemUso(ideAssociada);
                DbHelper.get.Commit();
                return movMesaComanda;
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Closes a table session that only held associations once nothing uses it any more.
        /// </summary>
        private static void fechaMesaAssociadaSemUso(Guid ideMovMesa)
        {
            // Three reasons to leave the session alone: no id, a tab still points at it, or a
            // non-deleted movement of its own exists.
            if (ideMovMesa.isEmpty() || old_checkAnyComandaAssociada(ideMovMesa) || hasMovimento(ideMovMesa)) return;
            Movimento_Mesa movMesa = get(ideMovMesa);
            // A session not found, or one for which getMov_Mesa_Nao_Fechada is false, is left as
            // it is.
            if (movMesa.Ide.isEmpty() || !movMesa.getMov_Mesa_Nao_Fechada) return;
            movMesa.Data_Fechamento = DateTime.Now;
            movMesa.StatusMesa = Movimento_Mesa.STATUS_MESA.FECHADA.toInt();
            save(movMesa, false);
        }

        private static bool hasMovimento(Guid ideMovMesa)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Any non-deleted movement counts, whatever its state.
            db.where = SqlFilter.equal(() => db.tbl.Movimento_Mesa__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_Mesa__Ide), SqlDbType.UniqueIdentifier, ideMovMesa),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }
        #endregion

        #region fechamento e conferência
        /// <summary>
        /// Closes the session once its movement is effective.
        /// </summary>
        public static void fechar(Movimento_Mesa movMesa)
        {
            // A missing session is a no-op, so callers need not check.
            if (movMesa == null || movMesa.Ide.isEmpty()) return;
            movMesa.Data_Fechamento = DateTime.Now;
            movMesa.StatusMesa = Movimento_Mesa.STATUS_MESA.FECHADA.toInt();
            save(movMesa, false);
            // When this was a tab, its table session may now be unused and gets closed too. An
            // empty Mesa_Associada__Ide makes the call a no-op.
            fechaMesaAssociadaSemUso(movMesa.Mesa_Associada__Ide);
        }

        /// <summary>
        /// Cancels the table without effectivating its movement: already printed items go to the
        /// print areas as cancelled and the session is closed as CANCELADA.
        /// </summary>
        public static void fechaMesaNaoEfetivada(Movimento movimento, Funcionario funcionario, List<AreaImpressaoSaidaConfig> areasImpressao)
        {
            if (movimento.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            // Fails before the transaction when the movement is already effective or merged.
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento);
            try
            {
                DbHelper.get.BeginTransaction();
                Movimento_Mesa movMesa = movimento.Movimento_Mesa;
                movMesa.Data_Fechamento = DateTime.Now;
                movMesa.StatusMesa = Movimento_Mesa.STATUS_MESA.CANCELADA.toInt();
                // Saved without validation; the session ends as CANCELADA, not FECHADA.
                movimento.Movimento_Mesa = save(movMesa, false);
                fechaMesaAssociadaSemUso(movMesa.Mesa_Associada__Ide);
                LogBLL.save(Tipo.Permitir, Tela.Fecha_Mesa_Nao_Efetivada_Gourmet.logPermitiu(string.Format("Cancelou {0} {1}, movimento {2}",
                    movMesa.Mesa.getTipoMesa, movMesa.Mesa.Numero, movimento.getSeqOrIde)), Tela.Fecha_Mesa_Nao_Efetivada_Gourmet, funcionario ?? Login.get.User, movimento.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
            // Printing runs after the commit, outside the transaction, so a print failure cannot
            // undo the cancellation.
            if (areasImpressao != null && areasImpressao.Any())
                MovimentoBLL.imprimeMovimentoNasAreasDeImpressao(movimento, areasImpressao, true);
        }

        /// <summary>
        /// With the default semMesaAssociada true, only this session changes. Passing false lets a
        /// tab pull its table into conference.
        /// </summary>
        public static void setaMesaEmConferenciaTansaction(Movimento_Mesa movMesa, Funcionario funcionario, bool conferencia, bool semMesaAssociada = true)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                setaMesaEmConferencia(movMesa, funcionario, conferencia);
                // A tab of a table puts the table in conference once all its tabs are.
                if (!semMesaAssociada && conferencia && movMesa.Mesa_Associada__Ide.isNotEmpty())
                {
                    // The table is put in conference only when none of its tab movements is still
                    // ABERTA. This tab was just saved as CONFERENCIA in the same transaction. With
                    // tabs A and B, conferencing A leaves the table open, and conferencing B
                    // afterwards moves it.
                    Movimento_Mesa mesaAssociada = get(movMesa.Mesa_Associada__Ide);
                    if (mesaAssociada.Ide.isNotEmpty() && !MovimentoBLL.listMovimentosWithComandas(mesaAssociada).Any(i => i.Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.ABERTA.toInt())))
                        setaMesaEmConferencia(mesaAssociada, funcionario, true);
                }
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Puts the table and every tab associated with it in conference (or back to open).
        /// </summary>
        public static void setaMesaAndComandasEmConferencia(Movimento_Mesa movMesaAssociada, Funcionario funcionario, bool conferencia)
        {
            // At least one running tab must point at the table; this is checked before the
            // transaction.
            if (!old_checkAnyComandaAssociada(movMesaAssociada.Ide))
                throw new ExceptionFP(MesaExceptionConstant.COMANDA_ASSOCIADA_NAO_ENCONTRADA);
            try
            {
                DbHelper.get.BeginTransaction();
                // Tabs first, then the table. Every session is saved and logged one by one inside
                // the same transaction.
                foreach (Movimento comanda in MovimentoBLL.listMovimentosWithComandas(movMesaAssociada))
                    setaMesaEmConferencia(comanda.Movimento_Mesa, funcionario, conferencia);
                setaMesaEmConferencia(movMesaAssociada, funcionario, conferencia);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        private static void setaMesaEmConferencia(Movimento_Mesa movMesa, Funcionario funcionario, bool conferencia)
        {
            if (movMesa.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            // Switches only between CONFERENCIA and ABERTA; the session is saved without
            // validation.
            movMesa.StatusMesa = (conferencia ? Movimento_Mesa.STATUS_MESA.CONFERENCIA : Movimento_Mesa.STATUS_MESA.ABERTA).toInt();
            save(movMesa, false);
            // The log screen follows the direction: Fechar_Mesa when entering conference,
            // Cancelar_Fechar_Mesa when leaving it.
            Tela tela = conferencia ? Tela.Fechar_Mesa : Tela.Cancelar_Fechar_Mesa;
            LogBLL.save(Tipo.Permitir, tela.logPermitiu(string.Format("{0} {1}", movMesa.Mesa.getTipoMesa, movMesa.Mesa.Numero)), tela, funcionario ?? Login.get.User);
        }

        /// <summary>
        /// Prints the conference ticket of every open table.
        /// </summary>
        public static void printConferenciaMesas()
        {
            // Works on movement ids; throws when no table is open.
            List<Guid> ides = MesaBLL.listIdeMovFromMesasAbertas();
            if (!ides.Any())
                throw new ExceptionFP(MesaExceptionConstant.MESA_EM_ABERTO_NAO_ENCONTRADAS);
            foreach (Guid ide in ides)
            {
                Movimento movimento = MovimentoBLL.get(ide);
                // Promotions are recalculated on each loaded movement before its ticket prints. No
                // transaction is used, so an error stops the remaining prints.
                ProdutoPromocaoBLL.calcPromocao(movimento);
                TicketBLL.printTermica_Ticket(movimento, "", LayoutImpressao.TIPO_IMPRESSAO_TICKET.GERAL);
            }
        }

        public static void alteraQtdePessoasNaMesaTransaction(Movimento movimento, int qtdePessoas)
        {
            // The count is written to the session before validation, so a rejected value still
            // stays on the in-memory object.
            Movimento_Mesa movMesa = movimento.Movimento_Mesa;
            movMesa.Qtde_Pessoas = qtdePessoas;
            // The edit check rejects unsaved sessions, sessions in conference, and counts above
            // Lugares.
            isValid(movMesa, true);
            try
            {
                DbHelper.get.BeginTransaction();
                save(movMesa, false);
                ajustaCouvert(movimento, qtdePessoas);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Keeps a per-person cover charge equal to the number of people.
        /// </summary>
        private static void ajustaCouvert(Movimento movimento, int qtdePessoas)
        {
            // Only per-person billing tracks the people count; per-table cover is left alone.
            Gourmet_Config gourmet = Login.get.Gourmet;
            if (gourmet == null || gourmet.Produto_Couvert_Ativo.isEmpty() || !gourmet.Tipo_Cobranca_Couvert.Equals(Gourmet_Config.TIPO_COBRANCA_COUVERT.PESSOA.toInt()))
                return;
            // The cover line is found by the product's Produto_Couvert flag, not by the configured
            // code.
            Movimento_Produto couvert = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Produto_Couvert);
            if (couvert == null)
            {
                // Posts the cover charge when missing and saves the new line. With 0 people,
                // lancaCouvert posts nothing and nothing is saved.
                lancaCouvert(movimento, qtdePessoas, true);
                Movimento_Produto novo = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Produto_Couvert);
                if (novo != null) MovimentoBLL.saveLight(movimento, novo);
            }
            else if (qtdePessoas <= 0)
                MovimentoBLL.cancelaItem(movimento, couvert, Login.get.Garcom ?? Login.get.User, null, true, Movimento_Produto.TIPO.CANCELADO);
            else if (couvert.Qtde != qtdePessoas)
            {
                // Example: a cover line of 2 with 5 people becomes 5. Line totals are computed
                // first, then movement totals, then only this line is saved.
                couvert.Qtde = qtdePessoas;
                new Movimento_ProdutoBLL().calcularTotais(movimento, couvert);
                movimento.calcTotais();
                MovimentoBLL.saveLight(movimento, couvert);
            }
        }
        #endregion

        #region juntar e mover
        /// <summary>
        /// Moves every item of the movement to the table mesaDestino. When that table is open the
        /// items join its movement and the source session is closed as MESCLADA; otherwise the
        /// movement itself moves to the destination table. Returns the movement now on the
        /// destination table.
        /// </summary>
        public static Movimento juntarMesasTransaction(Movimento movimento, Funcionario funcionario, Mesa mesaDestino)
        {
            // Rejected before the transaction: a missing or identical destination, a delivery
            // table, and a source that is effective, merged or in conference.
            if (mesaDestino == null || mesaDestino.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (movimento.Movimento_Mesa.Mesa__Ide.Equals(mesaDestino.Ide))
                throw new ExceptionFP(MesaExceptionConstant.MESA_ORIGEM_E_DESTINO_IGUAIS);
            if (mesaDestino.isEntregador())
                throw new ExceptionFP(MesaExceptionConstant.OPERACAO_BLOQUEADA_PARA_ENTREGADORES_OU_MESA_ASSOCIADA);
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento);
            validEmConferencia(movimento);

            try
            {
                DbHelper.get.BeginTransaction();
                // Only an open movement on the destination counts; an empty result means the
                // destination table is free.
                Movimento destino = MovimentoBLL.getLastByMesaOnlyIfOpen(mesaDestino);
                if (destino.Ide.isEmpty())
                {
                    // The destination is free: the session itself changes table.
                    movimento.Movimento_Mesa.Mesa = mesaDestino;
                    // Saved with validation, so the people count is checked against the
                    // destination's Lugares.
                    movimento.Movimento_Mesa = save(movimento.Movimento_Mesa);
                    destino = movimento;
                }
                else
                {
                    validEmConferencia(destino);
                    // All lines move, and transfereItens also carries every related line along.
                    transfereItens(movimento, destino, movimento.Produtos.Select(i => i.Ide).ToList());
                    // The source session records which movement absorbed it and closes as
                    // MESCLADA, which later blocks it through validMovimentoEfetivadoOuMesclado.
                    movimento.Movimento_Mesa.Movimento_Destino__Ide = destino.Ide;
                    movimento.Movimento_Mesa.Data_Fechamento = DateTime.Now;
                    movimento.Movimento_Mesa.StatusMesa = Movimento_Mesa.STATUS_MESA.MESCLADA.toInt();
                    movimento.Movimento_Mesa = save(movimento.Movimento_Mesa, false);
                    // People add up, so 2 at the source plus 3 at the destination gives 5. The
                    // save below skips validation, so Lugares is not checked here.
                    destino.Movimento_Mesa.Qtde_Pessoas += movimento.Movimento_Mesa.Qtde_Pessoas;
                    save(destino.Movimento_Mesa, false);
                    // The destination is saved in full with its new lines; for the emptied source
                    // only the movement record is saved.
                    MovimentoBLL.save(destino, true, false, false);
                    MovimentoBLL.saveOnlyMovimento(movimento);
                }
                LogBLL.save(Tipo.Permitir, Tela.Juntar_Mesas.logPermitiu(string.Format("Movimento {0} para {1} {2}", movimento.getSeqOrIde, mesaDestino.getTipoMesa, mesaDestino.Numero)),
                    Tela.Juntar_Mesas, funcionario ?? Login.get.User, movimento.Ide);
                DbHelper.get.Commit();
                // The destination is reloaded from the database after the commit, so the caller
                // gets stored values.
                return MovimentoBLL.get(destino.Ide);
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves the selected lines (with the extras and combo parts hanging from them) to the
        /// movement of the destination table, opening that table when it is free.
        /// </summary>
        public static void old_moverItens(Movimento movimento, Funcionario funcionario, Mesa mesaDestino, List<Guid> linhas, int qtdePessoasMesaDestino = 0)
        {
            if (mesaDestino == null || mesaDestino.Ide.isEmpty())
                throw new ExceptionFP(MesaExceptionConstant.MESA_NAO_ENCONTRADA);
            if (movimento.Movimento_Mesa.Mesa__Ide.Equals(mesaDestino.Ide))
                throw new ExceptionFP(MesaExceptionConstant.MESA_ORIGEM_E_DESTINO_IGUAIS);
            // An empty selection is rejected, so no transaction opens for nothing.
            if (linhas == null || !linhas.Any())
                throw new ExceptionFP("Selecione ao menos um item.");
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(movimento);
            validEmConferencia(movimento);

            try
            {
                DbHelper.get.BeginTransaction();
                Movimento destino = MovimentoBLL.getLastByMesaOnlyIfOpen(mesaDestino);
                if (destino.Ide.isEmpty())
                {
                    // A free destination gets a new movement that copies the source's header:
                    // branch, operation, customer, seller and price table.
                    destino = new Movimento
                    {
                        Filial = movimento.Filial,
                        Operacao = movimento.Operacao,
                        Tipo = movimento.Tipo,
                        Tipo_Operacao = movimento.Tipo_Operacao,
                        Cli_For = movimento.Cli_For,
                        Vendedor = movimento.Vendedor,
                        Tabela_Preco = movimento.Tabela_Preco,
                        Data = DateTime.Now
                    };
                    destino.Movimento_Mesa.Mesa = mesaDestino;
                    // Opening may post the cover charge for qtdePessoasMesaDestino. With the
                    // default 0 and per-person billing, none is posted.
                    abrirMovimentoMesa(mesaDestino, movimento.Filial, destino, qtdePessoasMesaDestino, null, false);
                }
                else
                    validEmConferencia(destino);

                // The lines are moved before both saves, so each movement is stored with its final
                // list and totals.
                transfereItens(movimento, destino, linhas);
                MovimentoBLL.save(destino, true, false, false);
                MovimentoBLL.save(movimento, true, false, false);
                // The logged count is the number of selected lines, without the related lines
                // pulled in with them.
                LogBLL.save(Tipo.Permitir, Tela.Mover_Itens.logPermitiu(string.Format("{0} item(ns) do movimento {1} para {2} {3}", linhas.Count, movimento.getSeqOrIde, mesaDestino.getTipoMesa, mesaDestino.Numero)),
                    Tela.Mover_Itens, funcionario ?? Login.get.User, movimento.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves the lines and everything related to them from origem to destino, in memory.
        /// </summary>
        private static void transfereItens(Movimento origem, Movimento destino, List<Guid> linhas)
        {
            // A set keeps every id once, however many times it is reached.
            var ides = new HashSet<Guid>(linhas);
            // Related lines (extras, combo parts) follow their main line, at any depth.
            bool achou = true;
            // Repeats until a pass adds nothing. Example: A is selected, extra B points at A, and
            // C points at B; the first pass adds B, the second adds C, the third finds none. The
            // loop ends because only lines of origem not yet in the set are added.
            while (achou)
            {
                var filhos = origem.Produtos.Where(i => ides.Contains(i.Relacionado__Ide) && !ides.Contains(i.Ide)).Select(i => i.Ide).ToList();
                achou = filhos.Any();
                filhos.ForEach(i => ides.Add(i));
            }
            // The destination needs an id before the moved lines point their Movimento__Ide at it.
            destino.Ide = destino.Ide.genGuidIfEmpty();
            // ToList takes a snapshot, because the loop removes from origem.Produtos while walking
            // it.
            foreach (Movimento_Produto mp in origem.Produtos.Where(i => ides.Contains(i.Ide)).ToList())
            {
                origem.Produtos.Remove(mp);
                mp.Movimento__Ide = destino.Ide;
                destino.Produtos.Add(mp);
            }
            // Both totals are recomputed, since lines left one movement and joined the other.
            origem.calcTotais();
            destino.calcTotais();
        }
        #endregion

        #region couvert
        /// <summary>
        /// Makes produto the active cover charge of the branch; with LancarCouvertEmMesasJaAbertas
        /// it is posted to the tables already open.
        /// </summary>
        public static void setupCouvert(Produto produto, Funcionario funcionario)
        {
            if (produto == null || produto.Codigo.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
            try
            {
                DbHelper.get.BeginTransaction();
                // The config row is saved first, then the in-memory Gourmet config is updated.
                // lancaCouvert below reads the new product from Login.get.Gourmet.
                saveProdutoCouvert(produto.Codigo);
                Login.get.Gourmet.Produto_Couvert_Ativo = produto.Codigo;
                Login.get.Gourmet.Produto_Couvert_AtivoObj = produto;
                if (Login.get.Gourmet.LancarCouvertEmMesasJaAbertas)
                {
                    foreach (Guid ide in MesaBLL.listIdeMovFromMesasAbertas())
                    {
                        Movimento movimento = MovimentoBLL.get(ide);
                        // Movements that already carry a cover line are skipped, so running setup
                        // twice does not charge twice.
                        if (movimento.ProdutosOnlyEntradaSaida.Any(i => i.Produto.Produto_Couvert)) continue;
                        // Posted with each session's stored people count and stock permission
                        // true; only the new line is saved.
                        lancaCouvert(movimento, movimento.Movimento_Mesa.Qtde_Pessoas, true);
                        Movimento_Produto couvert = movimento.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Produto_Couvert);
                        if (couvert != null) MovimentoBLL.saveLight(movimento, couvert);
                    }
                }
                LogBLL.save(Tipo.Permitir, Tela.Habilita_Couvert_Gourmet.logPermitiu("Produto " + produto.Codigo), Tela.Habilita_Couvert_Gourmet, funcionario ?? Login.get.User);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void desabilitaProdutoCouvert(Funcionario funcionario)
        {
            // Reads the stored setting, not the in-memory one. No transaction is used, and cover
            // lines already posted on open tables stay.
            if (Configs.Gourmet_ConfigBLL.getProduto_Couvert_Ativo().isEmpty())
                throw new ExceptionFP(GourmetExceptionConstant.COBRANCA_COUVERT_DESATIVADA);
            saveProdutoCouvert(string.Empty);
            Login.get.Gourmet.Produto_Couvert_Ativo = string.Empty;
            Login.get.Gourmet.Produto_Couvert_AtivoObj = new Produto();
            LogBLL.save(Tipo.Permitir, Tela.Desabilita_Couvert_Gourmet.logPermitiu("Couvert desabilitado"), Tela.Desabilita_Couvert_Gourmet, funcionario ?? Login.get.User);
        }

        private static void saveProdutoCouvert(string codigo)
        {
            // Stored as a Configuracao row keyed by the branch code, the Gourmet screen and the
            // property name taken from Produto_Couvert_Ativo. An empty codigo turns the cover
            // charge off.
            ConfiguracaoBLL.save(new Configuracao
            {
                Filial = Login.get.Filial.Codigo,
                Tela = Gourmet_Config.TELA,
                Config = Util.Tool.GETNAME(i => new Gourmet_Config().Produto_Couvert_Ativo),
                Valor = codigo
            }, true);
        }
        #endregion
    }
}
