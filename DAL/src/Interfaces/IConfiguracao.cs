/*
 * Repository contract for Entity.Configuracao, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IConfiguracao : IRepository<Entity.Configuracao> { }
}
