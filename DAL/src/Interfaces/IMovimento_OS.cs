/*
 * Repository contract for Movimento_OS, adding upSequenciaAndStatus, which acts on one entity.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IMovimento_OS : IRepository<Entity.Movimento_OS> {
        void upSequenciaAndStatus(Movimento_OS selObj);
    }
}
