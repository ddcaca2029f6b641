/*
 * Reads cash-register movements joined with their register and opening employee, and updates only
 * the Mov_Caixa column of a movement. Each method first replaces the inherited Context with a new
 * dbEntities.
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
    public class Financeiro_Caixa_MovRepository : Repository<Financeiro_Caixa_Mov>, IFinanceiro_Caixa_Mov
    {
        public IQueryable<Financeiro_Caixa_Mov> listByJoinProd(Expression<Func<Financeiro_Caixa_Mov, bool>> expression, Int32 codCaixa,Funcionario func)
        {
            Context = new dbEntities();

            // AsEnumerable pulls all three tables into memory before joining, so the filters and
            // the caller's expression run in memory, not in SQL. A codCaixa of 0 or less, or a
            // func whose Ide is Guid.Empty, turns its filter off. Results are new objects holding
            // only the selected fields and are not tracked by the context.
            return Context.Financeiro_Caixa_Mov.AsEnumerable().Join(Context.Caixas.AsEnumerable(), fmc => fmc.Caixa, c => c.Codigo
                , (fmc, c) => new { fmc, c }).Join(Context.Funcionario.AsEnumerable(),
                    a => a.fmc.Abertura_Usuario__Ide, f => f.Ide, (a, f) => new { a,f }).Where(a => (codCaixa > 0 ? a.a.fmc.Caixa == codCaixa : true) && (func.Ide != Guid.Empty ? a.a.fmc.Abertura_Usuario__Ide == func.Ide : true))
                    .Select(a => new Financeiro_Caixa_Mov
                    {
                        Ide = a.a.fmc.Ide,
                        Mov_Caixa = a.a.fmc.Mov_Caixa,
                        Filial = a.a.fmc.Filial,
                        Abertura = a.a.fmc.Abertura,
                        Fechamento = a.a.fmc.Fechamento,
                        MachineName = a.a.fmc.MachineName,
                        CaixaObj = new Caixa
                        {
                            Codigo = a.a.c.Codigo,
                            Nome = a.a.c.Nome
                        },
                        Abertura_UsuarioObj = new Funcionario
                        {
                            Ide = a.f.Ide,
                            Codigo = a.f.Codigo,
                            Nome = a.f.Nome
                        }
                    }).AsQueryable().Where(expression).OrderByDescending(e => e.Mov_Caixa);
        }

        public void upCaixaMov(Financeiro_Caixa_Mov selObj)
        {
            Context = new dbEntities();
            // Attach marks selObj unchanged under its key, and flagging only Mov_Caixa makes
            // SaveChanges write just that column for that row.
            Context.Financeiro_Caixa_Mov.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Mov_Caixa).IsModified = true;

            Context.SaveChanges();
        }
        
    }
}
