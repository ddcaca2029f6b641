/*
 * Repository contract for Entity.Movimento_TEF, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IMovimento_TEF : IRepository<Entity.Movimento_TEF> { }
}
