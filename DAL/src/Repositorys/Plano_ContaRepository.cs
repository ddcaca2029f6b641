/*
 * Gives IPlano_Conta the generic Repository operations over the PlanoConta1 entity.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Plano_ContaRepository : Repository<PlanoConta1>, IPlano_Conta { }
}
