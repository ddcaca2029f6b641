/*
 * Fixed Portuguese messages for the delivery-area screens. They are shown when a record, state,
 * city or neighbourhood is missing, when a value is absent, or when a neighbourhood is repeated.
 */
namespace ConstantManager.Exceptions
{
    public class AreaEntregaExceptionConstant
    {
        public const string NENHUM_REGISTRO_SELECIONADO = "Selecione um registro";
        public const string NENHUM_DESTINO = "Não encontramos um destino!";
        public const string SELECIONE_UF = "Selecione a UF";
        public const string SELECIONE_CIDADE = "Selecione a cidade";
        public const string SELECIONE_BAIRRO = "Selecione o bairro";
        public const string VALOR_OBRIGATORIO = "O valor é obrigatório";
        /// <summary>
        /// Covers a neighbourhood repeated within the same area. The next constant covers a
        /// neighbourhood already held by another delivery area.
        /// </summary>
        public const string BAIRRO_JA_EXISTENTE = "Bairro já adicionado";
        public const string BAIRRO_JA_ADICIONADO = "Bairro já adicionado em outra área de entrega";
        public const string CLIENTE_SEM_AREA_ENTREGA = "Cliente não possui área de entrega configurada.";
    }
}
