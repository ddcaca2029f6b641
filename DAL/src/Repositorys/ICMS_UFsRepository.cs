/*
 * Binds the generic repository to ICMS_UFs entities through IICMS_UFs.
 */
namespace DAL.Repositorys
{
    public class ICMS_UFsRepository : Repository<Entity.ICMS_UFs>, Interfaces.IICMS_UFs
    { 
    }
}
