using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IDelivery
    /// </summary>
    public class DeliveryRepository : Repository<Entity.Delivery>, IDelivery
    {
        /// <summary>
        /// Public field of the context type; nothing in this class assigns it.
        /// </summary>
        public dbEntities Context;
    }
}
