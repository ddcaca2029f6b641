/*
 * Holds the Portuguese texts for product price entries, covering a missing product or price table,
 * field length, price and margin, the average-cost readjustment and zero couvert prices.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoPrecoExceptionConstant
    {
        public const string NAO_LOCALIZOU_PRODUTO = "Não foi possível localizar o produto para essa inserção de preço";
        public const string NAO_LOCALIZOU_TABELA_PRECO = "Não foi possível localizar a tabela para a inserção de preço";
        public const string TAMANHO_MAXIMO_EXCEDIDO = "Tamanho máximo excedido no campo";
        public const string PRECO_INVALIDO = "Preço inválido";
        public const string MARGEM_INVALIDA = "Margem inválida";
        /// <summary>
        /// Explains why a margin can't be edited: a cost table has no margin.
        /// </summary>
        public const string MARGEM_NAO_PODE_SER_EDITADA_TAB_CUSTO = "Tabela de custo não possui margem.";
        /// <summary>
        /// This and the next entry end in a yes-or-no question, so they are confirmation prompts
        /// for starting or interrupting the average-cost readjustment rather than errors.
        /// </summary>
        public const string PROCESSO_REAJUSTE_CUSTO_MEDIO = "O processo de reajuste de custo médio pode demorar alguns minutos. Deseja continuar?";
        public const string PROCESSO_REAJUSTE_CUSTO_MEDIO_EM_ANDAMENTO = "Processo de reajuste em andamento. Deseja realmente interrompe-lo?";
        public const string PRECO_COUVERT_ZERADO = "Preço do produto couvert não pode ser zero.";
    }
}
