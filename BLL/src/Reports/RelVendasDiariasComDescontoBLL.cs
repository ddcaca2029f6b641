/*
 * Builds and runs a report of discounted sales per day. It fills a DAL object's select, join,
 * where, parameter and group-by pieces as SQL text, then has that object execute them. Each row is
 * one calendar day for one branch and date range. A row holds the count of distinct movements and
 * the sums of discount, gross and final values, with non-'S' lines subtracted. Optional operation
 * and discount-reason filters are appended after the fixed ones.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using DAL.Reports;
using DAL.DataRecords;
using System.Data;
using Entity.Parameters.Reports.Comercial;

namespace BLL.Reports
{
    public class RelVendasDiariasComDescontoBLL
    {
        /// <summary>
        /// Every SqlFilter placeholder written into the where text needs a parameter built by
        /// SqlFilter.get with the same field and suffix, as the "IN"/"FN" pair for the date range
        /// shows.
        /// </summary>
        public static List<RelVendasDiariasComDesconto> list(RelVendasPorDescontoParameter parameter)
        {
            RelVendasDiariasComDescontoDAL db = new RelVendasDiariasComDescontoDAL();
            // The join yields one row per product line, so the count uses DISTINCT on the movement
            // Ide. Each sum flips the sign by movement Tipo. For example, an 'S' line with
            // Desc_Valor 5 and Valor_Promocao 2 adds 7 to the discount, while any other Tipo with
            // the same values adds -7.
            db.select = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlFunction.getCount(() => db.tbl.QtdeVenda, null, null, "DISTINCT " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide), "") + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorDesconto, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + @" + " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + @") ELSE (" + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + @" + " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + @") * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorNormal, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Total) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Total) + " * - 1 END", true, "", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorFinal, null, null, @"CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + " * - 1 END", true, "", true) + @"
                           ";
            // Joins product lines to their movement by Movimento__Ide, so every column summed
            // above is per product line.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         ";

            // The two greater-than filters sit in parentheses so the OR stays separate from the
            // AND chain. A line is kept when either its discount or its promotion value exceeds
            // zero.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          (" + SqlFilter.greater(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + @" OR 
                          " + SqlFilter.greater(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + @") 
                          ";

            // Fixed values: normal status, effected true, undone false, the report's start and end
            // dates, and 0 as the threshold for both greater-than filters.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo, null, null), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status, null, null), SqlDbType.Int, Registro.Status.Normal.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado, null, null), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado, null, null), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN", null), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN", null), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.Desc_Valor, null, null), SqlDbType.Float, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoProdutoDR.Valor_Promocao, null, null), SqlDbType.Float, 0)
            };

            // A zero operation code means no operation filter is applied.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo, null, null), SqlDbType.Int, parameter.Operacao.Codigo));
            }

            // An empty reason Ide leaves sales of every discount reason in the report.
            if (parameter.Motivo.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.MotivoDescontoAcrescimo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.MotivoDescontoAcrescimo__Ide, null, null), SqlDbType.UniqueIdentifier, parameter.Motivo.Ide));
            }

            // Grouping uses the same date cast as the select, so rows collapse per day rather than
            // per timestamp; a null result becomes an empty group-by.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) ?? "";

            return db.listJoinGroupBy();
        }
    }
}
