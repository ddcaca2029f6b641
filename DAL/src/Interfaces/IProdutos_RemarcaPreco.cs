/*
 * Repository contract for Produto_RemarcaPreco with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProdutos_RemarcaPreco : IRepository<Entity.Produto_RemarcaPreco> { }
}
