/*
 * Validates, saves, loads, lists and finalizes production orders (Producao), which cover both
 * manufacturing and the disaggregation of one product into final products and losses. Validation
 * methods throw ExceptionFP with a user-facing message, and the save, delete and finalize paths
 * call them before writing. Writes go through ProducaoDAL with parameterized filters built by
 * SqlFilter, and the multi-step writes open a DbHelper.Get transaction that is rolled back and the
 * exception rethrown on failure. Loading goes through get or getByMovimento, which hand the row to
 * fill so the item lines, prices and linked movements are attached. Finalizing a disaggregation
 * creates three movements (outgoing source product, incoming final products, outgoing losses),
 * marks the order as finalized and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Util;
using Entity;
using Util.Exceptions;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using Util.Extensions;
using DAL.Repositorys;
using DALCore.Databases;
using Entity.Enumerators;
using Entity.Configs;
using Util.Enumerators;
using BLL.Configs;

namespace BLL
{
    /// <summary>
    /// Has no fields. The methods coordinate only through the objects passed in, the session read
    /// from Login.Get and the transaction calls on DbHelper.Get.
    /// </summary>
    public class ProducaoBLL
    {
        /// <summary>
        /// Checks run in order and the first failing rule throws. The input-list rule is skipped
        /// when the session is the sync bridge or skipValInsumos is set. The finalized check is
        /// skipped with skipValEfetivacao, which efetivarDesagregacao relies on because it sets
        /// Efetivado to true before saving.
        /// </summary>
        public static void isValid(Producao obj, bool skipValInsumos = false, bool skipValEfetivacao = false)
        {
            if (obj.Produto == null || obj.Produto.Codigo.isEmpty()) throw new ExceptionFP("O código do produto a produzir é obrigatório");
            if (!Login.Get.IsSyncBridge && !obj.ProducaoProduto.Any() && !skipValInsumos) throw new ExceptionFP("É necessário informar ao menos um insumo para a produção");
            if (!skipValEfetivacao) isEfetivado(obj);
            // Qtde must be positive for every order, while QtdeProduzida is demanded only when
            // isFabricacao() is true.
            if (obj.Qtde.isLessThanEqualToZero()) throw new ExceptionFP("A quantidade a fabricar é obrigatória");
            if (obj.isFabricacao() && obj.QtdeProduzida.isLessThanEqualToZero()) throw new ExceptionFP("A quantidade produzida é obrigatória");
            // Applies only when a validity date was filled in; e.g. a production date of the 10th
            // with a validity of the 5th is rejected, but equal dates pass.
            if (obj.DataValidade.isNotDefaultDate() && obj.DataProducao > obj.DataValidade) throw new ExceptionFP("A data de produção não pode ser maior que a data de validade");
        }

        /// <summary>
        /// Shared guard used by the validators and by delete, so a finalized order cannot be edited
        /// through any of these paths.
        /// </summary>
        public static void isEfetivado(Producao producao)
        {
            if (producao.Efetivado) throw new ExceptionFP("A fabricação não pode ser alterada pois já foi efetivada");
        }

        /// <summary>
        /// Order of checks: order not finalized, input present, input different from the target
        /// product, manufactured-input rule, positive quantity. produto must be non-null because
        /// its Codigo is read without a check.
        /// </summary>
        public static void validAddInsumo(Producao obj, Produto produto, Produto insumo, decimal qtde)
        {
            isEfetivado(obj);

            //O produto a ser inserido como insumo não pode ser um item fabricado cuja composição tenha marcado a opção somente produção, pois senão ele não irá gerar baixas no estoque.
            if (insumo == null || insumo.Codigo.isEmpty()) throw new ExceptionFP("O insumo é obrigatório");
            // Comparison is by product code, so a different Produto instance with the same code is
            // still rejected.
            if (produto.Codigo.Equals(insumo.Codigo)) throw new ExceptionFP("Não é possível lançar o produto a desagregar como insumo dele mesmo");

            // A manufactured input is accepted only when its composition reduces stock through the
            // production order. Its quantity is checked like any other input.
            if (insumo.Fabricado)
            {
                // Only the BaixarEstoque flag of the loaded composition is read here.
                var composicao = ProdutoComposicaoBLL.getLightByProduto(insumo);
                if (!composicao.BaixarEstoque) throw new ExceptionFP("Só é possível incluir produtos fabricados que possuem baixa por ordem de produção");
            }
            if (qtde <= 0) throw new ExceptionFP("A quantidade é obrigatória");
        }

        /// <summary>
        /// Same rules as validAddInsumo for loss lines, without the manufactured-product
        /// composition check.
        /// </summary>
        public static void validaAddInsumoPerda(Producao obj, Produto produto, Produto perda, decimal qtde)
        {
            if (obj.Efetivado) throw new ExceptionFP("A fabricação não pode ser alterada pois já foi efetivada");

            if (perda == null || perda.Codigo.isEmpty()) throw new ExceptionFP("O insumo é obrigatório");
            if (produto.Codigo.Equals(perda.Codigo)) throw new ExceptionFP("Não é possível lançar o produto da desagregação como perda dele mesmo.");

            if (qtde <= 0) throw new ExceptionFP("A quantidade é obrigatória");
        }

        /// <summary>
        /// An order must already have an Ide, i.e. have been saved at least once, and must not be
        /// finalized yet.
        /// </summary>
        public static void isValidEfetivar(Producao obj)
        {
            isEfetivado(obj);
            if (obj.Ide.isEmpty()) throw new ExceptionFP("É necessário salvar uma fabricação antes de efetivá-la");
        }

        /// <summary>
        /// obj is null-checked before its Produto is read; Produto itself must be non-null.
        /// </summary>
        public static void isValidForPrint(Producao obj)
        {
            if (obj == null || obj.Produto.Codigo.isEmpty()) throw new ExceptionFP("Selecione uma desagregação para impressão");
        }

        /// <summary>
        /// Looks up the row by Ide with no Status filter, so a row marked as deleted still counts
        /// as existing and a later save updates it instead of inserting.
        /// </summary>
        public static bool valNotExists(Producao obj)
        {
            var db = new ProducaoDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide));
            return db.notExists();
        }

        /// <summary>
        /// Deleting is blocked only by the finalized flag.
        /// </summary>
        static void isValidDelete(Producao obj) => isEfetivado(obj);

        /// <summary>
        /// Saves the header row only; item lines are saved by the callers. A new Guid is assigned
        /// when Ide is empty, so valNotExists then finds no row and the order is inserted.
        /// DataAlteracao is stamped with the local time except in a sync-bridge session, where the
        /// received value is kept.
        /// </summary>
        public static void saveOnlyProducao(Producao obj, bool skipValInsumos = false, bool skipValEfetivacao = false)
        {
            isValid(obj, skipValInsumos, skipValEfetivacao);
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
            if (Login.Get.IsSyncBridge == false) obj.DataAlteracao = DateTime.Now;

            var db = new ProducaoDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Salva todo o conjunto que engloba a desagregação, porém sem efetivar
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static void saveTransaction(Producao obj)
        {
            // Header and items are written in one transaction, so a failing item leaves no
            // half-saved order.
            try
            {
                DbHelper.Get.BeginTransaction();

                // The header is saved first because it may assign obj.Ide, which the loop below
                // copies into each item.
                saveOnlyProducao(obj);

                foreach (var item in obj.ProducaoProduto)
                {
                    // Each item's keys are refreshed from the header and from its current product
                    // before saving, so a product swapped on the line is stored with the matching
                    // code and Ide.
                    item.Producao__Ide = obj.Ide;
                    item.ProducaoProduto__Codigo = item.Produto.Codigo;
                    item.Produto__Ide = item.Produto.Ide;
                    ProducaoProdutoBLL.save(item);
                }

                DbHelper.Get.Commit();
            }
            catch
            {
                // Rollback then a bare throw keeps the original exception and stack trace for the
                // caller.
                DbHelper.Get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Repoints every order that references ideAntigo as its product to ideNovo in a single
        /// UPDATE. Both parameters target the same column, so the filter one gets the "old" suffix
        /// to keep their names distinct.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new ProducaoDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide)}" ?? "";
            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Ide, "old")})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }

        /// <summary>
        /// Employee-key replacement for this table only touches the finalized-by column.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo) => updateEfetivado_Por__Ide(ideAntigo, ideNovo);

        /// <summary>
        /// Same single-column UPDATE pattern as updateProdutoIde, applied to EfetivadoPor__Ide.
        /// </summary>
        public static void updateEfetivado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new ProducaoDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.EfetivadoPor__Ide)}" ?? "";
            db.where = $"({SqlFilter.equal(() => db.tbl.EfetivadoPor__Ide, "old")})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoPor__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoPor__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }



        /// <summary>
        /// Atualiza o custo do produto final, e Recarrega o objeto
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="custoTotal"></param>
        /// <param name="qtde"></param>
        public static void gravarCustoProdutoFinal(ref Producao obj, decimal custoTotal, decimal qtde)
        {
            //Exceção para caso a produção não tenha sido salva.
            if (obj.Ide.isEmpty()) throw new ExceptionFP("É necessário gravar a desagregação");

            // Each active item's product receives the unit cost custoTotal / qtde; e.g. 500 / 100
            // gives a standard cost of 5 for every item product. A qtde of zero throws
            // DivideByZeroException before any cost is written.
            foreach (var item in obj.ItensAtivos)
                ProdutoPrecoBLL.atualizaCustoPadrao(item.Produto, custoTotal / qtde);
            // Because obj is passed by ref, the caller's variable is replaced with a freshly
            // loaded order reflecting the new costs.
            obj = get(obj.Ide);
        }

        /// <summary>
        /// Atualiza o custo do produto sendo desagredado, e Recarrega o objeto.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="custoTotal"></param>
        /// <param name="qtde"></param>
        public static void gravarCustoDesagregacao(ref Producao obj, decimal custoTotal, decimal qtde)
        {
            //Exceção para caso a produção não tenha sido salva.
            if (obj.Ide.isEmpty()) throw new ExceptionFP("É necessário gravar a desagregação");

            // Only the source product gets the unit cost here, e.g. custoTotal 90 over qtde 3
            // gives 30; zero qtde throws as above.
            ProdutoPrecoBLL.atualizaCustoPadrao(obj.Produto, custoTotal / qtde);
            // Reloads into the caller's reference, like gravarCustoProdutoFinal.
            obj = get(obj.Ide);
        }

        /// <summary>
        /// Finalized check and permission check both run before the transaction opens, so a refusal
        /// writes nothing. The log entry is written inside the transaction and is rolled back with
        /// the rest on failure.
        /// </summary>
        public static void del(Guid ide)
        {
            try
            {
                var db = new ProducaoDAL();

                // Reads the header only, without joins, just to run the delete validation.
                isValidDelete(getHeaderProducao(ide));

                CommonBLL.valPermissao(Tela.OrdemProducao, Tipo.Apagar);

                DbHelper.Get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.OrdemProducao.logApagou(ide.ToString()), Tela.OrdemProducao);

                // Without the bridge the row is physically deleted. With the bridge it is kept and
                // marked Excluído, which the read queries in this class filter out.
                if (!Login.Get.BridgeOn)
                {
                    db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide));
                    db.del();
                }
                else
                {
                    // The header is read again and saved with the deleted status; skipValInsumos
                    // is true so an order with no inputs can still be marked deleted.
                    var obj = getHeaderProducao(ide);
                    obj.Status = Registro.Status.Excluído.toInt();
                    saveOnlyProducao(obj, true);
                }

                // Item lines are removed in both branches, after the header change and inside the
                // same transaction.
                ProducaoProdutoBLL.delByProducao(ide);
                DbHelper.Get.Commit();
            }
            catch (Exception)
            {
                DbHelper.Get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// An empty Guid returns a new, empty Producao without querying. Otherwise the row is read
        /// with its product join, rows marked Excluído are excluded, and fill attaches the
        /// dependent data.
        /// </summary>
        public static Producao get(Guid ide)
        {
            var db = new ProducaoDAL();
            Producao obj = new Producao();
            if (ide.isNotEmpty())
            {
                db.select = db.tbl.allFieldsForJoinProduto();
                db.join = db.tbl.joinForJoinProduto();
                db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));
                obj = fill(db.getJoin());
            }

            return obj;
        }

        /// <summary>
        /// Same as get, but matches on the linked movement Ide instead of the order Ide.
        /// </summary>
        public static Producao getByMovimento(Guid ideMovimento)
        {
            var db = new ProducaoDAL();
            Producao obj = new Producao();
            if (ideMovimento.isNotEmpty())
            {
                db.select = db.tbl.allFieldsForJoinProduto();
                db.join = db.tbl.joinForJoinProduto();
                db.where = $@"{SqlFilter.equal(() => db.tbl.Movimento__Ide)} AND 
                              {SqlFilter.notEqual(() => db.tbl.Status)}";

                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));
                obj = fill(db.getJoin());
            }

            return obj;
        }

        /// <summary>
        /// Light read: no product join and no fill, so ProducaoProduto and the linked movements are
        /// not loaded.
        /// </summary>
        public static Producao getHeaderProducao(Guid ide)
        {
            var db = new ProducaoDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));
            return db.get();
        }

        /// <summary>
        /// When the loaded order has an empty Ide it is returned unchanged. Otherwise the item
        /// lines and the produced product's price list are loaded, disaggregation orders get their
        /// final-product quantities recalculated, and each linked movement that has an Ide is
        /// replaced by the stored movement plus its operation.
        /// </summary>
        static Producao fill(Producao obj)
        {
            if (obj.Ide.isNotEmpty())
            {
                obj.ProducaoProduto = ProducaoProdutoBLL.listJoinByProducao(obj.Ide);
                obj.Produto.Precos = ProdutoPrecoBLL.list(new List<string> { obj.Produto.Codigo }).ToList();

                // Runs after the item lines are loaded above, since the recalculation works on
                // those lines.
                if (obj.Tipo.Equals(ProdutoComposicao.TIPO.Desagragacao.toInt()))
                    obj.updateDesagregacaoQtdeNosProdutosFinais();
                
                if (obj.MovimentoDesagregado.Ide.isNotEmpty())
                {
                    // Uses the read that also returns deleted movements, so a finalized order
                    // still shows movements that were later removed.
                    obj.MovimentoDesagregado = MovimentoBLL.getOnlyMovimentoMesmoApagado(obj.MovimentoDesagregado.Ide);
                    obj.MovimentoDesagregado.Operacao = OperacaoBLL.get(obj.MovimentoDesagregado.Operacao.Codigo);
                }

                if (obj.MovimentoSubprodutos.Ide.isNotEmpty())
                {
                    // Same reload as for the disaggregated movement, for the final-products
                    // movement.
                    obj.MovimentoSubprodutos = MovimentoBLL.getOnlyMovimentoMesmoApagado(obj.MovimentoSubprodutos.Ide);
                    obj.MovimentoSubprodutos.Operacao = OperacaoBLL.get(obj.MovimentoSubprodutos.Operacao.Codigo);
                }

                if (obj.MovimentoPerda.Ide.isNotEmpty())
                {
                    // Same reload for the losses movement.
                    obj.MovimentoPerda = MovimentoBLL.getOnlyMovimentoMesmoApagado(obj.MovimentoPerda.Ide);
                    obj.MovimentoPerda.Operacao = OperacaoBLL.get(obj.MovimentoPerda.Operacao.Codigo);
                }
            }

            return obj;
        }

        #region Bridge
        //Deve ser utilizado somente no Bridge
        public static List<Producao> listAllBridge()
        {
            // Returns every order whose DataAlteracao lies between the sync range start and end,
            // with no Status filter, so rows marked deleted are included.
            var db = new ProducaoDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN")})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate));
            return db.list();
        }
        #endregion Bridge


        /// <summary>
        /// Paged search over one order type, ignoring rows with an empty Ide and rows marked
        /// deleted. Page size comes from the user's Linhas setting and skip gives the offset.
        /// </summary>
        public static List<Producao> list(string search_criteria, Producao.TIPO tipo, string order_by = "", int skip = 0)
        {
            var db = new ProducaoDAL();
            db.select = db.tbl.allFieldsForJoinProduto();
            db.join = db.tbl.joinForJoinProduto();
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.Ide)} AND
                          {SqlFilter.equal(() => db.tbl.Tipo)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty));
            // The enum value is passed directly as the Int parameter for Tipo.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));

            db.skip = skip;
            db.take = Login.Get.User.Linhas;
            // An empty order_by falls back to ascending product name; any other value is used as
            // given, e.g. one mapped by getCustomOrderByName.
            db.orderby = order_by.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome) ?? "" : order_by;

            if (search_criteria.isNotEmpty())
            {
                // A leading "*" switches to multi-term search: the rest is uppercased and split on
                // "*", and the terms are passed to likeAll over name, code and both manufacturer
                // codes.
                if (search_criteria.StartsWith("*"))
                {
                    // e.g. "*par*aco" becomes the terms ["PAR", "ACO"].
                    var arrCriteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" AND 
                                 (({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Nome, arrCriteria)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo, arrCriteria)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante1, arrCriteria)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante2, arrCriteria)}))";
                }
                else
                {
                    // Without "*" the text is a prefix match on the same four columns; e.g. "ABC"
                    // is sent as "ABC%" to each of the four parameters.
                    db.where += $@" AND 
                                 (({SqlFilter.like(() => db.tbl.ProdutoDR.Nome)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante1)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante2)}))";

                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Translates a grid property name into the table.field used for ordering. Names not listed
        /// are returned unchanged.
        /// </summary>
        public static string getCustomOrderByName(string field)
        {
            var tbl = new ProducaoDR();
            if (field.Equals(SqlField.onlyField(() => new Producao().Produto__CodigoPadraoFilial))) return SqlField.tableAndField(() => tbl.ProdutoDR.Codigo);
            else if (field.Equals(SqlField.onlyField(() => new Producao().Produto__Nome))) return SqlField.tableAndField(() => tbl.ProdutoDR.Nome);
            else if (field.Equals(SqlField.onlyField(() => new Producao().getQtde))) return SqlField.tableAndField(() => tbl.Qtde);
            else if (field.Equals(SqlField.onlyField(() => new Producao().getDataValidade))) return SqlField.tableAndField(() => tbl.DataValidade);
            else return field;
        }

        /// <summary>
        /// Validates, then upserts by product code. An existing input line only has its Qtde
        /// replaced (not summed) and keeps its Desagregacao__Qtde; a new code gets a line with the
        /// next input line number and Tipo Insumo.
        /// </summary>
        public static void addInsumo(Producao producao, Produto produto, Produto insumo, decimal qtdeDesagregacao, decimal qtde)
        {
            validAddInsumo(producao, produto, insumo, qtde);

            if (producao.InsumoOnly.Exists(i => i.Produto.Codigo.Equals(insumo.Codigo)))
                producao.InsumoOnly.Where(i => i.Produto.Codigo.Equals(insumo.Codigo)).FirstOrDefault().Qtde = qtde;
            else
            {
                var prod = new ProducaoProduto
                {
                    Desagregacao__Qtde = qtdeDesagregacao,
                    Produto = insumo,
                    Qtde = qtde,
                    Tipo = ProducaoProduto.TIPO.Insumo.toStringDescription(),
                    Linha = producao.getNextLinhaInsumo(),
                };

                producao.AddInsumo(prod);
            }
        }

        /// <summary>
        /// Same upsert for loss lines, searched among PerdaOnly; e.g. adding one loss code with 2
        /// and then 5 leaves a single line with 5. New loss lines are also added through AddInsumo,
        /// distinguished by Tipo Perda and their own line numbering.
        /// </summary>
        public static void addInsumoPerda(Producao producao, Produto produto, Produto perda, decimal qtdeDesagregacao, decimal qtde)
        {
            validaAddInsumoPerda(producao, produto, perda, qtde);

            if (producao.PerdaOnly.Exists(i => i.Produto.Codigo.Equals(perda.Codigo)))
                producao.PerdaOnly.Where(i => i.Produto.Codigo.Equals(perda.Codigo)).FirstOrDefault().Qtde = qtde;
            else
            {
                var prod = new ProducaoProduto
                {
                    Desagregacao__Qtde = qtdeDesagregacao,
                    Produto = perda,
                    Qtde = qtde,
                    Tipo = ProducaoProduto.TIPO.Perda.toStringDescription(),
                    Linha = producao.getNextLinhaPerda()
                };

                producao.AddInsumo(prod);
            }
        }

        /// <summary>
        /// Repository-based save on the given context. The Ide is assigned before validation, the
        /// finalized check is skipped, and Find decides between Add and Update before rep.Commit.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências com UnitOfWork")]
        public static void old_save(ref Producao obj, dbEntities context)
        {
            ProducaoRepository rep = new ProducaoRepository();
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();

            isValid(obj, false, true);

            if (Login.Get.IsSyncBridge == false)
                obj.DataAlteracao = DateTime.Now;

            if (rep.Find(context, obj.Ide) == null)
                rep.Add(obj, context);
            else
            {
                rep.Update(obj, context);
            }
            rep.Commit();
        }

        /// <summary>
        /// Unit-of-work finalize path: validates, opens the unit's transaction, creates and saves
        /// an already-finalized movement, adjusts stock, marks the order finalized, saves it on the
        /// same context, then commits; any exception rolls the unit back and is rethrown.
        /// </summary>
        [Obsolete("Método obsoleto. Necessita que alguns métodos sejam migrados para não usar o UnitOfWork")]
        public static Movimento old_efetivar(Producao obj)
        {
            var unit = new UnitOfWork();
            try
            {
                #region Valida
                isValidEfetivar(obj);
                #endregion

                unit.BeginTransaction();

                #region GenMovimento
                Movimento mov = new Movimento();
                mov.Ide = Guid.NewGuid();
                mov.Filial__Codigo = Login.Get.Filial.Codigo;
                // The sequence is reserved through the unit so it is part of the same transaction
                // as the movement.
                mov.Sequencia = FilialBLL.linq_upLastSequencia(unit, 0);
                mov.Tipo = 'I'.ToString();
                mov.Tipo_Operacao = "IND";
                mov.Operador = Login.Get.User;
                mov.Vendedor = Login.Get.User;
                mov.Efetivado = true;
                mov.Efetivado_Data = DateTime.Now.Date;
                mov.Funcionario_Efetivacao = Login.Get.copyUser;
                mov = MovimentoBLL.save_old(mov, unit, true, true, true);
                #endregion

                #region Estoque
                if (obj.Produto.Controlar_Estoque)
                {
                    if (obj.Produto.Controlar_Estoque)
                    {
                        // Stock is adjusted by the produced quantity for the product and through
                        // the active items for the inputs, both against the movement just saved.
                        Estoque_AtualBLL.ajustarEstoque(mov, obj.Produto, obj.QtdeProduzida, unit);
                        Estoque_AtualBLL.ajustarEstoqueInsumosByFabricacao(mov, obj.ItensAtivos, unit);
                    }
                }
                #endregion

                #region Salva Producao
                // Links the order to the movement and copies its sequence and finalizing user
                // before saving.
                obj.Movimento__Ide = mov.Ide;
                obj.Efetivado = true;
                obj.Funcionario = mov.Funcionario_Efetivacao;
                obj.EfetivadoData = DateTime.Now;
                obj.Sequencia = mov.Sequencia;
                old_save(ref obj, unit.Context);
                #endregion

                unit.CommitAndSave();
                return mov;
            }
            catch (Exception)
            {
                unit.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Counts orders that are neither marked deleted nor finalized.
        /// </summary>
        public static int countTotalOrdemProducaoEmAberto()
        {
            var db = new ProducaoDAL();
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)}) AND 
                          ({SqlFilter.equal(() => db.tbl.Efetivado)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, false));
            return db.count();
        }

        /// <summary>
        /// Checa se existe alguma desagregação com o produto sendo utilizado como desagregação.
        /// O objetivo é usar isso para deixar o produto como Controla Estoque somente de leitura caso exista.
        /// </summary>
        /// <param name="codProduto"></param>
        /// <returns></returns>
        public static bool hasAnyByProduto__Codigo(string codProduto)
        {
            // True when any non-deleted order has this product code as its produced product.
            var db = new ProducaoDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.ProdutoProduzido__Codigo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoProduzido__Codigo), System.Data.SqlDbType.VarChar, codProduto));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluído.toInt()));
            return db.exists();
        }

        /// <summary>
        /// Faz as validações necessárias para efetivar uma desagregação
        /// </summary>
        /// <param name="producao"></param>
        /// <param name="operacaoDesagregacao"></param>
        /// <param name="operacaoProdutosFinais"></param>
        /// <param name="operacaoPerdas"></param>
        /// <param name="cliente"></param>
        /// <param name="fornecedor"></param>
        public static void validEfetivarDesagregacao(Producao obj, Operacao operacaoDesagregacao, Operacao operacaoProdutosFinais, Operacao operacaoPerdas, Cli_For cliente, Cli_For fornecedor)
        {
            // Operation, client and supplier codes of zero are treated as not selected. The order
            // must be saved and not yet finalized.
            isValidEfetivar(obj);
            if (operacaoDesagregacao.Codigo.isZero()) throw new ExceptionFP("É obrigatório informar uma operação de saída para a desagregação");
            if (operacaoProdutosFinais.Codigo.isZero()) throw new ExceptionFP("É obrigatório informar uma operação de entrada para os produtos finais");
            if (operacaoPerdas.Codigo.isZero()) throw new ExceptionFP("É obrigatório informar uma operação de saída para as perdas");
            if (cliente.Codigo.isZero()) throw new ExceptionFP("Não foi possível identificar o cliente selecionado");
            if (fornecedor.Codigo.isZero()) throw new ExceptionFP("Não foi possível identificar o fornecedor selecionado");

            // When the active item quantities do not sum to exactly 100 the user needs the
            // partial-disaggregation permission; e.g. 60 + 30 = 90 triggers the check, 60 + 40 =
            // 100 skips it.
            if (!obj.ItensAtivos.Sum(i => i.Qtde).Equals(100)) CommonBLL.valPermissao(Tela.PermiteDesagregacaoParcial, Tipo.Permitir);
        }

        /// <summary>
        /// Calcula o custo total do protudo a desagregar
        /// </summary>
        /// <param name="produto"></param>
        /// <param name="qtde"></param>
        /// <returns></returns>
        public static decimal calcCustoTotalDesagregacao(Produto produto, decimal qtde) => ProdutoPrecoBLL.getCustoPadrao(produto.Precos) * qtde;

        /// <summary>
        /// Calcula o custo total dos produtos resultantes de uma desagregação
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="custoTotal"></param>
        /// <returns></returns>
        public static decimal calcCustoProdutosFinais(Producao obj, decimal custoTotal) => custoTotal.calcValorDesconto(obj.ItensAtivos.Sum(i => i.Qtde));

        /// <summary>
        /// Builds an outgoing, already-finalized movement for the given operation with a reserved
        /// sequence, and saves it before returning.
        /// </summary>
        static Movimento createMovimentoToDesagregacao(Operacao operacao)
        {
            Movimento mov = new Movimento();
            mov.Ide = Guid.NewGuid();
            mov.Filial__Codigo = Login.Get.Filial.Codigo;
            mov.Sequencia = FilialBLL.upLastSequencia(0);
            mov.Tipo = Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription();
            mov.Operacao = operacao;
            mov.Tipo_Operacao = operacao.Tipo;
            mov.Operador = mov.Vendedor = Login.Get.User;
            mov.Efetivado = true;
            mov.Efetivado_Data = DateTime.Now.Date;
            mov.Funcionario_Efetivacao = Login.Get.copyUser;
            MovimentoBLL.saveOnlyMovimentoWithGenSeq(mov, false);
            return mov;
        }


        /// <summary>
        /// Efetiva uma desagregação, atualiza estoque, gera os movimentos.
        /// Prazo médio não considerado na eetivaçao da desagregação.
        /// </summary>
        /// <param name="producao"></param>
        /// <param name="operacaoDesagregacao"></param>
        /// <param name="operacaoProdutosFinais"></param>
        /// <param name="operacaoPerdas"></param>
        /// <param name="cliente"></param>
        /// <param name="fornecedor"></param>
        public static void efetivarDesagregacao(ref Producao obj, Operacao operacaoDesagregacao, Operacao operacaoProdutosFinais, Operacao operacaoPerdas, Cli_For cliente, Cli_For fornecedor)
        {

            // Validation runs before the transaction opens, so invalid input opens nothing to roll
            // back.
            try
            {
                #region Validações
                validEfetivarDesagregacao(obj, operacaoDesagregacao, operacaoProdutosFinais, operacaoPerdas, cliente, fornecedor);
                #endregion

                DbHelper.Get.BeginTransaction();
                // The standard-cost price table is loaded once and reused for the source-product
                // exit and the final-product entries.
                var tabelaPrecoCustoPadrao = TabelaPrecoBLL.get(Login.Get.TabelaPrecoCustoPadrao__Ide);

                #region Saída - Desagregação
                // Outgoing movement for the source product, charged to the client, with obj.Qtde
                // and stock allowed to go negative.
                Movimento movDesagregacao = genMovimentoByProducao(operacaoDesagregacao, cliente);
                MovimentoBLL.addOutgoingItem(movDesagregacao,
                                             obj.Produto,
                                             Login.Get.User,
                                             obj.Qtde,
                                             tabelaPrecoCustoPadrao,
                                             Saida_Config.TIPO_LANCA_ITEM.Vazio.toStringDescription(),
                                             0,
                                             permiteSaidaSemEstoque: true,
                                             tipo: Movimento_Produto.TIPO.Itens,
                                             composicao: null,
                                             complemento: "");

                // Totals are computed before each save so the stored movement carries them.
                movDesagregacao.calcTotais();
                MovimentoBLL.save(movDesagregacao, true, false, true);
                #endregion

                #region Entrada - Produtos Finais
                Entrada_Config entrada_Config = Entrada_ConfigBLL.get();
                Movimento movProdutosFinais = genMovimentoByProducao(operacaoProdutosFinais, fornecedor);

                // Inputs and losses both enter through this movement, each with its
                // getQtdeProdutoFinal quantity at its standard cost; the loss products then leave
                // again through the losses movement below.
                foreach (var item in obj.InsumoAndPerdaOnly)
                    MovimentoBLL.addIncomingItem(movProdutosFinais,
                                                 item.Produto,
                                                 Login.Get.User,
                                                 entrada_Config,
                                                 item.getQtdeProdutoFinal,
                                                 ProdutoPrecoBLL.getCustoPadrao(item.Produto.Precos),
                                                 0,
                                                 string.Empty,
                                                 tabelaPrecoCustoPadrao,
                                                 false);

                movProdutosFinais.calcTotais();
                MovimentoBLL.saveEntrada(movProdutosFinais);
                #endregion

                #region Saída - Perda
                // Losses leave through a separate movement against the client, using each loss
                // line's final quantity.
                Movimento movPerda = genMovimentoByProducao(operacaoPerdas, cliente);
                foreach (var item in obj.PerdaOnly)
                    MovimentoBLL.addOutgoingItem(movPerda,
                                                 item.Produto,
                                                 Login.Get.User,
                                                 item.getQtdeProdutoFinal,
                                                 TabelaPrecoBLL.get(Login.Get.TabelaPrecoCustoPadrao__Ide),
                                                 Saida_Config.TIPO_LANCA_ITEM.Vazio.toStringDescription(),
                                                 0,
                                                 permiteSaidaSemEstoque: true,
                                                 tipo: Movimento_Produto.TIPO.Itens,
                                                 composicao: null,
                                                 complemento: "");

                movPerda.calcTotais();
                MovimentoBLL.save(movPerda, true, false, true);
                #endregion

                #region SalvaProducao
                // All three movement ids are stored on the order before the save, so fill can
                // reload them later.
                obj.MovimentoDesagregado.Ide = movDesagregacao.Ide;
                obj.MovimentoSubprodutos__Ide = movProdutosFinais.Ide;
                obj.MovimentoPerda__Ide = movPerda.Ide;
                obj.Efetivado = true;
                obj.Funcionario = movDesagregacao.Funcionario_Efetivacao;
                obj.EfetivadoData = DateTime.Now;
                // skipValEfetivacao is true because Efetivado was just set, which would otherwise
                // fail validation.
                saveOnlyProducao(obj, false, true);
                #endregion

                // Commit happens before the reload, so the reloaded order reflects the stored
                // movements and status.
                DbHelper.Get.Commit();

                //Recarrega a produção.
                obj = get(obj.Ide);
            }
            catch (Exception)
            {
                DbHelper.Get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Builds an unsaved movement; callers add items, compute totals and save it. Tipo comes
        /// from the operation's Entrada_Saida, so the same helper serves entries and exits. The
        /// price table name is the partner's mandatory table when it has an Ide, otherwise the Nome
        /// of a new TabelaPreco.
        /// </summary>
        static Movimento genMovimentoByProducao(Operacao operacao, Cli_For cliFor)
        {
            return new Movimento
            {
                Ide = Guid.NewGuid(),
                Filial = Login.Get.Filial,
                Sequencia = FilialBLL.upLastSequencia(0),
                Cli_For = cliFor,
                Data = DateTime.Now,
                Vendedor = Login.Get.User,
                Operacao = operacao,
                Tipo = operacao.Entrada_Saida,
                Tipo_Operacao = operacao.Tipo,
                Tabela_Preco = cliFor.Tabela_Obrigatoria.Ide.isNotEmpty() ? cliFor.Tabela_Obrigatoria.Nome : new TabelaPreco().Nome,
            };
        }
    }
}
