/*
 * Repository for Entity.Carga_Tributaria, exposed through ICarga_Tributaria, with only the generic
 * behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Carga_TributariaRepository : Repository<Entity.Carga_Tributaria>, ICarga_Tributaria { }
}
