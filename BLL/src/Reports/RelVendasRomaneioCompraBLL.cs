/*
 * Lists outbound sales for the sales-by-delivery-list report, one row per movement with its
 * customer's name and address and the movement's sequence and final total. A fresh report DAL gets
 * its column list, an inner join to the customer, fixed filters on date, state, status and type,
 * and their SQL parameters. Two optional filters for branch and operation are then added only when
 * their codes are not zero. Rows are sorted by movement date and returned through listJoinOrderBy.
 */
using Entity.Reports;
using Entity.Parameters.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using Entity.Parameters.Reports.Comercial;

using Entity;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Windows;
using DevExpress.Xpf.Core;
using Util;
using Util.Enumerators;
using Util.Extensions;
using DevExpress.Xpf.Printing;
using DALCore.Databases;
using DAL.Repositorys;

namespace BLL.Reports
{
    public class RelVendasRomaneioCompraBLL
    {
        private static DAL.Repositorys.MovimentoRepository db = new DAL.Repositorys.MovimentoRepository();

        public static List<RelVendasRomaneioCompra> list(RelVendasRomaneioParameter parameter)
        {
            // A local DAL per call, so clauses set here never carry over between calls; it hides
            // the static field above.
            var db = new DAL.Reports.RelVendasRomaneioCompraDAL();

            #region Select
            // Only the listed customer and movement columns are selected, not all fields of either
            // table, so the rows carry just these values.
            db.select = SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Fantasia) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Endereco) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Numero) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Complemento) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Bairro) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Cidade) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.UF) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.CEP) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.MovimentoDR.Total_Final) + @"
                          ";

            // INNER JOIN on Ide, not Codigo, so a movement with no matching customer is left out.
            // `?? ""` turns a null join string into an empty clause.
            db.join =
                SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) ?? "";

            // Base conditions: movement day within the range, effective, not undone, one status,
            // one type. Tipo is compared as a VarChar against the description of SAIDA, so only
            // outbound movements match.
            db.where = SqlFilter.betweenOnlyDate<int>(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @" AND
                          " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Tipo);

            // Every placeholder written into the where clause needs one parameter here with the
            // same generated name. Status goes into an equal filter, so ATIVO is the value that
            // is required.
            db.param = new List<SqlParameter>()
            {
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "IN"),SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "FN"),SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Efetivado),SqlDbType.Bit, true),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Desefetivado),SqlDbType.Bit,false),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Tipo),SqlDbType.VarChar, Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Status),SqlDbType.Int, Registro.Status.ATIVO.toInt())
            };

            #endregion

            #region Filter

            // A branch code of zero means all branches, and the query is left as it is. A non-zero
            // code adds the condition and its parameter together, so every placeholder still has
            // its parameter.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // Same rule for the operation: zero means any operation, any other code narrows the
            // list to that operation.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Operacao__Codigo), SqlDbType.Int, parameter.Operacao.Codigo));
            }
            #endregion

            #region Order By
            // Oldest movements first; `?? ""` turns a null result into an empty order clause.
            db.orderby = SqlOrderBy.ascending<int>(() => db.tbl.MovimentoDR.Data) ?? "";
            #endregion

            // Runs the query with the join, where and order clauses built above and the parameters
            // bound.
            return db.listJoinOrderBy();
        }
    }
}
