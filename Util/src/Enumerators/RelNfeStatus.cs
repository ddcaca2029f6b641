namespace Util.Enumerators
{
    /// <summary>
    /// Status filter of the NF-e reports (RelNfeParameter.Status). Autorizada and Cancelada keep the
    /// numbers of RelNfeParameter.STATUS_NFE; the denied and tax-office-cancelled filters follow them.
    /// </summary>
    public enum RelNfeStatus
    {
        Cancelada = 1,
        Autorizada = 3,
        Denegada = 6,
        CanceladaFisco = 7
    }
}
