/*
 * Declares the Permissao repository; every member comes from DbRepository, mapped through
 * PermissaoDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class PermissaoDAL : DbRepository<Permissao, PermissaoDR>
    {
    }
}
