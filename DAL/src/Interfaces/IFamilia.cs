/*
 * Repository contract for Familia, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFamilia : IRepository<Familia> { }
}
