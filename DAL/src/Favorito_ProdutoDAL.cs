/*
 * Declares a repository for Favorito_Produto, pairing it with Favorito_ProdutoDR and adding no
 * members.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class Favorito_ProdutoDAL : DbRepository<Favorito_Produto, Favorito_ProdutoDR>
    {
    }
}
