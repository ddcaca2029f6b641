/*
 * Repository contract for ProdutoComposicao, adding listByJoinProd, which takes a predicate and
 * returns an IQueryable of the same entity.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IProdutoComposicao : IRepository<Entity.ProdutoComposicao> {
        IQueryable<ProdutoComposicao> listByJoinProd(Expression<Func<ProdutoComposicao, bool>> expression);
    }
}
