/*
 * Repository contract for Classificacao_Mercadologica that adds listByJoin, which takes a
 * predicate expression and returns an IQueryable of the same entity.
 */
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IClassificacao_Mercadologica : IRepository<Entity.Classificacao_Mercadologica> {
        IQueryable<Entity.Classificacao_Mercadologica> listByJoin(Expression<System.Func<Entity.Classificacao_Mercadologica, bool>> expression);
    }
}
