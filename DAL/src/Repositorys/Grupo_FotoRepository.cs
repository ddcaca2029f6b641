/*
 * Binds the generic repository to Grupo_Foto entities through IGrupo_Foto.
 */
namespace DAL.Repositorys
{
    public class Grupo_FotoRepository : Repository<Entity.Grupo_Foto>, Interfaces.IGrupo_Foto
    { 
    }
}
