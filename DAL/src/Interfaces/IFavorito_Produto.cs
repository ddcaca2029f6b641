/*
 * Repository contract for Favorito_Produto, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFavorito_Produto : IRepository<Favorito_Produto> { }
}
