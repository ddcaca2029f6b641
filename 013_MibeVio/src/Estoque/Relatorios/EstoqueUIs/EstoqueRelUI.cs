// Stands in for the Estoque report filter window, whose sources are missing: an empty window, opened by the report menu with the report's code.
namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class EstoqueRelUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>The report chosen in the menu (MenuReportItem.Codigo); 0 when opened from a module's ribbon.</summary>
        public int CodigoRelatorio { get; }

        public EstoqueRelUI(int codigoRelatorio = 0)
        {
            CodigoRelatorio = codigoRelatorio;
            Title = "Estoque";
        }
    }
}
