/*
 * Gives IMovimento_Delivery_Status the generic Repository operations for Movimento_Delivery_Status
 * entities.
 */
using System.Linq.Expressions;
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Movimento_Delivery_StatusRepository : Repository<Entity.Movimento_Delivery_Status>, IMovimento_Delivery_Status { }
}
