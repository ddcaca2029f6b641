/*
 * Validates and stores settlement rows for lent items, and reads them back either for a sync
 * window or per lending movement with product, grade and prices attached. save runs isValid, gives
 * the row an Ide if it has none, stamps DataAlteracao unless the sync bridge is writing, and then
 * uses valNotExists to choose between insert and update. isValidRow is a separate per-quantity
 * check for callers, and save does not call it. listByMovEmprestimoIde builds a joined query and
 * passes its result through fillListPrecos, which attaches prices from a single ProdutoPrecoBLL
 * query. Each method creates its own DAL object and sets where and param on it before running the
 * query.
 */
using DAL;
using DAL.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Constants;
using Util.Enumerators;
using Util.Extensions;
using System.Data.SqlClient;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Settlement of lent items: tracks how many were returned and sold against the lent quantity.
    /// </summary>
    public class MovimentoEmprestimoAcertoBLL
    {
        /// <summary>
        /// fieldName picks which counter qtde replaces; the other stored counter is added so
        /// returned plus sold never exceeds the lent quantity. Lent 10, sold 4: returned may be at
        /// most 6.
        /// </summary>
        public static void isValidRow(MovimentoEmprestimoAcerto obj, string columnName, string fieldName, decimal qtde)
        {
            // Zero passes and only negative quantities fail; the message is built from the
            // lowercased column name followed by "s".
            if (qtde < 0)
                throw new ExceptionFP("Qtde de itens " + columnName.ToLower() + "s inválida");

            // Any other fieldName only gets the negative-quantity check.
            if ("Devolvido".Equals(fieldName))
            {
                // Pending is the lent quantity minus the new returned count and the stored sold
                // count. With 10 lent and 4 sold, qtde 7 gives -1 and throws, while qtde 6 gives 0
                // and passes.
                if ((obj.MovimentoProduto.Qtde - (qtde + obj.Vendido)) < 0)
                    throw new ExceptionFP("A qtde pendente não pode ser negativa.");
            }
            else if ("Vendido".Equals(fieldName))
            {
                // This mirrors the returned case: the new sold count is checked against the stored
                // Devolvido instead.
                if ((obj.MovimentoProduto.Qtde - (qtde + obj.Devolvido)) < 0)
                    throw new ExceptionFP("A qtde pendente não pode ser negativa.");
            }
        }

        /// <summary>
        /// Returns true when no row has this Ide. There is no Status filter, so a row marked
        /// deleted still counts as existing and goes to update.
        /// </summary>
        public static bool valNotExists(MovimentoEmprestimoAcerto obj)
        {
            DAL.MovimentoEmprestimoAcertoDAL db = new DAL.MovimentoEmprestimoAcertoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            // The parameter name comes from the same db.tbl.Ide expression as the where clause, so
            // it matches the placeholder.
            db.param = new List<SqlParameter>
            {
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        private static void isValid(Entity.MovimentoEmprestimoAcerto obj)
        {
            // A settlement must point at a lending movement; its own Ide is not checked, because
            // save generates one when it is empty.
            if (obj.MovimentoEmprestimo.Ide.isEmpty())
                throw new ExceptionFP("Não existe movimento empréstimo vinculado ao acerto.");
        }

        public static void save(Entity.MovimentoEmprestimoAcerto obj)
        {
            // Validation runs before the Ide is generated, so it never depends on the settlement's
            // own Ide.
            isValid(obj);

            // Unlike reservations, a settlement without an Ide gets a new one here before the
            // insert-or-update check.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            // Sync-bridge writes keep the incoming DataAlteracao.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            DAL.MovimentoEmprestimoAcertoDAL db = new DAL.MovimentoEmprestimoAcertoDAL();
            // The existence check runs as its own query, separate from db. A freshly generated Ide
            // finds no row, so that case takes the insert branch.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        #region "CONSULTAS"
        public static List<Entity.MovimentoEmprestimoAcerto> listAllBridge()
        {
            DAL.MovimentoEmprestimoAcertoDAL db = new DAL.MovimentoEmprestimoAcertoDAL();
            // The window comes from BridgeBLL.DateRangeToSync; "IN" and "FN" name the start and
            // end parameters matched below.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            // There is no Status filter here, so settlements marked deleted are included in the
            // sync window.
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Returns plain settlement rows without joined product data, unlike
            // listByMovEmprestimoIde.
            return db.list();
        }

        public static List<MovimentoEmprestimoAcerto> listByMovEmprestimoIde(Guid ide)
        {
            DAL.MovimentoEmprestimoAcertoDAL db = new DAL.MovimentoEmprestimoAcertoDAL();
            // Loads each settlement with its product line, movement, product, grade, colour and
            // size; inner joins drop settlements missing any of these.
            db.select = @"
                          " + db.tbl.allFields() + @",
                          " + db.tbl.MovimentoProdutoDR.selectJoinProdutoAndGrade() + @",
                          " + db.tbl.MovimentoDR.allFields() + @"
                          ";
            // The second join passes no alias, so it links the movement table through the product
            // line's Movimento__Ide.
            db.join = @"
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Ide, () => db.tbl.MovimentoProduto__Ide, db.tbl.TABLE_ALIAS) + @"                         
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide) + @"
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.MovimentoProdutoDR.ProdutoDR.Codigo) + @"
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo_Grade, () => db.tbl.MovimentoProdutoDR.ProdutoGradeDR.Codigo) + @"
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.ProdutoGradeDR.CorDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.ProdutoGradeDR.Cor__Codigo, () => db.tbl.MovimentoProdutoDR.ProdutoGradeDR.CorDR.Codigo) + @"
                        " + DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.ProdutoGradeDR.TamanhoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.ProdutoGradeDR.Tamanho__Codigo, () => db.tbl.MovimentoProdutoDR.ProdutoGradeDR.TamanhoDR.Codigo) + @"
                        ";
            // Deleted settlements are excluded.
            db.where = DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.MovimentoEmprestimo__Ide) + 
                " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);

            // Both parameter names come from the same field expressions as the where clause.
            // Status carries Excluido for the notEqual filter.
            db.param = new List<SqlParameter>
            {
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoEmprestimo__Ide), System.Data.SqlDbType.UniqueIdentifier, ide),
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, (int)Util.Enumerators.Registro.Status.Excluido),
            };


            // listJoin fills the nested objects from the joined columns, and fillListPrecos then
            // adds prices to them.
            return fillListPrecos(db.listJoin());
        }

        /// <summary>
        /// Prices are fetched in one query for all listed products and then shared out by product
        /// code; an empty list skips the query.
        /// </summary>
        private static List<MovimentoEmprestimoAcerto> fillListPrecos(List<MovimentoEmprestimoAcerto> lo)
        {
            if (lo.Any())
            {
                // The code list is not deduplicated, so settlements for the same product send
                // repeated codes.
                List<ProdutoPreco> precos = ProdutoPrecoBLL.list(lo.Select(i => i.MovimentoProduto.Produto__Codigo).ToList());
                if (precos.Any())
                {
                    // Each settlement gets the prices whose product code matches its own, so two
                    // settlements for one product receive the same prices. AddRange appends, so
                    // any entries already in Precos are kept.
                    foreach (var acerto in lo)
                        acerto.MovimentoProduto.Produto.Precos.AddRange(precos.Where(i => i.Produto__Codigo.Equals(acerto.MovimentoProduto.Produto__Codigo)));
                }
            }
            // The same list is returned, changed in place.
            return lo;
        }
        #endregion
    }
}
