/*
 * Closes DbRepository over RelVendaPorVendedorAbc; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;


namespace DAL.Reports
{
    public class RelVendaPorVendedorAbcDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendaPorVendedorAbc, DataRecords.Reports.RelVendaPorVendedorAbcDR>
    {
        public RelVendaPorVendedorAbcDAL() : base()
        {
        }
    }
}
