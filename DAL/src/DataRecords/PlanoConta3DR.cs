/*
 * Typed record mapper that adds nothing of its own to its DALCore base.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    public class PlanoConta3DR : DALCore.DataRecords.PlanoConta3CoreDR
    {
        public PlanoConta3DR() : base()
        {
        }
    }
}
