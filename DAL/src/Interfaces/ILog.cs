/*
 * Repository contract for Entity.Log, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ILog : IRepository<Entity.Log> { }
}
