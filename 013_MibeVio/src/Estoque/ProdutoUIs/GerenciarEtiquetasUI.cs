// The GerenciarEtiquetasUI window, whose markup and code are missing: its plainest form, an empty window that the product and entry lists open.
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque.ProdutoUIs
{
    public class GerenciarEtiquetasUI : ThemedWindow
    {
    }
}
