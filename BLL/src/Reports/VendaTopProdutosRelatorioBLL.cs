/*
 * Builds a "top products by hour" sales report by running one grouped SQL query for each hour in a
 * time window and joining the results into one list. The method first validates the parameter. It
 * then expands the start and end hours of Periodo into a list of hours, wrapping past midnight
 * when needed. For each hour it rewrites every clause of a single DAL object and appends that
 * query's rows to the result. After the loop, it replaces each row's grade with a record loaded in
 * bulk by Ide and drops grade products whose grade could not be resolved.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.Reports
{
  public class VendaTopProdutosRelatorioBLL
  {
    /// <summary>
    /// Returns up to TopNumero rows per hour, concatenated in the order of the hour list. With
    /// three hours and TopNumero 10, the list can hold at most 30 rows before grade filtering.
    /// </summary>
    public static List<VendaTopProdutosRelatorio> list(VendaTopProdutosRelatorioParameter parameter)
    {
      // Validation runs before the DAL object exists, so whatever it enforces applies before any
      // query is built.
      parameter.isValid();

      // One DAL instance is reused for every hour. This works because each iteration reassigns
      // select, join, where, param, groupby and orderby before adding any optional clause, so
      // filters from one hour never carry into the next.
      VendaTopProdutosRelatorioDAL db = new VendaTopProdutosRelatorioDAL();
      List<VendaTopProdutosRelatorio> list = new List<VendaTopProdutosRelatorio>();
      List<int> horas = new List<int>();

      // Only the hour parts of Periodo are used here. The date limits of the query come from
      // ReportBase.DateRange instead.
      int hrInicio = parameter.Periodo.StartDate.Hour;
      int hrFim = parameter.Periodo.EndDate.Hour;

      // If start is before end, the range is inclusive: start 8 and end 11 give 8, 9, 10, 11.
      if (hrInicio < hrFim)
        horas = Enumerable.Range(hrInicio, hrFim - hrInicio + 1).ToList();
      else if (hrInicio.Equals(hrFim))
        horas.Add(hrInicio);
      else
      {
        // If start is after end, the window wraps past midnight: start 22 and end 2 give 22, 23,
        // then 0, 1, 2.
        horas = Enumerable.Range(hrInicio, 24 - hrInicio).ToList();
        horas.AddRange(Enumerable.Range(0, hrFim + 1));
      }

      foreach (int hora in horas)
      {
        // TOP is applied inside each hourly query, so the limit holds per hour, not for the whole
        // report. Quantity, value and profit are positive when MovimentoDR.Tipo is 'S' and negated
        // otherwise. Cost is instead signed by MovimentoProdutoDR.Tipo: positive for the ENTRADA
        // description and negated otherwise. The same Preco column is read twice, through the
        // "Preco" and "Custo" aliases.
        db.select = $@"TOP {parameter.TopNumero} {SqlFunction.castToHour(() => db.tbl.MovimentoDR.Data)} AS {SqlField.asTableAndField(() => db.tbl.Hora)},
                        {db.tbl.ProdutoDR.selectCodigoOrdenacaoAndNome()},
                        {SqlField.get(() => db.tbl.ProdutoDR.Unidade_VendaDR.Descricao)},
                        {SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco, alias: "Preco")},
                        {SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco, alias: "Custo")},
                        {SqlField.get(() => db.tbl.ProdutoGradeDR.Ide)},
                        {SqlField.get(() => db.tbl.ProdutoGradeDR.Codigo)},
                        {SqlField.get(() => db.tbl.ProdutoDR.Tipo)},
                        {SqlFunction.getSum(() => db.tbl.Quantidade, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " * - 1 END")},
                        {SqlFunction.getSum(() => db.tbl.ValorTotal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " * - 1 END")},
                        {SqlFunction.getSum(() => db.tbl.CustoTotal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Tipo) + " WHEN '" + Entity.Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Total_Custo) + " ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Total_Custo) + " * - 1 END")},
                        {SqlFunction.getSum(() => db.tbl.Lucro, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " - " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Total_Custo) + ") ELSE ((" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " - " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Total_Custo) + ") * - 1) END")}
                ";

        // ProdutoPreco is joined twice under separate aliases. "Preco" is bound to the requested
        // price table and "Custo" to the logged-in user's default cost table. Both joins exclude
        // rows with APAGADO status. They are LEFT joins, so a product without a matching price row
        // still appears, with null in that column.
        db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.ProdutoDR.Unidade_VendaDR.Ide) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.customTable_Alias("Preco"), () => db.tbl.ProdutoPrecoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "", "Preco") + " AND " + SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status, "Preco") + " AND " + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Preco") + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.customTable_Alias("Custo"), () => db.tbl.ProdutoPrecoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "", "Custo") + " AND " + SqlFilter.notEqual(() => db.tbl.ProdutoPrecoDR.Status, "Custo") + " AND " + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Custo") + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoGradeDR.TABLE_ALIAS, () => db.tbl.ProdutoGradeDR.Ide, () => db.tbl.MovimentoProdutoDR.ProdutoGrade__Ide) + @"
                ";

        // The hour of Data must equal the @HORA parameter. The date range is inclusive of whole
        // days. Only movements that are effective, not undone, not deleted and of sale or return
        // operation type are counted.
        db.where = SqlFunction.castToHour(() => db.tbl.MovimentoDR.Data) + " = @" + SqlField.onlyAlias(() => db.tbl.MovimentoDR.Data, "HORA") + @" AND
                        " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                        " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                        " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                        " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida()) + @"
                ";

        // The parameter list is rebuilt on each pass, and hora is the only value that changes
        // between iterations. The end date is pushed to end of day so the last day's movements are
        // included.
        db.param = new List<SqlParameter>
        {
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "HORA"), SqlDbType.Int, hora),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status, "Preco"), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status, "Custo"), SqlDbType.Int, Registro.Status.APAGADO.toInt()),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Preco"), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, "Custo"), SqlDbType.UniqueIdentifier, Entity.Login.get.TabelaPrecoCustoPadrao__Ide),
          SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.APAGADO.toInt())
        };

        // The selected weekdays are joined with commas into an IN list on the weekday of Data.
        if (parameter.DiasSemana.isNotEmpty())
        {
          db.where += "AND " + SqlFunction.castToDayOfTheWeek(() => db.tbl.MovimentoDR.Data) + " IN (" + string.Join(",", parameter.DiasSemana) + ")";
        }
        // Each classification level adds its own equality filter and parameter, and only when its
        // code is non-zero, so the levels combine freely.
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
        // Brand is matched by Ide rather than by a numeric code, so the check is for a non-empty
        // Ide.
        if (parameter.Classificacao.Marca.Ide.isNotEmpty())
        {
          db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
          db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
        }
        // A code of zero for the operation means no operation filter.
        if (!parameter.Operacao.Codigo.Equals(0))
        {
          db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
          db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
        }
        // A code of zero for the cash operator likewise leaves the query unfiltered.
        if (!parameter.OperadorCaixa.Codigo.Equals(0))
        {
          db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operador__Codigo);
          db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operador__Codigo), SqlDbType.Int, parameter.OperadorCaixa.Codigo));
        }
        if (parameter.Fornecedor.Ide.isNotEmpty())
        {
          db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);
          db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide);
          db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
        }
        if (parameter.Produto.Ide.isNotEmpty())
        {
          // The product filter is wrapped in its own parentheses and matched by Ide.
          db.where += " AND (" + SqlFilter.equal(() => db.tbl.ProdutoDR.Ide) + ")";
          db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
        }

        // Every non-aggregated expression in the select must appear here, including both aliased
        // price columns and the hour cast, or the grouped query is invalid.
        db.groupby = SqlFunction.castToHour(() => db.tbl.MovimentoDR.Data) + @",
                        " + db.tbl.ProdutoDR.groupByCodigoOrdenacaoAndNome() + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Unidade_VendaDR.Descricao) + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoGradeDR.Ide) + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoGradeDR.Codigo) + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoPrecoDR.Preco, alias: "Preco") + @",
                        " + SqlField.tableAndField(() => db.tbl.ProdutoPrecoDR.Preco, alias: "Custo") + @"
                ";

        // The sort is always descending. Any Ordem other than Quantidade, Valor or Lucro falls
        // through to ordering by CustoTotal.
        db.orderby = string.Empty;
        if (parameter.Ordem.Equals(VendaTopProdutosRelatorioParameter.OrdemTopProduto.Quantidade))
          db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Quantidade);
        else if (parameter.Ordem.Equals(VendaTopProdutosRelatorioParameter.OrdemTopProduto.Valor))
          db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.ValorTotal);
        else if (parameter.Ordem.Equals(VendaTopProdutosRelatorioParameter.OrdemTopProduto.Lucro))
          db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Lucro);
        else
          db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.CustoTotal);

        // Each hour's rows are appended as returned, so ordering only holds within an hour.
        list.AddRange(db.listJoinGroupOrderBy());
      }

      // The grade step runs only when some row carries a grade code. It then works on the rows
      // whose grade Ide is set.
      if (list.Any(i => i.Produto.SelectedGrade.Codigo.isNotEmpty()))
      {
        List<VendaTopProdutosRelatorio> listGrid = list.Where(i => i.Produto.SelectedGrade.Ide.isNotEmpty()).ToList();
        // Grouping by Ide and taking the first of each group gives distinct Ides, so every grade
        // is requested once in a single call.
        List<ProdutoGrade> lpg = ProdutoGradeBLL.listByIde(listGrid.GroupBy(i => i.Produto.SelectedGrade.Ide).Select(i => i.First().Produto.SelectedGrade.Ide).ToList());
        // Each row's grade becomes the loaded record with the same Ide that is not deleted. When
        // no such record exists, FirstOrDefault leaves null.
        listGrid.ForEach(i => i.Produto.SelectedGrade = lpg.FirstOrDefault(j => j.Ide.Equals(i.Produto.SelectedGrade.Ide) && j.Status.isNotApagado()));

        // Grade products whose grade Ide ends up empty after the lookup are removed from the
        // report.
        list.RemoveAll(i => i.Produto.isGrade() && i.Produto.SelectedGrade.Ide.isEmpty());
      }

      return list;
    }
  }
}
