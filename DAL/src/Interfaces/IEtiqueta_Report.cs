/*
 * Repository contract over EtiquetaReport entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IEtiqueta_Report : IRepository<EtiquetaReport> { }
}
