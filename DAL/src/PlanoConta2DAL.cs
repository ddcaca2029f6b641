/*
 * Declares a repository for PlanoConta2 with PlanoConta2DR and adds no members.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class PlanoConta2DAL : DbRepository<PlanoConta2, PlanoConta2DR>
    {
    }
}
