/*
 * Repository for Budget records; all behaviour comes from the generic base.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class BudgetDAL: DbRepository<Budget, BudgetDR>
    {
    }
}
