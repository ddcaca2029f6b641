namespace BLL
{
    /// <summary>
    /// What an item ticket in the print areas is for (MovimentoBLL.imprimeItemNasAreasDeImpressao):
    /// a launched item prints and is stamped as printed, a cancelled one prints as cancelled.
    /// A reprint of a launched item prints as a launch.
    /// </summary>
    public enum TIPO_IMPRESSAO_ITEM
    {
        LANCAMENTO,
        CANCELAMENTO,
        REIMPRESSAO_ITEM_LANCADO = LANCAMENTO,
        REIMPRIMIR = LANCAMENTO,
        // The PDV's names: the first print and a reprint of a launched item, and a cancelled item.
        IMPRESSAO1 = LANCAMENTO,
        REIMPRESSAO = LANCAMENTO,
        CANCELADO = CANCELAMENTO
    }
}
