/*
 * Closes DbRepository over PrecoProdutoRelatorio; its constructor does nothing beyond calling the
 * base constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class PrecoProdutoRelatorioDAL : DbRepository<PrecoProdutoRelatorio, DataRecords.PrecoProdutoRelatorioDR>
    {
        public PrecoProdutoRelatorioDAL()
            : base()
        {
        }
    }
}
