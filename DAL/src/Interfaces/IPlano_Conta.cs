/*
 * Repository contract over PlanoConta1 entities, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IPlano_Conta : IRepository<PlanoConta1> { }
}
