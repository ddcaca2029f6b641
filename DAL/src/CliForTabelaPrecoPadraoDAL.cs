/*
 * Repository for CliForTabelaPrecoPadrao records, with every operation inherited from
 * DbRepository.
 */
using DALCore.Databases;
using Entity;
using DAL.DataRecords;

namespace DAL
{
    public class CliForTabelaPrecoPadraoDAL : DbRepository<CliForTabelaPrecoPadrao, CliForTabelaPrecoPadraoDR>
    {
    }
}
