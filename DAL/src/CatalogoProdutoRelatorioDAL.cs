/*
 * Declares a repository for CatalogoProdutoRelatorio rows, using only the inherited DbRepository
 * behaviour.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using Entity.Reports;

namespace DAL
{
    public class CatalogoProdutoRelatorioDAL : DbRepository<CatalogoProdutoRelatorio, CatalogoProdutoRelatorioDR>
    {
    }
}
