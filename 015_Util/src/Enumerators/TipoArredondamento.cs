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
        // A supplier whose XML import asks how to round each entry, or rounds to the cent by itself.
        QUERO_ESCOLHER,
        APROXIMA_CENTAVO
    }
}
