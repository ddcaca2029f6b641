using System.Linq;
using DAL.Interfaces;
using Entity;
using Util.Enumerators;
using Util.Extensions;

namespace DAL.Repositorys {
    public class Produtos_RemarcaPrecoRepository : Repository<Entity.Produto_RemarcaPreco>, IProdutos_RemarcaPreco {
        /// <summary>
        /// Every price change schedule with its product, price table and price row (inner joins) and
        /// its movement (left join, list-based schedules have none), leaving out deleted price rows.
        /// </summary>
        public IQueryable<Produto_RemarcaPrecoWrapper> list() {
            Context = new dbEntities();
            var excluido = Registro.Status.EXCLUIDO.toInt();
            return from r in Context.Produto_RemarcaPreco
                   join p in Context.Produto on r.Produto__Codigo equals p.Codigo
                   join m in Context.Movimento on r.Movimento__Ide equals m.Ide into r_m
                   from m in r_m.DefaultIfEmpty()
                   join t in Context.TabelaPreco on r.Tabela_Preco__Ide equals t.Ide
                   join pp in Context.ProdutoPreco on r.Produto_Preco__Ide equals pp.Ide
                   where pp.Status != excluido
                   select new Produto_RemarcaPrecoWrapper {
                       Produto_RemarcaPreco = r,
                       Produto = p,
                       Movimento = m,
                       Tabela_Preco = t,
                       Produto_Preco = pp
                   };
        }
    }
}
