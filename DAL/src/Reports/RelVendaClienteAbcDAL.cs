/*
 * Closes DbRepository over RelVendaPorClienteAbc; the constructor only calls the base constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelVendaClienteAbcDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendaPorClienteAbc, DataRecords.Reports.RelVendaClienteAbcDR>
    {
        public RelVendaClienteAbcDAL() : base()
        {
        }
    }
}
