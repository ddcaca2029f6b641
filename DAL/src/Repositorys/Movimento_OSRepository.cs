/*
 * Saves just Codigo_OS and Status of a Movimento_OS in its own new context.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Movimento_OSRepository : Repository<Entity.Movimento_OS>, IMovimento_OS {
        /// <summary>
        /// Both columns go out in one UPDATE and other properties of selObj are not sent, but its
        /// key must be set for the row to be found.
        /// </summary>
        public void upSequenciaAndStatus(Movimento_OS selObj) {
            Context = new dbEntities();
            Context.Movimento_OS.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Codigo_OS).IsModified = true;
            Context.Entry(selObj).Property(i => i.Status).IsModified = true;
            Context.SaveChanges();
        }
    }
}
