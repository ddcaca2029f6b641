/*
 * Repository contract for Canal_Abastecimento, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ICanal_Abastecimento : IRepository<Canal_Abastecimento> { }
}
