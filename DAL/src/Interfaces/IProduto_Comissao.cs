/*
 * Repository contract for Produto_Comissao, adding a list query filtered by an expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IProduto_Comissao : IRepository<Entity.Produto_Comissao> {
        IQueryable<Produto_Comissao> list(Expression<Func<Produto_Comissao, bool>> expression);
    }
}
