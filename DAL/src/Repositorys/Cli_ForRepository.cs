/*
 * Updates the Codigo column alone, and lists clients or suppliers that have movements in a date
 * range. The range and the caller's filter are composed into one query run by the database.
 */
using DAL.Interfaces;
using Entity;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface ICli_For
    /// </summary>
    public class Cli_ForRepository : Repository<Entity.Cli_For>, ICli_For
    {
        #region Atualizar
        public void upCodigo(Entity.Cli_For selObj)
        {
            Context = new dbEntities();

            // Attaching without loading and flagging only Codigo makes SaveChanges update that
            // column alone. selObj must therefore carry the row's key.
            Context.Cli_For.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Codigo).IsModified = true;

            Context.SaveChanges();
        }
        #endregion

        #region Listar

        public IQueryable<Entity.Cli_For> listByMovimentacao(Expression<Func<Entity.Cli_For, bool>> expression, DateTime dataMovimentacaoIni, DateTime dataMovimentacaoFim)
        {
            Context = new dbEntities();

            Expression<Func<Movimento, bool>> MovWhereExp = null;
            // A date on or before 1900-01-01, such as DateTime.MinValue, leaves that end of the
            // range open. When both ends are open, every movement counts.
            if (dataMovimentacaoIni > new DateTime(1900, 1, 1))
            {
                // TruncateTime compares whole days, so an end date of the 31st still takes a
                // movement at 23:59 that day.
                MovWhereExp = i => DbFunctions.TruncateTime(i.Data) >= dataMovimentacaoIni;
            }

            if (dataMovimentacaoFim > new DateTime(1900, 1, 1))
            {
                if (MovWhereExp == null)
                {
                    MovWhereExp = i => DbFunctions.TruncateTime(i.Data) <= dataMovimentacaoFim;
                }
                else
                {
                    MovWhereExp = MovWhereExp.And(i => DbFunctions.TruncateTime(i.Data) <= dataMovimentacaoFim);
                }
            }

            var movQuery = from m in Context.Movimento select m;
            if (MovWhereExp != null)
            {
                movQuery = movQuery.Where(MovWhereExp);
            }

            var movs = movQuery.Select(i => i.Cli_For__Ide).Distinct();

            var retorno = from c in Context.Cli_For
                          where movs.Contains(c.Ide)
                          select c;

            retorno = retorno.Where(expression);

            // Deferred: nothing runs until the result is enumerated, and it stays tied to this
            // call's context.
            return retorno;
        }
        #endregion
    }
}
