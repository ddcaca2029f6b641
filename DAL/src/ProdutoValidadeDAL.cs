/*
 * Declares a repository for ProdutoValidade with ProdutoValidadeDR and adds no members.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util;

namespace DAL
{
    public class ProdutoValidadeDAL : DbRepository<ProdutoValidade, ProdutoValidadeDR>
    {
    }
}
