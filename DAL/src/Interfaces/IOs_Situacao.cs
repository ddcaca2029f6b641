/*
 * Repository contract over OS_Situacao entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IOs_Situacao : IRepository<Entity.OS_Situacao> { }
}
