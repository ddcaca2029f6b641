/*
 * Repository contract for Entity.Grupo, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IGrupo : IRepository<Entity.Grupo> { }
}
