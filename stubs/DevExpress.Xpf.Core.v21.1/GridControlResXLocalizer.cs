// Stand-in for DevExpress WPF v21.1 GridControlResXLocalizer (not served by any registry): the grid's texts from the localizer table, the base a custom grid localizer derives from.
namespace DevExpress.Xpf.Grid.Localization
{
    public class GridControlResXLocalizer : GridControlLocalizer
    {
    }
}
