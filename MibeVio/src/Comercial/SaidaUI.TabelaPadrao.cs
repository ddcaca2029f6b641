/*
 * Adds to SaidaUI a predicate that is true when a price table's Ide equals
 * configTela.TabelaPadrao.
 */
namespace MibeVio.Comercial
{
    using DevExpress.Xpf.Core;
    using Entity;

    /// <summary>
    /// Interação lógica para SaidaUI.xam
    /// </summary>
    public partial class SaidaUI : ThemedWindow
    {
        delegate void SimpleDelegate();

        bool isTabelaPadrao(TabelaPreco i) => i.Ide.Equals(configTela.TabelaPadrao);

    }
}
