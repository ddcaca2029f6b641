/*
 * Closes DbRepository over RelProdutosComprar; the constructor only calls the base constructor.
 */
using System.Data.SqlClient;

namespace DAL.Reports
{
    public class RelProdutoComprarDAL : DALCore.Databases.DbRepository<Entity.Reports.RelProdutosComprar, DataRecords.Reports.RelProdutoComprarDR>
    {
        public RelProdutoComprarDAL() : base()
        {
        }
    }
}
