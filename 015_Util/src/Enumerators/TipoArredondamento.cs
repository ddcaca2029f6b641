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
        Abnt
    }
}
