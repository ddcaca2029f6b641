/*
 * Declares a repository for ProdutoCodigoAdicional and relies entirely on inherited DbRepository
 * members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util;

namespace DAL
{
    public class ProdutoCodigoAdicionalDAL : DbRepository<ProdutoCodigoAdicional, ProdutoCodigoAdicionalDR>
    {
    }
}
