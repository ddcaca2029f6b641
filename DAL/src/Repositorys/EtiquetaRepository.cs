/*
 * Repository for Etiqueta, with only the inherited Repository<Etiqueta> members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class EtiquetaRepository : Repository<Etiqueta>, IEtiqueta
    {
    
    }
}
