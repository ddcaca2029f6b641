/*
 * Declares a repository for Transferencia_Produto with Transferencia_ProdutoDR; all querying and
 * mapping are inherited from DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class Transferencia_ProdutoDAL : DbRepository<Transferencia_Produto, Transferencia_ProdutoDR>
    {
    }
}
