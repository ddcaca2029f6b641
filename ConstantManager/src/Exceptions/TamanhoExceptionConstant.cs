/*
 * Holds Portuguese texts for sizes: a required code and name, and a size still used by a grid.
 */
namespace ConstantManager.Exceptions
{
    public class TamanhoExceptionConstant
    {
        public const string CODIGO_OBRIGATORIO = "O código é obrigatório";
        public const string NOME_OBRIGATORIO = "O nome é obrigatório";
        /// <summary>
        /// These two texts name size code 9999 as fixed: it can be neither changed nor deleted.
        /// </summary>
        public const string TAMANHO_NAO_ALTERA = "O código 9999 do tamanho não pode ser alterado";
        public const string TAMANHO_NAO_APAGA = "O código 9999 do tamanho não pode ser apagado";
        public const string EXISTE_REFERENCIA = "Esse tamanho não pode ser apagado, pois existe uma grade que utiliza ele";

    }
}
