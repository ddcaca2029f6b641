using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IConta_Corrente_Mov
    /// </summary>
    public class Conta_Corrente_MovRepository : Repository<Entity.ContaBancariaMov>, IConta_Corrente_Mov
    {
    }
}
