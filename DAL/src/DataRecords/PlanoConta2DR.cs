/*
 * Typed record mapper that adds nothing of its own to its DALCore base.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class PlanoConta2DR : DALCore.DataRecords.PlanoConta2CoreDR
    {
        public PlanoConta2DR() : base()
        {
        }
    }
}
