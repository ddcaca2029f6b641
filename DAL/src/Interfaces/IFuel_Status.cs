/*
 * Repository contract for Fuel_Status, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFuel_Status : IRepository<Fuel_Status> { }
}
