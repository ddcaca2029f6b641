/*
 * Repository contract for FuncionarioPermissao, adding no members beyond IRepository.
 */
using Entity;

namespace DAL.Interfaces {
    public interface IFuncionarioPermissao : IRepository<FuncionarioPermissao> { }
}
