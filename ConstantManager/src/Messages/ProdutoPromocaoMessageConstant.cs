/*
 * Promotion-copy texts held as static fields, not const, so callers read them at run time and see
 * any value assigned elsewhere.
 */
namespace ConstantManager.Messages
{
    public static class ProdutoPromocaoMessageConstant
    {
        public static string CopiadoPromocao = "Copiado promoção no(s) produto(s).";
        public static string ListaProdutosVazia = "Não há produtos a serem copiados para promoção.";
        public static string PromocaoRemovida = "A promoção foi removida. Não esqueça de Salvar.";
        /// <summary>
        /// The '\n ' breaks the notice into two lines, and the second line starts with a space.
        /// </summary>
        public static string DesejaClonarPromocao = "Para que as novas promoções sejam aplicadas,\n todas as promoções anteriores dos produtos selecionados serão excluídas.";
        public static string InserirPromocaoMesmoProduto = "Não é possível adicionar uma promoção do próprio produto.";
    }
}
