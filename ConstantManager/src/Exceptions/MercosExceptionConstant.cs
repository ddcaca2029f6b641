/*
 * Holds the messages for this sales integration's order sync: sync running or disabled, missing
 * seller, record, serial, client, price table or product, an unavailable grid, zero product value,
 * and a web page reporting maintenance.
 */
namespace ConstantManager.Exceptions
{
    public class MercosExceptionConstant
    {
        public const string SINCRONIA_MERCOS_EM_EXECUCAO = "Uma sincronia do Mercos já está em execução no momento.";

        public const string SYNC_MERCOS_DESATIVADO = "A sincronia do Mercos está desativada.";

        public const string USUARIO_NAO_ENCONTRADO = "Esse movimento não possui vendedor cadastrado no MibeVio.";

        public const string REGISTRO_NAO_ENCONTRADO = "Não foi encontrado registro para alteração no Mercos.";

        public const string NAO_ENCONTRAMOS_SERIAL = "Não foi encontrado serial para o módulo do Mercos, verifique!";

        public const string NAO_EXISTE_ESSA_GRADE_DISPONIVEL = "Grade indisponível para o produto.";

        /// <summary>
        /// This and PRODUTO_NAO_LOCALIZADO, VALOR_PRODUTO_ZERO and SEM_PRODUTO_ADICIONADO repeat
        /// texts of the Ccm Pedido class, but as separate constants each can change without
        /// affecting the other.
        /// </summary>
        public const string STATUS_UNAUTHORIZED = "Sem permissão para acessar recurso.";
        public const string PRODUTO_NAO_LOCALIZADO = "Erro: produto não localizado.";

        public const string CLIENTE_NAO_ENCONTRADO = "Não foi possível encontrar o cliente.";

        public const string TABELA_PRECO_NAO_ENCONTRADA = "Não foi possível encontrar a tabela de preço para o movimento.";

        public const string VALOR_PRODUTO_ZERO = "O valor final do produto não pode ser igual a zero.";

        /// <summary>
        /// Reads as a yes/no question about stopping the running adjustment, not as an error.
        /// </summary>
        public const string PROCESSO_AJUSTE_IDENTIFICADORES_EM_ANDAMENTO = "Processo de reajuste em andamento. Deseja realmente interrompe-lo?";

        public const string MERCOS_WEB_SISTEMA_EM_MANUTENCAO = "Retorno do Mercos na página web: Sistema em mnutenção!";

        public const string SEM_PRODUTO_ADICIONADO = "Não foi adicionado nenhum produto no pedido:";
    }

}
