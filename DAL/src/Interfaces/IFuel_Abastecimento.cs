/*
 * Repository contract for Fuel_Abastecimento, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFuel_Abastecimento : IRepository<Fuel_Abastecimento> { }
}
