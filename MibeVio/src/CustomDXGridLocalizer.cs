/*
 * Replaces the grid's new-item-row prompt with text given at construction; PopulateStringTable
 * loads the base strings first, then overrides that single entry.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Localization;

namespace MibeVio
{
    public class CustomDXGridLocalizer : GridControlLocalizer
    {
        public string newTextForGrid = "Click here to add new row";

        public CustomDXGridLocalizer(string newText) => newTextForGrid = newText;

        protected override void PopulateStringTable()
        {
            base.PopulateStringTable();

            AddString(GridControlStringId.IncrementNewItemRow, newTextForGrid);
        }

    }
}
