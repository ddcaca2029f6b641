using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Which orders the order-pad list shows; 0 is the default written by the sales settings.
    /// </summary>
    public enum TipoListaComanda
    {
        [Description("Comandas de todos os vendedores")]
        VisualizarComandasTodosVendedores = 0,
        [Description("Lançamentos")]
        Lancamentos = 1
    }
}
