/*
 * Declares a repository for RelMovimentoPorProduto with RelMovimentoPorProdutoDR; querying and
 * mapping are all inherited from DbRepository.
 */
using Entity.Reports;
using System.Data.SqlClient;
using Util;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class RelMovimentoPorProdutoDAL : DbRepository<RelMovimentoPorProduto, RelMovimentoPorProdutoDR>
    {
    }
}
