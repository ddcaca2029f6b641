/*
 * Repository contract over OS_Tipo entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IOs_Tipo : IRepository<Entity.OS_Tipo> { }
}
