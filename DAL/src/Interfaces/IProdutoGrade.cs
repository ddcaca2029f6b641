/*
 * Repository contract for ProdutoGrade, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IProdutoGrade : IRepository<Entity.ProdutoGrade> { }
}
