/*
 * Closes DbRepository over RelVendaProdutoAbc; its empty constructor only calls the base
 * constructor.
 */
using System.Data.SqlClient;
using Entity.Reports;

namespace DAL.Reports
{
    public class RelVendaProdutoAbcDAL : DALCore.Databases.DbRepository<Entity.Reports.RelVendaProdutoAbc, DataRecords.Reports.RelVendaProdutoAbcDR>
    {
        public RelVendaProdutoAbcDAL() : base()
        {
        }
    }
}
