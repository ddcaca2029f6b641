using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;
using Util.Extensions;

namespace DAL.Repositorys {
    public class ProdutoRepository : Repository<Entity.Produto>, IProduto {

        public IQueryable<ProdutoWrapper> listOnlyProduto(Expression<Func<ProdutoWrapper, bool>> expression) {
            Context = new dbEntities();
            var produto = Context.Produto.Select(p => new ProdutoWrapper() {
                Codigo = p.Codigo,
                Produto = p
            }).Where(expression);
            return produto;
        }
        public IQueryable<Produto> listJoinAdicionais(Expression<Func<Produto, bool>> expression) {
            Context = new dbEntities();
            var list = (from p in Context.Produto
                        join pa in Context.Adicional on p.Codigo equals pa.Produto__Codigo
                        select p).Where(expression);

            return list.GroupBy(i => i.Codigo)
                       .Select(g => g.FirstOrDefault())
                       .OrderBy(p => p.Nome);
        }
        public IQueryable<Produto> listJoinAdicionais(Expression<Func<Produto, bool>> expression
                                                        , Adicional.MODELO_ADICIONAL tipoadc) {
            Context = new dbEntities();
            int tipo_adc = (int)tipoadc.toInt();
            var list = (from p in Context.Produto
                        join pa in Context.Adicional on p.Codigo equals pa.Produto__Codigo
                        where pa.TipoAdc == tipo_adc
                        select p).Where(expression);

            return list.GroupBy(i => i.Codigo)
                       .Select(g => g.FirstOrDefault())
                       .OrderBy(p => p.Nome);
        }

        public IQueryable<ProdutoWrapper> getByCodigoFornecedor(Expression<Func<ProdutoWrapper, bool>> expression) {
            Context = new dbEntities();
            List<ProdutoWrapper> listPW = null;
            IQueryable<ProdutoWrapper> produtos = Context.Produto
                .Select(p => new { p, pf = Context.Produto_Fornecedores.Where(tpf => p.Codigo == tpf.Produto__Codigo) }).AsQueryable()
                .Select(h => new ProdutoWrapper() {
                    Codigo = h.p.Codigo,
                    Produto = h.p,
                    Fornecedores = h.pf.ToList()
                });
            listPW = produtos.ToList();
            return produtos.Where(expression);
        }
    }
}
