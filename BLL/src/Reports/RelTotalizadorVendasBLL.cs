/*
 * Builds and runs a per-product sales totals query by filling the SELECT, JOIN, WHERE and GROUP BY
 * fragments and the SQL parameter list of a RelTotalizadorVendasDAL from the report parameter,
 * then calling listJoinGroupBy. Each WHERE fragment names a parameter through SqlFilter.get, and a
 * matching SqlParameter is added next to it. The joinEstoqueAtual flag, set first, controls three
 * later steps: the stock column in SELECT, the stock join and the stock column in GROUP BY. After
 * the query, each row's grade gets the full ProdutoGrade record, fetched in one batch, and the
 * list is sorted in memory by the chosen order.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelTotalizadorVendasBLL
    {
        /// <summary>
        /// Returns one row per product and grade, which can be an empty list. It throws ExceptionFP
        /// when TipoData is not one of the three handled date types.
        /// </summary>
        public static List<Entity.Reports.RelTotalizadorVendas> list(RelTotalizadorVendaParameter parameter)
        {
            RelTotalizadorVendasDAL db = new RelTotalizadorVendasDAL();
            // This must be set before any SQL is built, because the SELECT, JOIN and GROUP BY
            // steps below all read it and must agree on whether the stock table is present.
            db.tbl.joinEstoqueAtual = parameter.ExibirEstoque;
            // The switch below assigns the date filter with "=", and later filters are appended as
            // " AND ...", so the date range always stays the first condition.
            db.where = string.Empty;
            db.param = new List<SqlParameter>();

            #region SELECT

            // Quantity sums Qtde for movements of Tipo 'S' and subtracts it for any other type.
            // For example, an 'S' row of 5 and another row of 2 give 3. TotalDeVendas adds 1 for
            // each joined 'S' row and subtracts 1 for each other row, so it counts
            // movement-product lines, not distinct movements.
            db.select =
                    SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Fracionado) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide) + @",
                           " + SqlFunction.getSum(() => db.tbl.QtdeVendaProduto, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END") + @",
                           " + SqlFunction.getSum(() => db.tbl.TotalDeVendas, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN 1 ELSE - 1 END");

            // The stock quantity is not aggregated, so it must also appear in GROUP BY, which is
            // done at the same flag check further down.
            if (db.tbl.joinEstoqueAtual)
                db.select += @", " + SqlField.get(() => db.tbl.EstoqueAtualDR.Qtde);
            #endregion

            // Picks the date column used for the period. Every case adds an "IN" start parameter
            // and an "FN" end parameter matching the names that SqlFilter.between expects.
            switch (parameter.TipoData)
            {
                case TipoData.Emissao:
                    // Every date type extends the end date to the end of that day, so sales made
                    // during the final day are included.
                    db.where = SqlFilter.between(() => db.tbl.MovimentoDR.Data);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                    break;

                case TipoData.CriacaoRegistro:
                    db.where = SqlFilter.between(() => db.tbl.MovimentoDR.Data);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                    break;

                // This case filters on the stock effectivation date of each movement-product line
                // rather than on the movement header date.
                case TipoData.EfetivacaoEstoque:
                    db.where = SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                    break;

                // Any other date type stops the report here, before a query with no date range
                // could be run.
                default:
                    throw new ExceptionFP("Selecione um tipo de data válido");
            }

            // Inner joins drop movement-product lines that have no movement header or no product
            // record.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);

            if (db.tbl.joinEstoqueAtual)
            {
                // This composite inner join matches product, the movement's branch and grade to
                // the current stock. When stock is shown, sold items that have no stock row for
                // that branch and grade drop out of the report.
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.EstoqueAtualDR.TABLE_ALIAS, new List<System.Linq.Expressions.Expression<System.Func<int>>> { () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.MovimentoDR.Filial__Codigo, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo_Grade }, new List<System.Linq.Expressions.Expression<System.Func<int>>> { () => db.tbl.EstoqueAtualDR.Produto, () => db.tbl.EstoqueAtualDR.Filial, () => db.tbl.EstoqueAtualDR.Produto__Codigo_Grade });
            }

            #region WHERE

            // Fixed filters apply to every run: the selected branch, movements that are
            // effectivated and not undone, status other than deleted, sale or fiscal coupon
            // operations, and lines of type sale or composition sale. Their values are added in
            // the block just below.
            db.where += @" AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                              " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                              " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                              " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                              (" + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, new List<string>() { Operacao.TIPO.Venda.toStringDescription(), Operacao.TIPO.Cupom_Fiscal.toStringDescription() }) + @") AND
                              (" + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, new List<string>() { Movimento_Produto.TIPO.Venda.toStringDescription(), Movimento_Produto.TIPO.Venda_Composicao.toStringDescription() }) + ")";

            // Efetivado is bound to true and Desefetivado to false. The Status parameter holds the
            // deleted value, and the notEqual filter compares against it.
            db.param.AddRange(new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            });

            #endregion

            #region GROUP BY
            // GROUP BY must list every non-aggregated SELECT column. A column added to the SELECT
            // above must be added here too, or the query fails.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Fracionado) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);

            if (db.tbl.joinEstoqueAtual)
                db.groupby += @" ," + SqlField.tableAndField(() => db.tbl.EstoqueAtualDR.Qtde);
            #endregion

            #region CLASSIFICAÇÃO

            // For each classification level, a code of 0 means no filter. Levels are independent,
            // so any combination can be applied together.
            if (parameter.Classificacao.Classe.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            // Brand is identified by its Ide, so the filter is skipped when the Ide is empty
            // rather than when a code is 0.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }
            #endregion

            #region OPERAÇÃO

            // The operation and cashier operator filters follow the same rule: they are applied
            // only when their code is nonzero.
            if (parameter.Operacao.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.OperadorCaixa.Codigo != 0)
            {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operador__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operador__Codigo), SqlDbType.Int, parameter.OperadorCaixa.Codigo));
            }
            #endregion

            #region FORNECEDOR
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                // The join is a LEFT JOIN, but the equality filter on Cli_For__Ide below removes
                // products with no row for this supplier, so only products linked to that supplier
                // remain.
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }
            #endregion

            #region PRODUTO
            // The product code is sent as VarChar, and the filter is added only when a code is
            // present.
            if (parameter.Produto.getCodigo.isNotEmpty())
            {
                db.where += @" AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Codigo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), SqlDbType.VarChar, parameter.Produto.getCodigo));
            }
            #endregion

            // This runs the assembled query. Each row carries only the grade Ide read from
            // ProdutoGrade__Ide, not the full grade record.
            List<Entity.Reports.RelTotalizadorVendas> listReturn = db.listJoinGroupBy();
            
            // The batch lookup runs only when at least one row has a grade. Distinct Ides keep it
            // to a single call however many rows share a grade.
            if (listReturn.Any(i => i.Produto.SelectedGrade.Ide.isNotEmpty()))
            {
                List<ProdutoGrade> listGrade = ProdutoGradeBLL.listByIde(listReturn.Select(i => i.Produto.SelectedGrade.Ide).Distinct().ToList());
                foreach (ProdutoGrade pg in listGrade)
                {
                    // Every row whose grade Ide matches a fetched record gets that full object.
                    // Rows with no match keep their partial grade.
                    foreach (Entity.Reports.RelTotalizadorVendas i in listReturn.Where(i => i.Produto.SelectedGrade.Ide.Equals(pg.Ide))) i.Produto.SelectedGrade = pg;
                }
            }

            // Sorting happens in memory after grouping. Quantity and sale count sort in descending
            // order, and code and name sort in ascending order. Any other Ordem value leaves the
            // rows in the order listJoinGroupBy returned them.
            if (parameter.Ordem.Equals(RelTotalizadorVendaParameter.ORDEM_REL_VENDA.Quantidade))
            {
                listReturn = listReturn.OrderByDescending(i => i.QtdeVendaProduto).ToList();
            }
            else if (parameter.Ordem.Equals(RelTotalizadorVendaParameter.ORDEM_REL_VENDA.NroVendas))
            {
                listReturn = listReturn.OrderByDescending(i => i.TotalDeVendas).ToList();
            }
            else if (parameter.Ordem.Equals(RelTotalizadorVendaParameter.ORDEM_REL_VENDA.Codigo))
            {
                // This sorts on the product's branch-default ordering code rather than the raw
                // Codigo.
                listReturn = listReturn.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            }
            else if (parameter.Ordem.Equals(RelTotalizadorVendaParameter.ORDEM_REL_VENDA.Produto))
            {
                listReturn = listReturn.OrderBy(i => i.Produto.getNome).ToList();
            }

            return listReturn;
        }
    }
}
