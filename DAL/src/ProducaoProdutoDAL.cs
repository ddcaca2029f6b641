/*
 * Declares a repository for ProducaoProduto with ProducaoProdutoDR and adds no members.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class ProducaoProdutoDAL : DbRepository<ProducaoProduto, ProducaoProdutoDR>
    {
    }
}
