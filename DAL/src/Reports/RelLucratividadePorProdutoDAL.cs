/*
 * Closes DbRepository over RelLucratividadePorProduto; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelLucratividadePorProdutoDAL : DALCore.Databases.DbRepository<Entity.Reports.RelLucratividadePorProduto, DataRecords.Reports.RelLucratividadePorProdutoDR>
    {
        public RelLucratividadePorProdutoDAL() : base()
        {
        }
    }
}
