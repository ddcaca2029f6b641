/*
 * Repository for Foto records; all behaviour comes from the generic base.
 */
using DALCore.Databases;
using DAL.DataRecords;
using Entity;

namespace DAL
{
    public class FotoDAL: DbRepository<Foto, FotoDR>
    {
    }
}
