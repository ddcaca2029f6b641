/*
 * Declares a repository for PlanoConta3 with PlanoConta3DR and adds no members.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class PlanoConta3DAL : DbRepository<PlanoConta3, PlanoConta3DR>
    {
    }
}
