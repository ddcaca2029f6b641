/*
 * Gives IPlano_Conta2 the generic Repository operations over the PlanoConta2 entity.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Plano_Conta2Repository : Repository<PlanoConta2>, IPlano_Conta2 { }
}
