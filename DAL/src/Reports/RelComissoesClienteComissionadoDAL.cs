/*
 * Closes DbRepository over RelComissoesClienteComissionado with its record type; the constructor
 * only chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelComissoesClienteComissionadoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissoesClienteComissionado, DataRecords.Reports.RelComissoesClienteComissionadoDR>
    {
        public RelComissoesClienteComissionadoDAL() : base()
        {
        }
    }
}
