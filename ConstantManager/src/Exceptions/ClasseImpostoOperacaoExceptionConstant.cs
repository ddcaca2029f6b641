/*
 * Holds the validation messages for linking a tax class (classe imposto) to an operation per
 * state: required ICMS/ISS and PIS/COFINS taxation, required branch, class and operation, at least
 * one state, and valid poverty-fund (FCP) percentages.
 */
namespace ConstantManager.Exceptions
{
    public class ClasseImpostoOperacaoExceptionConstant
    {
        public const string TributacaoNaoEncontrada = "Escolha uma tributação para o ICMS ou ISS";
        public const string TributacaoPisCofinsNaoEncontrada = "Escolha uma tributação para o PIS/COFINS";
        public const string CodigoOperacaoEClasseImpostoObrigatorio = "O campo de busca Operação ou Classe Imposto é obrigatório.";
        public const string FilialObrigatorio = "Filial é obrigatório";
        public const string OperacaoNaoSelecionada = "Erro ao selecionar operação para o item";
        public const string ErroAoSelecionarClasseImpsotoItem = "Erro ao selecionar uma classe de imposto para o item";
        public const string ClasseImpostoObrigatorio = "Classe de imposto é obrigatório.";
        public const string OperacaoObrigatorio = "Operação é obrigatório.";
        public const string EscolhaAoMenosUmEstado = "Escolha ao menos um Estado";
        public const string PercFcpInvalido = "Percentual de Fundo Combate Pobreza incorreto";
        public const string PercFcpStInvalido = "Percentual ST do Fundo Combate Pobreza incorreto";
        public const string PercFcpRetidoInvalido = "Percentual ST Retido do Fundo Combate Pobreza incorreto";
        /// <summary>
        /// Ends with "de " and a space, so the state the caller appends completes the sentence.
        /// </summary>
        public const string OperacaoJaAdicionadaNaUf = "Essa operação já foi adicionada para o estado de ";
    }
}
