/*
 * Repository contract for Servidor_Email with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IServidor_Email : IRepository<Entity.Servidor_Email> { }
}
