/*
 * Repository contract for Movimento_Delivery_Status, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento_Delivery_Status : IRepository<Entity.Movimento_Delivery_Status> { }
}
