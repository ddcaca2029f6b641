/*
 * Repository contract for ProdutoInsumo, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProdutoInsumo : IRepository<Entity.ProdutoInsumo> { }
}
