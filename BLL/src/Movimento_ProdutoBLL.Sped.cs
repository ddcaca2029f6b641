using System.Collections.Generic;
using System.Linq;
using Entity;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// The entry and exit items of all the movements, in movement order.
        /// </summary>
        public static List<Movimento_Produto> extractMovimento_ProdutosOnlyEntradaSaida(List<Movimento> movimentos) => movimentos.SelectMany(i => i.ProdutosOnlyEntradaSaida).ToList();
    }
}
