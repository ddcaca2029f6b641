// Stand-in for DevExpress WPF v21.1 DataLayoutControl (not served by any registry): a LayoutControl, nothing more.
namespace DevExpress.Xpf.LayoutControl
{
    public class DataLayoutControl : LayoutControl
    {
    }
}
