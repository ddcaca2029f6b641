/*
 * Builds queries that join products to their current stock rows, for stock counting and for an
 * inventory register report. Both methods replace Context with a fresh dbEntities and append the
 * caller's filter to the returned IQueryable. The query is deferred, so the database runs it only
 * when the result is enumerated.
 */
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
        /// <summary>
        /// Left outer join made of GroupJoin plus SelectMany with DefaultIfEmpty. A product with no
        /// stock row appears once with Estoque null, and a product with two stock rows appears
        /// twice. Because the filter runs after the join, it can test both Produto and Estoque.
        /// </summary>
        public IQueryable<ProdutoWrapper> listByContagem(Expression<Func<ProdutoWrapper, Boolean>> expression)
        {
            Context = new dbEntities();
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

        /// <summary>
        /// Inventory register: each product's stock rows with its sale unit and its prices in tabela
        /// (Valor_Unit) and tabela2 (Valor_Unit2), 0 where the table has no price. With limit, only
        /// products registered between dataIn and dataFn.
        /// </summary>
        public IQueryable<Entity.Reports.RelRegistroInventario> listInventario(Expression<Func<Entity.Reports.RelRegistroInventario, Boolean>> expression, TabelaPreco tabela, TabelaPreco tabela2, bool limit, DateTime dataIn, DateTime dataFn)
        {
            Context = new dbEntities();
            // Reading Ide here, outside the query, keeps a null table from being dereferenced
            // inside the expression tree.
            var ideTabela = tabela == null ? Guid.Empty : tabela.Ide;
            var ideTabela2 = tabela2 == null ? Guid.Empty : tabela2.Ide;
            // Stock is an inner join, so products without a stock row are left out, unlike
            // listByContagem. The unit is a left join, so Unidade may be null. When limit is
            // false, the date test is skipped.
            var query = from p in Context.Produto
                        join e in Context.Estoque_Atual on p.Codigo equals e.Produto
                        join u in Context.Unidades on p.Unidade_Venda__Ide equals u.Ide into r_u
                        from u in r_u.DefaultIfEmpty()
                        where !limit || (p.Data_Cadastro >= dataIn && p.Data_Cadastro <= dataFn)
                        select new Entity.Reports.RelRegistroInventario
                        {
                            // Each price is a correlated subquery. Casting to decimal? makes
                            // FirstOrDefault yield null when there is no price row, and ?? turns
                            // that into 0. For example, a product priced only in tabela gets
                            // Valor_Unit equal to that price and Valor_Unit2 = 0.
                            Produto = p,
                            Qtde = e.Qtde,
                            Filial = e.Filial,
                            Unidade = u,
                            Valor_Unit = Context.ProdutoPreco.Where(pp => pp.Produto__Ide == p.Ide && pp.TabelaPreco__Ide == ideTabela).Select(pp => (decimal?)pp.Preco).FirstOrDefault() ?? 0,
                            Valor_Unit2 = Context.ProdutoPreco.Where(pp => pp.Produto__Ide == p.Ide && pp.TabelaPreco__Ide == ideTabela2).Select(pp => (decimal?)pp.Preco).FirstOrDefault() ?? 0
                        };
            // The caller's filter applies to the projected report rows, so it can test prices and
            // quantities.
            return query.Where(expression);
        }
    }
}
