/*
 * Closes DbRepository over RelVendaPorClienteProdutoMovimento with its record type; the
 * constructor only chains to the base.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelVendaPorClienteProdutoMovimentoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendaPorClienteProdutoMovimento, DataRecords.Reports.RelVendaPorClienteProdutoMovimentoDR>
    {
        public RelVendaPorClienteProdutoMovimentoDAL() : base()
        {
        }
    }
}
