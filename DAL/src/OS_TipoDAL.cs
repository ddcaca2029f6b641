/*
 * Declares the OS_Tipo repository; every member comes from DbRepository, mapped through OS_TipoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class OS_TipoDAL : DbRepository<OS_Tipo, OS_TipoDR>
    {
    }
}
