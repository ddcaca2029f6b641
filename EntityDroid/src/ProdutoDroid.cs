/*
 * Serializable product data holding code, name, int price and quantity decimal settings, fraction
 * and couvert flags, a print area id and combined-product settings. Only Codigo and Nome are
 * initialized, both to empty. The other members start at their defaults: numbers at 0, flags false
 * and ids Guid.Empty.
 */
using System;

namespace EntityDroid
{
    [Serializable]
    public class ProdutoDroid
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public int Preco_Decimal { get; set; }
        public bool Fracionado { get; set; }
        public int Qtde_Decimal { get; set; }
        public bool Produto_Couvert { get; set; }
        public Guid Area_Impressao__Ide { get; set; }
        public bool Combinado { get; set; }
        public int Combinado_Qtde_Maxima { get; set; }
        public Guid Combinado_Classificacao__Ide { get; set; }

        public ProdutoDroid()
        {
            Codigo = string.Empty;
            Nome = string.Empty;
        }
    }
}
