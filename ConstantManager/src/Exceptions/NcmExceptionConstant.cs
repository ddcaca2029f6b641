/*
 * Holds the NCM messages for an unidentified product code, an invalid NCM, and an NCM already
 * linked to a different CEST.
 */
namespace ConstantManager.Exceptions
{
    public class NcmExceptionConstant
    {
        public const string CODIGO_PRODUTO_OBRIGATORIO = "Código do produto não identificado";
        public const string NcmInvalido = "NCM inválido";
        public const string NcmVinculadoOutroCest = "NCM já está vinculado a outro CEST";
    }
}
