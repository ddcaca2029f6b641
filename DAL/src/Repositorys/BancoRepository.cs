/*
 * Repository for Entity.Banco, exposed through IBanco, with only the generic behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class BancoRepository : Repository<Entity.Banco>, IBanco { }
}
