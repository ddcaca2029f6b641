/*
 * Applies a given Imposto to one product movement item and its tax class, both fixed at
 * construction, so several taxes can be run in turn and each writes its results onto the same
 * item.
 */
namespace Entity.Imposto {
    public class CalculadoraImpostoStrategy {
        private ClasseImpostoOperacao ClasseImpostoOperacaoItem { get; set; }
        private Movimento_Produto MovimentoProduto { get; set; }

        public CalculadoraImpostoStrategy(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem) {
            ClasseImpostoOperacaoItem = classeImpostoOperacaoItem;
            MovimentoProduto = movimentoProduto;
        }

        public void calcular(Imposto imposto) {
            imposto.calcular(MovimentoProduto, ClasseImpostoOperacaoItem);
        }
    }
}
