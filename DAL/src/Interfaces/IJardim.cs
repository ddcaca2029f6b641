/*
 * Repository contract for Entity.Jardim, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IJardim : IRepository<Entity.Jardim> { }
}
