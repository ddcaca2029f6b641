/*
 * Gives IMovimento_TEF the generic Repository operations for Movimento_TEF entities.
 */
using System.Linq.Expressions;
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Movimento_TEFRepository : Repository<Entity.Movimento_TEF>, IMovimento_TEF { }
}
