/*
 * Repository contract for Usuarios_Ativos with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IUsuarios_Ativos : IRepository<Usuarios_Ativos> { }
}
