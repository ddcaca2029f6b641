/*
 * Holds the fixed texts that the order synchronization writes to its progress log. Step lines open
 * with '> '. PROCESSO_CANCELADO repeats the text of the constant with the same name in
 * CommonMessageConstant, but it is a separate copy, so a wording change must be made in both.
 */
namespace ConstantManager.Messages
{
    public class CcmPedidoMessageConstant
    {
        public const string INICIO_DE_SINCRONIA_MENSAGEM = "> Iniciando sincronia de todos os registros do Ccm Pedido.";
        public const string FINALIZACAO_DE_SINCRONIA_MENSAGEM = "> Finalizada sincronia dos pedidos no Ccm Pedido";

        public const string VERIFICANDO_DATA_ULTIMA_ATUALIZACAO = "> Verificando última data de atualização...";
        public const string PROCESSO_CANCELADO = "====== Processo cancelado pelo usuário ======";
        public const string SYNC_CCM_PEDIDO_DESATIVADO = "> A sincronia do Ccm Pedido está desativada.";

        public const string BUSCANDO_PEDIDOS = "> Buscando pedidos pendentes...";
        public const string SEM_PEDIDOS_PENDENTES = "> Não foram encontrados pedidos pendentes.";
        public const string VALIDANDO_CREDENCIAIS = "> Validando as credencias...";
        public const string SINCRONIA_TABELAS = "> Sincronia dos registros...";

        /// <summary>
        /// Plain status text with no '&gt; ' log prefix.
        /// </summary>
        public const string LojaFechada = "Loja fechada";
    }
}
