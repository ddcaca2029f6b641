/*
 * Closes DbRepository over RelComissaoResumoPorVendedor with its record type; the constructor just
 * chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelComissaoResumoPorVendedorDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissaoResumoPorVendedor, DataRecords.Reports.RelComissaoResumoPorVendedorDR>
    {
        public RelComissaoResumoPorVendedorDAL() : base()
        {
        }
    }
}
