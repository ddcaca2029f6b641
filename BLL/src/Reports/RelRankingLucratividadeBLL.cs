/*
 * Builds and runs one grouped SQL query that ranks products by profitability over a branch and
 * date range, then adjusts the rows in memory. The query sums quantity, revenue, cost and profit
 * per product and grade from movement items. Movement items with type 'S' add to these sums and
 * all other item types subtract from them. The query also brings back the branch stock quantity
 * and the prices from two chosen price tables. Grade codes found in the result are then swapped
 * for full grade records, parent rows of grade products are dropped, and the list is sorted by the
 * requested criterion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Holds the report logic as a single static entry point, so callers never create an instance.
    /// </summary>
    public class RelRankingLucratividadeBLL
    {
        /// <summary>
        /// Sets the select, join, where, parameter and group-by pieces on a fresh DAL object in
        /// that order and then calls listJoinGroupBy. The classification filters must be appended
        /// after the base where and parameter list exist. The returned list is a new object and is
        /// never null when listJoinGroupBy returns a list.
        /// </summary>
        public static List<Entity.Reports.RelRankingLucratividade> list(Entity.Parameters.Reports.Financeiro.RelRankingLucratividadeParameter parameter)
        {
            // The DAL object carries all query state in its select, join, where, param and groupby
            // fields, so every piece below must be set on this same instance before the query
            // runs.
            DAL.Reports.RelRankingLucratividadeDAL db = new DAL.Reports.RelRankingLucratividadeDAL();

            // The same ProdutoPreco price column is read twice under the aliases "Preco" and
            // "Custo", which match the two price joins below. The four sums flip sign by movement
            // type. For example, a 'S' item with 3 units, Valor_Final 30 and Total_Custo 18 plus
            // an item of another type with 1 unit, 10 and 6 gives QtdeVendida 2, TotalValor 20,
            // TotalCusto 12 and Lucro (30−18) − (10−6) = 8.
            db.select = DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.EstoqueDR.Qtde) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco, "Preco") + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco, "Custo") + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoGradeDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.ClasseDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.SubclasseDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.GrupoDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.FamiliaDR.Codigo) + @",
                           " + DALCore.Databases.SqlRecords.SqlField.get(() => db.tbl.MarcaDR.Ide) + @",
                           " + DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.QtdeVendida, null, null, "CASE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END", true) + @",
                           " + DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.TotalValor, null, null, "CASE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END", true) + @",
                           " + DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.TotalCusto, null, null, "CASE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + " ELSE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + " * - 1 END", true) + @",
                           " + DALCore.Databases.SqlRecords.SqlFunction.getSum(() => db.tbl.Lucro, null, null, "CASE " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN (" + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " - " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + ") ELSE ((" + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " - " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Total_Custo) + ") * - 1) END", true) + @"
                           ";

            // The stock join matches product, grade and branch, so Qtde is the stock of that exact
            // grade in the report's branch. ProdutoPreco is joined twice, once per alias. Each
            // copy carries its own status and price-table conditions, whose parameter names take
            // the alias suffix so the two copies do not clash.
            db.join = DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_OUTER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_OUTER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.EstoqueDR.TABLE_ALIAS, () => db.tbl.EstoqueDR.Produto__Ide, () => db.tbl.Movimento_ProdutoDR.Produto__Ide) + " AND " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.EstoqueDR.ProdutoGrade__Ide) + " = " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide) + " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.EstoqueDR.Filial) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.ProdutoPrecoDR.customTable_Alias("Preco"), () => db.tbl.ProdutoPrecoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "", "Preco") + " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status, "Preco") + " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Preco") + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.ProdutoPrecoDR.customTable_Alias("Custo"), () => db.tbl.ProdutoPrecoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "", "Custo") + " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status, "Custo") + " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Custo") + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Ide, () => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classe, () => db.tbl.ClasseDR.Codigo) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.SubclasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Subclasse, () => db.tbl.SubclasseDR.Codigo) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.GrupoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Grupo, () => db.tbl.GrupoDR.Codigo) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.FamiliaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Familia, () => db.tbl.FamiliaDR.Codigo) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT_INNER, db.tbl.MarcaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Marca, () => db.tbl.MarcaDR.Ide) + @"
                         ";

            // Restricts rows to the branch, to dates between the "IN" and "FN" parameters compared
            // by date only, to the listed operation types, to finalized and not-reversed
            // movements, to a movement status other than the excluded one, and to item types in
            // the entry/exit list. Every placeholder here needs a parameter with the same
            // generated name below.
            db.where = DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + DALCore.Databases.SqlRecords.SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + " AND " + @" 
                          " + DALCore.Databases.SqlRecords.SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + " AND" + @"
                          " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + " AND " + @" 
                          " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + " AND " + @" 
                          " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + " AND" + @"
                          " + DALCore.Databases.SqlRecords.SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida()) + @"
                         ";
            // Each parameter name is built by SqlFilter.get with the same field and suffix used in
            // the join or where text, so changing a suffix in one place requires the same change
            // here. The branch code is bound twice because the movement filter and the stock join
            // use different placeholders. The sale price table and the cost price table are bound
            // to the "Preco" and "Custo" copies.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.EstoqueDR.Filial), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status, "Preco"), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status, "Custo"), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Preco"), System.Data.SqlDbType.UniqueIdentifier, parameter.TabelaPrecoVenda.Ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Custo"), System.Data.SqlDbType.UniqueIdentifier, parameter.TabelaPrecoCusto.Ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            // Classification filters are optional: a code of zero means no filter, and a nonzero
            // code appends an equality condition and its parameter together so the SQL text and
            // the parameter list stay in step.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoDR.Classe), System.Data.SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            // Same rule as the class filter, applied to the subclass code.
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), System.Data.SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            // Same rule, applied to the group code.
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), System.Data.SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            // Same rule, applied to the family code.
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoDR.Familia), System.Data.SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            // Brand is keyed by an identifier, so emptiness rather than zero decides whether the
            // filter applies, and the parameter is bound as UniqueIdentifier.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // Lists exactly the non-aggregated select columns, and the two must be kept identical
            // when a column is added or removed. Because stock quantity and both prices are
            // grouping keys, a product-grade pair forms one row for each distinct combination of
            // these values.
            db.groupby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.EstoqueDR.Qtde) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoPrecoDR.Preco, "Preco") + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoPrecoDR.Preco, "Custo") + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoGradeDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.ClasseDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.SubclasseDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.GrupoDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.FamiliaDR.Codigo) + @",
                            " + DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.MarcaDR.Ide) + @"
                           ";


            // Runs the assembled query and maps each grouped row to a report entity. The sums and
            // the selected grade code arrive inside that entity.
            List<Entity.Reports.RelRankingLucratividade> list = db.listJoinGroupBy();

            // Grade handling runs only when at least one row carries a grade code. Rows without a
            // code skip the lookup.
            if (list.Any(i => i.Produto.SelectedGrade.Codigo.isNotEmpty()))
            {
                // Works on the subset whose grade code is not empty. These are the same objects
                // held in list, so changes made through listIn show up in list.
                List<Entity.Reports.RelRankingLucratividade> listIn = list.Where(i => i.Produto.SelectedGrade.Codigo.isNotEmpty()).ToList();
                // Passes each distinct grade code once to the lookup. For example, codes A, A, B
                // become [A, B], which keeps the lookup from repeating a code when several rows
                // share a grade.
                List<Entity.ProdutoGrade> lpg = BLL.ProdutoGradeBLL.listByCodigosGrade(listIn.GroupBy(i => i.Produto.SelectedGrade.Codigo).Select(i => i.First().Produto.SelectedGrade.Codigo).ToList());
                // Replaces each row's partial grade with the loaded record whose Codigo equals the
                // row's code, taking the first match.
                listIn.ForEach(i => i.Produto.SelectedGrade = lpg.Where(j => j.Codigo.Equals(i.Produto.SelectedGrade.Codigo)).FirstOrDefault());//Atualizando produto grade que possui variação
                // Runs after the update because it reads the grade codes that the update left in
                // place. Only rows whose product type equals the GRADE description and whose grade
                // code is empty are removed, so plain products stay in the list.
                list.RemoveAll(i => i.Produto.Tipo.Equals(Entity.Produto.TIPO.GRADE.toStringDescription()) && i.Produto.SelectedGrade.Codigo.isEmpty());//Removendo pai depois da atualização!
            }

            // Sorts a new list: VENDIDOS by quantity sold descending, NOME_PRODUTO by name
            // ascending, LUCRO by profit descending, FATURAMENTO by revenue descending. Any other
            // value keeps the order the query returned. LINQ ordering is stable, so ties keep that
            // order.
            if (parameter.orderBy.Equals(Entity.Parameters.Reports.Financeiro.RelLucratividadeParameter.ORDER_BY.VENDIDOS))
                list = list.OrderByDescending(x => x.QtdeVendida).ToList();
            else if (parameter.orderBy.Equals(Entity.Parameters.Reports.Financeiro.RelLucratividadeParameter.ORDER_BY.NOME_PRODUTO))
                list = list.OrderBy(x => x.Produto.Nome).ToList();
            else if (parameter.orderBy.Equals(Entity.Parameters.Reports.Financeiro.RelLucratividadeParameter.ORDER_BY.LUCRO))
                list = list.OrderByDescending(x => x.Lucro).ToList();
            else if (parameter.orderBy.Equals(Entity.Parameters.Reports.Financeiro.RelLucratividadeParameter.ORDER_BY.FATURAMENTO))
                list = list.OrderByDescending(x => x.TotalValor).ToList();

            // Returns the filtered, grade-updated and sorted rows. If the query matches no
            // movements the list is empty and both the grade step and the sort leave it empty.
            return list;
        }
    }
}
