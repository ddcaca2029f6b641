/*
 * Repository contract for Funcionario_Filial, adding list, which takes a predicate and returns an
 * IQueryable of the same entity.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IFuncionario_Filial : IRepository<Funcionario_Filial> {
        IQueryable<Funcionario_Filial> list(Expression<Func<Funcionario_Filial, bool>> expression);
    }
}
