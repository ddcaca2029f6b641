/*
 * Repository contract for Unidades with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IUnidade : IRepository<Unidades> { }
}
