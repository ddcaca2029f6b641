/*
 * Repository contract for Cli_For_Grupo_Mala_Direta, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ICli_For_Grupo_Mala_Direta : IRepository<Entity.Cli_For_Grupo_Mala_Direta> { }
}
