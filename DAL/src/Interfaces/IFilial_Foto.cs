/*
 * Repository contract for Filial_Foto, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFilial_Foto : IRepository<Filial_Foto> { }
}
