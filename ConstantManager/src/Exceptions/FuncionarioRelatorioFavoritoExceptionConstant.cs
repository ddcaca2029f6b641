/*
 * Holds the messages for an employee's favourite report: the employee is required and the report
 * must be identifiable.
 */
namespace ConstantManager.Exceptions
{
    public class FuncionarioRelatorioFavoritoExceptionConstant
    {
        public const string FUNCIONARIO_OBRIGATORIO = "Funcionário é obrigatório.";
        public const string CODIGO_RELATORIO = "Não foi possível identificar o relatório.";
    }
}
