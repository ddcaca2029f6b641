// Stands in for the Comissão report filter window, whose sources are missing: an empty window, opened by the report menu with the report's code.
namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>The report chosen in the menu (MenuReportItem.Codigo); 0 when opened from a module's ribbon.</summary>
        public int CodigoRelatorio { get; }

        public ComissaoRelatorioUI(int codigoRelatorio = 0)
        {
            CodigoRelatorio = codigoRelatorio;
            Title = "Comissão";
        }
    }
}
