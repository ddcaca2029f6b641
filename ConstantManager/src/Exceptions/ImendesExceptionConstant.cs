/*
 * Holds the checks run before the tax-data sync this class is named for: sync enabled, valid
 * company identifiers (CNPJ, CNAE, CRT), range and tax regime, at least one state and one product,
 * and a module serial.
 */
namespace ConstantManager.Exceptions
{
    public class ImendesExceptionConstant
    {
        public const string SincroniaImendesDesativada = "A sincronia do IMendes está desativada.";
        public const string CnpjInvalido = "CNPJ inválido para a sincronia do IMendes.";
        public const string CnaeInvalido = "CNAE para a sincronia do IMendes.";
        public const string CrtInvalido = "CRT inválido para a sincronia do IMendes.";
        public const string FaixaInvalida = "Faixa inválido para a sincronia do IMendes.";
        public const string RegimeTributarioInvalido = "Regime tributário inválido para a sincronia do IMendes.";
        public const string UfNaoInformada = "Nenhuma UF informada para a sincronia do IMendes.";
        public const string NenhumProduto = "Nenhum produto para a sincronia do IMendes.";
        public const string SerialNaoEncontrado = "Não foi encontrado serial para o módulo do Imendes, verifique!";
    }
}
