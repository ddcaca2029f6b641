/*
 * Repository for Entity.Cidades, exposed through ICidades, with only the generic behaviour.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class CidadesRepository : Repository<Entity.Cidades>, ICidades { }
}
