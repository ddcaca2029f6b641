using System;
using DAL.Interfaces;
using Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data;

namespace DAL.Repositorys
{
    public class Estoque_AtualRepository : Repository<Estoque_Atual>, IEstoque_Atual
    {
        public IQueryable<ProdutoWrapper> listByContagem(Expression<Func<ProdutoWrapper, Boolean>> expression)
        {
            // A fresh context is created per call and the returned query stays bound to it.
            Context = new dbEntities();
            // Left join: every product yields a row, with Estoque null when it has no
            // Estoque_Atual entry, so the filter must allow for a null Estoque.
            return Context.Produto
                         .GroupJoin(Context.Estoque_Atual,
                            p => p.Codigo,
                            e => e.Produto,
                            (p, ep) => new { p, ep })
                          .SelectMany(x => x.ep.DefaultIfEmpty(),
                            (x, pe) => new ProdutoWrapper()
                            {
                                Produto = x.p,
                                Estoque = pe,
                            }).Where(expression);



        }
    }
}
