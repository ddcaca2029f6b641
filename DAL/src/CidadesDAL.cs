/*
 * Cidades repository: a DbRepository paired with CidadesDR, adding no members of its own.
 */
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class CidadesDAL : DbRepository<Entity.Cidades, CidadesDR>
    {
    }
}
