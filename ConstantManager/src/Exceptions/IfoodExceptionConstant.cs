/*
 * Holds the messages for this integration's order sync: sync disabled or already running, missing
 * credentials, serial or required settings, request and status errors, and syncing on machines
 * with the bridge mode on.
 */
namespace ConstantManager.Exceptions
{
    public class IfoodExceptionConstant
    {
        public const string SYNC_IFOOD_DESATIVADO = "A sincronia do IFood está desativada.";

        public const string SINCRONIA_IFOOD_EM_EXECUCAO = "Uma sincronia do IFood já está em execução no momento.";

        public const string CREDENCIAIS_OBRIGATORIAS = "Preencha as credenciais do restaurante nas configurações.";

        /// <summary>
        /// The 30-second upper bound exists only in this text; this class does not check it.
        /// </summary>
        public const string INTERVALO_IFOOD_SUPERIOR = "O intervalo de atualização do IFood não pode ser maior que 30 segundos.";

        /// <summary>
        /// Read with the constant above for the allowed interval range; this text states its lower
        /// bound in minutes while the upper bound above is in seconds.
        /// </summary>
        public const string INTERVALO_IFOOD_INFERIOR = "O intervalo de atualização do IFood não pode ser menor que 0 minuto.";

        public const string ERRO_INTERNO_IFOOD = "Ocorreu um erro durante a requisição. Entre em contato com o suporte do IFood ou tente novamente mais tarde.";

        public const string NAO_ENCONTRAMOS_SERIAL = "Não foi encontrado serial para o módulo do IFood, verifique!";

        public const string TABELA_PRECO_OBRIGATORIA = "Tabela preço obrigatória para o módulo do IFood.";

        public const string OPERACAO_OBRIGATORIA = "Operação obrigatória para o módulo do IFood.";

        /// <summary>
        /// Besides this general payment setting, the coupon and other payment methods further down
        /// each have their own required-setting message.
        /// </summary>
        public const string FORMA_PAGAMENTO_OBRIGATORIA = "Preencha as formas de pagamento para o módulo do IFood.";

        public const string FUNCIONARIO_OBRIGATORIO = "Funcionário obrigatório para o módulo do IFood.";

        public const string PRODUTO_GENERICO_OBRIGATORIO = "Produto genérico obrigatório para o módulo do IFood.";

        /// <summary>
        /// Ends with a colon and a space, so the caller appends the detail of the failed status
        /// change.
        /// </summary>
        public const string ERRO_STATUS_RESTAURANTE = "Erro ao alterar status do restaurante IFood: ";

        public const string SYNC_IFOOD_MODO_BRIDGE = "Não é possível sincronizar o IFood em micros com o bridge ativo.";

        public const string FORMA_PAGAMENTO_CUPOM_OBRIGATORIA = "Necessário preencher forma de pagamento Cupom para o módulo do IFood.";

        public const string FORMA_PAGAMENTO_OUTROS_OBRIGATORIA = "Necessário preencher forma de pagamento Outros para o módulo do IFood.";

        public const string IfoodComValorZeradoMasSemConfigDinheiro = "Com valor zerado mas sem forma de dinheiro configurada no Bridge.";
    }
}
