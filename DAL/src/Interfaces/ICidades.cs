/*
 * Repository contract for Entity.Cidades, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ICidades : IRepository<Entity.Cidades> { }
}
