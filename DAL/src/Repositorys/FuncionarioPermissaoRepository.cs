/*
 * Repository for FuncionarioPermissao entities, adding no members to the generic base.
 */
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class FuncionarioPermissaoRepository : Repository<FuncionarioPermissao>, IFuncionarioPermissao
    {

    }
}
