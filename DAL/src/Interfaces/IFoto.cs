/*
 * Repository contract for Entity.Foto, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFoto : IRepository<Entity.Foto> { }
}
