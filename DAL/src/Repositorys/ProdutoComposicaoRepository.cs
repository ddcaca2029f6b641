/*
 * Loads all composition rows and all products into memory, joins them there on Produto__Codigo =
 * Codigo, and filters the joined result with the caller's expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Entity;
using DAL.Interfaces;
using System.Data.Entity;

namespace DAL.Repositorys {
    public class ProdutoComposicaoRepository : Repository<Entity.ProdutoComposicao>, IProdutoComposicao {
        public IQueryable<ProdutoComposicao> listByJoinProd(Expression<Func<ProdutoComposicao, bool>> expression) {
            Context = new dbEntities();
            // The inner join drops composition rows that have no matching product. Each result is
            // a new, untracked ProdutoComposicao holding only Ide, BaixarEstoque,
            // AlterarComposicao and a Produto with four fields. Produto__Codigo is left unset, so
            // the product code must be read from Produto.Codigo.
            var join = Context.ProdutoComposicao.AsEnumerable()
                            .Join(Context.Produto.AsEnumerable()
                                    , pc => pc.Produto__Codigo
                                    , p => p.Codigo
                                    , (pc, p) => new ProdutoComposicao {
                                        Ide = pc.Ide,
                                        BaixarEstoque = pc.BaixarEstoque,
                                        AlterarComposicao = pc.AlterarComposicao
                                        , Produto = new Entity.Produto {
                                            Codigo = p.Codigo,
                                            Nome = p.Nome,
                                            Codigo_Fabricante1 = p.Codigo_Fabricante1,
                                            Codigo_Fabricante2 = p.Codigo_Fabricante2
                                        }
                                    }).AsQueryable();
            // AsQueryable only wraps the in-memory sequence, so the expression is compiled and run
            // in process rather than translated to SQL, and it sees only the fields set above.
            return join.Where(expression);
        }
    }
}
