/*
 * Gives INFe_WebServices the generic Repository operations for NFe_WebService entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class NFe_WebServiceRepository : Repository<Entity.NFe_WebService>, INFe_WebServices { }
}
