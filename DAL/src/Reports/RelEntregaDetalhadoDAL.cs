/*
 * Closes DbRepository over Rel_Entregas_Detalhado; the constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelEntregaDetalhadoDAL : DALCore.Databases.DbRepository<Entity.Reports.Rel_Entregas_Detalhado, DataRecords.RelEntregaDetalhadoDR>
    {
        public RelEntregaDetalhadoDAL() : base()
        {
        }
    }
}
