/*
 * Repository contract for Subclasse_Foto with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ISubclasse_Foto : IRepository<Entity.Subclasse_Foto> { }
}
