/*
 * Repository contract for Grupo_Mala_Direta, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IGrupo_Mala_Direta : IRepository<Entity.Grupo_Mala_Direta> { }
}
