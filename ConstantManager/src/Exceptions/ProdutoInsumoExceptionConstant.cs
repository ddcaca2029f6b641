/*
 * Holds two Portuguese texts for composition input lines: a required composition identifier and a
 * quantity above zero.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoInsumoExceptionConstant
    {
        public const string IDE_COMPOSICAO_OBRIGATORIO = "O identificador da composição é obrigatório";
        public const string QTDE_OBRIGATORIA = "Qtde deve ser maior que zero.";
    }
}
