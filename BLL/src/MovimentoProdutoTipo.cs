using Entity;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// The Movimento_Produto.Tipo texts that the kitchen tickets group by (kit and combo rows).
    /// </summary>
    public static class MovimentoProdutoTipo
    {
        public static readonly string KIT = Movimento_Produto.TIPO.KIT.toStringDescription();
        public static readonly string COMBINADO = Movimento_Produto.TIPO.COMBINADO.toStringDescription();
    }
}
