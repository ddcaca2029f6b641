/*
 * Repository contract for Entity.Delivery, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IDelivery : IRepository<Entity.Delivery> { }
}
