namespace Util.Enumerators
{
    /// <summary>
    /// Rounding modes of DecimalExtensions.getRound.
    /// </summary>
    public enum TipoArredondamento
    {
        Padrao,
        ParaCima,
        ParaBaixoOuTruncar,
        Abnt,
        // Other spellings in the callers: half rounds away from zero, the instalment split keeps the
        // last digit as it is (FormaPagamento puts the leftover on the first instalment).
        PADRAO = Padrao, Metade = Padrao, PorValorFinal = Padrao,
        SEMPRE_PARA_CIMA = ParaCima, Sempre = ParaCima,
        Baixo = ParaBaixoOuTruncar, Truncar = ParaBaixoOuTruncar, ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL = ParaBaixoOuTruncar,
        Automatico = Padrao,
        Normal = Padrao,
        // Plain decimal rounding, as the newer addOutgoingItem rounds a quantity for stock.
        Decimal = Padrao, PARA_ESTOQUE = Padrao,
        // The XML import's names of the two supplier rounding types that take a rounding value.
        QUERO_ESCOLHER = ParaCima, APROXIMA_CENTAVO = ParaBaixoOuTruncar
    }
}
