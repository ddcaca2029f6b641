/*
 * Closes DbRepository over RelRankingLucratividade and its record type; the constructor does
 * nothing but chain to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelRankingLucratividadeDAL : DbRepository<RelRankingLucratividade, DataRecords.Reports.RelRankingLucratividadeDR>
    {
        public RelRankingLucratividadeDAL()
            : base()
        {
        }
    }
}
