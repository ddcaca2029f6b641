/*
 * Holds Portuguese message texts for a production's product lines as const strings: a required
 * production identifier, quantity and percentage, and prompts to pick a loss or an input product.
 */
namespace ConstantManager.Exceptions
{
    public class ProducaoProdutoExceptionConstant
    {
        public const string IDE_PRODUCAO_OBRIGATORIO = "O identificador da produção é obrigatório";
        public const string QTDE_OBRIGATORIA = "A quantidade é obrigatória";
        public const string SELECIONE_PERDA = "Selecione um produto para perda";
        public const string SELECIONE_INSUMO = "Selecione um produto para insumo";
        public const string PERCENTUAL_OBRIGATORIO = "O percentual é obrigatório";
    }
}
