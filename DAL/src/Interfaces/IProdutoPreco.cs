/*
 * Repository contract for ProdutoPreco, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProdutoPreco : IRepository<Entity.ProdutoPreco> { }
}
