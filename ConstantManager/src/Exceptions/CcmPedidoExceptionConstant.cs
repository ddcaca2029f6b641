/*
 * Holds the messages for syncing orders from the Ccm Pedido module: a sync already running, a
 * missing serial or token, a required seller, operation and price table, and order contents that
 * cannot be imported.
 */
namespace ConstantManager.Exceptions
{
    public class CcmPedidoExceptionConstant
    {
        public const string SINCRONIA_CCM_PEDIDO_EM_EXECUCAO = "Uma sincronia do Ccm Pedido já está em execução no momento.";

        public const string NAO_ENCONTRAMOS_SERIAL = "Não foi encontrado serial para o módulo do Ccm Pedido, verifique!";

        public const string STATUS_UNAUTHORIZED = "Sem permissão para acessar recurso.";

        /// <summary>
        /// The 30-second ceiling appears only in this text; nothing in this class enforces it, so a
        /// change to the real limit needs this message changed to match.
        /// </summary>
        public const string INTERVALO_CCM_PEDIDO_SUPERIOR = "O intervalor está acima do permitido de 30 segundos.";
        /// <summary>
        /// Read with the message above, the interval must be above zero and no more than 30
        /// seconds.
        /// </summary>
        public const string INTERVALO_CCM_PEDIDO_INFERIOR = "O intervalo deve ser superior a 0 segundos.";

        public const string TOKEN_INDISPONIVEL = "Deve configurar um Token válido.";
        public const string TOKEN_INVALIDO = "Token inválido!";

        public const string VENDEDOR_OBRIGATORIO = "É obrigatório informar um vendedor!";

        public const string OPERACAO_OBRIGATORIO = "É obrigatório informar uma operação!";

        public const string TABELA_OBRIGATORIO = "É obrigatório informar uma tabela de preço!";

        public const string SYNC_CCM_PEDIDO_MODO_BRIDGE = "Não é possível sincronizar o Ccm Pedido em micros com o bridge ativo.";

        public const string SEM_FORMA_PARA_CREDITO_CLIENTE_CONFIGURADA = "Sem forma para recebimento em crédito de cliente configurada.";

        /// <summary>
        /// Ends with a colon, so the text works as a prefix for a value the caller appends.
        /// </summary>
        public const string SEM_PRODUTO_ADICIONADO = "Não foi adicionado nenhum produto no pedido:";
        public const string PRODUTO_NAO_LOCALIZADO = "Erro: produto não localizado.";
        public const string VALOR_PRODUTO_ZERO = "O valor final do produto não pode ser igual a zero.";

        public const string NAO_ENCONTRADA_FORMA_PAGAMENTO = "A forma de pagamento solicitada não foi encontrada.";

        public const string PRODUTO_PARTES_NAO_CONFIGURADO = "O produto partes não foi configurado.";
        public const string TotalPedidoNaoPodeSerNegativoOuZero = "Total pedido não pode ser menor que 0,01";

    }

}
