/*
 * Declares a repository for RelDesempenhoDeCompras that adds no members to DbRepository.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using DAL.DataRecords;
using Entity.Reports;

namespace DAL
{
    public class RelDesempenhoDeComprasDAL : DbRepository<RelDesempenhoDeCompras, RelDesempenhoDeComprasDR>
    {
        
    }
}
