/*
 * Adds a list query that loads every Produto_Comissao row into memory before filtering it.
 */
using DAL.Interfaces;
using System;
using System.Linq;
using Entity;
using System.Linq.Expressions;

namespace DAL.Repositorys {
    public class Produto_ComissaoRepository : Repository<Entity.Produto_Comissao>, IProduto_Comissao {
        public IQueryable<Produto_Comissao> list(Expression<Func<Produto_Comissao, bool>> expression) {
            Context = new dbEntities();

            // AsQueryable over the loaded rows makes Where run the expression in process, so it
            // may call any .NET method.
            var produtos = Context.Produto_Comissao.AsEnumerable().Select(p => p).AsQueryable();
            return produtos.Where(expression);
        }
    }
}
