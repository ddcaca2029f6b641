/*
 * Repository contract over FormaPagamento entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IForma_Pagamento : IRepository<FormaPagamento> { }
}
