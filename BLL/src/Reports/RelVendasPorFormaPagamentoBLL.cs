/*
 * Totals sales per payment method for one branch and date range. Financial movement rows are
 * joined to their movement and to their payment method. Only effected, not-undone sales and sale
 * returns are kept, and returns count negatively in the sum. Select, join, where, param and
 * groupby are all set on the DAL object before listJoinGroupBy runs. The grouped rows are then
 * sorted in memory by total, largest first. Each field compared with equal, notEqual or between in
 * the where clause gets a parameter built from that same field.
 */
using DAL.Reports;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelVendasPorFormaPagamentoBLL
    {

        public static List<RelVendasPorFormaPagamento> listRelVendaPorFormaPagamento(RelVendaPorRecebimentoParameter parameter)
        {

            RelVendasPorFormaPagamentoDAL db = new RelVendasPorFormaPagamentoDAL();

            // Only these two operation types pass the where clause. The second is the one the CASE
            // in the select negates.
            var tipoOperacao = new List<string> { Operacao.TIPO.VENDA.toStringDescription(), Operacao.TIPO.DEVOLUCAO_VENDA.toStringDescription() };

            // The summed expression flips the sign of financial amounts from sale returns. For
            // example, a method with a 100 sale and a 30 return totals 70. The three payment
            // method columns selected here match the three in the group by below.
            db.select = SqlField.get(() => db.tbl.FormaPagamentoDR.Ide) + @",
                           " + SqlField.get(() => db.tbl.FormaPagamentoDR.Descricao) + @",
                           " + SqlField.get(() => db.tbl.FormaPagamentoDR.AdministradoraCartao__Codigo) + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + " WHEN '" + Operacao.TIPO.DEVOLUCAO_VENDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " * -1 ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Valor) + " END") + @"                
                          ";
            // The inner join keeps only financial rows that have a matching movement. The left
            // join to the payment method is followed by a where fragment comparing the payment
            // method Ide with Guid.Empty.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_FinanceiroDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_FinanceiroDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FormaPagamentoDR.TABLE_ALIAS, () => db.tbl.Movimento_FinanceiroDR.Forma_Pagamento__Ide, () => db.tbl.FormaPagamentoDR.Ide);
            // The between on the movement date uses the IN and FN parameters below. The
            // Tipo_Operacao fragment takes its values from the tipoOperacao list rather than from
            // a parameter.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.FormaPagamentoDR.Ide) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, tipoOperacao) + @"
                         ";

            // The status filters on the movement and on its financial row both compare against the
            // undefined status value, excluding records in that state. Efetivado true with
            // Desefetivado false keeps only effected movements that were not undone.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo),
                                      System.Data.SqlDbType.Int,
                                      parameter.ReportBase.Filial.Codigo),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data,"IN"),
                                      System.Data.SqlDbType.DateTime,
                                      parameter.ReportBase.DateRange.StartDate),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"),
                                      System.Data.SqlDbType.DateTime,
                                      parameter.ReportBase.DateRange.EndDate),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado),
                                      System.Data.SqlDbType.Bit,
                                      true),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado),
                                      System.Data.SqlDbType.Bit,
                                      false),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Movimento_FinanceiroDR.Status),
                                      System.Data.SqlDbType.Int,
                                      EnumExtension.toInt(Util.Enumerators.Registro.Status._INDEFINIDO)),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FormaPagamentoDR.Ide),
                                      System.Data.SqlDbType.UniqueIdentifier,
                                      System.Guid.Empty),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status),
                                      System.Data.SqlDbType.Int,
                                      EnumExtension.toInt(Util.Enumerators.Registro.Status._INDEFINIDO))
            };

            // Groups by exactly the three payment method columns listed in select, so each result
            // row stands for one payment method.
            db.groupby = SqlField.tableAndField(() => db.tbl.FormaPagamentoDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.FormaPagamentoDR.Descricao) + @",
                            " + SqlField.tableAndField(() => db.tbl.FormaPagamentoDR.AdministradoraCartao__Codigo) + @"
                           ";

            // Sorting happens after the query, in LINQ, on the summed Valor. A method whose
            // returns outweigh its sales has a negative total and ends up last.
            return db.listJoinGroupBy().OrderByDescending(i => i.Valor).ToList();

        }
    }
}
