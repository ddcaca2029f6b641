/*
 * Repository for Cli_For_Contato records; it adds nothing to what DbRepository already provides.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using Entity;
using DAL.DataRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlOrderBy;

namespace DAL
{
    public class Cli_For_ContatoDAL : DbRepository<Cli_For_Contato, Cli_For_ContatoDR>
    {
    }
}
