/*
 * Gives IProdutoPreco the generic Repository operations for ProdutoPreco entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class ProdutoPrecoRepository : Repository<Entity.ProdutoPreco>, IProdutoPreco { }
}
