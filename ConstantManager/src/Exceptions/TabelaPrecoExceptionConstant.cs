/*
 * Holds Portuguese message texts for price tables as const strings in a static class, so the type
 * can be neither instantiated nor inherited. The texts cover deletion blocked by related
 * movements, products or a default cost role, missing default tables, and limits on average-cost
 * tables.
 */
namespace ConstantManager.Exceptions
{
    public static class TabelaPrecoExceptionConstant
    {
        /// <summary>
        /// Each deletion text names one reason, so the one chosen tells the user which link blocks
        /// the deletion.
        /// </summary>
        public const string TABELA_RELACIONADA_MOVIMENTO = "Não é possível excluir esta tabela. Ela está relacionada a um ou mais movimentos.";
        public const string TABELA_RELACIONADA_PRODUTO = "Não é possível excluir esta tabela. Ela está relacionada a um ou mais produtos.";
        public const string TABELA_PADRAO = "Não é possível excluir esta tabela. Ela está configurada como tabela de custo padrão.";
        public const string TABELA_PRECO_PADRAO_NAO_CONFIGURADA = "Tabela de preço de custo padrão da filial não foi configurada.";
        public const string TABELA_PRECO_NAO_ENCONTRADA = "Não foi possível identificar a tabela de preço selecionada.";
        public const string TABELA_PADRAO_IFOOD = "Não é possível excluir esta tabela. Ela está configurada como tabela de custo padrão no iFood.";
        public const string TABELA_CUSTO_MEDIO_SEM_CUSTO = "A tabela de custo médio não está marcada como custo.";
        public const string TABELA_RELACIONADA_CUSTO_MEDIO = "Não é possível inativar. Está configurada como tabela de custo médio padrão da filial.";
        public const string TABELA_CUSTO_MEDIO_PADRAO = "Não é possível excluir esta tabela. Ela está configurada como tabela de custo médio padrão da filial.";
        public const string TABELA_CUSTO_MEDIO_PADRAO_NAO_CONFIGURADA = "Não foi possível identificar a tabela de custo médio padrão.";
        public const string NAO_PERMITIDO_PARA_TABELAS_CUSTO_MEDIO = "Operação não permitida para tabelas de custo médio.";
    }
}
