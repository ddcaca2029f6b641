/*
 * Closes DbRepository over RelVendasPorAcrescimo; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelVendasPorAcrescimoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendasPorAcrescimo, DataRecords.RelVendasPorAcrescimoDR>
    {
        public RelVendasPorAcrescimoDAL() : base()
        {
        }
    }
}
