/*
 * Closes DbRepository over RelComissoesPorProduto; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelComissoesPorProdutoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelComissoesPorProduto, DataRecords.Reports.RelComissoesPorProdutoDR>
    {
        public RelComissoesPorProdutoDAL() : base()
        {
        }
    }
}
