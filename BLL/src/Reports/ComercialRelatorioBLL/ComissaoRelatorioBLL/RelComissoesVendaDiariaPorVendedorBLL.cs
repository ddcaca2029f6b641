/*
 * Builds and runs one grouped SQL query that totals signed sale value and commission, plus a count
 * of distinct movement identifiers, for each calendar day, seller and client of one branch. The
 * single static method fills the select, join, where, parameter and group-by parts of a
 * data-access object, then calls its grouped list method to return the report rows. The where
 * clause and the parameter list are built side by side, and optional filters append to both.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.ComissaoRelatorioDR;
using DAL.RelatorioDAL.ComercialRelatorioDAL.ComissaoRelatorioDAL;
using Entity.Parameters.Reports.Comercial;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Util.Extensions;
using Util;
using Util.Enumerators;
using static Util.Enumerators.Registro;
using Entity;
using DALCore.Databases.SqlRecords;
using Entity.Reports.ComercialRelatorio.ComissaoRelatorio;

namespace BLL.Reports.ComercialRelatorioBLL.ComissaoRelatorioBLL
{
    public class RelComissoesVendaDiariaPorVendedorBLL
    {

        public static List<ComissoesVendaDiariaPorVendedorRelatorio> list(RelComissaoVendaDiariaPorVendedorParameter parameter)
        {
            RelComissoesVendaDiariaPorVendedorDAL db = new RelComissoesVendaDiariaPorVendedorDAL();
            // The date is cast to a date so that all movements of one calendar day fall into one
            // group. Both sums negate the item value when MovimentoDR.Tipo is not 'S'. For
            // example, an 'S' item of 100 and another item of 30 in the same group sum to 70.
            db.select = @"DISTINCT " + SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @"  AS MovimentoCoreDR_Data,
                               " + SqlField.get(() => db.tbl.VendedorDR.Codigo) + @",
                               " + SqlField.get(() => db.tbl.VendedorDR.Nome) + @",
                               " + SqlField.get(() => db.tbl.ClienteDR.Nome) + @",
                               " + SqlField.get(() => db.tbl.ClienteDR.Codigo) + @",
                               " + SqlFunction.getSum(() => db.tbl.Valor_Final, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END") + @", 
                               " + SqlFunction.getSum(() => db.tbl.Comissao_Final, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " * - 1 END") + @",
                               " + SqlFunction.getCount(() => db.tbl.ClientesAtendidos, null, null, "DISTINCT " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Ide)) + @" ";
            // Items are left-joined to their movement, and the seller is reached through the
            // item's seller reference rather than the movement's. The product and client/supplier
            // joins are inner joins, so an item with no matching product or client drops out of
            // the totals.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.Movimento_ProdutoDR.ProdutoDR.Ide) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide);
            // Each equal or notEqual filter here expects a parameter of the same generated name in
            // the list below. A filter added to one without the other fails when the query runs.
            // Operation types and item types are limited to the lists returned by the two helper
            // methods.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                              (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                              " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @") AND 
                              " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                              " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                              " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida());
            // These values keep only movements that are effected, not un-effected, and whose
            // status differs from CANCELADO.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Status.CANCELADO.toInt())
            };
           
            // In the shown code, DATA_MOVIMENTO and DATA_CADASTRO both filter on the movement
            // date. Any TipoData value not matched by the three branches adds no date filter at
            // all. The "IN" and "FN" suffixes give distinct parameter names to the two bounds of
            // the same column.
            if (parameter.TipoData.Equals(TipoData.DATA_MOVIMENTO))
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, () => null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date goes through endOfDay before binding, rather than being passed as
                // it is like the start date.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_CADASTRO))
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, () => null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DATA_EFETIVACAO))
            {
                // This branch filters on the item's stock effective date, but grouping still uses
                // the movement date. Rows can therefore show days outside the requested range.
                db.where += " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, () => null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            // The seller filter is added only when a seller Ide is given. It matches on the item's
            // seller reference, the same column used by the seller join.
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }
            // Every non-aggregated column in the select must appear here, including the same date
            // cast. Otherwise SQL Server rejects the query.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteDR.Nome) + @",
                                 " + SqlField.tableAndField(() => db.tbl.ClienteDR.Codigo) + @",
                                 " + SqlField.tableAndField(() => db.tbl.VendedorDR.Codigo) + @",
                                 " + SqlField.tableAndField(() => db.tbl.VendedorDR.Nome);

            return db.listJoinGroupBy();
        }
    }
}
