/*
 * Builds and runs one grouped SQL query that totals item quantity, promotion value and final value
 * per branch, calendar day, promotion and product. The single static method fills the select,
 * join, where, parameter and group-by strings of a DAL object, then calls listJoinGroupBy to get
 * the rows. Parameter names come from the same field expressions used in the where clause, so the
 * filters and their values must be changed together.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using static Entity.Operacao;
using static Util.Enumerators.Registro;

namespace BLL.Reports
{
    public class RelPromocaoScanntechBLL
    {
        public static List<RelPromocaoScanntech> list(RelPromocaoScanntechParameter parameter)
        {
            DAL.Reports.RelPromocaoScanntechDAL db = new DAL.Reports.RelPromocaoScanntechDAL();
            // The date is cast to a date in both select and group by, so movements at different
            // times on one day fall into one row. The cast is aliased back to the Data field name,
            // and each sum is aliased to its own field.
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                           " + SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @" AS " + SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPromocaoDR.Descricao) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                           " + SqlFunction.getSum(() => db.tbl.MovimentoProdutoDR.Qtde, () => db.tbl.MovimentoProdutoDR.Qtde) + @", 
                           " + SqlFunction.getSum(() => db.tbl.MovimentoProdutoDR.Valor_Promocao, () => db.tbl.MovimentoProdutoDR.Valor_Promocao) + @", 
                           " + SqlFunction.getSum(() => db.tbl.MovimentoProdutoDR.Valor_Final, () => db.tbl.MovimentoProdutoDR.Valor_Final) + @"";
            // Left joins keep movements that have no items, products or promotions. Their rows
            // group under null descriptions and EAN codes, with null sums.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoProdutoDR.TABLE_ALIAS,
                                                        () => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.TABLE_ALIAS,
                                                                   () => db.tbl.MovimentoProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPromocaoDR.TABLE_ALIAS,
                                                                     () => db.tbl.MovimentoProdutoDR.ProdutoPromocao__Ide, () => db.tbl.ProdutoPromocaoDR.Ide);
            // The Status filter uses notEqual against Status.Apagado, so movements with that
            // status are dropped. betweenOnlyDate is matched by the IN and FN parameters below.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao) + @"
                      AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" 
                      AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" 
                      AND " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" 
                      AND " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data) + @" 
                      AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo);
            // The IN and FN suffixes give the start and end parameters of the date filter.
            // StartDate.Date and EndDate.Date drop the time part, so a range from 10:30 on the 2nd
            // to 18:00 on the 5th is sent as the 2nd and the 5th at midnight.
            db.param = new List<SqlParameter>
                                    {
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, TIPO.ENTRADA.toStringDescription()),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Status.Apagado.toInt())
                                    };
            // Grouping also uses the Ide of the promotion and of the product. Two promotions with
            // the same Descricao, or two products sharing an EAN, therefore stay in separate rows.
            // In SQL Server every non-aggregated select column must appear here.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                            " + SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoPromocaoDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoPromocaoDR.Descricao) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @"";

            // select, join, where, param and groupby must all be set on db before this call, since
            // it runs the query built from them.
            return db.listJoinGroupBy();
        }
    }
}
