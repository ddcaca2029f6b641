/*
 * Repository for RelOsPorCliente report rows that relies wholly on inherited DbRepository
 * behaviour.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity.Reports;

namespace DAL
{
    public class RelOsPorClienteDAL : DbRepository<RelOsPorCliente, RelOsPorClienteDR>
    {
    }
}
