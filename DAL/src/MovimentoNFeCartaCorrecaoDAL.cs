/*
 * Declares a repository for MovimentoNFeCartaCorrecao, pairing it with its DR and adding no
 * members.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class MovimentoNFeCartaCorrecaoDAL : DbRepository<MovimentoNFeCartaCorrecao, MovimentoNFeCartaCorrecaoDR>
    {
    }
}
