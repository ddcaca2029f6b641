/*
 * Log texts for a product synchronization. Three of them contain {n} slots for string.Format, so
 * any literal brace added to them would need doubling.
 */
namespace ConstantManager.Messages
{
    public class ImendesMessageConstant
    {
        public const string IniciandoSincronia = "> Iniciando sincronia do IMendes ";
        public const string ValidandoCredenciais = "> Validando as credencias...";
        public const string SincroniaFinalizada = "> Finalizada sincronia dos registros do IMendes.";
        public const string ProdutoNaoEncontradoEnvio = "> Código do produto não encontrado no envio:{0}";
        public const string PreparandoNovoBloco = "> Preparando novo bloco de registros do IMendes.";
        public const string NenhumProdutoEncontrado = "> Nenhum produto encontrado.";
        public const string ProdutosSincronizadosComSucesso = ">------ Produtos sincronizados com sucesso! ({0} registros)";
        /// <summary>
        /// Formatting with 3 and 5 ends the line with '3 de 5 produtos'.
        /// </summary>
        public const string ImendesRetornou = "> IMendes retornou: {0} de {1} produtos";
    }
}
