/*
 * Closes DbRepository over RelComissoesPorCliente; the empty constructor merely calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelComissoesPorClienteDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissoesPorCliente, DataRecords.Reports.RelComissoesPorClienteDR>
    {
        public RelComissoesPorClienteDAL() : base()
        {
        }
    }
}
