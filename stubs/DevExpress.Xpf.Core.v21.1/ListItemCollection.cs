// Stands in for DevExpress.Xpf.Editors.ListItemCollection (DevExpress v21.1 is not served by any registry): the Items of the list editors.
using System.Collections;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Editors
{
    public class ListItemCollection : ObservableCollection<object>
    {
        /// <summary>Appends each item in order.</summary>
        public void AddRange(IEnumerable items)
        {
            foreach (object item in items) Add(item);
        }
    }
}
