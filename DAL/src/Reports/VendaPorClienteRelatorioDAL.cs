/*
 * Closes DbRepository over VendaPorClienteRelatorio; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;


namespace DAL.Reports
{
    public class VendaPorClienteRelatorioDAL : DALCore.Databases.DbRepository<Entity.Reports.VendaPorClienteRelatorio, DataRecords.Reports.VendaPorClienteRelatorioDR>
    {
        public VendaPorClienteRelatorioDAL() : base()
        {
        }
    }
}
