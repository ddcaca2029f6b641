/*
 * Repository contract for Estoque_Atual, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IEstoque_Atual : IRepository<Estoque_Atual> { }
}
