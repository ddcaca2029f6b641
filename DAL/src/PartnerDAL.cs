/*
 * Declares the Partner repository; every member comes from DbRepository, mapped through PartnerDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class PartnerDAL : DbRepository<Partner, PartnerDR>
    {
    }
}
