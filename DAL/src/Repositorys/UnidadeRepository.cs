/*
 * Exposes Unidades through the generic Repository base, adding no members of its own.
 */
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class UnidadeRepository : Repository<Unidades>, IUnidade
    {

    }
}
