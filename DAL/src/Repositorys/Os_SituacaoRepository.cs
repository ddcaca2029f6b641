/*
 * Repository for Entity.OS_Situacao, exposed through IOs_Situacao, with only the generic
 * behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Os_SituacaoRepository : Repository<Entity.OS_Situacao>, IOs_Situacao { }
}
