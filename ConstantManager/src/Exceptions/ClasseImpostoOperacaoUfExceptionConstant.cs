/*
 * Holds two error messages for selecting a state (UF) and linking it to a tax-class operation.
 */
namespace ConstantManager.Exceptions
{
    public class ClasseImpostoOperacaoUfExceptionConstant
    {
        public const string ErroInterligarUfNaOperacao = "Erro ao interligar a UF a uma operação de classe de imposto.";
        public const string ErroSelecionarUf = "Erro ao selecionar UF";
    }
}
