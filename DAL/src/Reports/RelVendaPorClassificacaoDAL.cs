/*
 * Closes DbRepository over RelVendaPorClassificacao; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelVendaPorClassificacaoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendaPorClassificacao, DataRecords.Reports.RelVendaPorClassificacaoDR>
    {
        public RelVendaPorClassificacaoDAL() : base()
        {
        }
    }
}
