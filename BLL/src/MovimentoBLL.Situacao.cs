/*
 * Adds items to sale and purchase movements, recalculates sale prices, and checks a movement's
 * state (effective, undone, merged, cancelled) before it is changed. The table-service entry point
 * runs the item add, the table opening and the automatic extras inside one database transaction on
 * the shared DbHelper. It rolls back on any exception. The sale and purchase entry points validate
 * tax editing and price rules, then hand off to addOutgoingItem or addIncomingItem. Most state
 * checks run a single-column scalar query through MovimentoDAL, keyed by a Guid parameter, or
 * reload the movement and inspect it. validMovimentoEfetivadoOuMesclado chains three of these
 * checks in a fixed order.
 */
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Entity.Configs;
using Entity.Enumerators;
using Util.Enumerators;
using Configs = BLL.Configs;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Several arguments never reach addOutgoingItem, because the call passes fixed values in
        /// their place. These are tipoLancamento (always Novo), permiteSaidaSemEstoque (taken from
        /// the PDV's ProdSemEstoque setting), tipo, tipoBusca, addItem, allowKit, editarImposto,
        /// permiteVendaInsumo and permiteVendaCouvert. The dimensions are passed in width, height,
        /// depth order, the same order addItemForSaida uses.
        /// </summary>
        public static Movimento_Produto addOutgoingItemComAdicionalAutomaticoAndAberturaMesaTransaction(Movimento movimento, Produto produto,
            Funcionario vendedor, decimal qtde, TabelaPreco tabelaPreco, string tipoLancamento, decimal desconto,
            bool permiteSaidaSemEstoque, bool permiteVendaInsumo = false, bool permiteVendaCouvert = false, decimal pUnit = 0,
             Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.PRODUCTS, ProdutoComposicao composicao = null, string complemento = "",
             bool somaComissao = false, decimal dcmValorFinal = 0, TipoBuscaProduto? tipoBusca = null, bool addItem = true,
             bool allowKit = false, bool validFator = false, bool editarImposto = false, bool skipValidPreco = false,
             bool calcComissao = true, decimal acrescimo = 0,
             int qtdePessoasNaMesa = 0, decimal dimensaoAltura = 0, decimal dimensaoLargura = 0, decimal dimensaoProfundidade = 0)
        {
            try
            {
                // The transaction is opened before any write, so that the item, the table opening
                // and the extras commit or roll back together.
                DALCore.Databases.DbHelper.get.BeginTransaction();

                // A composition is forwarded only when it is non-null and has a non-empty Ide;
                // otherwise the item is added with no composition.
                var composicaoMovMesa = !composicao.isObjNull() && !composicao.Ide.isEmpty() ? composicao : null;
                // The item is added before the table is opened, so the extras step below can use
                // the returned item.
                var itemMovTemp = addOutgoingItem(movimento, produto, vendedor, qtde, tabelaPreco, Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.Novo.toStringDescription(), desconto, Login.get.PDV.ProdSemEstoque, false, false, pUnit, Movimento_Produto.TIPO.PRODUCTS, composicaoMovMesa, complemento, somaComissao, dcmValorFinal, null, true, false, validFator, false, false, calcComissao, acrescimo, dimensaoLargura, dimensaoAltura, dimensaoProfundidade);
                // A table is opened only for a movement with no Ide yet, linked to a table that
                // has an Ide, and not in exchange mode. A movement that already exists keeps its
                // current table state.
                if (movimento.Ide.isEmpty() && movimento.Movimento_Mesa.Mesa.Ide.isNotEmpty() && movimento.isNotModoTroca())
                    Movimento_MesaBLL.abrirMovimentoMesa(movimento.Movimento_Mesa.Mesa, Login.get.Filial, movimento, qtdePessoasNaMesa, null, !Login.get.PDV.ProdSemEstoque);
                // The extras are added last, after the item exists and any table has been opened,
                // using the same price table as the item.
                Movimento_MesaBLL.autoIncluirAdicionais(movimento, itemMovTemp, tabelaPreco);
                DALCore.Databases.DbHelper.get.Commit();

                return itemMovTemp;
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception after the rollback, so callers
                // see the real failure.
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rejects a unit price below the product's table price only when the permission check
        /// reports the rule as mandatory. For example, with a table price of 10.00, a pUnit of 9.50
        /// throws. A pUnit of 0 is compared as given, so it counts as below any positive table
        /// price.
        /// </summary>
        public static void validReajustePrecoProdutoSomenteParaCima(decimal pUnit, Produto produto, TabelaPreco tabelaPreco)
        {
            if (pUnit < produto.getPrecoTabela(tabelaPreco) && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.ReajustePrecoProdutoSomenteParaCima, Tipo._Obrigatorio))
                throw new ExceptionFP("Este usuário não pode adicionar itens com preço abaixo da tabela.");
        }

        public static Movimento_Produto addItemForSaida(Movimento movimento, Produto produto, Funcionario vendedor, decimal qtde,
            TabelaPreco tabelaPreco, string tipoLancamento, decimal desconto, bool permiteSaidaSemEstoque,
            bool permiteVendaInsumo = false, bool permiteVendaCouvert = false, decimal pUnit = 0,
            Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.PRODUCTS, ProdutoComposicao composicao = null,
            string complemento = "", bool somaComissao = false, decimal dcmValorFinal = 0,
            TipoBuscaProduto? tipoBusca = null, bool addItem = true, bool allowKit = false, bool validFator = false, bool editarImposto = false,
            bool fixarFrete = false, Movimento movTransportadora = null, decimal acrescimo = 0,
            decimal dimensaoLargura = 0, decimal dimensaoAltura = 0, decimal dimensaoProfundidade = 0)
        {
            // Tax editing is refused only when the launch mode is not Novo and a line with the
            // same product code is already in the movement. In Novo mode the check is skipped even
            // when the product is already present.
            if (editarImposto && !tipoLancamento.Equals(Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.Novo.toStringDescription())
                && movimento.ProdutosOnlyEntradaSaida.Where(i => i.Produto__Codigo.Equals(produto.Codigo)).Any()) throw new ExceptionFP("Só é possível editar o imposto de um item ainda não incluso no movimento.");
            validReajustePrecoProdutoSomenteParaCima(pUnit, produto, tabelaPreco);
            // The carrier movement's freight replaces the movement's freight only when all of
            // these hold: fixarFrete is set, the customer/supplier has a freight percent or value
            // above zero, and the carrier movement has freight above zero.
            if (fixarFrete && (movimento.Cli_For.Frete_Perc.isGreaterThanZero() || movimento.Cli_For.Frete_Valor.isGreaterThanZero()) && movTransportadora != null && movTransportadora.Valor_Frete.isGreaterThanZero())
                movimento.Valor_Frete = movTransportadora.Valor_Frete;

            // A null price table is replaced by a new empty TabelaPreco before the call. The
            // trailing fixed false and true are passed in the positions that the table-service
            // entry point fills from its own flags.
            return addOutgoingItem(movimento, produto, vendedor, qtde, tabelaPreco?? new TabelaPreco(), tipoLancamento, desconto,
                permiteSaidaSemEstoque, permiteVendaInsumo, permiteVendaCouvert, pUnit, tipo, composicao, complemento,
                somaComissao, dcmValorFinal, tipoBusca, addItem, allowKit, validFator, editarImposto, false, true, acrescimo, dimensaoLargura, dimensaoAltura, dimensaoProfundidade);
        }

        public static Entity.Movimento_Produto addItemForEntrada(Movimento movimento, Produto produto, Funcionario vendedor,
            Entity.Configs.Entrada_Config config, decimal qtde, decimal pUnit, decimal desconto, string complemento,
            TabelaPreco tabelaPreco, decimal caixasCom, bool editarImposto = false)
        {
            // Uses the same duplicate-product rule as the sale path, but the launch mode comes
            // from the purchase config's ComportNovoItem.
            if (editarImposto && !config.ComportNovoItem.Equals(Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.Novo.toStringDescription())
                && movimento.ProdutosOnlyEntradaSaida.Where(i => i.Produto__Codigo.Equals(produto.Codigo)).Any())
                throw new ExceptionFP("Só é possível editar o imposto de um item ainda não incluso no movimento.");

            decimal vlrUnitario = default(decimal);


            // For products bought by price, pUnit holds the line total and the unit price is
            // derived from it. For example, a total of 30.00 over a quantity of 4 gives 7.50,
            // which is then rounded to Movimento_Produto.CasasDecimaisValorUnit places.
            if (produto.Compra_Por_Preco)
            {
                vlrUnitario = calculaValorUnit(qtde, pUnit); ;
            }
            // calculaValorUnit only returns a positive value or throws, so for price-bought
            // products the pUnit fallback is never reached. Other products always use pUnit
            // unchanged.
            var valor_Unit = produto.Compra_Por_Preco && vlrUnitario.isGreaterThanZero() ? vlrUnitario.getRound(Entity.Movimento_Produto.CasasDecimaisValorUnit) : pUnit;

            var item = addIncomingItem(movimento, produto, vendedor, config, qtde, valor_Unit, desconto, complemento, tabelaPreco?? new TabelaPreco(), editarImposto);
            // The commercial box count is set on the returned item after it has been added.
            item.getQtde_Caixas_Com = caixasCom;

            return item;
        }

        /// <summary>
        /// Both inputs must be positive. A zero or negative total or quantity throws before the
        /// division, which also rules out dividing by zero.
        /// </summary>
        private static decimal calculaValorUnit(decimal qtd, decimal valorTotal)
        {
            if (valorTotal <= 0)
                throw new ExceptionFP("Informe o valor total do item");
            if (qtd <= 0)
                throw new ExceptionFP("Informe a quantidade do item");

            return valorTotal / qtd;
        }

        public static bool recalcularProdutosMovimento(Movimento selMov, bool recalcular)
        {
            try
            {
                // Because & binds tighter than &&, the sale check and the recalcular flag are
                // combined first. needsRecalculate runs only when both are true. The method
                // returns true only after a save, and false when nothing was recalculated.
                if (selMov.Operacao.Entrada_Saida.Equals(Entity.Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()) & recalcular
                    && selMov.needsRecalculate(Configs.Saida_ConfigBLL.getValidadeVenda()))
                {
                    foreach (var prod in selMov.Produtos)
                    {
                        // The parent price is reset from its own price table before the prices of
                        // its "com" extras, the ones added onto it, are added, so they are applied once per pass.
                        prod.Valor_Unit = prod.Produto.getPrecoTabela(prod.Tabela_Preco__Ide);
                        // Only extras that are not cancelled are summed, each priced from the
                        // parent line's price table rather than from its own.
                        foreach (Movimento_Produto adi in prod.AdicionaisTipoComNaoCancelados)
                        {
                            decimal vl_adi_unit_recalc = adi.Produto.getPrecoTabela(prod.Tabela_Preco__Ide);
                            // Each extra's recalculated price is folded into the parent's unit price.
                            // Example: an extra now priced 2.50 with Qtde 3 adds 7.50 to
                            // the parent's Valor_Unit.
                            decimal acresc_adi = vl_adi_unit_recalc * adi.Qtde;
                            prod.Valor_Unit += acresc_adi;
                        }
                        // Total and final value are both set to Qtde × Valor_Unit, rounded to 2
                        // places with midpoint away from zero. For example, 3 × 2.345 = 7.035,
                        // which becomes 7.04. calcularTotais then works from these values.
                        prod.Valor_Total = Decimal.Round(prod.Qtde * prod.Valor_Unit, 2, MidpointRounding.AwayFromZero);
                        prod.Valor_Final = Decimal.Round(prod.Qtde * prod.Valor_Unit, 2, MidpointRounding.AwayFromZero);
                        // A zero or negative unit price is rejected only for PRODUCTS lines, and
                        // never for movements whose Tipo is "T".
                        if (prod.Valor_Unit <= 0 && prod.Tipo.Equals(Movimento_Produto.TIPO.PRODUCTS) && !selMov.Tipo.Equals('T'.ToString()))
                            throw new ExceptionFP("Valor unitário deve ser maior que zero");
                        new Movimento_ProdutoBLL().calcularTotais(selMov, prod, true, false, false);
                    }
                    // Freight, movement totals and the save all run once, after every line has
                    // been repriced, so each line total is in place before they are used.
                    calcFreteItens(selMov, false, false);
                    selMov.calcTotais();
                    saveTransaction(selMov, true, false, true, Movimento.LIBERAR_MOVIMENTO.NÃO, true);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static bool isEfetivadoDb(Guid ideMovimento)
        {
            MovimentoDAL db = new MovimentoDAL();

            // Reads only the Efetivado column of the row whose Ide equals the Guid parameter, and
            // returns it as a bool.
            db.field = SqlField.onlyField(() => db.tbl.Efetivado) ?? ""; db.where = "(" + SqlFilter.equal(() => db.tbl.Ide, null, null, false, null) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, null, null), SqlDbType.UniqueIdentifier, ideMovimento) };
            return db.execScalarBool();
        }

        public static bool isNotEfetivadoDb(Guid ideMovimento)
        {
            return !isEfetivadoDb(ideMovimento);
        }

        public static void validEfetivadoDb(Guid ideMovimento)
        {
            if (isEfetivadoDb(ideMovimento))
                throw new ExceptionFP("Movimento já efetivado.");
        }

        /// <summary>
        /// Returns the label "Ide" when the text parses as a Guid, and "Sequência" for anything
        /// else, including empty text.
        /// </summary>
        public static string getTypeSeqOrIde(string seqOrIde)
        {
            var ide = new Guid();
            return Guid.TryParse(seqOrIde, out ide) ? "Ide" : "Sequência";
        }

        /// <summary>
        /// Looks the record up in the unit of work's context when one is given, and otherwise
        /// without one. A missing record becomes a blank Movimento. The result is true if either
        /// Efetivado or EfetivadoEstoque is set on the loaded record.
        /// </summary>
        [Obsolete("Migrado para o isEfetivadoEstoqueDB que está em SQL")]
        public static bool old_isEfetivadoEstoqueDB(Movimento obj, UnitOfWork unitOfWork)
        {
            Movimento objDB;
            MovimentoRepository movimentoRepository = new MovimentoRepository();
            if ((unitOfWork != null))
                objDB = movimentoRepository.Find(unitOfWork.Context, obj.Ide) ?? new Movimento();
            else
                objDB = movimentoRepository.Find(obj.Ide) ?? new Movimento();
            return objDB.Efetivado || objDB.EfetivadoEstoque;
        }

        public static bool isEfetivadoEstoqueDb(Movimento obj)
        {
            // Loads the movement including deleted rows, so a deleted movement can still report
            // its stock state.
            return getOnlyMovimentoMesmoApagado(obj.Ide).isEfetivadoEstoque();
        }

        /// <summary>
        /// An exchange-only movement that is already effective is checked as held in memory; every
        /// other movement is reloaded from the database, including deleted rows. When the reloaded
        /// movement has an Ide or a Troca__Ide, an effective state throws instead of returning
        /// true. Callers therefore mostly rely on the exception.
        /// </summary>
        public static bool isEfetivado(Movimento movimento, bool validTotal = false)
        {
            Movimento movMesclado;

            if (movimento.isOnlyTrocaAndEfetivado())
                movMesclado = movimento;
            else
                movMesclado = getOnlyMovimentoMesmoApagado(movimento.Ide);

            if (movMesclado.Ide.isNotEmpty() || movMesclado.Troca__Ide.isNotEmpty())
            {
                if (movMesclado.isMovEfetivadoOrMovOnlyTrocaEfetivado())
                    throw new ExceptionFP("Movimento já efetivado.");
                if (validTotal)
                {
                    // The in-memory Total_Final must equal the total that getTotalFinal computes
                    // for the movement; any difference throws.
                    var valFinalTemp = Movimento_ProdutoBLL.getTotalFinal(movimento);
                    if (movimento.Total_Final != valFinalTemp)
                        throw new ExceptionFP("Total final divergente. A venda pode ter sido alterada em outro terminal, tente recarrega-la.");
                }
            }

            return movMesclado.Efetivado;
        }

        [Obsolete("Migrado para isEfetivado que é direto no sql")]
        public static bool isEfetivado_old(Movimento obj, UnitOfWork unitOfWork = null, bool validTotal = false)
        {
            Movimento objDB;
            MovimentoRepository movimentoRepository = new MovimentoRepository();
            // Without a unit of work the repository searches on its own, and with one it uses that
            // context. A missing row becomes a blank Movimento with an empty Ide, which skips both
            // checks.
            if (unitOfWork == null)
                objDB = movimentoRepository.Find(obj.Ide) ?? new Movimento();
            else
                objDB = movimentoRepository.Find(unitOfWork.Context, obj.Ide) ?? new Movimento();
            if (!objDB.Ide.Equals(Guid.Empty))
            {
                if (objDB.Efetivado)
                    throw new ExceptionFP("Movimento já efetivado.");
                if (validTotal)
                {
                    var valFinalTemp = Movimento_ProdutoBLL.old_getTotalFinal(obj, unitOfWork);
                    if (obj.Total_Final != valFinalTemp)
                        throw new ExceptionFP("Total final divergente. A venda pode ter sido alterada em outro terminal, tente recarrega-la.");
                }
            }
            return objDB.Efetivado;
        }

        public static bool isDesefetivadoDb(Guid ideMovimento)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Reads only the Desefetivado column for the row with the given Ide.
            db.field = SqlField.tableAndField(() => db.tbl.Desefetivado, null);
            db.where = SqlFilter.equal(() => db.tbl.Ide, null, null, false, null);
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, null, null), SqlDbType.UniqueIdentifier, ideMovimento) };
            return db.execScalarBool();
        }

        public static bool isDesefetivadoOrApagadoDb(Guid ideMovimento)
        {
            MovimentoDAL db = new MovimentoDAL();
            // The CASE yields the text 'True' when Desefetivado equals the bit parameter true, or
            // when Status equals the Excluido code. It yields 'False' otherwise, and
            // execScalarBool reads that result.
            db.field = "CASE WHEN " + SqlFilter.equal(() => db.tbl.Desefetivado, null, null, false, null) + " OR " + SqlFilter.equal(() => db.tbl.Status, null, null, false, null) + " THEN 'True' ELSE 'False' END";
            db.where = SqlFilter.equal(() => db.tbl.Ide, null, null, false, null);
            db.param = new List<SqlParameter>() {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, null, null), SqlDbType.UniqueIdentifier, ideMovimento),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado, null, null), SqlDbType.Bit, true),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status, null, null), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.execScalarBool();
        }

        public static bool isMesclado(Guid ide)
        {
            // Loads the movement with its table link and compares the table status to the MESCLADO
            // code.
            return getWithMovMesa(ide).Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.MESCLADO.toInt());
        }

        public static bool isCancelado(Guid ide, UnitOfWork unitOfWork = null)
        {
            return getWithMovMesa(ide).Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.CANCELADO.toInt());
        }

        public static void validMovimentoEfetivadoOuMesclado(Movimento movimento, bool validTotal = false)
        {
            // The return value is discarded: only the exceptions matter here. This check runs
            // first, so an effective movement, or a total mismatch when validTotal is set, is
            // reported before the merged and cancelled checks. Each of the three checks reads the
            // database again.
            isEfetivado(movimento, validTotal);
            if (isMesclado(movimento.Ide))
                throw new ExceptionFP("Movimento mesclado para outra mesa/comanda. Não é possível alterar");
            if (isCancelado(movimento.Ide))
                throw new ExceptionFP("Movimento cancelado. Não é possível alterar");
        }

        public static Movimento getLastByMesaOnlyIfOpen(Mesa mesa, bool carregaItens = true)
        {
            // An empty table Ide is rejected before any query.
            if (mesa.Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar a mesa selecionada.");

            Guid ideMov = oldMovimentoDAL.getMovIde_ByMesaIfOpen(mesa.Ide);
            // When the table has no open movement, a new empty Movimento is used, so the caller
            // always gets an object back. It is still passed through loadProdutosToGourmet, with
            // the Items_Carregados flag set first.
            var mov = ideMov.isEmpty() ? new Movimento() : get(ideMov);
            mov.Items_Carregados = carregaItens;
            return loadProdutosToGourmet(mov);
        }

        public static bool lastMovIsOpenByMesa(Mesa mesa)
        {
            MovimentoRepository mr = new MovimentoRepository();
            // A null wrapper or a null Mov is replaced by an empty object, so the final property
            // read never meets a null.
            MovimentoWrapper mw = mr.getJoinByMesa(mesa) ?? new MovimentoWrapper();
            Movimento mov = mw.Mov ?? new Movimento();
            return mov.Movimento_Mesa.getMov_Mesa_Nao_Fechada;
        }

        public static List<Movimento> listNotasCanceladasByCaixaMovIde(List<Guid> idecaixamov)
        {
            MovimentoDAL db = new MovimentoDAL();
            DAL.DataRecords.Financeiro_CaixaDR Financeiro_CaixaDR = new DAL.DataRecords.Financeiro_CaixaDR();

            db.select = db.tbl.allFields() ?? "";
            // The inner joins keep only movements that have both a cash record and an NFe record.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, Financeiro_CaixaDR.TABLE_ALIAS, () => db.tbl.Ide, () => Financeiro_CaixaDR.Movimento__Ide, db.tbl.TABLE_ALIAS, null, null) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.NFeDR.Movimento__Ide, "", null, null);

            // Filters on the given cash-movement Ides, and on NFe.Cancelado matching the VarChar
            // parameter "True" set just below.
            db.where = "(" + SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, idecaixamov, null) + @") 
                AND (" + SqlFilter.equal(() => db.tbl.NFeDR.Cancelado, null, null, false, null) + ")"; // where NFe.cancelado = 'True'
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado, null, null), SqlDbType.VarChar, "True") };
            return db.listNotasCanceladas();
        }
    }
}
