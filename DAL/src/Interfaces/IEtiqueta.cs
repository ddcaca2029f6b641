/*
 * Repository contract for Etiqueta, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IEtiqueta : IRepository<Etiqueta> { }
}
