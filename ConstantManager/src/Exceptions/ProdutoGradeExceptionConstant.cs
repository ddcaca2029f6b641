/*
 * Holds the messages for a product grid (grade) record that lacks its product, its product Ide, a
 * correctly built code or a change date.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoGradeExceptionConstant
    {
        public const string GRADE_SEM_PRODUTO = "Não foi conseguimos localizar o produto da grade";
        public const string GRADE_SEM_IDE_PRODUTO = "Produto Ide não preenchido";
        public const string GRADE_SEM_CODIGO = "Código da grade não foi formado corretamente.";
        public const string GRADE_SEM_DATA_ALTERACAO = "Data de alteração da grade é obrigatório";
    }
}
