/*
 * Closes DbRepository over VendaDiaSemanaRelatorio using RelVendasDiaSemanaDR; the constructor
 * only calls the base.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelVendasDiaSemanaDAL : DALCore.Databases.DbRepository<Entity.Reports.VendaDiaSemanaRelatorio, DataRecords.RelVendasDiaSemanaDR>
    {
        public RelVendasDiaSemanaDAL() : base()
        {
        }
    }
}
