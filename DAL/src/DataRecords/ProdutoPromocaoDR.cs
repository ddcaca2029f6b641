using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to the core record, so mapping and SQL come from ProdutoPromocaoCoreDR.
    /// </summary>
    public class ProdutoPromocaoDR : DALCore.DataRecords.ProdutoPromocaoCoreDR
    {
        public ProdutoPromocaoDR() : base()
        {
        }
    }
}
