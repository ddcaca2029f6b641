/*
 * Caixa repository: a DbRepository paired with CaixaDR, adding no members of its own.
 */
using DAL.DataRecords;
using DALCore.Databases;
using System.Data.SqlClient;
using Util;

namespace DAL
{
    public class CaixaDAL : DbRepository<Entity.Caixa, CaixaDR>
    {
    }
}
