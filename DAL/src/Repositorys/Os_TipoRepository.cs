/*
 * Repository for Entity.OS_Tipo, exposed through IOs_Tipo, with only the generic behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Os_TipoRepository : Repository<Entity.OS_Tipo>, IOs_Tipo { }
}
