/*
 * Closes DbRepository over RelVendasPorFormaPagamento; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelVendasPorFormaPagamentoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendasPorFormaPagamento, DataRecords.Reports.RelVendasPorFormaPagamentoDR>
    {
        public RelVendasPorFormaPagamentoDAL() : base()
        {
        }
    }
}
