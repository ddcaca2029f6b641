/*
 * Gives IServidor_Email the generic Repository operations for Servidor_Email entities.
 */
using DAL.Interfaces;
using Entity;

namespace DAL.Repositorys {
    public class Servidor_EmailRepository : Repository<Entity.Servidor_Email>, IServidor_Email { }
}
