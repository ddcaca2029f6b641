/*
 * Declares a repository for Movimento_TEF with Movimento_TEFDR and adds no members.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class Movimento_TEFDAL : DbRepository<Movimento_TEF, Movimento_TEFDR>
    {
    }
}
