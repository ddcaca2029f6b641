/*
 * Repository contract for Entity.Keys, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IKeys : IRepository<Entity.Keys> { }
}
