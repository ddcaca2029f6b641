/*
 * Product screen texts: a tooltip, log entries, card titles and progress notices.
 */
namespace ConstantManager.Messages
{
    public class ProdutoMessageConstant
    {
        public const string CODIGO_AUTOMATICO_TOOLTIP = "Um código será gerado automáticamente.";
        public const string LOG_GRAVADO = "Gravou configurações da tela de Produto";
        public const string PRECO_CUSTO_ATUALIZADO = "Atualizado preço de custo com sucesso!";
        public const string CARD_ULTIMA_VENDA = "Última venda";
        public const string CARD_RANKING = "Ranking";
        public const string CARD_ULTIMA_COMPRA = "Última compra";
        /// <summary>
        /// '(R$)' marks the figure as Brazilian reais.
        /// </summary>
        public const string TOTAL_VENDA_VALOR = "Venda total (R$)";
        /// <summary>
        /// Ends with a colon and no space, so the appended product text needs its own leading
        /// space.
        /// </summary>
        public const string LOG_ADIOCIONAIS_GRAVADOS = "Gravados adicionais para o produto:";
        public const string CampoCodigoJaSelecionado = "Campo código já selecionado.";
        public const string AguardeCarrengadoLista = "Aguarde, carregando lista de produtos...";
    }
}
