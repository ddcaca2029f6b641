/*
 * Holds stock-screen texts: wait messages for loading counts, stock and product lists, a prefix
 * for an added item, and a warning that zeroing stock cannot be undone.
 */
namespace ConstantManager.Messages
{
    public class EstoqueAtualMessageConstant
    {
        /// <summary>
        /// Ends with ": " so the added item follows directly.
        /// </summary>
        public const string ADICIONANDO_ITEM = "Adicionado item: ";
        public const string ATUALIZANDO_ITENS_CONTAGEM = "Aguarde, atualizando itens na contagem...";
        public const string CARREGANDO_ARQUIVO_CONTAGEM = "Aguarde, carregando arquivo de contagem...";
        public const string CARREGANDO_LISTA_ESTOQUE = "Aguarde, carregando lista de estoque...";
        public const string CARREGANDO_LISTA_PRODUTOS = "Aguarde, carregando lista de produtos...";
        public const string ZERAR_ESTOQUE_NAO_PODE_SER_DESFEITO = "Essa operação de zerar estoque não pode ser desfeita.";
    }
}
