/*
 * Closes DbRepository over RelComissoesPorVenda; the constructor only chains to the base.
 */
using System.Data.SqlClient;


namespace DAL.Reports
{
    public class RelComissoesPorVendaDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissoesPorVenda, DataRecords.Reports.RelComissoesPorVendaDR>
    {
        public RelComissoesPorVendaDAL() : base()
        {
        }
    }
}
