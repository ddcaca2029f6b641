/*
 * Gives IPlano_Conta3 the generic Repository operations over the PlanoConta3 entity.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Plano_Conta3Repository : Repository<PlanoConta3>, IPlano_Conta3 { }
}
