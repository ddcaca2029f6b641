/*
 * Repository for Movimento_OS records; all behaviour comes from the generic base.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class Movimento_OSDAL: DbRepository<Movimento_OS, Movimento_OSDR>
    {
    }
}
