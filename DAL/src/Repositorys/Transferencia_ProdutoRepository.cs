/*
 * Exposes Transferencia_Produto through the generic Repository base, adding no members of its own.
 */
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Transferencia_ProdutoRepository : Repository<Transferencia_Produto>, ITransferencia_Produto
    {

    }
}
