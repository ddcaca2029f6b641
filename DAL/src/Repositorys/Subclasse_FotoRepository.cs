/*
 * Gives ISubclasse_Foto the generic Repository operations for Subclasse_Foto entities.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Subclasse_FotoRepository : Repository<Entity.Subclasse_Foto>, ISubclasse_Foto { }
}
