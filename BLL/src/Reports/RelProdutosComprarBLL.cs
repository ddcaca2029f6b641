/*
 * Lists products whose current stock at one branch is below a positive minimum, optionally
 * narrowed by classification, brand, supplier and quantity range, then sorts the rows in memory.
 * The single static method fills the select, join, where and param members of a
 * RelProdutoComprarDAL step by step and then calls listJoin. Every optional condition is appended
 * to where together with a parameter named by SqlFilter.get for the same column, so the two must
 * always be added as a pair.
 */
using DALCore.Databases.SqlRecords;
using System.Data;
using DALCore.Databases;
using Entity;
using System.Collections.Generic;
using Entity.Reports;
using System.Linq;
using Util.Extensions;
using System;
using Entity.Parameters.Reports.Estoque;
using DAL.Reports;

namespace BLL.Reports
{
    public class RelProdutosComprarBLL
    {
        public static List<RelProdutosComprar> list(RelEstoqueProdutoComprarParameter parameter)
        {
            RelProdutoComprarDAL db = new RelProdutoComprarDAL();
            // The select takes every field of the product, grid, current stock and price tables,
            // each of which is brought in by the joins below under its own alias.
            db.select = db.tbl.ProdutoDR.allFields() + @",
                           " + db.tbl.ProdutoDR.ProdutoGradeDR.allFields() + @",
                           " + db.tbl.Estoque_AtualDR.allFields() + @",
                           " + db.tbl.ProdutoDR.ProdutoPrecoDR.allFields() + @"
                        ";

            // Stock is inner-joined, so a product with no current stock row is dropped. Grid and
            // price are left joins, so such products still appear without them. The price join's
            // ON clause is tied to the requested price table, so the price of any other table is
            // never joined in.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Estoque_AtualDR.Produto, () => db.tbl.ProdutoDR.Codigo, db.tbl.Estoque_AtualDR.TABLE_ALIAS)
                      + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.ProdutoDR.ProdutoGradeDR.Produto__Codigo)
                      + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.ProdutoPrecoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo)
                      + @"
                            AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.ProdutoPrecoDR.TabelaPreco__Ide) + @"
                        ";
            // The base filter keeps rows for the requested branch whose quantity is under a
            // minimum above zero. For example, Qtde 3 with minimum 5 is listed, while any minimum
            // of 0 excludes the row.
            db.where = SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial) + @"
                      AND " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde) + @" < " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Estoque_Minimo) + @"
                      AND " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Estoque_Minimo) + @" > 0
                        ";

            //* Parameter
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial), SqlDbType.Int, parameter.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide),
            };

            // Each classification filter applies only when its code is nonzero, or for the GUID
            // keys further down, when the Ide is not empty. A zero or empty value leaves that
            // dimension unrestricted.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo));
            }

            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo));
            }

            if (parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo));
            }

            if (parameter.ClassificacaoCollection.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo));
            }

            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide));
            }

            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }

            // This filter is added only when inactive products are not requested, and its bound
            // value is then false, so only active products remain. When Inativo is true, no
            // condition is added and active and inactive products are both listed.
            if (!parameter.Inativo)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, parameter.Inativo));
            }

            if (parameter.Fornecedor.Codigo.isNotZero())
            {
                // The supplier table is joined only when a supplier is given. Although this is a
                // left join, the equality filter below discards products without a link to that
                // supplier.
                db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo);

                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Codigo), SqlDbType.Int, parameter.Fornecedor.Codigo));
            }

            // The range applies when either end is nonzero; the upper bound is sent only when the
            // end is nonzero, so a start of 5 with an end of 0 gives "Qtde >= 5".
            if (parameter.QtdeRange.StartInt.isNotZero() || parameter.QtdeRange.EndInt.isNotZero())
            {
                // The "IN" and "FN" suffixes give the lower and upper bounds distinct parameter
                // names on the same column. A start of 0 with an end of 10 still sends the lower
                // bound, giving Qtde >= 0 AND Qtde <= 10.
                db.where += " AND " + SqlFilter.greaterEqual(() => db.tbl.Estoque_AtualDR.Qtde, "IN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "IN"), SqlDbType.Decimal, parameter.QtdeRange.StartInt));
                if (parameter.QtdeRange.EndInt.isNotZero())
                {
                    db.where += @"
                                AND " + SqlFilter.lessEqual(() => db.tbl.Estoque_AtualDR.Qtde, "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "FN"), SqlDbType.Decimal, parameter.QtdeRange.EndInt));
                }
            }

            // No ordering clause is set on the query, so sorting happens on the returned list.
            // Stock is sorted descending, while code and name are sorted ascending.
            List<RelProdutosComprar> list = db.listJoin();
            if (parameter.OrderBy.Equals(RelEstoqueProdutoComprarParameter.ORDEM_REL_ESTOQUE.ESTOQUE_DECRESCENTE))
                list = list.OrderByDescending(i => i.Estoque.Qtde).ToList();
            else if (parameter.OrderBy.Equals(RelEstoqueProdutoComprarParameter.ORDEM_REL_ESTOQUE.CODIGO_CRESCENTE))
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.OrderBy.Equals(RelEstoqueProdutoComprarParameter.ORDEM_REL_ESTOQUE.NOME))
                list = list.OrderBy(i => i.Produto.getNome).ToList();
            // Any OrderBy value other than the three handled leaves the rows in the order listJoin
            // returned them.
            return list;
        }
    }
}
