using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL.DataRecords
{
    /// <summary>
    /// Adds nothing to the core record, so mapping and SQL come from ProducaoProdutoCoreDR.
    /// </summary>
    public class ProducaoProdutoDR : DALCore.DataRecords.ProducaoProdutoCoreDR
    {
        public ProducaoProdutoDR() : base()
        {
        }
    }
}
