/*
 * Repository contract for Veiculo with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IVeiculo : IRepository<Veiculo> { }
}
