/*
 * Writes only Liberar_Movimento of a Movimento_NFe, in a new context saved immediately.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Movimento_NFeRepository : Repository<Entity.Movimento_NFe>, IMovimento_NFe {
        /// <summary>
        /// selObj needs its key set; none of its other properties reach the UPDATE.
        /// </summary>
        public void upLiberarMovimento(Entity.Movimento_NFe selObj) {
            Context = new dbEntities();
            Context.Movimento_NFe.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Liberar_Movimento).IsModified = true;
            Context.SaveChanges();
        }
    }
}
