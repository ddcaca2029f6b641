/*
 * Repository contract for Entity.Operacao, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IOperacao : IRepository<Entity.Operacao> { }
}
