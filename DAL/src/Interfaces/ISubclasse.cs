/*
 * Repository contract for Subclasse with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ISubclasse : IRepository<Entity.Subclasse> { }
}
