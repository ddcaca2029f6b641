/*
 * Repository for Favorito_Produto, with only the inherited generic repository members.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Favorito_ProdutoRepository : Repository<Favorito_Produto>, IFavorito_Produto
    {

    }
}
