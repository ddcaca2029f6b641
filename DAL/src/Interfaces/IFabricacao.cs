/*
 * Repository contract over Producao, adding listByJoinProd, which takes a Producao predicate and
 * returns an IQueryable.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IFabricacao : IRepository<Producao> {
        IQueryable<Producao> listByJoinProd(Expression<Func<Producao, Boolean>> expression);
    }
}
