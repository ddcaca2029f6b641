/*
 * Repository contract for PDV, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IPDV : IRepository<PDV> { }
}
