/*
 * Gives IKeys the generic Repository operations for Keys entities, unchanged.
 */
using Entity;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class KeysRepository : Repository<Entity.Keys>, IKeys { }
}
