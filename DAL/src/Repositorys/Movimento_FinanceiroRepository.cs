/*
 * Makes partial updates of Movimento_Financeiro rows: each method writes a single column and saves
 * at once, one through a new context and one through a caller's unit of work.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Movimento_FinanceiroRepository : Repository<Entity.Movimento_Financeiro>, IMovimento_Financeiro {
        /// <summary>
        /// Uses a new context, so selObj must carry its key. Only Liberar_Movimento is marked
        /// modified, so the UPDATE writes that single column and ignores the other properties.
        /// </summary>
        public void upLiberarMovimento(Movimento_Financeiro selObj) {
            Context = new dbEntities();
            Context.Movimento_Financeiro.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Liberar_Movimento).IsModified = true;
            Context.SaveChanges();
        }

        /// <summary>
        /// SaveChanges runs on the unit of work's shared context, so any other changes pending
        /// there are written too; for obj, only Linha is updated.
        /// </summary>
        public void atualizaLinhaFinanceiroDB(Movimento_Financeiro obj, UnitOfWork unitOfWork) {
            Context = unitOfWork.Context;
            Context.Movimento_Financeiro.Attach(obj);
            Context.Entry(obj).Property(i => i.Linha).IsModified = true;
            Context.SaveChanges();
        }
    }
}
