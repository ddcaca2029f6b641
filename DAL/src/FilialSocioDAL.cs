/*
 * Repository for Entity.FilialSocio records; all behaviour comes from the generic base.
 */
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class FilialSocioDAL: DbRepository<Entity.FilialSocio, FilialSocioDR>
    {
    }
}
