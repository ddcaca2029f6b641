/*
 * Closes DbRepository over RelVendasPorDesconto; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelVendasPorDescontoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendasPorDesconto, DataRecords.RelVendasPorDescontoDR>
    {
        public RelVendasPorDescontoDAL() : base()
        {
        }
    }
}
