/*
 * Business rules for linking child products to a variant parent product through ProdutoVariacao
 * rows. Callers build an in-memory ObservableCollection with addProdutos or addProduto, and
 * removeItem soft-deletes entries by setting their Status to Apagado. saveProdutoVariacao then
 * runs validAndSave on each entry: the list-level duplicate check runs first, then save fills the
 * Ide, applies the single-row checks and inserts or updates depending on whether the Ide already
 * exists. saveComLogTransaction wraps one save in a transaction with a permission check and a log
 * write. The list methods read the children of a parent, or the rows changed within the bridge
 * sync date range.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;
using Util.Exceptions;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Util.Constants;

namespace BLL
{
    public class ProdutoVariacaoBLL
    {
        /// <summary>
        /// Throws when another non-deleted entry in the list has the same three variation Ides. The
        /// !Equals test skips obj itself, so the list may contain obj. An obj that is already
        /// deleted never fails. Example: two active rows with Variacao1=A, Variacao2=B and equal
        /// Variacao3 values throw, even when both Variacao3 values are unset.
        /// </summary>
        public static void isValid(ProdutoVariacao obj, List<ProdutoVariacao> listProdutoVariacao)
        {
            if (listProdutoVariacao.Any(i => !i.Equals(obj) && i.Variacao1__Ide.Equals(obj.Variacao1__Ide)
                                                            && i.Variacao2__Ide.Equals(obj.Variacao2__Ide)
                                                            && i.Variacao3__Ide.Equals(obj.Variacao3__Ide) && i.Status.isNotApagado())
                && obj.Status.isNotApagado())
            {
                throw new ExceptionFP("As variações não podem ser semelhantes ao salvar.");
            }
        }

        /// <summary>
        /// Deleted entries skip every check, so a row being soft-deleted can still be saved. A
        /// variation slot is required only when the parent defines the matching TipoVariacaoN__Ide.
        /// The else-if chain reports only the first failure.
        /// </summary>
        public static void isValid(ProdutoVariacao obj)
        {
            if (obj.Status.isNotApagado())
            {
                if (obj.Ide.isEmpty() || obj.ProdutoVariante.Ide.isEmpty() || obj.ProdutoFilho.Ide.isEmpty())
                {
                    throw new ExceptionFP("Ide é obrigatório.");
                }
                else if (obj.ProdutoVariante.TipoVariacao1__Ide.isNotEmpty() && obj.Variacao1__Ide.isEmpty())
                {
                    throw new ExceptionFP("Todos os itens devem ser preenchidos.");
                }
                else if (obj.ProdutoVariante.TipoVariacao2__Ide.isNotEmpty() && obj.Variacao2__Ide.isEmpty())
                {
                    throw new ExceptionFP("Todos os itens devem ser preenchidos.");
                }
                else if (obj.ProdutoVariante.TipoVariacao3__Ide.isNotEmpty() && obj.Variacao3__Ide.isEmpty())
                {
                    throw new ExceptionFP("Todos os itens devem ser preenchidos.");
                }
            }
        }

        /// <summary>
        /// Checks one product before it joins the list: it must already exist by Codigo in the
        /// database, and it must be neither a variant nor a grade product.
        /// </summary>
        public static void validProdutoPraMontar(Produto produto, ObservableCollection<ProdutoVariacao> produtoVariacaos)
        {
            if (!ProdutoBLL.valExists(produto.Codigo))
            {
                throw new ExceptionFP("O produto não foi salvo.");
            }
            else if (produto.isVariante())
            {
                throw new ExceptionFP("Produto variante não pode ser adicionado.");
            }
            else if (produto.isGrade())
            {
                throw new ExceptionFP("Produto grade não pode ser adicionado.");
            }
            else if (produtoVariacaos.Any(i => !i.Equals(produto.Ide) && i.ProdutoFilho.Ide.Equals(produto.Ide)))
            {
                throw new ExceptionFP("O produto já existe na lista.");
            }
        }

        /// <summary>
        /// Group-level checks: any variant in the selection fails, then a single database query
        /// fails the selection if any of these products is already a child in a non-deleted row.
        /// </summary>
        public static void validProdutoFilho(List<Produto> produtosFilho)
        {
            if (produtosFilho.Any(i => i.isVariante()))
            {
                throw new ExceptionFP("O produto selecionado é um produto variável.");
            }
            else if (isFilho(produtosFilho.Select(i => i.Ide).ToList()))
            {
                throw new ExceptionFP("O produto selecionado já foi relacionado.");
            }
        }

        /// <summary>
        /// Status is ignored here, so a row that exists but is deleted still counts as existing;
        /// save relies on this to choose update over insert.
        /// </summary>
        public static bool valNotExists(ProdutoVariacao obj)
        {
            var db = new ProdutoVariacaoDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// Returns true if any of the given Ides is the child of a non-deleted row under any
        /// parent, using one IN filter plus a Status &lt;&gt; Apagado parameter.
        /// </summary>
        public static bool isFilho(List<System.Guid> produtoIdes)
        {
            var db = new ProdutoVariacaoDAL();
            db.where = $@"({SqlFilter.inForGuid(() => db.tbl.ProdutoFilho__Ide, produtoIdes)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        public static ObservableCollection<ProdutoVariacao> addProdutos(List<Produto> produtosSelecionados,
                                                                       ObservableCollection<ProdutoVariacao> loProdutoVariacao,
                                                                       Produto produtoPai)
        {
            // Skipping this on an empty selection avoids building the IN filter from an empty Ide
            // list.
            if(produtosSelecionados.Any()) validProdutoFilho(produtosSelecionados);

            // All validation finishes before anything is added, so one failing product leaves the
            // caller's collection unchanged.
            produtosSelecionados.ToList().ForEach(j => validProdutoPraMontar(j, loProdutoVariacao));
            // Each new entry starts from the empty Guid so genGuidIfEmpty assigns its Ide. The
            // variation slots stay unset until the user fills them, and isValid enforces them at
            // save.
            var loProduto = new ObservableCollection<ProdutoVariacao>(produtosSelecionados.Select(p =>
                                                                                                 new ProdutoVariacao
                                                                                                 {
                                                                                                     Ide = default(System.Guid).genGuidIfEmpty(),
                                                                                                     ProdutoVariante = produtoPai,
                                                                                                     ProdutoFilho = p
                                                                                                 }).ToList());
            // The 1-based counter feeds the splash message, for example "Adicionando produto 3 de
            // 5: ...".
            int i = 1;
            foreach (var item in loProduto)
            {
                Common.setSplashScreenState($"Adicionando produto {i} de {loProduto.Count}: {item.ProdutoFilho.Nome}");
                // Entries are added to the caller's collection in place, and that same collection
                // is returned.
                loProdutoVariacao.Add(item);
                i++;
            }

            return loProdutoVariacao;
        }

        /// <summary>
        /// Validates one product but does not add it, so the caller must add the returned entry.
        /// Unlike addProdutos, the isFilho database check is not run here.
        /// </summary>
        public static ProdutoVariacao addProduto(ObservableCollection<ProdutoVariacao> loProdutoVariacao,
                                                 Produto produtoFilho,
                                                 Produto produtoPai)
        {
            validProdutoPraMontar(produtoFilho, loProdutoVariacao);

            return new ProdutoVariacao
            {
                Ide = default(System.Guid).genGuidIfEmpty(),
                ProdutoVariante = produtoPai,
                ProdutoFilho = produtoFilho
            };
        }

        /// <summary>
        /// Assigns the parent to every entry before saving it, and deleted entries are saved too,
        /// which persists their Apagado status. No transaction is opened here, so undoing earlier
        /// saves after a throw depends on the caller.
        /// </summary>
        public static void saveProdutoVariacao(ObservableCollection<ProdutoVariacao> loProdutoVariacao, Produto produtoPai)
        {
            foreach (var produtoVariacao in loProdutoVariacao)
            {
                produtoVariacao.ProdutoVariante = produtoPai;
                validAndSave(produtoVariacao, loProdutoVariacao.ToList());
            }
        }

        public static void validAndSave(ProdutoVariacao obj, List<ProdutoVariacao> listProdutoVariacao)
        {
            isValid(obj, listProdutoVariacao);
            save(obj);
        }

        /// <summary>
        /// The Ide is filled before isValid because isValid rejects an empty Ide. DataAlteracao is
        /// stamped only outside the sync bridge, so bridge-synced rows keep the value they already
        /// carry.
        /// </summary>
        public static void save(ProdutoVariacao produtoVariacao)
        {
            var db = new ProdutoVariacaoDAL();

            produtoVariacao.Ide = produtoVariacao.Ide.genGuidIfEmpty();
            isValid(produtoVariacao);

            if (!Login.get.IsSyncBridge) produtoVariacao.DataAlteracao = System.DateTime.Now;

            if (valNotExists(produtoVariacao)) db.insert(produtoVariacao);
            else db.update(produtoVariacao);
        }

        /// <summary>
        /// A failure in the permission check, the log write or the save rolls back the whole
        /// transaction, log row included, and then rethrows. The empty list gives the duplicate
        /// check nothing to compare.
        /// </summary>
        public static void saveComLogTransaction(ProdutoVariacao obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.ProdutoVariacao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.ProdutoVariacao.logGravou(obj.Ide.ToString()), Tela.ProdutoVariacao);
                }

                validAndSave(obj, new List<ProdutoVariacao>());

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static List<ProdutoVariacao> listByVariante(System.Guid ideVariante)
        {
            var db = new ProdutoVariacaoDAL();
            // The ?? "" keeps a null select or join fragment out of the query text.
            db.select = db.tbl.selectForVariante() ?? "";
            db.join = db.tbl.joinForVariante() ?? "";
            // Only non-deleted children of the given parent are returned.
            db.where = $@"{SqlFilter.equal(() => db.tbl.ProdutoVariante__Ide)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoVariante__Ide), System.Data.SqlDbType.UniqueIdentifier, ideVariante),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            return db.listJoinForProdutoVariacao();
        }

        public static List<ProdutoVariacao> listAllBridge()
        {
            var db = new ProdutoVariacaoDAL();
            // Selects rows whose DataAlteracao lies within BridgeBLL.DateRangeToSync, using
            // parameter names suffixed IN and FN. There is no Status filter, so deleted rows are
            // included.
            db.where = $@"({SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        public static void removeItem(ObservableCollection<ProdutoVariacao> loProdutoVariacao, System.Guid ideProdutoFromGrid)
        {
            // Marks matching entries Apagado instead of removing them, so a later
            // saveProdutoVariacao writes the soft delete. If no entry matches, nothing changes.
            loProdutoVariacao.Where(j => j.Ide.Equals(ideProdutoFromGrid)).ToList().ForEach(i => i.Status = Util.Enumerators.Registro.Status.Apagado.toInt());
        }
    }
}
