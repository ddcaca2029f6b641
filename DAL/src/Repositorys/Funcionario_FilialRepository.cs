/*
 * Gives a filtered query over Funcionario_Filial rows, built on a new dbEntities context each
 * call.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class Funcionario_FilialRepository : Repository<Funcionario_Filial>, IFuncionario_Filial
    {
        public IQueryable<Funcionario_Filial> list(Expression<Func<Funcionario_Filial, bool>> expression)
        {
            Context = new dbEntities();
            // Select(p => p) is an identity projection, so the result is the table filtered by the
            // caller's expression, still composable and run in SQL.
            var lst = (Context.Funcionario_Filial.Select(p => p).AsQueryable()).Where(expression);
            return lst;
        }
    }
}
