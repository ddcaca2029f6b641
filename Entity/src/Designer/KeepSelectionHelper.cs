/*
 * Remembers a GridControl's selected rows by the value in the KeyFieldName column rather than by
 * row handle, and reselects them after ItemsSource changes. Each selection change queues
 * CaptureSelection through the dispatcher, which rebuilds the stored key list. On a source change,
 * RestoreSelection looks each stored key up in the new data and selects the rows it finds. While
 * stopCapturingSelection is set, CaptureSelection does nothing.
 */
using System;
using System.Collections.Generic;

using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Entity.Designer
{
    public class KeepSelectionHelper : Behavior<GridControl>
    {
        public string KeyFieldName { get; set; }

        /// <summary>
        /// Key values from the last capture; RestoreSelection reads this list but does not change
        /// it.
        /// </summary>
        List<object> selectedKeyFieldValues = new List<object>();
        bool stopCapturingSelection = false;

        #region EVENTS

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnSelectionChanged;
            AssociatedObject.ItemsSourceChanged += OnItemsSourceChanged;
        }

        void OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            stopCapturingSelection = true;
            RestoreSelection();
            stopCapturingSelection = false;
        }

        void RestoreSelection()
        {
            stopCapturingSelection = true;
            GridControl grid = AssociatedObject;
            var selectionRows = selectedKeyFieldValues;

            foreach (var item in selectionRows)
            {
                // Keys that are absent from the new data return InvalidRowHandle and are skipped.
                var rowHandle = grid.FindRowByValue(KeyFieldName, item);
                if (rowHandle != GridControl.InvalidRowHandle)
                {
                    grid.SelectItem(rowHandle);
                }
            }

            stopCapturingSelection = false;
        }

        void CaptureSelection()
        {
            if (!stopCapturingSelection)
            {
                GridControl grid = AssociatedObject;
                selectedKeyFieldValues.Clear();

                var selectionRows = grid.GetSelectedRowHandles();
                foreach (int item in selectionRows)
                {
                    var itemObj = grid.GetCellValue(item, KeyFieldName); 

                    // Duplicate key values are stored once: selected rows keyed 5, 7, 5 give [5,
                    // 7].
                    if (!selectedKeyFieldValues.Contains(itemObj))
                    {
                        selectedKeyFieldValues.Add(itemObj);
                    }
                }
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
        #endregion

        #region EVENTS
        void OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            // Deferred with BeginInvoke, so the selection is read after this event handler
            // returns.
            Dispatcher.BeginInvoke(new Action(() => CaptureSelection()));
        }

        #endregion
    }
}
