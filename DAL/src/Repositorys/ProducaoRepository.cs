/*
 * Lists productions, each with a reduced copy of its produced product attached, filtered by the
 * caller's expression.
 */
using System.Linq;
using DAL.Interfaces;
using Entity;
using System;
using System.Linq.Expressions;

namespace DAL.Repositorys
{
    public class ProducaoRepository : Repository<Producao>, IFabricacao
    {
        public IQueryable<Producao> listByJoinProd(Expression<Func<Producao, Boolean>> expression)
        {

            Context = new dbEntities();
            // AsEnumerable on both sets loads every Producao and Produto row and joins them in
            // memory. The filter then runs in memory on the built objects. A production whose
            // product code matches no product is dropped.
            var lista = (from f in Context.Producao.AsEnumerable()
                     join p in Context.Produto.AsEnumerable()
                     on f.ProdutoProduzido__Codigo equals p.Codigo
                     select new Producao
                     {
                         // Only these fields are copied. Produto carries just its code, name and
                         // two manufacturer codes. The new objects are not tracked by Context.
                         Ide = f.Ide,
                         Qtde = f.Qtde,
                         DataProducao = f.DataProducao,
                         DataValidade = f.DataValidade,
                         Efetivado = f.Efetivado,
                         Ordem = f.Ordem,
                         Produto = new Produto
                         {
                             Codigo = p.Codigo,
                             Nome = p.Nome,
                             Codigo_Fabricante1 = p.Codigo_Fabricante1,
                             Codigo_Fabricante2 = p.Codigo_Fabricante2,
                         }
                     }).AsQueryable().Where(expression);
            return lista;
        }
    }
}
