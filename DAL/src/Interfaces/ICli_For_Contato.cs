/*
 * Repository contract for Cli_For_Contato, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ICli_For_Contato : IRepository<Entity.Cli_For_Contato> { }
}
