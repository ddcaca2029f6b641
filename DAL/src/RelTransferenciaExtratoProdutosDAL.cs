/*
 * Repository for RelTransferenciaExtratoProdutos report rows; every query comes from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;
using System.Data.SqlClient;

namespace DAL
{
    public class RelTransferenciaExtratoProdutosDAL : DbRepository<RelTransferenciaExtratoProdutos, RelTransferenciaExtratoProdutosDR>
    {
    }
}
