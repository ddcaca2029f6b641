/*
 * Finds bank-account movements tied to a given id through Financeiro_Caixa_Link rows, in either
 * link direction, ordered by date, on a fresh context.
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
    public class Financeiro_Caixa_LinkRepository : Repository<Financeiro_Caixa_Link>, IFinanceiro_Caixa_Link
    {
        public IQueryable<ContaBancariaMov> listMovBancaria(Guid ide, Boolean joinPai)
        {
            Context = new dbEntities();

            // With joinPai true, the link's Ide_Pai picks the ContaBancariaMov and ide is matched
            // against Ide_Filho; with false the two roles swap.
            return Context.Financeiro_Caixa_Link.Join(Context.ContaBancariaMov,
                fl => joinPai ? fl.Ide_Pai : fl.Ide_Filho,
                fc => fc.Ide,
                (fl, fc) => new { fl, fc }).Where(h => joinPai ? h.fl.Ide_Filho.Equals(ide) : h.fl.Ide_Pai.Equals(ide)).Select(h => h.fc).OrderBy(i => i.Data);
        }


   
    }
}
