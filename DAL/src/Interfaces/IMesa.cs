/*
 * Repository contract for Entity.Mesa, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IMesa : IRepository<Entity.Mesa> { }
}
