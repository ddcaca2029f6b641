/*
 * Closes DbRepository over AlteracaoPrecoProdutoRelatorio and its record type; the explicit
 * constructor only chains to the base parameterless constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;

namespace DAL.Reports
{
    public class AlteracaoPrecoProdutoRelatorioDAL : DbRepository<AlteracaoPrecoProdutoRelatorio, DataRecords.AlteracaoPrecoProdutoRelatorioDR>
    {
        public AlteracaoPrecoProdutoRelatorioDAL()
            : base()
        {
        }
    }
}
