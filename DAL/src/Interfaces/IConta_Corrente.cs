/*
 * Repository contract over ContaBancaria entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IConta_Corrente : IRepository<Entity.ContaBancaria> { }
}
