/*
 * Repository contract for Funcionario_Operacao, adding no members beyond IRepository.
 */
namespace DAL.Interfaces {
    public interface IFuncionario_Operacao : IRepository<Entity.Funcionario_Operacao> { }
}
