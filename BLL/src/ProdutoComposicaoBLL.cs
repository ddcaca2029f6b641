/*
 * Handles product compositions: the raw materials (insumos) a manufactured product is built from,
 * or the outputs a product breaks down into when its type is DESAGREGACAO. Each save, delete and
 * query starts from a fresh ProdutoComposicaoDAL and sets its where text and SqlParameter list,
 * and most reads leave out rows whose Status is APAGADO. Saving and deleting validate first, then
 * write the composition header before its insumos, inside one DbHelper transaction. Login.get
 * flags (IsSyncBridge, BridgeOn) change how records are validated, stamped and deleted when sync
 * is on. The cost helpers near the end read compositions with their prices and add or reprice
 * items on a Movimento before it is passed to Produto_RemarcaPrecoBLL.
 */
using System;
using DAL;
using Entity;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using System.Linq.Expressions;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.DataRecords;
using DAL.Repositorys;

namespace BLL
{
    /// <summary>
    /// Stateless static helpers; the only shared state is the static old_db repository that the
    /// old_ methods use.
    /// </summary>
    public class ProdutoComposicaoBLL
    {
        /// <summary>
        /// Loads the header through the caller's UnitOfWork context, then fills its insumos and its
        /// Produto through old_fill.
        /// </summary>
        [Obsolete("Metodo precisa ser removido do UnitOfWork. Tem Referencia no Metodo de geracao de movimento produto do MovimentoBLL")]
        public static ProdutoComposicao old_getCompleteByProduto(Produto produto, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            return old_fill(old_getHeaderComposicao(produto.Codigo, unitOfWork));
        }

        /// <summary>
        /// Sets Insumos from ProdutoInsumoBLL.listJoinByComposicao using o.Ide, and with
        /// carregaProduto true also loads o.Produto by code. It changes and returns the same
        /// instance it was given.
        /// </summary>
        [Obsolete("Referencia necessita ser refatorada. Substituido pelo fill()")]
        public static ProdutoComposicao old_fill (ProdutoComposicao o, bool carregaProduto = true)
        {
            o.Insumos = ProdutoInsumoBLL.listJoinByComposicao(o.Ide, false);

            if (carregaProduto)
            {
                o.Produto = ProdutoBLL.get(o.Produto__Codigo);
            }

            return o;
        }

        /// <summary>
        /// With a UnitOfWork, the query runs on that context so it sees the caller's pending work.
        /// When First finds nothing, the method returns a new, empty ProdutoComposicao instead of
        /// null.
        /// </summary>
        [Obsolete("Metodo substiuido pelo getHeaderComposicao(). Necessita refatorar as Referencias com UnitOfWork")]
        public static ProdutoComposicao old_getHeaderComposicao(string codigo, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            if (unitOfWork == null)
                return old_db.First(i => i.Produto__Codigo == codigo) ?? new ProdutoComposicao();
            else
                return old_db.First(i => i.Produto__Codigo == codigo, unitOfWork.Context) ?? new ProdutoComposicao();
        }

        /// <summary>
        /// Counts every repository row that matches the product code, because no Status filter is
        /// applied here.
        /// </summary>
        [Obsolete("Metodo substiuido pelo existeComposicaoByProduto(). Necessita refatorar as Referencias com UnitOfWork")]
        public static bool old_existeComposicaoByProduto(string codigo, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            if (unitOfWork == null)
                return old_db.Get(i => i.Produto__Codigo == codigo).Any();
            else
                return old_db.Get(i => i.Produto__Codigo == codigo, unitOfWork.Context).Any();
        }

        /// <summary>
        /// One repository instance shared by all old_ methods for the life of the process.
        /// </summary>
        [Obsolete("Necessita refatorar as referencias com UnitOfWork para deletar este objeto")]
        private static ProdutoComposicaoRepository old_db = new ProdutoComposicaoRepository();

        #region Valid

        /// <summary>
        /// Checks run in order and the first failure throws. A fabricated product cannot be an
        /// insumo, so compositions never nest. The quantity must be strictly positive: 0 is
        /// rejected.
        /// </summary>
        private static void isValidAddInsumo(Produto prod, decimal qtde)
        {
            if (prod.Codigo.isEmpty()) throw new ExceptionFP("O insumo é obrigatório");
            if (prod.Fabricado) throw new ExceptionFP("Não é possível adicionar produtos fabricados como insumos");
            if (qtde <= 0) throw new ExceptionFP("Qtde deve ser maior que zero.");
            if (prod.Bloqueado) throw new ExceptionFP("Produto encontra-se bloqueado para composição.");
        }

        /// <summary>
        /// Checks run in order and the first failing one throws. skipValInsumos (and the sync
        /// bridge) skip only the "at least one item" checks: NORMAL needs an active insumo and
        /// DESAGREGACAO needs an active final product. Stock deduction by production order needs
        /// QtdeEstimada &gt; 0 and excludes both AlterarComposicao and service products.
        /// </summary>
        public static void isValid(ProdutoComposicao obj, bool skipValInsumos)
        {
            if (obj.BaixarEstoque && obj.QtdeEstimada <= 0) throw new ExceptionFP("A estimativa de fabricação deve ser maior que 0");
            if (obj.BaixarEstoque && obj.AlterarComposicao) throw new ExceptionFP("Só é possível alterar composições no momento da venda que não baixam estoque via ordem de produção");
            if (obj.Produto.isServico() && obj.BaixarEstoque) throw new ExceptionFP("Não é possível baixar estoque via ordem de produção para serviços");
            if (obj.Produto__Codigo.isEmpty()) throw new ExceptionFP("O código do produto a fabricar é obrigatório");
            if (!Login.get.IsSyncBridge && !skipValInsumos && !obj.InsumosAtivos.Any() && obj.Tipo.Equals(ProdutoComposicao.TIPO.NORMAL.toInt()))
                throw new ExceptionFP("É necessário informar ao menos um insumo para a composição");
            if (!Login.get.IsSyncBridge && !skipValInsumos && !obj.ProdutosFinaisAtivos.Any() && obj.Tipo.Equals(ProdutoComposicao.TIPO.DESAGREGACAO.toInt()))
                throw new ExceptionFP("É necessário informar ao menos um insumo para a composição");

            // The Tipo value is checked against the TipoImpressaoRallenorMovimento enum, not
            // against ProdutoComposicao.TIPO, so any Tipo defined in that enum passes here.
            if (!Enum.IsDefined(typeof(Entity.Enumerators.TipoImpressaoRallenorMovimento), obj.Tipo))
                throw new ExceptionFP("Tipo de composição é obrigatório.");

            // Called with 0, so it only checks the items already on the composition against the
            // 100% limit.
            validTotalPercentualDesagregacao(obj, 0);
        }

        /// <summary>
        /// A composition can be opened at sale time only when it was found, does not deduct stock
        /// via production order, and is marked AlterarComposicao.
        /// </summary>
        public static void isValidToOpenComposicaoSaida(ProdutoComposicao obj)
        {
            if (obj == null || obj.Ide.isEmpty()) throw new ExceptionFP("Composição não encontrada");
            if (obj.BaixarEstoque) throw new ExceptionFP("Não permite abrir composição por ordem de produção");
            if (!obj.AlterarComposicao) throw new ExceptionFP("Composição não pode ser alterada");
        }

        /// <summary>
        /// Blocks deletion whenever the product appears in any movement.
        /// </summary>
        public static void isValidDelete(string codProduto)
        {
            if (Movimento_ProdutoBLL.hasAnyByProduto__Codigo(codProduto)) throw new ExceptionFP("Não é possível apagar a composição pois o produto em questão está relacionado com um ou mais movimentos");
        }

        #endregion

        #region Get

        /// <summary>
        /// Matches on the composition's own Ide, not the product. saveOnlyComposicao uses the
        /// result to choose between insert and update.
        /// </summary>
        public static bool valNotExists(ProdutoComposicao obj)
        {
            var db = new ProdutoComposicaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };

            return db.notExists();
        }

        /// <summary>
        /// Applies only to DESAGREGACAO. Active item Qtde values are percentages: items of 60 and
        /// 30 with qtdeToAdd 15 give 105 and throw, while qtdeToAdd 10 gives exactly 100 and
        /// passes.
        /// </summary>
        public static void validTotalPercentualDesagregacao(ProdutoComposicao obj, decimal qtdeToAdd)
        {
            if (obj.Tipo.Equals(ProdutoComposicao.TIPO.DESAGREGACAO.toInt())
                    && obj.ItensDesagregacaoAtivos.Sum(i => i.Qtde) + qtdeToAdd > 100M)
                throw new ExceptionFP("Limite do percentual da desagregação (100%) foi ultrapassado.");
        }

        /// <summary>
        /// A product that is not Fabricado returns false without querying, because &amp;&amp; stops
        /// early. Otherwise the header is looked up by the product's Ide.
        /// </summary>
        public static bool isFabricadoComBaixaEstoqueViaOrdemProducao(Produto produto) => produto.Fabricado && getHeaderComposicao(produto.Ide).BaixarEstoque;

        /// <summary>
        /// True only for fabricated products whose composition does not deduct stock via production
        /// order. A non-fabricated product is false here and in the method above.
        /// </summary>
        public static bool isFabricadoNotComBaixaEstoqueViaOrdemProducao(Produto produto) => produto.Fabricado && !isFabricadoComBaixaEstoqueViaOrdemProducao(produto);

        #endregion

        #region Save

        /// <summary>
        /// The header must be saved first: saveOnlyComposicao may assign a new Ide, and each insumo
        /// is then linked to that Ide. Any exception rolls back both header and insumos and is
        /// rethrown.
        /// </summary>
        public static void saveTransaction(ProdutoComposicao obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                saveOnlyComposicao(obj);

                foreach (ProdutoInsumo item in obj.Insumos)
                {
                    item.ProdutoComposicao__Ide = obj.Ide;
                    ProdutoInsumoBLL.save(item);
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
        /// The header is validated before anything is written. A missing Ide gets a new Guid, so a
        /// new composition is always inserted.
        /// </summary>
        public static void saveOnlyComposicao(ProdutoComposicao obj, bool skipValInsumos = false)
        {
            isValid(obj, skipValInsumos);

            if (obj.Ide.isEmpty())
                obj.Ide = Guid.NewGuid();

            // During bridge sync the incoming DataAlteracao is kept, so the record keeps the
            // timestamp it arrived with.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new ProdutoComposicaoDAL();

            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Repoints every composition from one product Ide to another. The "old" suffix gives the
        /// WHERE parameter a different name from the SET parameter on the same column, so both
        /// values can be passed.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new ProdutoComposicaoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        #endregion

        #region Del

        /// <summary>
        /// The movement check and the permission check run before the transaction begins, so a
        /// refusal leaves nothing to roll back. The log entry is written inside the transaction.
        /// </summary>
        public static void del(Guid ide, string codProduto)
        {
            try
            {
                var db = new ProdutoComposicaoDAL();

                isValidDelete(codProduto);

                CommonBLL.valPermissao(Tela.Composicao, Tipo.Apagar);
                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.Composicao.logApagou(codProduto), Tela.Composicao);

                // Without the bridge the row is physically deleted. With the bridge it is kept and
                // marked APAGADO, so the deletion can still be synced. In that case skipValInsumos
                // is true because its items are being removed.
                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
                    db.del();
                }
                else
                {
                    ProdutoComposicao obj = getHeaderComposicao(codProduto);
                    obj.Status = Registro.Status.APAGADO.toInt();

                    saveOnlyComposicao(obj, true);
                }


                // Deletar Insumos
                ProdutoInsumoBLL.delByComposicao(ide);

                DbHelper.get.Commit();

            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        #endregion

        #region Lists

        /// <summary>
        /// An empty ide skips the query and returns a new, empty object. The INNER joins mean a
        /// composition whose product or sale unit row is missing is not found.
        /// </summary>
        public static ProdutoComposicao get(Guid ide)
        {
            var db = new ProdutoComposicaoDAL();
            var obj = new ProdutoComposicao();

            if (ide.isNotEmpty())
            {
                db.select = db.tbl.allFields() + ", " + db.tbl.ProdutoDR.allFields() + ", \r\n                               " + db.tbl.ProdutoDR.Unidade_VendaDR.allFields();

                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, db.tbl.TABLE_ALIAS) + "\r\n                             "
                    + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.ProdutoDR.Unidade_VendaDR.Ide, "");

                db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
                };

                // fill loads insumos only when the joined query found a header with a non-empty
                // Ide.
                obj = fill(db.getJoinUnidade());
            }

            return obj;
        }

        /// <summary>
        /// Reads the header only, with no joins. The caller's produto is attached only when a
        /// composition was found, which saves a second product query.
        /// </summary>
        public static ProdutoComposicao getLightByProduto(Produto produto)
        {
            var db = new ProdutoComposicaoDAL();
            var obj = new ProdutoComposicao();

            if (produto.Ide.isNotEmpty())
            {
                db.select = db.tbl.allFields() ?? "";
                db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, produto.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
                };

                obj = fill(db.get());

                if (obj.Ide.isNotEmpty())
                    obj.Produto = produto;
            }

            return obj;
        }

        /// <summary>
        /// Headers with an empty Ide are returned untouched. For DESAGREGACAO, each insumo's
        /// Desagregacao__Qtde is set to the composition's QtdeEstimada, so every item carries the
        /// quantity being broken down.
        /// </summary>
        private static ProdutoComposicao fill(ProdutoComposicao obj)
        {
            if (obj.Ide.isNotEmpty())
            {
                obj.Insumos = ProdutoInsumoBLL.listJoinByComposicao(obj.Ide, false);

                if (obj.Tipo.Equals(ProdutoComposicao.TIPO.DESAGREGACAO.toInt()))
                {
                    foreach (var item in obj.Insumos)
                    {
                        item.Desagregacao__Qtde = obj.QtdeEstimada;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Finds NORMAL compositions that use any of the given product codes as an insumo, together
        /// with the composed product and its prices from active price tables. Deleted rows at every
        /// joined level are left out.
        /// </summary>
        public static List<ProdutoComposicao> getJoinWithPrecos(List<string> codigos)
        {
            var db = new ProdutoComposicaoDAL();

            db.select = db.tbl.allFields() + ", " + db.tbl.ProdutoDR.allFields() + ", " + db.tbl.ProdutoPrecoDR.allFields() + ", " + db.tbl.ProdutoPrecoDR.TabelaPrecoDR.allFields();

            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.InsumoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.InsumoDR.ProdutoComposicao__Ide, db.tbl.TABLE_ALIAS) + "\r\n                         "
                    + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "") + "\r\n                         "
                    + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo, "") + "\r\n                         "
                    + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, () => db.tbl.ProdutoPrecoDR.TabelaPrecoDR.Ide, "");

            db.where = SqlFilter.inForString(() => db.tbl.InsumoDR.ProdutoInsumo__Codigo, codigos) + " AND \r\n                          " +
                SqlFilter.equal(() => db.tbl.Tipo) + " AND \r\n                          " +
                SqlFilter.notEqual(() => db.tbl.Status) + " AND \r\n                          " +
                SqlFilter.notEqual(() => db.tbl.InsumoDR.Status) + " AND \r\n                          " +
                SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + " AND\r\n                          " +
                SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status) + " AND \r\n                          " +
                SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.TabelaPrecoDR.Status) + " AND\r\n                          " +
                SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPrecoDR.Inativo);

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, ProdutoComposicao.TIPO.NORMAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.InsumoDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPrecoDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPrecoDR.Inativo), SqlDbType.Bit, false),
            };

            return db.listJoinPrecos();
        }

        /// <summary>
        /// Compositions that deduct stock via production order come back as headers only. Others
        /// also get their insumos loaded.
        /// </summary>
        public static ProdutoComposicao getByProdutoToLight(string codigoProduto)
        {
            var obj = getHeaderComposicao(codigoProduto);

            if (obj.BaixarEstoque)
                return obj;

            return fill(obj);
        }

        /// <summary>
        /// Looks up by product code and leaves out deleted rows. The method of the same name that
        /// follows does the same by product Ide.
        /// </summary>
        [Obsolete("Migrar para o metodo de busca por ide")]
        public static ProdutoComposicao getHeaderComposicao(string codProduto)
        {
            var db = new ProdutoComposicaoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

        public static ProdutoComposicao getHeaderComposicao(Guid ideProduto)
        {
            var db = new ProdutoComposicaoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Keeps only compositions that do not deduct stock via production order (BaixarEstoque =
        /// false) among the given product Ides.
        /// </summary>
        public static List<ProdutoComposicao> listBaixaEstoqueVendaByIdeProduto(List<Guid> ideProdutos)
        {
            var db = new ProdutoComposicaoDAL();

            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Produto__Ide, ideProdutos) + ") AND \r\n                          (" + SqlFilter.equal(() => db.tbl.BaixarEstoque) + ") AND\r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.BaixarEstoque), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.list();
        }

        /// <summary>
        /// Guid.Empty rows and deleted rows are excluded. Page size comes from the logged-in user's
        /// Linhas, and the default order is product name ascending.
        /// </summary>
        public static List<ProdutoComposicao> list(string search_criteria, string order_by = "", int skip = 0)
        {
            var db = new ProdutoComposicaoDAL();

            db.select = db.tbl.allFieldsForJoinProduto();
            db.join = db.tbl.joinForJoinProduto();

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
            };
            db.skip = skip;
            db.take = Login.get.User.Linhas;            
            db.orderby = order_by.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome) ?? "" : order_by;

            if (search_criteria.isNotEmpty())
            {
                // A leading "*" switches to a multi-word match: "*ab*cd" becomes "AB*CD" after
                // ToUpper and Substring(1), then splits into ["AB","CD"]. That list is matched
                // against name, code and both manufacturer codes.
                if (search_criteria.StartsWith("*"))
                {
                    var words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll(() => db.tbl.ProdutoDR.Nome, words, true, null, "", null, true) + ")\r\n                                 OR (" + SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo, words, true, null, "", null, true) + ")\r\n                                 OR (" + SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante1, words, true, null, "", null, true) + ")\r\n                                 OR (" + SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante2, words, true, null, "", null, true) + "))";
                }
                else
                {
                    // Without "*", the text plus "%" gives a prefix LIKE on each of the four
                    // columns. For example "abc" becomes "abc%", and a match on any one column is
                    // enough.
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.ProdutoDR.Nome) + ")\r\n                                 OR (" + SqlFilter.like(() => db.tbl.ProdutoDR.Codigo) + ")\r\n                                 OR (" + SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ")\r\n                                 OR (" + SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Turns a grid column name (an entity property) into the table-qualified column to sort
        /// by. Names not listed pass through unchanged.
        /// </summary>
        public static string getCustomOrderByName(string field)
        {
            var tbl = new ProdutoComposicaoDR();

            if (field.Equals(SqlField.onlyField(() => new ProdutoComposicao().Produto__CodigoPadraoFilial)))
                return SqlField.tableAndField(() => tbl.ProdutoDR.Codigo);
            else if (field.Equals(SqlField.onlyField(() => new ProdutoComposicao().Produto__Nome)))
                return SqlField.tableAndField(() => tbl.ProdutoDR.Nome);
            else if (field.Equals(SqlField.onlyField(() => new ProdutoComposicao().getTipo)))
                return SqlField.tableAndField(() => tbl.Tipo);

            else
                return field;
        }

        /// <summary>
        /// Selects by DataAlteracao within the bridge sync date range and does not filter on
        /// Status, so records marked APAGADO are returned as well.
        /// </summary>
        public static List<ProdutoComposicao> listAllBridge()
        {
            var db = new ProdutoComposicaoDAL();

            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };

            return db.list();
        }

        #endregion

        #region Adicionar Item

        /// <summary>
        /// An insumo already on the composition, matched by product code, keeps its line and gets
        /// the new qtde, so duplicates are not added. If it had been marked APAGADO, it is
        /// reactivated and moved to the next line number.
        /// </summary>
        public static void addItemInsumo(ProdutoComposicao composicao, Produto insumo, decimal qtde)
        {
            isValidAddInsumo(insumo, qtde);

            if (composicao.Insumos.Exists(i => i.Produto.Codigo.Equals(insumo.Codigo)))
            {
                var itemIncluso = composicao.Insumos.Where(i => i.Produto.Codigo.Equals(insumo.Codigo)).FirstOrDefault();
                itemIncluso.Qtde = qtde;

                //Reativar caso esteja desativado
                if (itemIncluso.Status.Equals(Registro.Status.APAGADO.toInt()))
                {
                    itemIncluso.Linha = composicao.getNextLinha();
                    itemIncluso.Status = Registro.Status.ATIVO.toInt();
                }
            }
            else
            {
                // A new item is always created as type INSUMO and is placed on the next free line.
                var item = new ProdutoInsumo();
                item.Produto = insumo;
                item.Tipo = ProdutoInsumo.TIPO.INSUMO.toInt();
                item.Qtde = qtde;
                item.Linha = composicao.getNextLinha();

                composicao.AddInsumo(item);
            }
        }

        #endregion

        /// <summary>
        /// Checks by product code and ignores compositions marked APAGADO.
        /// </summary>
        public static bool hasAnyByProduto__Codigo(string codProduto)
        {
            var db = new ProdutoComposicaoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// For every composed product whose composition uses a product in the movement, and which
        /// is not itself in the movement, this adds an entry line costed from the composition. It
        /// throws when no composition is found.
        /// </summary>
        public static void loadComposicoesForReajuste(Movimento mov, Entity.Configs.Entrada_Config config, ProdutoPreco.TIPO_CUSTO tipoCusto)
        {
            if (mov.ProdutosOnlyEntradaSaida.Any())
            {
                var composicoes = getJoinWithPrecos(mov.ProdutosOnlyEntradaSaida.Select(i => i.Produto.Codigo).ToList());

                if (!composicoes.Any())
                    throw new ExceptionFP("Não foram encontradas composições");

                var produtosComposicao = composicoes.Select(i => i.Produto).ToList();

                foreach (var prod in produtosComposicao)
                {
                    if (mov.ProdutosOnlyEntradaSaida.Any(i => i.Produto.Codigo.Equals(prod.Codigo)))
                        continue;

                    var composicao = composicoes.FirstOrDefault(i => i.Produto__Codigo.Equals(prod.Codigo)) ?? new ProdutoComposicao();
                    decimal custo = 0;

                    if (composicao.Ide.isNotEmpty())
                    {
                        // Insumos are reloaded here. Each one that matches a movement item takes
                        // that item's final unit value as its Custo1, so the cost reflects the
                        // prices on this movement.
                        composicao.Insumos = ProdutoInsumoBLL.listJoinByComposicao(composicao.Ide, true);

                        foreach (var itemMov in mov.ProdutosOnlyEntradaSaida)
                        {
                            var insumo = composicao.InsumosAtivos.FirstOrDefault(i => i.Produto.Codigo.Equals(itemMov.Produto.Codigo)) ?? new ProdutoInsumo();
                            insumo.Produto.Custo1 = itemMov.getValor_Unit_Final(config.IgnorarDescontoCusto, config.AdicionarDifalAntecipacaoIcmsCusto);
                        }

                        // Cost is the sum of Custo1 × Qtde over active insumos: 2.50 × 4 + 1.00 ×
                        // 3 gives 13.00. If that sum is zero, the product's standard cost from its
                        // active prices is used instead.
                        custo = composicao.InsumosAtivos.Sum(i => i.Produto.Custo1 * i.Qtde);
                    }

                    if (custo.isZero())
                        custo = ProdutoPrecoBLL.getCustoPadrao(prod.PrecosOnlyAtivo);

                    var novoItem = new Movimento_Produto()
                    {
                        Ide = Guid.NewGuid(),
                        Produto = prod,
                        Vendedor = mov.Vendedor,
                        Tipo = "E",
                        Linha = mov.getNextLinha(),
                        Valor_Unit = custo,
                        Valor_Final = custo,
                        Qtde = 1
                    };

                    // The new item's value stays at the computed custo, while the product's Custo1
                    // is set back to its standard cost after the item is built.
                    novoItem.Produto.Custo1 = ProdutoPrecoBLL.getCustoPadrao(prod.PrecosOnlyAtivo);

                    mov.Produtos.Add(novoItem);
                }

                Produto_RemarcaPrecoBLL.fillMovForReajustePreco(mov, tipoCusto);
            }
        }

        /// <summary>
        /// Only fabricated composed products are repriced. Each needs a price in the logged-in
        /// user's default cost table and a line for it in the movement, otherwise it is skipped.
        /// </summary>
        public static Movimento ajustaPrecoCustoByComposicoes(Movimento mov, ProdutoPreco.TIPO_CUSTO tipoCusto)
        {
            if (mov.ProdutosOnlyEntradaSaida.Any())
            {
                var composicoes = getJoinWithPrecos(mov.ProdutosOnlyEntradaSaida.Select(i => i.Produto.Codigo).ToList());
                var produtosdComposicao = composicoes.Where(i => i.Produto.Fabricado).Select(i => i.Produto).ToList();

                foreach (var prod in produtosdComposicao)
                {
                    var precoAtual = prod.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide)) ?? new ProdutoPreco();

                    if (precoAtual.Ide.isNotEmpty())
                    {
                        var itemMov = mov.Produtos.FirstOrDefault(i => i.Produto.Codigo.Equals(prod.Codigo)) ?? new Movimento_Produto();

                        if (itemMov.Ide.isEmpty())
                            continue;

                        // The line's Custo_Novo becomes the new price. It is saved through
                        // Produto_RemarcaPrecoBLL and copied to the movement product's Custo1, so
                        // the later fillMovForReajustePreco sees the updated cost.
                        precoAtual.PrecoNovo = itemMov.Custo_Novo;

                        Produto_RemarcaPrecoBLL.createAndSaveProdutoPrecoForReajuste(precoAtual, prod);

                        mov.Produtos.FirstOrDefault(i => i.Produto.Codigo.Equals(prod.Codigo)).Produto.Custo1 = precoAtual.PrecoNovo;
                    }
                }

                Produto_RemarcaPrecoBLL.fillMovForReajustePreco(mov, tipoCusto);
            }

            return mov;
        }

        /// <summary>
        /// Gives every active item the same breakdown quantity, as fill does when loading a
        /// DESAGREGACAO composition.
        /// </summary>
        public static void updateQtdeDesagregacao(ProdutoComposicao obj, decimal qtde) => obj.ItensAtivos.ForEach(i => i.Desagregacao__Qtde = qtde);
    }
}
