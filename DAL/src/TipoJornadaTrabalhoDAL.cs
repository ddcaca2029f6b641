/*
 * Declares a repository for TipoJornadaTrabalho with TipoJornadaTrabalhoDR and adds no members.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class TipoJornadaTrabalhoDAL : DbRepository<TipoJornadaTrabalho, TipoJornadaTrabalhoDR>
    {
    }
}
