using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IConta_Corrente
    /// </summary>
    public class Conta_CorrenteRepository : Repository<Entity.ContaBancaria>, IConta_Corrente
    {
    }
}
