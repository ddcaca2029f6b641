/*
 * Repository contract for Entity.ICMS_UFs, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IICMS_UFs : IRepository<Entity.ICMS_UFs> { }
}
