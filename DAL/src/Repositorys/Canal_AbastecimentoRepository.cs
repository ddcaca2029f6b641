using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    /// <summary>
    /// Fuel channels rely entirely on the generic repository.
    /// </summary>
    public class Canal_AbastecimentoRepository : Repository<Canal_Abastecimento>, ICanal_Abastecimento
    {
    }
}
