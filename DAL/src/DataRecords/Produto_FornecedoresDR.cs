using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to the core record, so mapping and SQL come from Produto_FornecedoresCoreDR.
    /// </summary>
    public class Produto_FornecedoresDR : DALCore.DataRecords.Produto_FornecedoresCoreDR
    {
        public Produto_FornecedoresDR() : base()
        {
        }
    }
}
