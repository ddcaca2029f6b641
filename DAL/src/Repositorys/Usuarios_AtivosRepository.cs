/*
 * Exposes Usuarios_Ativos through the generic Repository base, adding no members of its own.
 */
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys
{
    public class Usuarios_AtivosRepository : Repository<Usuarios_Ativos>, IUsuarios_Ativos
    {

    }
}
