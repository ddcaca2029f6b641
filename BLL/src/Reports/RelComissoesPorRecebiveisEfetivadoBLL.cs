/*
 * Totals the settled amounts of receivable financial accounts for a commission report, using a
 * grouped SQL query. The single static method fills the select, join, where, parameter and
 * group-by text of a DAL object, then calls listJoinGroupBy to run it. The branch and seller
 * filters are added only when the caller supplies them. Each added filter appends a where
 * condition and its matching parameter together.
 */
using DALCore.Databases.SqlRecords;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util;
using Entity;
using Entity.Reports;
using DAL.Reports;
using DAL.DataRecords.Reports;
using Entity.Parameters.Reports.Comercial;
using static Entity.Financeiro_Conta;
using System.Data;
using Line = DAL.DataRecords.Reports.RelComissoesRecebiveisEfetivadoDR;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static Util.Enumerators.Registro;
using static DALCore.Databases.SqlRecords.SqlField;
using static Entity.Financeiro_Conta.PAGAR_RECEBER;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static Util.Extensions.IntExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.EnumExtension;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace BLL.Reports
{
    public class RelComissoesPorRecebiveisEfetivadoBLL
    {

        public static List<RelComissaoRecebiveisEfetivado> list(RelComissaoRecebivelNaoEfetivadoParameter parameter)
        {
            // Only accounts of these three types are counted. The list feeds the inForString
            // condition in the where clause.
            List<string> _tipoBoleto = new List<string>()
            {
                TIPO.BOLETO.toStringDescription(),
                TIPO.NOTA_PROMISSORIA.toStringDescription(),
                TIPO.RECIBO.toStringDescription(),
            };

            var db = new RelComissoesRecebiveisEfetivadoDAL();

            // Valor_Quitado is the only summed column. Every other column listed here is repeated
            // in groupby, so adding a plain column means adding it there too.
            db.select = $@"{SqlField.get(()=>db.tbl.Financeiro_ContaDR.Quitacao)}, 
                           {SqlField.get(() => db.tbl.Financeiro_ContaDR.Tipo)}, 
                           {SqlField.get(() => db.tbl.Financeiro_ContaDR.Tipo_Conta)}, 
                           {SqlField.get(() => db.tbl.Financeiro_ContaDR.Situacao)}, 
                           {SqlField.get(() => db.tbl.Financeiro_ContaDR.Pagar_Receber)}, 
                           {SqlField.get(() => db.tbl.AdministradoraCartaoDR.Tipo)},
                           {getSum(() => db.tbl.Financeiro_ContaDR.Valor_Quitado,() => db.tbl.Financeiro_ContaDR.Valor_Quitado)}";


            // A left join keeps accounts that have no card administrator, whose
            // AdministradoraCartaoDR.Tipo then comes back null. If join returns null, the join
            // text becomes empty.
            db.join = join(TIPO_JOIN.LEFT_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.Financeiro_ContaDR.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, db.tbl.Financeiro_ContaDR.TABLE_ALIAS) ?? "";

            // These conditions pair with the parameters below. Status must differ from CANCELADO,
            // Pagar_Receber must equal RECEBER and Situacao must equal parameter.Situacao.
            // Quitacao must fall between the start and end dates, and Tipo must be one of
            // _tipoBoleto.
            db.where = $@"{notEqual(() => db.tbl.Financeiro_ContaDR.Status)} AND
                          {equal(() => db.tbl.Financeiro_ContaDR.Pagar_Receber)} AND
                          {equal(() => db.tbl.Financeiro_ContaDR.Situacao)} AND
                          {betweenOnlyDate(() => db.tbl.Financeiro_ContaDR.Quitacao)} AND
                          {inForString(() => db.tbl.Financeiro_ContaDR.Tipo, _tipoBoleto)}
                         ";

            db.param = new List<SqlParameter>
            {
                create(SqlFilter.get(()=>db.tbl.Financeiro_ContaDR.Status), SqlDbType.Int, Status.CANCELADO.toInt()),
                create(SqlFilter.get(()=>db.tbl.Financeiro_ContaDR.Situacao), SqlDbType.VarChar, parameter.Situacao),
                create(SqlFilter.get(()=>db.tbl.Financeiro_ContaDR.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.RECEBER.toStringDescription()),
                create(SqlFilter.get(()=>db.tbl.Financeiro_ContaDR.Quitacao,"IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                create(SqlFilter.get(()=>db.tbl.Financeiro_ContaDR.Quitacao,"FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };

            // A zero branch code means all branches. Otherwise the condition and its parameter are
            // added together, so the two lists stay in step.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.Financeiro_ContaDR.Filial__Codigo);
                db.param.Add(create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // An empty seller Ide means all sellers are included.
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where = db.where + " AND " + equal(() => db.tbl.Financeiro_ContaDR.Vendedor__Ide);
                db.param.Add(create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // Rows sharing the same settlement date, type, account type, situation, direction and
            // card type collapse into one sum. For example, two boleto receipts settled the same
            // day with equal other fields give one row with their amounts added.
            db.groupby = $@"{tableAndField(() => db.tbl.Financeiro_ContaDR.Quitacao)}, 
                            {tableAndField(() => db.tbl.Financeiro_ContaDR.Tipo)}, 
                            {tableAndField(() => db.tbl.Financeiro_ContaDR.Tipo_Conta)}, 
                            {tableAndField(() => db.tbl.Financeiro_ContaDR.Situacao)}, 
                            {tableAndField(() => db.tbl.Financeiro_ContaDR.Pagar_Receber)}, 
                            {tableAndField(() => db.tbl.AdministradoraCartaoDR.Tipo)}";

            // Runs the assembled query and returns one report row per group.
            return db.listJoinGroupBy();
        }
    }
}
