/*
 * Declares the Ncm repository; every member comes from DbRepository, mapped through NcmDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class NcmDAL : DbRepository<Ncm, NcmDR>
    {
    }
}
