using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to the core record, so mapping and SQL come from ProdutoValidadeCoreDR.
    /// </summary>
    public class ProdutoValidadeDR : DALCore.DataRecords.ProdutoValidadeCoreDR
    {
        public ProdutoValidadeDR() : base()
        {
        }
    }
}
