/*
 * Repository contract over ContaBancariaMov entities, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IConta_Corrente_Mov : IRepository<Entity.ContaBancariaMov> { }
}
