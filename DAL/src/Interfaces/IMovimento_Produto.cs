/*
 * Repository contract for Movimento_Produto. It adds per-entity updates, of which only
 * upLiberarMovimento takes the caller's UnitOfWork, plus getLastCompra and the int-returning
 * getSequenciaUltimaCompra, both keyed by a codigo string, and a Movimento_ProdutoWrapper query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DAL.Repositorys;
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento_Produto : IRepository<Movimento_Produto> {
        void upEfetivacaoBridge(Entity.Movimento_Produto selObj);
        Movimento_Produto getLastCompra(string codigo);
        int getSequenciaUltimaCompra(string codigo);
        IQueryable<Movimento_ProdutoWrapper> listByJoinProduto_Movimento(Expression<System.Func<Movimento_ProdutoWrapper, bool>> expression);
        void upLiberarMovimento(Entity.Movimento_Produto selObj, UnitOfWork unitOfWork);
    }
}
