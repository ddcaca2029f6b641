using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    /// <summary>
    /// Nozzles of the fuel channels rely entirely on the generic repository.
    /// </summary>
    public class Canal_Abastecimento_BicoRepository : Repository<Canal_Abastecimento_Bico>, ICanal_Abastecimento_Bico
    {
    }
}
