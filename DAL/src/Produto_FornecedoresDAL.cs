/*
 * Declares a repository for Produto_Fornecedores with Produto_FornecedoresDR; every member is
 * inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;
using DALCore.Interfaces;
using Util.Extensions;

namespace DAL
{
    public class Produto_FornecedoresDAL : DbRepository<Produto_Fornecedores, Produto_FornecedoresDR>
    {
    }
}
