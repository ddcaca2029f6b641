/*
 * Repository contract over NFe_WebService entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface INFe_WebServices : IRepository<Entity.NFe_WebService> { }
}
