/*
 * Declares a repository for RelMovimentoPorProdutoResumido that adds no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;

namespace DAL
{
    public class RelMovimentoPorProdutoResumidoDAL : DbRepository<RelMovimentoPorProdutoResumido, RelMovimentoPorProdutoResumidoDR>
    {
    }
}
