/*
 * Repository contract for Carga_Tributaria, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface ICarga_Tributaria : IRepository<Entity.Carga_Tributaria> { }
}
