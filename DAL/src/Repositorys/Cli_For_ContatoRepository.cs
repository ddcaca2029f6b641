using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface ICli_For_Contato
    /// </summary>
    public class Cli_For_ContatoRepository : Repository<Entity.Cli_For_Contato>, ICli_For_Contato
    {
    }
}
