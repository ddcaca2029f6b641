/*
 * Builds and runs two inventory report queries through RelRegistroInventarioDAL, composing select,
 * join, where, group-by and parameter strings with the SqlField, SqlFilter, SqlJoin and
 * SqlDbParameter helpers before calling the DAL's list method. Every optional filter appends a
 * condition to db.where and the matching value to db.param together, so the text and the
 * parameters stay paired. The branch-level query in list then goes through post-processing in
 * memory: with a second price table, rows for the same product and grade are merged into one.
 * Grade rows are then given their loaded ProdutoGrade and the list is sorted. The multi-branch
 * query skips price tables and grades and is always ordered by the product's ordered code.
 */
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Holds only static query methods; each call makes its own DAL instance, so no state is shared
    /// between calls.
    /// </summary>
    public class RelRegistroInventarioBLL
    {
        #region CONSULTA
        /// <summary>
        /// Returns one row per product, grade and price table for the branch in parameter.Filial,
        /// narrowed by the optional filters; when TabelaPreco2 is set, the two price-table rows of
        /// a product and grade collapse into one row carrying both prices.
        /// </summary>
        public static List<RelRegistroInventario> list(RelEstoqueParameter parameter)
        {
            // A fresh DAL per call; select, where, join, param and groupby are all assigned on it
            // before listInventario runs.
            DAL.Reports.RelRegistroInventarioDAL db = new DAL.Reports.RelRegistroInventarioDAL();
            // These columns must match the groupby list further down one for one; adding a column
            // here without adding it there makes the grouped query invalid.
            db.select = SqlField.get(() => db.tbl.ProdutoDR.Ide) + @",
                           "+ SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Fracionado) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Preco_Decimal) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Qtde_Decimal) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Unidade_VendaDR.Unidade) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Localizacao) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Filial) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Qtde) + @",
                           " + SqlField.get(() => db.tbl.Produto_PrecoDR.Preco) + @",
                           " + SqlField.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @"
                          ";
            // Keeps stock rows of the chosen branch or with a NULL branch, and bounds the product
            // status against the parameter set just below.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial) + " OR " + SqlFilter.isNull(() => db.tbl.Estoque_AtualDR.Filial) + @") AND
                           " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @"
                           ";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial), SqlDbType.Int, parameter.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.TODOS.toInt()),
            };
            // Sales unit is a LEFT join, so products without a unit still appear; stock and price
            // are INNER joins, so a product needs both a stock row and a price row to be listed.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.UnidadeDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.UnidadeDR.Ide, db.tbl.ProdutoDR.TABLE_ALIAS)+ @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.Estoque_AtualDR.Produto__Ide, string.Empty)+ @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Produto_PrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.Produto_PrecoDR.Produto__Ide, string.Empty)+ @"
                         ";
            // With a second price table, both tables are requested at once and the rows are merged
            // in memory after the query.
            if (parameter.TabelaPreco2.Ide.isNotEmpty())
            {
                // Both Ide values are turned into strings because inForString takes a list of
                // strings.
                List<string> combos = new List<string>
                {
                    parameter.TabelaPreco.Ide.ToString(),
                    parameter.TabelaPreco2.Ide.ToString()
                };
                // No parameter is added in this branch; the two Ide values are passed to
                // inForString directly. Rows whose price table is NULL are kept too.
                db.where += " AND (" + SqlFilter.inForString(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide, combos) + " OR " + SqlFilter.isNull(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @")";
            }
            else
            {
                // Single-table case: the price table condition is bound to TabelaPreco.Ide, and
                // rows with a NULL price table still pass.
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + " OR " + SqlFilter.isNull(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide) + @")";
                // Added after the where text so that the condition and its value are always
                // appended as a pair.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide));
            }

            // A classification code of zero means no filter; each level below applies on its own,
            // so any combination of levels narrows the result.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo));
            }

            // Same rule as Classe: zero skips the filter.
            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo));
            }

            // Same rule: zero skips the grouping filter.
            if (parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo));
            }

            // Same rule: zero skips the family filter.
            if (parameter.ClassificacaoCollection.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo));
            }

            // Brand is matched by Ide; an empty Ide skips it.
            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide));
            }

            // The market classification is also keyed by Ide, bound as a uniqueidentifier.
            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }

            // The MIN suffix gives this quantity parameter a name of its own, apart from the MAX
            // and ZERADO ones on the same column.
            if (parameter.QtdeDe.HasValue)
            {
                db.where += " AND " + SqlFilter.greaterEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "MIN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "MIN"), SqlDbType.Decimal, parameter.QtdeDe));
            }

            // With both bounds set, only rows whose quantity lies in the range QtdeDe..QtdeAte,
            // both ends included, pass.
            if (parameter.QtdeAte.HasValue)
            {
                db.where += " AND " + SqlFilter.lessEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "MAX");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "MAX"), SqlDbType.Decimal, parameter.QtdeAte));
            }

            // When Zerado is true, rows whose current quantity equals zero are left out.
            if (parameter.Zerado)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "ZERADO");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "ZERADO"), SqlDbType.Decimal, 0));
            }

            // Unless inactive products are requested, only rows with Inativo bound to false
            // remain.
            if (!parameter.Inativo)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, false));
            }

            // Only the date part of the start is used, so products registered at any time on the
            // start day pass.
            if (parameter.DataCadastro.StartDate.isNotDefaultDate())
            {
                db.where += " AND " + SqlFilter.greaterEqual(() => db.tbl.ProdutoDR.Data_Cadastro, null, "IN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Data_Cadastro, "IN"), SqlDbType.DateTime, parameter.DataCadastro.StartDate.Date));
            }

            // The end date is pushed to the end of its day, so registrations made later on the
            // final day are still included.
            if (parameter.DataCadastro.EndDate.isNotDefaultDate())
            {
                db.where += " AND " + SqlFilter.lessEqual(() => db.tbl.ProdutoDR.Data_Cadastro, null, "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Data_Cadastro, "FN"), SqlDbType.DateTime, parameter.DataCadastro.EndDate.Date.endOfDay()));
            }

            // Supplier filter needs an extra join to the product-supplier table, added only when a
            // supplier is chosen.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                // Although this join is LEFT, the equality on Cli_For__Ide below drops rows
                // without a matching supplier link.
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, string.Empty);
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide) + @" 
                                AND " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Status);

                // The supplier Ide is bound as a uniqueidentifier to match the Cli_For__Ide
                // condition.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
                // Status is bound as an integer, the same way as the product status at the top.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.TODOS.toInt()));
            }

            // Products without sales: a LEFT join brings in qualifying exit movements in the
            // range, and the IS NULL check below keeps only products with none.
            if (parameter.DataSemVenda.StartDate.isNotDefaultDate())
            {
                // With no end date, the range runs to today's date; for example a start on the
                // first of the month with no end covers the first through today.
                DateTime measure = parameter.DataSemVenda.EndDate.isNotDefaultDate() ? parameter.DataSemVenda.EndDate.Date : DateTime.Now.Date;

                // The movement conditions sit inside the join's ON clause and not in WHERE;
                // putting them in WHERE would drop every product lacking a movement before the IS
                // NULL test. Here the match covers both product Ide and grade, so each grade is
                // judged on its own sales.
                db.join += "LEFT JOIN ("+ db.tbl.Movimento_ProdutoDR.TABLE_ALIAS + " INNER JOIN " + db.tbl.MovimentoDR.TABLE_ALIAS + " ON (" + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Movimento__Ide) +" = " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide) + " AND "+
                    SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "VNDIN", "VNDFN") + " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)+ " AND "+
                    SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque)+ " AND "+ SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque)+ ")) ON "+ SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide)+ " = "+ SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Ide)+ " AND "+
                    SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide)+ " = "+ SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);

                // VNDIN and VNDFN are the names betweenOnlyDate was given for its two bounds.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "VNDIN"), SqlDbType.DateTime, parameter.DataSemVenda.StartDate.Date));
                // measure comes from the end date or today, computed above.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "VNDFN"), SqlDbType.DateTime, measure));
                // Only movements whose operation type equals the description of TIPO.SAIDA count
                // as sales.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Entity.Operacao.TIPO.SAIDA.toStringDescription()));
                // Only items that were applied to stock are counted.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque), SqlDbType.Bit, true));
                // Items whose stock application was later undone are ignored.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque), SqlDbType.Bit, false));
                // A NULL movement product code means the LEFT join found no qualifying sale for
                // this row.
                db.where += " AND (" + SqlFilter.isNull(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo) + ")";
            }

            // Grouping on every selected column with no aggregates folds the duplicate rows that
            // the supplier or movement joins can produce into one row each.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Fracionado)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Preco_Decimal)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Qtde_Decimal)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Unidade_VendaDR.Unidade)+ @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Localizacao)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Filial)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Qtde)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Produto_PrecoDR.Preco)+ @",
                            " + SqlField.tableAndField(() => db.tbl.Produto_PrecoDR.TabelaPreco__Ide)+ @"
                            ";
            // Rows come back per product, grade and price table; the steps below reshape them in
            // memory.
            var list = db.listInventario();
            // Merge step only when two price tables were requested, matching the IN filter built
            // above.
            if (parameter.TabelaPreco2.Ide.isNotEmpty())
            {
                // listFull keeps the first row seen for each product and grade pair and receives
                // the prices of later rows.
                List<RelRegistroInventario> listFull = new List<RelRegistroInventario>();

                // Example: product P, grade G, rows for table A at 10 and table B at 12; the first
                // row is added with Valor_Unit 10 and the second sets Valor_Unit2 to 12, leaving
                // one row.
                foreach (RelRegistroInventario invent in list)
                {
                    // This new instance is always replaced below, by an existing row or by invent
                    // itself.
                    RelRegistroInventario calcInvent = new RelRegistroInventario();

                    // The key is product Ide plus the Ide of the grade as held on the row after
                    // the DAL call.
                    if (listFull.Any(i => i.Produto.Ide.Equals(invent.Produto.Ide) && i.Produto.SelectedGrade.Ide.Equals(invent.Produto.SelectedGrade.Ide)))
                        calcInvent = listFull.FirstOrDefault(i => i.Produto.Ide.Equals(invent.Produto.Ide) && i.Produto.SelectedGrade.Ide.Equals(invent.Produto.SelectedGrade.Ide));
                    else
                    {
                        // Cleared first so that a row whose first table is the second one does not
                        // carry a value into Valor_Unit.
                        invent.Valor_Unit = 0;
                        // The query row itself is kept, so later rows update it in place through
                        // calcInvent.
                        calcInvent = invent;
                        // Listed before the price assignment; the assignment still applies because
                        // calcInvent is the same object.
                        listFull.Add(calcInvent);
                    }

                    // A row whose table is neither of the two, such as one that passed the NULL
                    // price-table condition, sets no price.
                    if (invent.Tabela__Ide.Equals(parameter.TabelaPreco.Ide))
                        calcInvent.Valor_Unit = invent.PrecoTabela;
                    else if (invent.Tabela__Ide.Equals(parameter.TabelaPreco2.Ide))
                        calcInvent.Valor_Unit2 = invent.PrecoTabela;
                }

                // From here on the merged list replaces the query result.
                list = listFull;
            }

            #region SEPARA GRADES
            // Runs only when at least one row carries a grade code.
            if (list.Any(i => i.Produto__Codigo_Grade.isNotEmpty()))
            {
                // Only rows with a grade code get a grade object.
                List<RelRegistroInventario> onlyGrades = list.Where(i => i.Produto__Codigo_Grade.isNotEmpty()).ToList();
                // Grade codes are deduplicated by GroupBy before the lookup, so each code is
                // requested once.
                List<Entity.ProdutoGrade> brothers = BLL.ProdutoGradeBLL.listByCodigosGrade(onlyGrades.GroupBy(i => i.Produto__Codigo_Grade).Select(i => i.First().Produto__Codigo_Grade).ToList());

                // Each loaded grade is set on every row whose grade code equals its Codigo; rows
                // whose code matched no loaded grade keep their former SelectedGrade.
                foreach (Entity.ProdutoGrade brother in brothers)
                    foreach (RelRegistroInventario invent in onlyGrades.Where(i => i.Produto__Codigo_Grade.Equals(brother.Codigo)))
                        invent.Produto.SelectedGrade = brother;

                // Rows for a product with grades but no grade code are removed; this happens only
                // inside this block, so when no row has a grade code they stay.
                list.RemoveAll(i => i.Produto.isGrade() && i.Produto__Codigo_Grade.isEmpty());
            }
            #endregion

            // Any other OrderBy value leaves the list in the order reached above.
            if (parameter.OrderBy.Equals(RelEstoqueParameter.ORDEM_REL_ESTOQUE.POR_QTDE))
                list = list.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.OrderBy.Equals(RelEstoqueParameter.ORDEM_REL_ESTOQUE.POR_CODIGO))
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.OrderBy.Equals(RelEstoqueParameter.ORDEM_REL_ESTOQUE.POR_DESCRICAO))
                list = list.OrderBy(i => i.Produto.getNome).ToList();

            // The list may be empty if no row passes the filters.
            return list;
        }

        /// <summary>
        /// Variant over a range of branches, Filial through FilialFinal, returning all product
        /// fields with each branch's stock row and quantity; it has no price tables, supplier
        /// filter, grouping or grade handling.
        /// </summary>
        public static List<RelRegistroInventario> listInventarioByFilial(RelEstoqueInventarioPorFilialParameter parameter)
        {
            // Its own DAL instance; results come from listInventarioByFilial, not listInventario.
            DAL.Reports.RelRegistroInventarioDAL db = new DAL.Reports.RelRegistroInventarioDAL();
            // allFields selects every product column, unlike the fixed list in the other method.
            db.select = db.tbl.ProdutoDR.allFields() + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Filial) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Qtde) + @"
                          ";
            // Stock is joined on product code rather than Ide here; the null coalescing turns a
            // null join result into an empty string so the later appends still work.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.Estoque_AtualDR.Produto, db.tbl.ProdutoDR.TABLE_ALIAS) ?? "";
            // Both branch bounds are included; IN and FN name the two parameters bound below.
            db.where = SqlFilter.between(() => db.tbl.Estoque_AtualDR.Filial, null, "IN", "FN") + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @"
                          ";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial, "IN"), SqlDbType.Int, parameter.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial, "FN"), SqlDbType.Int, parameter.FilialFinal.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.TODOS.toInt()),
            };
            // Same no-sales filter as in list, with one difference: movements match only on
            // product code, so the grade does not count and a sale of any grade marks the product
            // as sold.
            if (parameter.DataSemVenda.StartDate.isNotDefaultDate())
            {
                // With no end date the range ends today.
                DateTime measure = parameter.DataSemVenda.EndDate.isNotDefaultDate() ? parameter.DataSemVenda.EndDate.Date : DateTime.Now.Date;

                // Conditions live in the ON clause so products without movements survive until the
                // IS NULL test.
                db.join += "LEFT JOIN ("+ db.tbl.Movimento_ProdutoDR.TABLE_ALIAS + " INNER JOIN " + db.tbl.MovimentoDR.TABLE_ALIAS + " ON (" + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Movimento__Ide)+ " = " +
                    SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide)+ " AND "+ SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "VNDIN", "VNDFN") + " AND "+ SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + " AND "+
                    SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque)+ " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque)+ ")) ON "+ SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)+ " = "+ SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo);
                // Start bound uses only the date part.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "VNDIN"), SqlDbType.DateTime, parameter.DataSemVenda.StartDate.Date));
                // End bound is measure, the end date or today.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "VNDFN"), SqlDbType.DateTime, measure));
                // Only exit operations count as sales.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Entity.Operacao.TIPO.SAIDA.toStringDescription()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque), SqlDbType.Bit, true));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Desefetivado_Estoque), SqlDbType.Bit, false));
                // Keeps products with no qualifying sale in the range.
                db.where += " AND (" + SqlFilter.isNull(() => db.tbl.Movimento_ProdutoDR.Produto__Codigo) + ")";
            }

            // The classification filters below follow the same rules as in list: zero code or
            // empty Ide skips the filter.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo));
            }

            // Subclass filter, skipped on zero.
            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo));
            }

            // Group filter, skipped on zero.
            if (parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo));
            }

            // Family filter, skipped on zero.
            if (parameter.ClassificacaoCollection.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo));
            }

            // Brand filter, skipped on an empty Ide.
            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide));
            }

            // Market classification filter, skipped on an empty Ide.
            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }

            // MIN and MAX suffixes keep the two quantity bounds' parameter names apart.
            if (parameter.QtdeDe.HasValue)
            {
                db.where += " AND " + SqlFilter.greaterEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "MIN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "MIN"), SqlDbType.Decimal, parameter.QtdeDe));
            }

            // Upper quantity bound, inclusive.
            if (parameter.QtdeAte.HasValue)
            {
                db.where += " AND " + SqlFilter.lessEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "MAX");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "MAX"), SqlDbType.Decimal, parameter.QtdeAte));
            }

            // When set, rows with a quantity of zero are excluded.
            if (parameter.Zerado)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Estoque_AtualDR.Qtde, null, "ZERADO");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde, "ZERADO"), SqlDbType.Decimal, 0));
            }

            // Unless inactive products are requested, only active ones remain.
            if (!parameter.Inativo)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, false));
            }

            // Start of the registration range, date part only.
            if (parameter.DataCadastro.StartDate.isNotDefaultDate())
            {
                db.where += " AND " + SqlFilter.greaterEqual(() => db.tbl.ProdutoDR.Data_Cadastro, null, "IN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Data_Cadastro, "IN"), SqlDbType.DateTime, parameter.DataCadastro.StartDate.Date));
            }

            // End of the range is stretched to the end of its day.
            if (parameter.DataCadastro.EndDate.isNotDefaultDate())
            {
                db.where += " AND " + SqlFilter.lessEqual(() => db.tbl.ProdutoDR.Data_Cadastro, null, "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Data_Cadastro, "FN"), SqlDbType.DateTime, parameter.DataCadastro.EndDate.Date.endOfDay()));
            }

            // No in-memory reshaping here; rows are only sorted by the product's ordered code
            // before returning.
            return db.listInventarioByFilial().OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
        }
        #endregion
    }
}
