/*
 * Repository contract for ProdutoPromocao with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProduto_Promocao : IRepository<Entity.ProdutoPromocao> { }
}
