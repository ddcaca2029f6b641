/*
 * Gives ILog the generic Repository operations for Log entities, adding nothing.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class LogRepository : Repository<Entity.Log>, ILog { }
}
