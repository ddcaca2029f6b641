/*
 * Builds and runs a parameterised query that lists loan movements for a report. It sets the select
 * and join clauses on the data-access object and builds a WHERE text from SqlFilter fragments,
 * adding a SqlParameter for each one. It can narrow the list to one client, limits the settlement
 * date to the requested range, and returns the rows ordered by that date.
 */
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL.RelatorioDAL;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace BLL.Reports
{
    public class EmprestimoMedicaoRelatorioBLL
    {
        public static List<EmprestimoMedicaoRelatorio> list(EmprestimoParameterMedicao parameter)
        {
            EmprestimoMedicaoRelatorioDAL db = new EmprestimoMedicaoRelatorioDAL();
            db.select = db.tbl.selectFields();
            db.join = db.tbl.joinFields();
            db.where = ($@"({SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)} AND
                           {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND
                           {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                           {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                           {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                           {SqlFilter.equal(() => db.tbl.MovimentoEmprestimoDR.Tipo)}
                           ");
            
            db.param = new List<SqlParameter>();
            // Each parameter name comes from SqlFilter.get on the same field expression used in
            // the filter text, so the two stay matched.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, parameter.TipoOperacao.toStringDescription()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, "True"));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, "False"));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoEmprestimoDR.Tipo), SqlDbType.Int, 1));
            // This pairs with the notEqual filter on Status, so inactive movements are left out.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Inativo.toInt()));

            // The client condition and its parameter are added only when an identifier is given;
            // otherwise movements for all clients are returned.
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // The "IN" and "FN" suffixes give the start and end bounds separate parameter names on
            // the same field.
            db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoEmprestimoDR.DataAcerto, null, "IN", "FN") + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoEmprestimoDR.DataAcerto, "IN"), SqlDbType.Date, parameter.ReportBase.DateRange.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoEmprestimoDR.DataAcerto, "FN"), SqlDbType.Date, parameter.ReportBase.DateRange.EndDate));

            // A null result from ascending becomes an empty string.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.MovimentoEmprestimoDR.DataAcerto) ?? "";

            return db.listJoinOrderBy();
        }
    }
}
