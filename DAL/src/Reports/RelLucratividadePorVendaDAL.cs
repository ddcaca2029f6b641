/*
 * Closes DbRepository over RelLucratividadePorVenda; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelLucratividadePorVendaDAL : DALCore.Databases.DbRepository<Entity.Reports.RelLucratividadePorVenda, DataRecords.Reports.RelLucratividadePorVendaDR>
    {
        public RelLucratividadePorVendaDAL() : base()
        {
        }
    }
}
