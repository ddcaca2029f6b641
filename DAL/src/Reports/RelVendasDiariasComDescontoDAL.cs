/*
 * Closes DbRepository over RelVendasDiariasComDesconto and its record type; the constructor only
 * chains to the base.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelVendasDiariasComDescontoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendasDiariasComDesconto, DataRecords.RelVendasDiariasComDescontoDR>
    {
        public RelVendasDiariasComDescontoDAL() : base()
        {
        }
    }
}
