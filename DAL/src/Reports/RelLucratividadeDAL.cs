/*
 * Closes DbRepository over RelLucratividade and its record type; the constructor only chains to
 * the base.
 */
using System.Data.SqlClient;
using Entity.Reports;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class RelLucratividadeDAL : DbRepository<RelLucratividade, DataRecords.Reports.RelLucratividadeDR>
    {
        public RelLucratividadeDAL()
            : base()
        {
        }
    }
}
