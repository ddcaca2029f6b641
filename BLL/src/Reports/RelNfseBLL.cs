/*
 * Builds and runs one grouped SQL query that lists NFS-e documents joined to their movements for a
 * chosen branch, movement type and document model, filtered by date range and status. The select
 * columns, joins, where text, parameters, grouping and ordering are all assembled on a single
 * RelNfseDAL instance before listJoinGroupOrderBy executes it. Every placeholder that SqlFilter
 * writes into the where text needs a parameter created through SqlFilter.get for the same field
 * and suffix. Movement product rows are collapsed per document, so each row carries the maximum
 * ISS retention flag and percentage and the summed ISS value.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using System.Collections.Generic;
using static Util.Enumerators.Registro;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelNfseBLL
    {
        public static List<Entity.Reports.RelNfse> list(RelNfeParameter parameter)
        {
            var db = new RelNfseDAL();
            // SQL Server's MAX does not accept BIT operands, so IssRetido is cast to TINYINT
            // inside the maximum and the result is cast back to BIT under the field's alias.
            db.select += $@"{SqlField.get(() => db.tbl.MovimentoDR.NFSeDR.Data_Emissao)},
                           {SqlField.get(() => db.tbl.MovimentoDR.NFSeDR.Numero_Nota)},
                           {SqlField.get(() => db.tbl.MovimentoDR.NFSeDR.Cancelado)},
                           {SqlField.get(() => db.tbl.MovimentoDR.NFSeDR.Codigo_Status)},
                           {SqlField.get(() => db.tbl.MovimentoDR.Total_Final)},
                           {SqlField.get(() => db.tbl.MovimentoDR.Cli_ForDR.CNPJ)},
                           {SqlField.get(() => db.tbl.MovimentoDR.Cli_ForDR.Nome)},
                           {SqlField.get(() => db.tbl.MovimentoDR.CidadesDR.Cidade)},
                           {SqlField.get(() => db.tbl.MovimentoDR.CidadesDR.UF)},
                           CAST({SqlFunction.getMaximo(() => db.tbl.Movimento_ProdutoDR.IssRetido, null, null, "CAST(" + SqlField.tableAndField(()=> db.tbl.Movimento_ProdutoDR.IssRetido) + " AS TINYINT)", true, "", false)} AS BIT) AS {SqlField.asTableAndField(() => db.tbl.Movimento_ProdutoDR.IssRetido)},
                           {SqlFunction.getMaximo(() => db.tbl.Movimento_ProdutoDR.IssPerc, () => db.tbl.Movimento_ProdutoDR.IssPerc)},
                           {SqlFunction.getSum(() => db.tbl.Movimento_ProdutoDR.IssValor, () => db.tbl.Movimento_ProdutoDR.IssValor)}";
            // The product join yields one row per product line of a movement, and the GROUP BY
            // below folds those rows back into one per document.
            db.join += $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LeftJoin, db.tbl.MovimentoDR.NFSeDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.NFSeIdentificador, () => db.tbl.MovimentoDR.NFSeDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LeftJoin, db.tbl.MovimentoDR.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.MovimentoDR.Cli_ForDR.Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LeftJoin, db.tbl.MovimentoDR.CidadesDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.CidadePrestacao__Ide, () => db.tbl.MovimentoDR.CidadesDR.Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LeftJoin, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide)}";
            // The product-type IN condition sits on the left-joined product table, so movements
            // with no product row of those types are dropped even though the join is a left join.
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND 
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo)} AND 
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.NFSeDR.Modelo)} AND
                          {SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida())}";
            // The Status parameter feeds the notEqual condition above, which excludes movements
            // whose Status equals the value cast from -1.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, parameter.TipoMovimento.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Modelo), System.Data.SqlDbType.Int, parameter.ModeloDfe.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, ((Status)(-1)).toInt())
            };
            // For statuses in listStatusSemAutorizacao, a document matches if its authorization
            // date is in range, or if its emission date is in range and its authorization date
            // equals the default date from Util.Tool.getDefaultDateTime. Otherwise only the
            // authorization date range applies.
            if (Entity.Movimento_NFe.listStatusSemAutorizacao.Contains(parameter.Status))
            {
                db.where += $@" AND ({SqlFilter.between(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao)} 
                                    OR ({SqlFilter.between(() => db.tbl.MovimentoDR.NFSeDR.Data_Emissao)}
                                    AND {SqlFilter.equal(() => db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao)}))";
                // The "IN" and "FN" suffixes give the start and end bounds of each between filter
                // their own names, so the two date fields' bounds do not clash. End bounds pass
                // through endOfDay, while start bounds are used as given.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Emissao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Emissao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
                // The unsuffixed Data_Autorizacao parameter belongs to the equal condition, which
                // is separate from the suffixed between bounds.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao), System.Data.SqlDbType.DateTime, Util.Tool.getDefaultDateTime()));
            }
            else
            {
                db.where += $@" AND {SqlFilter.between(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Data_Autorizacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Status filters apply only to positive values, and a positive value that matches none
            // of the three cases below adds no extra condition.
            if (parameter.Status.isGreaterThanZero())
            {
                if (parameter.Status.Equals(RelNfeParameter.STATUS_NFE.SoAutorizadas.toInt()))
                {
                    // Keeps only documents whose Cancelado flag is false.
                    db.where += $@" AND {SqlFilter.equal(()=> db.tbl.MovimentoDR.NFSeDR.Cancelado)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Cancelado), System.Data.SqlDbType.Bit, false));
                }
                else if (parameter.Status.Equals(RelNfeParameter.STATUS_NFE.SoAutorizadasREJeitadasEOutroTipoEmissao.toInt()))
                {
                    // Requires Codigo_Status to be in listStatusAutorizada and the document not to
                    // be cancelled; only Cancelado needs a parameter, because inForInt receives
                    // its list directly.
                    db.where += $@" AND {SqlFilter.inForInt(()=> db.tbl.MovimentoDR.NFSeDR.Codigo_Status, Entity.Movimento_NFe.listStatusAutorizada)}
                                    AND {SqlFilter.equal(()=> db.tbl.MovimentoDR.NFSeDR.Cancelado)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Cancelado), System.Data.SqlDbType.Bit, false));
                }
                else if (parameter.Status.Equals(RelNfeParameter.STATUS_NFE.SomenteOutroTipoEmissao.toInt()))
                {
                    // Selects documents with Codigo_Status equal to 0 and Tipo_Emissao different
                    // from 9, the two values bound just below.
                    db.where += $@" AND {SqlFilter.equal(()=> db.tbl.MovimentoDR.NFSeDR.Codigo_Status)}
                                    AND {SqlFilter.notEqual(()=> db.tbl.MovimentoDR.NFSeDR.Tipo_Emissao)}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Codigo_Status), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NFSeDR.Tipo_Emissao), System.Data.SqlDbType.Int, 9));
                }
            }
            // Every non-aggregated column in the select list must appear here, or SQL Server
            // rejects the query, so a column added to the select needs adding here too.
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.MovimentoDR.NFSeDR.Data_Emissao)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.NFSeDR.Numero_Nota)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.NFSeDR.Cancelado)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.NFSeDR.Codigo_Status)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Cli_ForDR.CNPJ)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Cli_ForDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.CidadesDR.Cidade)},
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.CidadesDR.UF)}";
            // If tableAndField returns null, orderby is set to an empty string rather than null.
            db.orderby = SqlField.tableAndField(() => db.tbl.MovimentoDR.NFSeDR.Numero_Nota) ?? "";

            return db.listJoinGroupOrderBy();
        }
    }
}
