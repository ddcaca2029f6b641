// Stand-in for DevExpress WPF v21.1 localizers (DevExpress is not served by any registry): the texts of the grid
// and the editors, kept in XtraLocalizer tables.
using DevExpress.Utils.Localization;

namespace DevExpress.Xpf.Grid
{
    public enum GridControlStringId { IncrementNewItemRow }
}

namespace DevExpress.Xpf.Grid.Localization
{
    public class GridControlLocalizer : XtraLocalizer<DevExpress.Xpf.Grid.GridControlStringId>
    {
    }
}

namespace DevExpress.Xpf.Editors
{
    public enum EditorStringId
    {
        FilterControlClear, FindCtrlPlaceholderText, LookUpEditFindButtonContent, LookUpFormFindFields, LookUpSearch,
        LookUpSearchMessage, LookUpSearch_NullText, LookUp_Popup_SearchText, SearchButtonToolTip, ShortcutsDialogSearchPanelNullText
    }

    public class EditorLocalizer : XtraLocalizer<EditorStringId>
    {
    }
}
