namespace Util
{
    /// <summary>
    /// Price calculations of the product price screens: percentages over a base value, and the
    /// price that leaves a given percentage of itself over the cost (markup over the price).
    /// </summary>
    public static class Common
    {
        /// <summary>perc percent of valor.</summary>
        public static decimal calcSomaPercValor(decimal valor, decimal perc) => valor * perc / 100;

        /// <summary>valor as a percentage of baseValor; 0 when the base is zero.</summary>
        public static decimal calcPercByValor(decimal baseValor, decimal valor) => baseValor != 0 ? valor / baseValor * 100 : 0;

        /// <summary>Price whose markup percent is left over the cost: cost 80 and markup 20 give 100.</summary>
        public static decimal calcPrecoFinalByMarkup(decimal custo, decimal markup) => custo / (1 - markup / 100);

        /// <summary>Change from precoAtual to precoNovo as a percentage of precoAtual.</summary>
        public static decimal calcMargem(decimal precoNovo, decimal precoAtual) => calcPercByValor(precoAtual, precoNovo - precoAtual);
    }
}
