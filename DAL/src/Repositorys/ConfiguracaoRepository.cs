using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IConfiguracao
    /// </summary>
    public class ConfiguracaoRepository : Repository<Entity.Configuracao>, IConfiguracao
    {
    }
}
