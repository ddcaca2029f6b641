/*
 * Repository contract for Transferencia_Produto with only the inherited IRepository members.
 */
using Entity;

namespace DAL.Interfaces {
    public interface ITransferencia_Produto : IRepository<Transferencia_Produto> { }
}
