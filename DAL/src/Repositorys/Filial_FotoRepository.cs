/*
 * Repository for Filial_Foto, with only the inherited generic repository members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Filial_FotoRepository : Repository<Filial_Foto>, IFilial_Foto
    {
        
    }
}
