namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for the restaurant module's settings. Most report a default (price table, sorting,
    /// sector, operation, branch, customer) that could not be resolved, and one reports an idle
    /// time outside 0 to 9999.
    /// </summary>
    public class GourmetExceptionConstant
    {
        /// <summary>
        /// Não foi possível identificar as configurações do Gourmet.
        /// </summary>
        public const string GOURMET_CONFIG_NAO_ENCONTRADO = "Não foi possível identificar as configurações do Gourmet.";

        /// <summary>
        /// Não foi possível definir a tabela padrão.
        /// </summary>
        public const string TABELA_PADRAO_NAO_ENCONTRADO = "Não foi possível definir a tabela de preço padrão.";

        /// <summary>
        /// Não foi possível definir a ordenação padrão.
        /// </summary>
        public const string ORDEM_PADRAO_NAO_ENCONTRADA = "Não foi possível definir a ordenação padrão.";

        /// <summary>
        /// Não foi possível definir a setor padrão.
        /// </summary>
        public const string SETOR_PADRAO_NAO_ENCONTRADA = "Não foi possível definir o setor padrão.";

        /// <summary>
        /// Não foi possível definir a operação padrão.
        /// </summary>
        public const string OPERACAO_PADRAO_NAO_ENCONTRADA = "Não foi possível definir a operação padrão.";

        /// <summary>
        /// Não foi possível definir a filial padrão.
        /// </summary>
        public const string FILIAL_PADRAO_NAO_ENCONTRADA = "Não foi possível definir a filial padrão.";

        /// <summary>
        /// Não foi possível definir o cliente padrão.
        /// </summary>
        public const string CLIENTE_PADRAO_NAO_ENCONTRADO = "Não foi possível definir o cliente padrão.";

        /// <summary>
        /// Não foi possível identificar a impressão automática de itens.
        /// </summary>
        public const string IMPRESSAO_AUTO_ITEM_NAO_DEFINIDA = "Não foi possível identificar a configuração de impressão automática de itens.";

        /// <summary>
        /// Tempo de ociosidade inválido.
        /// </summary>
        public const string TEMPO_OCIOSIDADE_INVALIDO = "Selecione um intervalo para o tempo de ociosidade entre 0 e 9999.";

        /// <summary>
        /// Delivery não esta ativo para habilitar a seleção de entregador.
        /// </summary>
        public const string DELIVERY_DESATIVADO_PARA_SELECAO_ENTREGADOR = "Necessário ativar o delivery para habilitar a seleção de entregador.";

        /// <summary>
        /// Cobrança de Couvert desativada
        /// </summary>
        public const string COBRANCA_COUVERT_DESATIVADA = "A cobrança de couvert não está ativa no momento.";
    }
}
