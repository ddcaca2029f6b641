/*
 * Repository for Entity.CEST, exposed through ICEST, with only the generic behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class CESTRepository : Repository<Entity.CEST>, ICEST { }
}
