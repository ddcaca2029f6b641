/*
 * Declares the repository for PlanoConta1 entities; every member comes from DbRepository, mapped
 * through PlanoContaDR.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class PlanoContaDAL : DbRepository<PlanoConta1, PlanoContaDR>
    {
    }
}
