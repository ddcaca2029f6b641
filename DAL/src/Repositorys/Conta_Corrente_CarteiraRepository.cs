/*
 * Updates single columns of a bank account wallet inside a caller's unit of work, and lists
 * wallets joined to their account. Both update methods use the unit's context, save at once and
 * take the same two paths.
 */
using DAL.Interfaces;
using Entity;
using System.Data.Entity;
using System.Linq;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IConta_Corrente_Carteira
    /// </summary>
    public class Conta_Corrente_CarteiraRepository : Repository<Entity.ContaBancariaCarteira>, IConta_Corrente_Carteira
    {
        #region Atualizar
        public void upLastNossoNumero(ContaBancariaCarteira obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            // If no row with this Ide is found, obj is attached and only NossoNumero is flagged.
            // Otherwise the row is loaded, yielding the instance the shared context may already
            // track, and the value is copied onto it so no second instance with that key is
            // attached.
            if (!Context.ContaBancariaCarteira.Where(i => i.Ide.Equals(obj.Ide)).Any())
            {
                Context.ContaBancariaCarteira.Attach(obj);
                Context.Entry(obj).Property(i => i.NossoNumero).IsModified = true;
            }
            else
            {
                var entry = Context.ContaBancariaCarteira.Where(i => i.Ide.Equals(obj.Ide)).FirstOrDefault();
                entry.NossoNumero = obj.NossoNumero;
                Context.Entry(entry).Property(i => i.NossoNumero).IsModified = true;
            }

            // Saves every pending change in the unit's context, not only this column.
            Context.SaveChanges();
        }

        public void upLastRemessa(ContaBancariaCarteira obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            // Same two paths as upLastNossoNumero, applied to UltimaRemessa.
            if (!Context.ContaBancariaCarteira.Where(i => i.Ide.Equals(obj.Ide)).Any())
            {
                Context.ContaBancariaCarteira.Attach(obj);
                Context.Entry(obj).Property(i => i.UltimaRemessa).IsModified = true;
            }
            else
            {
                var entry = Context.ContaBancariaCarteira.Where(i => i.Ide.Equals(obj.Ide)).FirstOrDefault();
                entry.UltimaRemessa = obj.UltimaRemessa;
                Context.Entry(entry).Property(i => i.UltimaRemessa).IsModified = true;
            }

            Context.SaveChanges();
        }
        #endregion

        #region Listar
        public IQueryable<CarteiraWrapper> list(System.Linq.Expressions.Expression<System.Func<CarteiraWrapper, bool>> expression)
        {
            Context = new dbEntities();

            var Leftjoin = from m in Context.ContaBancariaCarteira
                           join c in Context.ContaBancaria on m.ContaBancaria__Ide equals c.Ide
                           select new CarteiraWrapper()
                           {
                               Conta_Corrente = c,
                               Conta_Corrente_Carteira = m
                           };

            // The expression becomes part of the SQL, so it must be translatable, and the inner
            // join leaves out wallets without a matching account.
            var retorno = Leftjoin.AsQueryable().Where(expression);

            return retorno.AsQueryable();
        }
        #endregion
    }
}
