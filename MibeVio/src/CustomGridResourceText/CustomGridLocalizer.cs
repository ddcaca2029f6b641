/*
 * Returns a fixed Portuguese prompt for the grid's new-item row and passes every other string id
 * to the resource-based localizer it extends.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Localization;
using DevExpress.Xpf.Core.Native;
using Util.Extensions;

namespace CustomGridResourceText
{
    public class CustomGridLocalizer : GridControlResXLocalizer
    {
        public override string GetLocalizedString(GridControlStringId id)
        {
            switch (id)
            {
                case GridControlStringId.IncrementNewItemRow : return "Clique aqui para adicionar uma nova linha"; 
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
