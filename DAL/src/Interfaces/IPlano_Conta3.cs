/*
 * Repository contract over PlanoConta3 entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IPlano_Conta3 : IRepository<PlanoConta3> { }
}
