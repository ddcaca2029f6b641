/*
 * Declares the OS_Situacao repository; every member comes from DbRepository, mapped through
 * OS_SituacaoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class OS_SituacaoDAL : DbRepository<OS_Situacao, OS_SituacaoDR>
    {
    }
}
