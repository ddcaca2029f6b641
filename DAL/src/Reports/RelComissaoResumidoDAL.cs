/*
 * Closes DbRepository over RelComissaoResumido; the constructor only calls the base constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;


namespace DAL.Reports
{
    public class RelComissaoResumidoDAL : DALCore.Databases.DbRepository<RelComissaoResumido, DataRecords.Reports.RelComissaoResumidoDR>
    {
        public RelComissaoResumidoDAL() : base()
        {
        }
    }
}
