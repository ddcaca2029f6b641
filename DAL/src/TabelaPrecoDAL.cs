/*
 * Repository for TabelaPreco records; every query is inherited from DbRepository.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class TabelaPrecoDAL: DbRepository<TabelaPreco, TabelaPrecoDR>
    {
    }
}
