/*
 * Builds product queries over a new dbEntities on each call and applies the caller's filter last.
 * Several methods project into ProdutoWrapper, which pairs a Produto with values from related
 * tables. The expression is written against the wrapper and is translated to SQL together with the
 * joins. All results are deferred: they run only when enumerated, against the context their call
 * created.
 */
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

        /// <summary>
        /// Only Codigo and Produto are filled in the wrapper, so the expression should test just
        /// those. It is added after the projection and still runs in SQL.
        /// </summary>
        public IQueryable<ProdutoWrapper> listOnlyProduto(Expression<Func<ProdutoWrapper, bool>> expression) {
            Context = new dbEntities();
            var produto = Context.Produto.Select(p => new ProdutoWrapper() {
                Codigo = p.Codigo,
                Produto = p
            }).Where(expression);
            return produto;
        }
        /// <summary>
        /// The inner join keeps only products that have at least one Adicional row. A product with
        /// three such rows comes out three times, so GroupBy on Codigo with FirstOrDefault reduces
        /// it to one before the sort by Nome.
        /// </summary>
        public IQueryable<Produto> listJoinAdicionais(Expression<Func<Produto, bool>> expression) {
            Context = new dbEntities();
            var list = (from p in Context.Produto
                        join pa in Context.Adicional on p.Codigo equals pa.Produto__Codigo
                        select p).Where(expression);

            return list.GroupBy(i => i.Codigo)
                       .Select(g => g.FirstOrDefault())
                       .OrderBy(p => p.Nome);
        }
        /// <summary>
        /// Works like the overload above, but join rows are limited to the given TipoAdc, so a
        /// product qualifies only if it has an Adicional of that model.
        /// </summary>
        public IQueryable<Produto> listJoinAdicionais(Expression<Func<Produto, bool>> expression
                                                        , Adicional.MODELO_ADICIONAL tipoadc) {
            Context = new dbEntities();
            // Converted outside the query so EF receives a plain int parameter; a custom extension
            // such as toInt cannot be translated inside a LINQ to Entities expression.
            int tipo_adc = (int)tipoadc.toInt();
            var list = (from p in Context.Produto
                        join pa in Context.Adicional on p.Codigo equals pa.Produto__Codigo
                        where pa.TipoAdc == tipo_adc
                        select p).Where(expression);

            return list.GroupBy(i => i.Codigo)
                       .Select(g => g.FirstOrDefault())
                       .OrderBy(p => p.Nome);
        }

        /// <summary>
        /// Products with their class, subclass, group, family, brand and sale unit (left joins) and
        /// their stock in the branch summed over the grades, filtered by the expression.
        /// </summary>
        public IQueryable<ProdutoWrapper> listWithJoins(Expression<Func<ProdutoWrapper, bool>> expression, Filial filial) {
            // filial must not be null, because its Codigo is read before the query is built.
            Context = new dbEntities();
            // Copied to a local so the query captures a scalar parameter instead of the Filial
            // object.
            int codigoFilial = filial.Codigo;
            // Each join ... into followed by DefaultIfEmpty is a left join: a product with no
            // matching Classe, Marca and so on still appears, with that wrapper property null.
            // Marca and Unidades match on Ide; the other tables match on Codigo.
            var query = from p in Context.Produto
                        join c in Context.Classes on p.Classe equals c.Codigo into r_c
                        from c in r_c.DefaultIfEmpty()
                        join sc in Context.Subclasses on p.Subclasse equals sc.Codigo into r_sc
                        from sc in r_sc.DefaultIfEmpty()
                        join g in Context.Grupo on p.Grupo equals g.Codigo into r_g
                        from g in r_g.DefaultIfEmpty()
                        join f in Context.Familias on p.Familia equals f.Codigo into r_f
                        from f in r_f.DefaultIfEmpty()
                        join m in Context.Marca on p.Marca equals m.Ide into r_m
                        from m in r_m.DefaultIfEmpty()
                        join u in Context.Unidades on p.Unidade_Venda__Ide equals u.Ide into r_u
                        from u in r_u.DefaultIfEmpty()
                        select new ProdutoWrapper() {
                            // Estoque_Atual, below, sums Qtde over the product's Estoque_Atual
                            // rows in this branch. The decimal? cast makes Sum return null when
                            // there are no rows, and ?? turns that into 0. For example, grades
                            // holding 2 and 3 give 5, and no rows give 0.
                            Codigo = p.Codigo,
                            Produto = p,
                            Classe = c,
                            Subclasse = sc,
                            Grupo = g,
                            Familia = f,
                            Marca = m,
                            Unidade_Venda = u,
                            Estoque_Atual = Context.Estoque_Atual.Where(e => e.Produto == p.Codigo && e.Filial == codigoFilial).Sum(e => (decimal?)e.Qtde) ?? 0
                        };
            // The filter applies to the wrapper, so it can test joined values such as Marca or
            // Estoque_Atual and still be sent with the joins as one SQL statement.
            return query.Where(expression);
        }

        /// <summary>
        /// Each wrapper's Fornecedores holds the Produto_Fornecedores rows whose Produto__Codigo
        /// equals the product's Codigo, or an empty list when there are none. This lets the
        /// expression search by supplier data, for instance with Fornecedores.Any(...).
        /// </summary>
        public IQueryable<ProdutoWrapper> getByCodigoFornecedor(Expression<Func<ProdutoWrapper, bool>> expression) {
            Context = new dbEntities();
            List<ProdutoWrapper> listPW = null;
            // The correlated Where becomes a subquery per product, and ToList inside the
            // projection is translated by EF into a nested collection of the same query.
            IQueryable<ProdutoWrapper> produtos = Context.Produto
                .Select(p => new { p, pf = Context.Produto_Fornecedores.Where(tpf => p.Codigo == tpf.Produto__Codigo) }).AsQueryable()
                .Select(h => new ProdutoWrapper() {
                    Codigo = h.p.Codigo,
                    Produto = h.p,
                    Fornecedores = h.pf.ToList()
                });
            listPW = produtos.ToList();
            // The filter is added to the projected query and runs in SQL when the caller
            // enumerates the result.
            return produtos.Where(expression);
        }
    }
}
