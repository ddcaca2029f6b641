/*
 * Repository contract for Entity.Movimento_Mesa, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IMovimento_Mesa : IRepository<Entity.Movimento_Mesa> { }
}
