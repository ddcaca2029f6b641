using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface ICli_For_Grupo_Mala_Direta
    /// </summary>
    public class Cli_For_Grupo_Mala_DiretaRepository : Repository<Entity.Cli_For_Grupo_Mala_Direta>, ICli_For_Grupo_Mala_Direta
    {
    }
}
