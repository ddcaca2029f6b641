using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to the core record, so mapping and SQL come from Produto_ComissaoCoreDR.
    /// </summary>
    public class Produto_ComissaoDR : DALCore.DataRecords.Produto_ComissaoCoreDR
    {
        public Produto_ComissaoDR() : base()
        {
        }
    }
}
