/*
 * Repository contract for Financeiro_Caixa_Mov. It adds listByJoinProd, which takes a predicate
 * plus an Int32 codCaixa and a Funcionario, and upCaixaMov, which acts on one entity.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IFinanceiro_Caixa_Mov : IRepository<Financeiro_Caixa_Mov> {
        IQueryable<Financeiro_Caixa_Mov> listByJoinProd(Expression<Func<Financeiro_Caixa_Mov, bool>> expression, Int32 codCaixa,Funcionario func);
        void upCaixaMov(Financeiro_Caixa_Mov selObj);
    }
}
