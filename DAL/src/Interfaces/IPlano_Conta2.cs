/*
 * Repository contract over PlanoConta2 entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IPlano_Conta2 : IRepository<PlanoConta2> { }
}
