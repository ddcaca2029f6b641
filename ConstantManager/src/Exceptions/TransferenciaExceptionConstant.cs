/*
 * Keeps Portuguese message texts for stock transfers between branches as const strings: an invalid
 * check or branch code, a transfer already effected or undone, a missing selection, movement or
 * products, and rules for generating exits.
 */
namespace ConstantManager.Exceptions
{
    public class TransferenciaExceptionConstant
    {
        public const string CONFERENCIA_INVALIDA = "Conferência de produtos inválida.";
        public const string FILIAL_ORIGEM_INVALIDA = "Código de filial Origem inválido";
        public const string FILIAL_DESTINO_INVALIDA = "Código de filial Destino inválido";
        public const string TRANSFERENCIA_EFETIVADA = "Transferência já efetivada, não é possível alterar itens.";
        public const string TRANSFERENCIA_NAO_SELECIONADA = "Selecione uma transferência.";
        public const string SEM_MOVIMENTO = "Não há movimento vinculado à transferência.";
        public const string TRANSFERENCIA_NAO_SELECIONADA_IMPRESSAO = "Nenhuma transferência selecionada para impressão.";
        public const string TRANSFERENCIA_NAO_SALVA = "Salve a transferência.";
        public const string SEM_PRODUTOS = "A transferência não possui produtos associados.";
        public const string ADICIONAR_SERVICO = "Não é possível adicionar serviço em transferências.";
        /// <summary>
        /// These two texts limit viewing and generating exits to a session logged into the
        /// transfer's origin branch.
        /// </summary>
        public const string IMPOSSIVEL_VISUALIZAR_FILIAL_ORIGEM_DIFERENTE = "Só é permitido visualizar a saída logado na filial de origem da transferência.";
        public const string IMPOSSIVEL_GERAR_FILIAL_ORIGEM_DIFERENTE = "Só é permitido gerar saídas logado na filial de origem da transferência.";
        /// <summary>
        /// By the text, exits need a price, and the next constant covers the narrower case of a
        /// product valued at zero.
        /// </summary>
        public const string PRECO_NAO_INFORMADO = "Só é permitido gerar saídas para transferências com preço.";
        public const string PRECO_ZERADO = "Não é possível gerar saídas de produtos com valor zerado";
        public const string JaDesefetivada = "Esta transferência já foi desefetivada.";
    }
}
