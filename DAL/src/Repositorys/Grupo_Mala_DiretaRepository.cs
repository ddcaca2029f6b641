/*
 * Binds the generic repository to Grupo_Mala_Direta entities through IGrupo_Mala_Direta.
 */
namespace DAL.Repositorys
{
    public class Grupo_Mala_DiretaRepository : Repository<Entity.Grupo_Mala_Direta>, Interfaces.IGrupo_Mala_Direta
    { 
    }
}
