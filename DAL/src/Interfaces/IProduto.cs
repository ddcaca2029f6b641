/*
 * Repository contract for Produto that adds two queries, listOnlyProduto and
 * getByCodigoFornecedor; both take a ProdutoWrapper predicate and return ProdutoWrapper rows
 * rather than Produto entities.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IProduto : IRepository<Entity.Produto> {
        IQueryable<ProdutoWrapper> listOnlyProduto(Expression<Func<ProdutoWrapper, bool>> expression);
        IQueryable<ProdutoWrapper> getByCodigoFornecedor(Expression<Func<ProdutoWrapper, bool>> expression);
    }
}
