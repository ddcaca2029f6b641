/*
 * Repository contract for Financeiro_Conta whose two extra members both take a
 * Financeiro_ContaWrapper predicate: list returns wrapper rows, and calcValorRecebiveisCartao
 * returns one decimal.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Entity;

namespace DAL.Interfaces {
    public interface IFinanceiro_Conta : IRepository<Financeiro_Conta> {
        IQueryable<Financeiro_ContaWrapper> list(Expression<Func<Financeiro_ContaWrapper, bool>> expression);
        decimal calcValorRecebiveisCartao(Expression<Func<Financeiro_ContaWrapper, bool>> expression);
    }
}
