/*
 * Abstract base for tax calculators that write their results onto a product movement line.
 */
using Entity.Enumerators;
using Util.Extensions;

namespace Entity.Imposto
{
    public abstract class Imposto
    {
        public abstract void calcular(Movimento_Produto movimentoProduto, ClasseImpostoOperacao classeImpostoOperacaoItem);
    }
}
