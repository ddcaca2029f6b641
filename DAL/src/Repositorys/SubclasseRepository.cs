/*
 * Gives ISubclasse the generic Repository operations for Subclasse entities, unchanged.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class SubclasseRepository : Repository<Entity.Subclasse>, ISubclasse { }
}
