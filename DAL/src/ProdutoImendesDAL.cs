/*
 * Declares a repository for ProdutoImendes with ProdutoImendesDR; all behaviour comes from
 * DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;
using DALCore.Interfaces;
using Util.Extensions;

namespace DAL
{
    public class ProdutoImendesDAL : DbRepository<ProdutoImendes, ProdutoImendesDR>
    {
    }
}
