/*
 * Binds the generic repository to Funcionario_Operacao entities through IFuncionario_Operacao.
 */
namespace DAL.Repositorys
{
    public class FuncionarioOperacaoRepository : Repository<Entity.Funcionario_Operacao>, Interfaces.IFuncionario_Operacao
    { 
    }
}
