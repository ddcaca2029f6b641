/*
 * Runs a report query for sale movements in one branch and date range whose product lines carry a
 * discount value or a promotion value above zero, and returns one row per joined result. The
 * single method fills the DAL object's select, join, where and parameter list in turn, adds
 * optional filters, runs the query, then loads full grade records for grade products. Each where
 * fragment relies on a parameter whose name comes from the same field expression through get(), so
 * a condition and its parameter must always be added together.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlJoin;

namespace BLL.Reports
{
    public class RelVendasPorDescontoBLL
    {
        /// <summary>
        /// Optional filters for operation, seller, cash operator and reason apply only when the
        /// caller has set them; branch and date range always apply.
        /// </summary>
        public static List<Entity.Reports.RelVendasPorDesconto> list(RelVendasPorDescontoParameter parameter)
        {
            RelVendasPorDescontoDAL db = new RelVendasPorDescontoDAL();
            // The "Vendedor" and "OperadorCx" alias strings here must match the aliases used in
            // the joins and in the optional filters, or the selected columns and conditions would
            // point at different table references.
            db.select = $@"{db.tbl.MovimentoDR.allFields()},
                           {db.tbl.MovimentoProdutoDR.allFields()},
                           {db.tbl.Operador_CaixaDR.allFields("OperadorCx")}, 
                           {db.tbl.ProdutoDR.allFields()}, 
                           {db.tbl.VendedorDR.allFields("Vendedor")},
                           {db.tbl.MotivoDR.allFields()}";

            // All five joins are LEFT, so a movement is not dropped for lacking a seller, cash
            // operator or reason; the reason is looked up through the product line, not the
            // movement.
            db.join = 
                  join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                          " + join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                          " + join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, alias:"Vendedor") + @"
                          " + join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Operador_CaixaDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Operador__Codigo, () => db.tbl.Operador_CaixaDR.Codigo, alias:"OperadorCx") + @"
                          " + join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MotivoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.MotivoDescontoAcrescimo__Ide, () => db.tbl.MotivoDR.Ide) + @"
                          ";

            // Base conditions: the branch matches, the status differs from the parameter value,
            // the movement is effected and not undone, the operation type is sale, and the product
            // line type is memory or sales order. The date must fall in the range compared by date
            // only, and the discount or promotion value must be above the parameter value; the
            // parentheses keep that OR from swallowing the preceding ANDs.
            db.where = equal(() => db.tbl.MovimentoDR.Filial__Codigo) + $" AND" + @"
                          " + notEqual(() => db.tbl.MovimentoDR.Status) + $" AND" + @"
                          " + equal(() => db.tbl.MovimentoDR.Efetivado) + $" AND" + @"
                          " + equal(() => db.tbl.MovimentoDR.Desefetivado) + $" AND" + @"
                          " + equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + $" AND" + @"
                          " + inForString(() => db.tbl.MovimentoProdutoDR.Tipo, new List<string> { Movimento_Produto.TIPO.MEMORIA.toStringDescription(), Movimento_Produto.TIPO.PEDIDO_VENDA.toStringDescription() }) + $" AND" + @"
                          " + betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + $" AND" + @"
                          (" + greater(() => db.tbl.MovimentoProdutoDR.Desc_Valor) + $" OR " + greater(() => db.tbl.MovimentoProdutoDR.Valor_Promocao) + @") 
                          ";

            // Data gets two parameters with the "IN" and "FN" suffixes as the start and end bounds
            // of the date range. Status is paired with notEqual and the deleted status, so deleted
            // movements are excluded. Both value thresholds are 0, so a line with discount 0 and
            // promotion 5 still qualifies.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, (Registro.Status.Apagado).toInt()),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Tipo_Operacao), System.Data.SqlDbType.VarChar, (Operacao.TIPO.VENDA).toStringDescription()),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(get(() => db.tbl.MovimentoProdutoDR.Desc_Valor), System.Data.SqlDbType.Float, 0),
                SqlDbParameter.create(get(() => db.tbl.MovimentoProdutoDR.Valor_Promocao), System.Data.SqlDbType.Float, 0),
            };

            // A zero code means no filter; for example, an operation code of 0 leaves every sale
            // operation in the result.
            if(parameter.Operacao.Codigo.isNotZero())
            {
                db.where += $" AND " + equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }

            if (parameter.Vendedor.Codigo.isNotZero())
            {
                // The filter compares the seller's Codigo through the "Vendedor" alias, while the
                // join itself matches on Ide.
                db.where += $" AND " + equal(() => db.tbl.VendedorDR.Codigo, "Vendedor");
                db.param.Add(SqlDbParameter.create(get(() => db.tbl.VendedorDR.Codigo, "Vendedor"), System.Data.SqlDbType.Int, parameter.Vendedor.Codigo));
            }

            if (parameter.Operador__Caixa.Codigo.isNotZero())
            {
                db.where += $" AND " + equal(() => db.tbl.Operador_CaixaDR.Codigo, "OperadorCx");
                db.param.Add(SqlDbParameter.create(get(() => db.tbl.Operador_CaixaDR.Codigo, "OperadorCx"), System.Data.SqlDbType.Int, parameter.Operador__Caixa.Codigo));
            }

            // The reason is a GUID, so emptiness rather than zero decides whether it filters; the
            // condition tests the movement's own reason column.
            if (parameter.Motivo.Ide.isNotEmpty())
            {
                db.where += $" AND " + equal(() => db.tbl.MovimentoDR.MotivoDescontoAcrescimo__Ide);
                db.param.Add(SqlDbParameter.create(get(() => db.tbl.MovimentoDR.MotivoDescontoAcrescimo__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Motivo.Ide));
            }

            var list = db.listJoin();

            if (list.Any(i => i.Produto.isGrade()))
            {
                // One batch lookup over the distinct grade Ides replaces a query per row.
                List<ProdutoGrade> grades = ProdutoGradeBLL.listByIde(list.Select(i => i.Produto.SelectedGrade.Ide).Distinct().ToList());
                // Each loaded grade is assigned to every row with the same Ide; rows whose Ide was
                // not returned keep the grade they already had.
                foreach (ProdutoGrade pg in grades) foreach (Entity.Reports.RelVendasPorDesconto p in list.Where(i=>i.Produto.SelectedGrade.Ide.Equals(pg.Ide))) p.Produto.SelectedGrade = pg;
            }

            return list;
        }
    }
}
