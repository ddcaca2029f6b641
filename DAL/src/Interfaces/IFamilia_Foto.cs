/*
 * Repository contract for Familia_Foto, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFamilia_Foto : IRepository<Familia_Foto> { }
}
