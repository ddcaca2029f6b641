/*
 * Repository contract for Entity.Post, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IPost : IRepository<Entity.Post> { }
}
