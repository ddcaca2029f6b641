/*
 * Repository contract for Entity.Email_Log, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IEmail_Log : IRepository<Entity.Email_Log> { }
}
