/*
 * Closes DbRepository over ProdutoPromocaoRelatorio; the constructor only forwards to the
 * parameterless base constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class ProdutoPromocaoRelatorioDAL : DALCore.Databases.DbRepository<Entity.Reports.ProdutoPromocaoRelatorio, DataRecords.Reports.ProdutoPromocaoRelatorioDR>
    {
        public ProdutoPromocaoRelatorioDAL() : base()
        {
        }
    }
}
