/*
 * Binds the generic repository to Marca entities through IMarca.
 */
namespace DAL.Repositorys
{
    public class MarcaRepository : Repository<Entity.Marca>, Interfaces.IMarca
    { 
    }
}
