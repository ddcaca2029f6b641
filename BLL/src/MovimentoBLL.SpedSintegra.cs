using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Entity;
using Util.Collections;
using Util.Extensions;
using _DALFilter = DALCore.Databases.SqlRecords.SqlFilter;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Complete, posted and not reversed movements of the branch whose SPED/Sintegra date
        /// (Movimento.getDataForSintegraOrSped, by the login's entry and exit date filters) falls in
        /// the period. Notes are dated up to a month apart from the movement, so the query reads a
        /// month on each side and the date is checked here. somenteEstaduais keeps only
        /// participants of the branch's state.
        /// </summary>
        public static List<Entity.Movimento> listForSpedAndSintegra(int filial, DateRange periodo, bool somenteEstaduais)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"{_DALFilter.equal(() => db.tbl.Filial__Codigo)} AND
                          {_DALFilter.equal(() => db.tbl.Efetivado)} AND
                          {_DALFilter.equal(() => db.tbl.Desefetivado)} AND
                          {_DALFilter.notEqual(() => db.tbl.Status)} AND
                          {_DALFilter.betweenOnlyDate(() => db.tbl.Data)}";
            db.param.AddRange(new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, true),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, periodo.StartDate.Date.AddMonths(-1)),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(_DALFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, periodo.EndDate.Date.AddMonths(1).endOfDay())
            });
            var objs = db.listJoin();
            objs.ForEach(i => MovimentoBLL.fill(i));

            return objs.Where(i => i.getDataForSintegraOrSped.Date >= periodo.StartDate.Date && i.getDataForSintegraOrSped.Date <= periodo.EndDate.Date)
                       .Where(i => !somenteEstaduais || i.Cli_For.UF.Equals(Login.get.Filial.UF))
                       .ToList();
        }
    }
}
