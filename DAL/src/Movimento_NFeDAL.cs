/*
 * Declares a repository over Movimento_NFe and Movimento_NFeDR; it adds no members.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util;

namespace DAL
{
    public class Movimento_NFeDAL : DbRepository<Movimento_NFe, Movimento_NFeDR>
    {
    }
}
