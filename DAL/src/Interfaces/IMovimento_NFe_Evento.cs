/*
 * Repository contract for Movimento_NFe_Evento, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento_NFe_Evento : IRepository<Entity.Movimento_NFe_Evento> { }
}
