/*
 * Cost-centre messages for blocked deletes, code and name validation, and a missing selection.
 */
namespace ConstantManager.Exceptions
{
    public class CentroCustoExceptionConstant
    {
        public const string DELETAR_CENTRO_CUSTO = "Não é possível apagar o Centro de Custo. Existe conta relacionada a ele.";
        public const string CODIGO_OBRIGATORIO = "Código é obrigatório.";
        /// <summary>
        /// Read literally, the bounds are exclusive: 1 and 9998 fail, so only codes 2 to 9997 pass.
        /// Other classes word their range as between 1 and 9999.
        /// </summary>
        public const string CODIGO_INVALIDO = "Código deve ser maior que 1 e menor que 9998.";
        public const string NOME_OBRIGATORIO = "Nome é obrigatório.";
        public const string SELECIONE_REGISTRO = "Selecione um registro";
    }
}
