/*
 * Repository contract for Entity.Grupo_Foto, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IGrupo_Foto : IRepository<Entity.Grupo_Foto> { }
}
