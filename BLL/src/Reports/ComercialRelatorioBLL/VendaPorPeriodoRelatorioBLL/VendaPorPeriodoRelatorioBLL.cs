/*
 * Builds a sales-by-period report by running one grouped query for each requested date range and
 * merging the results. For each range, fillList sets the select, join, where, parameter and
 * group-by fields on one shared DAL object. It then fetches rows through listJoinGroupBy, tags
 * them with that range and appends them. validarPeriodo is called separately to check a new range
 * against the ranges already collected, before that range is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util.Collections;

using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;

using DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorPeriodoRelatorioDAL;

using Util;
using static Util.Enumerators.Registro;
using Util.Exceptions;
using Util.Extensions;

using DALCore.Databases.SqlRecords;

using System.Data.SqlClient;
using System.Data;

namespace BLL.Reports.ComercialRelatorioBLL.VendaPorPeriodoRelatorioBLL
{
    public class VendaPorPeriodoRelatorioBLL
    {
        /// <summary>
        /// Rows come back in range order: all rows for the first range, then those for the second,
        /// and so on. An empty periodos list returns an empty list and runs no query.
        /// </summary>
        public static List<VendaPorPeriodoRelatorio> fillList(VendaPorPeriodoRelatorioParameter parameter)
        {
            parameter.isValidOnlyFilial();

            List<VendaPorPeriodoRelatorio> list = new List<VendaPorPeriodoRelatorio>();

            // One DAL instance serves every range. Each clause field and the parameter list is
            // reassigned inside the loop before the optional filters append to them, so filters
            // and parameters from one range do not carry into the next.
            VendaPorPeriodoRelatorioDAL db = new VendaPorPeriodoRelatorioDAL();
            for (int i = 0; i < parameter.periodos.Count; i++)
            {
                DateRange periodo = parameter.periodos[i];

                // Sales and returns are netted in both sums: a movement whose Tipo is 'S' adds its
                // quantity and final value, and any other Tipo subtracts them. For example, 5
                // units under Tipo 'S' and 2 units under another Tipo, for the same product on the
                // same day, give a quantity of 3.
                db.select = 
                    SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data) + @",
                        " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                        " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @",
                        " + SqlFunction.getSum(() => db.tbl.Quantidade, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + " * - 1 END") + @",
                        " + SqlFunction.getSum(() => db.tbl.ValorTotal, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " * - 1 END");

                // Inner joins drop movements that have no product lines, and product lines whose
                // product code has no match in the product table.
                db.join =
                    SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo);

                // Every equal, notEqual and between filter here needs a matching entry in the
                // parameter list below. The two IN filters get their values in the call itself and
                // add nothing to that list.
                db.where =
                    SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                        " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                        " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                        " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                        " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida());

                // The end date goes through endOfDay so that the between filter covers the whole
                // last day. The status value is the one that the notEqual filter excludes.
                db.param = new List<SqlParameter>()
                { 
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.IN), SqlDbType.DateTime, periodo.StartDate),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, SqlFilter.FN), SqlDbType.DateTime, periodo.EndDate.endOfDay()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Status.REMOVIDO.toInt())
                };

                // Each classification level is an optional filter: a code of zero, or an empty
                // Marca.Ide, adds no restriction. Filters are joined with AND, so setting both
                // Classe and Grupo keeps only products that match both.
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
                if (parameter.Classificacao.Marca.Ide.isNotEmpty())
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
                }

                // The grouping repeats the date cast and the product columns from the select,
                // which gives one row per product per calendar day. The two sums are the only
                // aggregated columns.
                db.groupby =
                    SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @", 
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @",
                    " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + @"
                    ";

                // Rows from every range go into one list, so each range's rows are tagged before
                // they are added. That way only rows fetched for this range get it.
                List<VendaPorPeriodoRelatorio> rows = new List<VendaPorPeriodoRelatorio>(db.listJoinGroupBy());
                // Tagging happens before the append, so rows that are already in the result list
                // are not scanned again.
                incluirPeriodo(rows, periodo);
                list.AddRange(rows);
            }

            return list;
        }
        private static void incluirPeriodo(List<VendaPorPeriodoRelatorio> listRel, DateRange periodo)
        {
            // This scans only the list it is given, which holds the rows fetched for this range.
            // Rows from other ranges keep their own range even where ranges overlap.
            foreach (var i in listRel.Where(i => i.Data >= periodo.StartDate && i.Data <= periodo.EndDate)) 
                i.Periodo = periodo;
        }

        /// <summary>
        /// Checks a candidate range against the ones already chosen and throws ExceptionFP on the
        /// first rule that it breaks.
        /// </summary>
        public static void validarPeriodo(DateRange periodo, List<DateRange> periodos)
        {
            // The comparison is exact on DateTime, so start and end values that differ only in
            // their time part pass this check.
            if (periodo.StartDate.Equals(periodo.EndDate)) throw new ExceptionFP("O intervalo do período deve ser, no mínimo, de um dia.");
            // A range counts as a duplicate only when both its start and its end match an existing
            // range. Overlapping ranges are allowed.
            if (periodos.Any(i => i.StartDate.Equals(periodo.StartDate) && i.EndDate.Equals(periodo.EndDate))) throw new ExceptionFP("Período já adicionado.");
            // The limit counts the ranges already added. With six present, the next range is
            // refused, so this check lets at most six ranges through.
            if (!(periodos.Count < 6)) throw new ExceptionFP("Não é possível adicionar mais períodos.");
            // These run after the checks above, so an empty, duplicate or over-limit range is
            // reported before any problem these calls would find.
            periodo.isValid();
            periodo.isValidRangeIfEndDateIsvalid();
        }
    }
}
