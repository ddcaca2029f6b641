/*
 * Repository contract for Financeiro_Caixa_Link, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFinanceiro_Caixa_Link : IRepository<Financeiro_Caixa_Link> { }
}
