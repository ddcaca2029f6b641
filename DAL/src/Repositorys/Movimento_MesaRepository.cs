/*
 * Updates only Mesa_Associada__Ide of a Movimento_Mesa through a caller's unit of work.
 */
using DAL.Interfaces;

namespace DAL.Repositorys {
    public class Movimento_MesaRepository : Repository<Entity.Movimento_Mesa>, IMovimento_Mesa {
        /// <summary>
        /// SaveChanges runs right away on the shared context, so everything else that unit of work
        /// has pending is saved with it.
        /// </summary>
        public void upMesaAssociada(Entity.Movimento_Mesa selObj, UnitOfWork unitOfWork) {
            Context = unitOfWork.Context;
            Context.Movimento_Mesa.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Mesa_Associada__Ide).IsModified = true;
            Context.SaveChanges();
        }
    }
}
