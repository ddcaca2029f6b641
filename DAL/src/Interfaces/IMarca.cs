/*
 * Repository contract for Entity.Marca, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IMarca : IRepository<Entity.Marca> { }
}
