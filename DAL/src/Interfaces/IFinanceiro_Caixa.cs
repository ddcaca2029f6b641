/*
 * Repository contract for Financeiro_Caixa. It adds getSaldoFinal, whose UnitOfWork defaults to
 * null so callers may omit it, countMovimentos keyed by a Guid and a tipo string, and a decimal
 * sum that requires a UnitOfWork.
 */
using System;
using System.Linq.Expressions;
using DAL.Repositorys;
using Entity;

namespace DAL.Interfaces {
    public interface IFinanceiro_Caixa : IRepository<Financeiro_Caixa> {
        Financeiro_Caixa getSaldoFinal(Expression<Func<Financeiro_Caixa, bool>> expression, UnitOfWork unitOfWork = null);
        int countMovimentos(Guid ide, string tipo);
        decimal sumUltimoSaldoDinheiroCaixaUsuario(UnitOfWork unitOfWork);
    }
}
