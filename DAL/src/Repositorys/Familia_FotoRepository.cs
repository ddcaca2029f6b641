/*
 * Repository for Familia_Foto, with only the inherited generic repository members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Familia_FotoRepository : Repository<Familia_Foto>, IFamilia_Foto
    {

    }
}
