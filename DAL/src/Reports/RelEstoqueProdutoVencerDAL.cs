/*
 * Closes DbRepository over RelEstoqueProdutoVencer; its empty constructor just calls the base
 * constructor.
 */
using System.Data.SqlClient;


namespace DAL.Reports
{
    public class RelEstoqueProdutoVencerDAL : DALCore.Databases.DbRepository<Entity.Reports.RelEstoqueProdutoVencer, DataRecords.Reports.RelEstoqueProdutoVencerDR>
    {
        public RelEstoqueProdutoVencerDAL() : base()
        {
        }
    }
}
