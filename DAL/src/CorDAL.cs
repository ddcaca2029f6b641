/*
 * Repository for Cor records; all data access comes from the DbRepository base.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using Entity;
using DAL.DataRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlOrderBy;

namespace DAL
{
    public class CorDAL : DbRepository<Cor, CorDR>
    {
    }
}
