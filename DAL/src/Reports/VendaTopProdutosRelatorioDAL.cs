/*
 * Closes DbRepository over VendaTopProdutosRelatorio with VendaTopProdutosRelatorioDR; the
 * constructor only chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;

namespace DAL.Reports
{
    public class VendaTopProdutosRelatorioDAL : DALCore.Databases.DbRepository<VendaTopProdutosRelatorio, DataRecords.VendaTopProdutosRelatorioDR>
    {
        public VendaTopProdutosRelatorioDAL() : base()
        {
        }
    }
}
