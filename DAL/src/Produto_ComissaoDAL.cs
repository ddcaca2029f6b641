/*
 * Declares a repository for Produto_Comissao with Produto_ComissaoDR; all querying comes from
 * DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class Produto_ComissaoDAL : DbRepository<Produto_Comissao, Produto_ComissaoDR>
    {
    }
}
