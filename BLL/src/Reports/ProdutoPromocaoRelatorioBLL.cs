/*
 * Builds and runs one product-promotion report query from a filter parameter object. The `list`
 * method fills the `select`, `join`, `where`, `param` and `orderby` members of a fresh DAL object,
 * then calls `listJoinOrderBy` to execute them. Every filter is written as a pair: an AND clause
 * whose placeholder comes from `SqlFilter`, plus a matching `SqlParameter` built from
 * `SqlFilter.get` on the same field. The base clauses are always applied. The optional filters are
 * added only when their parameter field is set. An unknown ordering throws before any query runs.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Entity;
using Entity.Reports;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords.Reports;
using DAL.Reports;
using Entity.Parameters.Reports.Estoque;
using Util.Extensions;
using Util.Exceptions;

namespace BLL.Reports
{
    /// <summary>
    /// Stateless report builder; all work happens in the static `list` method.
    /// </summary>
    public class ProdutoPromocaoRelatorioBLL
    {
        /// <summary>
        /// Returns the rows that `listJoinOrderBy` produces for the assembled query. `parameter`
        /// and its nested objects (`Data`, `ClasseImposto`, `Unidades`, `Classificacao` and so on)
        /// are dereferenced without null checks, so they must be populated.
        /// </summary>
        public static List<ProdutoPromocaoRelatorio> list(ProdutoPromocaoRelatorioParameter parameter)
        {
            // A new DAL instance per call holds all the query pieces, so separate calls never
            // share select, where or parameter state.
            ProdutoPromocaoRelatorioDAL db = new ProdutoPromocaoRelatorioDAL();

            // The base column list: product code, ordering code and name, plus the promotion's
            // type, start/end dates, percentage, quantity and value. The price column is appended
            // later only when a price table is chosen.
            db.select = "" + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.DataIn) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.DataFn) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.Perc) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.Qtde) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.Valor) + @"
                          ";

            // Links promotion rows to products through `Produto__Ide`; the `?? ""` keeps `join` a
            // string so the price join can be appended with `+=`.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPromocaoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoPromocaoDR.Produto__Ide, db.tbl.ProdutoDR.TABLE_ALIAS) ?? "";

            db.where = SqlFilter.notEqual(() => db.tbl.ProdutoPromocaoDR.Status) + @" AND
                          ((" + SqlFilter.greaterEqual(() => db.tbl.ProdutoPromocaoDR.DataIn) + @" AND 
                          " + SqlFilter.lessEqual(() => db.tbl.ProdutoPromocaoDR.DataFn) + @") OR
                          (" + SqlFilter.greaterEqual(() => db.tbl.ProdutoPromocaoDR.DataIn, "Default") + @" AND 
                          " + SqlFilter.lessEqual(() => db.tbl.ProdutoPromocaoDR.DataFn, "Default") + "))";
            // One parameter per placeholder in the base where clause; both "Default" entries
            // receive the same `getDefaultDateTime()` value. Removing or renaming one would leave
            // a placeholder unbound.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataIn), SqlDbType.DateTime, parameter.Data.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataFn), SqlDbType.DateTime, parameter.Data.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataIn, "Default"), SqlDbType.DateTime, Util.Tool.getDefaultDateTime()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPromocaoDR.DataFn, "Default"), SqlDbType.DateTime, Util.Tool.getDefaultDateTime())
            };

            // Each boolean option only narrows the result when true, by requiring the matching bit
            // column to equal true. When false, no condition is added at all, so
            // `ProdutosInativos` false still returns both active and inactive products.
            if (parameter.ProdutosDeBalanca)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Fracionado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fracionado), SqlDbType.Bit, true));
            }

            if (parameter.ProdutosInativos)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, true));
            }

            if (parameter.ProdutosBloqueadoVenda)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.BloqueadoParaVenda);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.BloqueadoParaVenda), SqlDbType.Bit, true));
            }

            if (parameter.ProdutosBloqueadoMovimento)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Bloqueado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Bloqueado), SqlDbType.Bit, true));
            }

            // Id-based filters are skipped when the id is empty, meaning "no selection"; otherwise
            // the product's foreign key must equal it exactly.
            if (parameter.ClasseImposto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.ClasseImposto__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, parameter.ClasseImposto.Ide));
            }

            if (parameter.Unidades.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Unidade_Venda__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, parameter.Unidades.Ide));
            }

            if (parameter.ProdutosFabricados)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Fabricado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fabricado), SqlDbType.Bit, true));
            }

            if (parameter.Insumo)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Insumo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Insumo), SqlDbType.Bit, true));
            }

            if (parameter.Adicionais)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Adicional);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Adicional), SqlDbType.Bit, true));
            }

            if (parameter.Kit)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.UtilizaKit);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.UtilizaKit), SqlDbType.Bit, true));
            }

            if (parameter.Combinado)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Combinado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Combinado), SqlDbType.Bit, true));
            }

            if (parameter.Desagregado)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Desagregado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Desagregado), SqlDbType.Bit, true));
            }

            if (parameter.Ecommerce)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizaWeb);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizaWeb), SqlDbType.Bit, true));
            }

            if (parameter.AreaImpressao.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Area_Impressao__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Area_Impressao__Ide), SqlDbType.UniqueIdentifier, parameter.AreaImpressao.Ide));
            }

            // Choosing a price table does four linked things: flags the table object with
            // `NeedPreco`, adds the `Preco` column, joins the price rows by product id, and
            // restricts those rows to the chosen table. The join text is appended after the
            // promotion join with a separating space.
            if (parameter.TabelaPreco.Ide.isNotEmpty())
            {
                db.tbl.NeedPreco = true;
                db.select += ", " + SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco);
                db.join += " " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoPrecoDR.Produto__Ide, "");
                // This condition is added to `where`, so only products having a price row in the
                // chosen table remain in the result.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide));
            }

            // Classification codes use zero for "not chosen"; a non-zero code must match the
            // product's column. For example, `Classe.Codigo` 3 adds "Classe = 3" through the Int
            // parameter.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            // The brand is filtered by its `Ide` against the product's `Marca` column, so that
            // column is compared as a UniqueIdentifier, unlike the integer codes above.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }

            // Exactly three orderings are accepted, each sorting ascending: ordering code, product
            // name or promotion start date. Any other value raises `ExceptionFP` with a
            // user-facing message, so a new enum value needs its own branch here.
            if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.Codigo))
                db.orderby = SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Codigo_Ordenacao) ?? "";
            else if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.Nome))
                db.orderby = SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome) ?? "";
            else if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.DataPromocao))
                db.orderby = SqlOrderBy.ascending(() => db.tbl.ProdutoPromocaoDR.DataIn) ?? "";
            else
                throw new ExceptionFP("Ordem do relatório não encontrada.");

            // Runs the query built from every piece set above; the conditional filters must all be
            // appended before this call.
            return db.listJoinOrderBy();
        }
    }
}
