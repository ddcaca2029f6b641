/*
 * Repository contract for Canal_Abastecimento_Bico, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ICanal_Abastecimento_Bico : IRepository<Canal_Abastecimento_Bico> { }
}
