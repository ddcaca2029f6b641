/*
 * Repository contract for Fuel_Abastecimento_Online, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFuel_Abastecimento_Online : IRepository<Fuel_Abastecimento_Online> { }
}
