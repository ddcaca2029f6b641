/*
 * Repository contract for Entity.CEST, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ICEST : IRepository<Entity.CEST> { }
}
