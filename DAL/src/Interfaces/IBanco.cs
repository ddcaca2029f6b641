/*
 * Repository contract for Entity.Banco, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IBanco : IRepository<Entity.Banco> { }
}
