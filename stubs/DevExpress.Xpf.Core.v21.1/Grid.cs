// Stand-in for DevExpress WPF v21.1 grid (DevExpress is not served by any registry): a data control holding its
// items source, columns, summaries and view; the view keeps the focused row and raises the grid's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Imitates the DevExpress WPF grid without drawing anything. The data control reads its rows
    /// directly from ItemsSource, uses a row's index in that source as its row handle, and keeps a
    /// list of selected handles. The view attached through View keeps the focused row handle and
    /// raises the editing, validation and cell-change events. Cell values are read and written by
    /// property name through TypeDescriptor, and writing one raises the view's CellValueChanged.
    /// Calls about layout, scrolling and grouping do nothing.
    /// </summary>
    public enum AutoGenerateColumnsMode { None, AddNew }

    public enum MultiSelectMode { None, Row, Cell }

    public enum GridViewNavigationStyle { Row, Cell, None }

    public enum NewItemRowPosition { None, Top, Bottom }

    public enum EditorShowMode { Default, MouseDown, MouseUp }

    public enum GridSummaryItemAlignment { Default, Left, Right }

    public enum ConditionRule { None, Equal, Between, Expression }

    public class ColumnBase : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = Dp.Reg<ColumnBase, object>(nameof(Header));
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public static readonly DependencyProperty AllowEditingProperty = Dp.Reg<ColumnBase, DefaultBoolean>(nameof(AllowEditing), DefaultBoolean.Default);
        public DefaultBoolean AllowEditing { get => (DefaultBoolean)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }

        public static readonly DependencyProperty VisibleProperty = Dp.Reg<ColumnBase, bool>(nameof(Visible), true);
        public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }

        public string FieldName { get; set; }
        public BindingBase Binding { get; set; }
        public GridColumnWidth Width { get; set; } = new GridColumnWidth(double.NaN);
        public double MinWidth { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowSplitting { get; set; } = true;
        public bool AllowUnboundExpressionEditor { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public bool ShowInColumnChooser { get; set; } = true;
        public string UnboundExpression { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public DataTemplate CellTemplate { get; set; }
        public object StyleSettings { get; set; }
        public int VisibleIndex { get; set; }
        public DefaultBoolean AllowSorting { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowBestFit { get; set; } = DefaultBoolean.Default;
        public bool AllowAutoFilter { get; set; } = true;
        public string SortFieldName { get; set; }
        public Style CellStyle { get; set; }
        public DataTemplate HeaderTemplate { get; set; }

        /// <summary>The editor settings in use: EditSettings, or plain text settings when none are given.</summary>
        public BaseEditSettings ActualEditSettings => EditSettings ?? (actualEditSettings ?? (actualEditSettings = new TextEditSettings()));

        BaseEditSettings actualEditSettings;
    }

    /// <summary>A column width in pixels or in star units ("*", "2*").</summary>
    [TypeConverter(typeof(GridColumnWidthConverter))]
    public struct GridColumnWidth
    {
        public GridColumnWidth(double value) : this(value, false) { }
        public GridColumnWidth(double value, bool isStar) { Value = value; IsStar = isStar; }
        public double Value { get; }
        public bool IsStar { get; }
        public static implicit operator GridColumnWidth(double value) => new GridColumnWidth(value);
        public static implicit operator double(GridColumnWidth width) => width.Value;
        public override string ToString() => IsStar ? (Value == 1 ? "*" : Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "*") : Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public class GridColumnWidthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || sourceType == typeof(double) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is double d) return new GridColumnWidth(d);
            string s = ((string)value).Trim();
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (s.EndsWith("*")) return new GridColumnWidth(s.Length == 1 ? 1 : double.Parse(s.Substring(0, s.Length - 1), inv), true);
            return new GridColumnWidth(string.Equals(s, "Auto", StringComparison.OrdinalIgnoreCase) ? double.NaN : double.Parse(s, inv));
        }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName]
        {
            get { foreach (GridColumn c in this) if (c.FieldName == fieldName) return c; return null; }
        }
    }

    [ContentProperty(nameof(Columns))]
    public class GridControlBand : FrameworkContentElement
    {
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public object Header { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GridSummaryItem : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public string ShowInColumn { get; set; }
        public string DisplayFormat { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public GridSummaryItemAlignment Alignment { get; set; }
    }

    public class ConditionalAppearanceStyleSettings : DependencyObject
    {
    }

    public class FormatCondition : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public string Expression { get; set; }
        public string PredefinedFormatName { get; set; }
        public ConditionRule ValueRule { get; set; }
    }

    public class DetailDescriptorBase : FrameworkContentElement
    {
        public bool ShowHeader { get; set; }
    }

    [ContentProperty(nameof(DataControl))]
    public class DataControlDetailDescriptor : DetailDescriptorBase
    {
        public DataControlBase DataControl { get; set; }
        public object HeaderContent { get; set; }
        public BindingBase ItemsSourceBinding { get; set; }
        public string ItemsSourcePath { get; set; }
    }

    [ContentProperty(nameof(DetailDescriptors))]
    public class TabViewDetailDescriptor : DetailDescriptorBase
    {
        public ObservableCollection<DetailDescriptorBase> DetailDescriptors { get; } = new ObservableCollection<DetailDescriptorBase>();
    }

    // ---- event arguments of the grid and its views ----

    public class GridSelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : RoutedEventArgs
    {
        public ColumnBase Column { get; set; }
        public object Row { get; set; }
        public int RowHandle { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CellValueEventArgs : RowEventArgs
    {
        public CellValueEventArgs(int rowHandle, object row, ColumnBase column, object value) : base(rowHandle, row) { Column = column; Value = value; }
        public ColumnBase Column { get; }
        public object Value { get; set; }

        /// <summary>The cell's stored value (before an edit that is under way).</summary>
        public CellValue Cell => new CellValue(Row, Column?.FieldName, Column == null ? null : CellValue.Read(Row, Column.FieldName));
    }

    public class CellValueChangedEventArgs : CellValueEventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, object row, ColumnBase column, object value)
            : base(rowHandle, row, column, value) { }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValue
    {
        public CellValue(object row, string property, object value) { Row = row; Property = property; Value = value; }
        public object Row { get; }
        public string Property { get; }
        public object Value { get; }

        /// <summary>The row's value of a field, which may be a property path (Produto.Codigo).</summary>
        internal static object Read(object row, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            foreach (string name in fieldName.Split('.'))
                row = row == null ? null : TypeDescriptor.GetProperties(row).Find(name, false)?.GetValue(row);
            return row;
        }
    }

    public class ColumnHeaderClickEventArgs : RoutedEventArgs
    {
        public ColumnBase Column { get; }
    }

    public delegate void ColumnHeaderClickEventHandler(object sender, ColumnHeaderClickEventArgs e);

    public class CustomCellAppearanceEventArgs : RoutedEventArgs
    {
        public object ConditionalValue { get; set; }
        public object Result { get; set; }
    }

    public delegate void CustomCellAppearanceEventHandler(object sender, CustomCellAppearanceEventArgs e);

    public class FocusedRowHandleChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

    public class RowData
    {
        public RowData(int rowHandle) { RowHandle = new RowHandle(rowHandle); }
        public RowHandle RowHandle { get; }
        public object Row { get; set; }
    }

    public class RowHandle
    {
        public RowHandle(int value) { Value = value; }
        public int Value { get; }
    }

    public class InitNewRowEventArgs : RoutedEventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public enum TableViewHitTest { None, Row, HeaderPanel, TotalSummary }

    public class TableViewHitInfo
    {
        public TableViewHitInfo(int rowHandle, GridColumn column)
        {
            Column = column;
            HitTest = rowHandle == DataControlBase.InvalidRowHandle ? TableViewHitTest.None : TableViewHitTest.Row;
        }
        public GridColumn Column { get; }
        public TableViewHitTest HitTest { get; }
    }

    public class ShowingEditorEventArgs : CellValueEventArgs
    {
        public ShowingEditorEventArgs(int rowHandle, object row, ColumnBase column, object value) : base(rowHandle, row, column, value) { }
        public bool Cancel { get; set; }
    }

    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);

    public class EditorEventArgs : CellValueEventArgs
    {
        public EditorEventArgs(int rowHandle, object row, ColumnBase column, object value) : base(rowHandle, row, column, value) { }
    }

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public class GridCellValidationEventArgs : CellValueEventArgs
    {
        internal GridCellValidationEventArgs(int rowHandle, object row, ColumnBase column, object value) : base(rowHandle, row, column, value) { IsValid = true; }
        public CellValue CellValue => Cell;
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }

    public delegate void GridCellValidationEventHandler(object sender, GridCellValidationEventArgs e);

    public class GridRowValidationEventArgs : RowEventArgs
    {
        public GridRowValidationEventArgs(int rowHandle, object row) : base(rowHandle, row) { IsValid = true; }
        public bool IsValid { get; set; }
    }

    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);

    // ---- the data control ----

    public class ItemsSourceChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);

    /// <summary>Holds an items source and hands its rows out by row handle (the row's index in the source); keeps the
    /// selected row handles and the total summaries it works out.</summary>
    [ContentProperty(nameof(Columns))]
    public class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = -2147483647;

        public static readonly DependencyProperty ItemsSourceProperty = Dp.Reg<DataControlBase, object>(nameof(ItemsSource), null,
            (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        public static readonly DependencyProperty ViewProperty = Dp.Reg<DataControlBase, DataViewBase>(nameof(View), null,
            (d, e) => { if (e.NewValue is DataViewBase v) v.DataControl = (DataControlBase)d; });
        public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }

        public static readonly DependencyProperty ShowLoadingPanelProperty = Dp.Reg<DataControlBase, bool>(nameof(ShowLoadingPanel));
        public bool ShowLoadingPanel { get => (bool)GetValue(ShowLoadingPanelProperty); set => SetValue(ShowLoadingPanelProperty, value); }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public ObservableCollection<GridControlBand> Bands { get; } = new ObservableCollection<GridControlBand>();
        public ObservableCollection<GridSummaryItem> TotalSummary { get; } = new ObservableCollection<GridSummaryItem>();
        public ObservableCollection<GridSummaryItem> GroupSummary { get; } = new ObservableCollection<GridSummaryItem>();
        public DetailDescriptorBase DetailDescriptor { get; set; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public bool EnableSmartColumnsGeneration { get; set; }
        public string DefaultSorting { get; set; }
        public MultiSelectMode SelectionMode { get; set; }
        public int AlternationCount { get; set; }

        public event RoutedEventHandler AsyncOperationStarted;
        public event RoutedEventHandler AsyncOperationCompleted;
        public event ItemsSourceChangedEventHandler ItemsSourceChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomSummaryEventHandler CustomSummary;
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event RoutedEventHandler StartSorting;

        readonly List<int> selectedHandles = new List<int>();

        IList listSourceRows;

        /// <summary>The rows of the items source, in order (a list source is read once, until RefreshData).</summary>
        public IList Rows
        {
            get
            {
                object source = ItemsSource;
                if (source is IListSource ls) return listSourceRows ?? (listSourceRows = ls.GetList());
                if (source is IList list) return list;
                var rows = new List<object>();
                if (source is IEnumerable en) foreach (object o in en) rows.Add(o);
                return rows;
            }
        }

        public int VisibleRowCount => Rows.Count;

        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count;

        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null;

        public object GetFocusedRow() => View == null ? null : GetRow(View.FocusedRowHandle);

        /// <summary>Re-reads one row; the stand-in keeps no copy of the rows, so there is nothing to update.</summary>
        public void RefreshRow(int rowHandle) { }

        public object CurrentItem
        {
            get => GetFocusedRow();
            set { if (View != null) View.FocusedRowHandle = IndexOf(value); }
        }

        public object GetCellValue(int rowHandle, string fieldName) => CellValue.Read(GetRow(rowHandle), fieldName);

        public object GetCellValue(int rowHandle, ColumnBase column) => GetCellValue(rowHandle, column?.FieldName);

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null) return;
            PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(fieldName, false);
            if (p == null) return;
            p.SetValue(row, value);
            View?.RaiseCellValueChanged(rowHandle, row, Columns[fieldName], value);
        }

        public void SetCellValue(int rowHandle, ColumnBase column, object value) => SetCellValue(rowHandle, column?.FieldName, value);

        /// <summary>
        /// Returns the visible index unchanged because this stub never sorts, groups or filters;
        /// DevExpress maps the index through the current sorting and grouping.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex) => visibleIndex;
        public int GetRowVisibleIndexByHandle(int rowHandle) => rowHandle;

        /// <summary>The handle of the first row whose field holds the value, or InvalidRowHandle.</summary>
        public int FindRowByValue(string fieldName, object value)
        {
            IList rows = Rows;
            for (int i = 0; i < rows.Count; i++)
                if (Equals(CellValue.Read(rows[i], fieldName), value)) return i;
            return InvalidRowHandle;
        }

        int IndexOf(object row)
        {
            IList rows = Rows;
            for (int i = 0; i < rows.Count; i++) if (Equals(rows[i], row)) return i;
            return InvalidRowHandle;
        }

        /// <summary>The text shown for a cell: its value, as CustomColumnDisplayText leaves it.</summary>
        public string GetCellDisplayText(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            object value = CellValue.Read(row, fieldName);
            // The display text here is only Convert.ToString of the value, as the
            // CustomColumnDisplayText handlers leave it; DevExpress also applies the column's edit
            // settings and display format before raising the event.
            var e = new CustomColumnDisplayTextEventArgs { Column = Columns[fieldName], Row = row, RowHandle = rowHandle, Value = value, DisplayText = Convert.ToString(value) };
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        public string GetCellDisplayText(int rowHandle, ColumnBase column) => GetCellDisplayText(rowHandle, column?.FieldName);

        // ---- selection ----

        public int[] GetSelectedRowHandles()
        {
            if (selectedHandles.Count == 0 && View != null && IsValidRowHandle(View.FocusedRowHandle)) return new[] { View.FocusedRowHandle };
            return selectedHandles.ToArray();
        }

        public object SelectedItem
        {
            get { int[] h = GetSelectedRowHandles(); return h.Length > 0 ? GetRow(h[0]) : null; }
            set { UnselectAll(); int h = IndexOf(value); if (h != InvalidRowHandle) SelectItem(h); }
        }

        public IList SelectedItems
        {
            get { var items = new List<object>(); foreach (int h in GetSelectedRowHandles()) items.Add(GetRow(h)); return items; }
        }

        public void SelectItem(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || selectedHandles.Contains(rowHandle)) return;
            selectedHandles.Add(rowHandle);
            OnSelectionChanged();
        }

        public void UnselectItem(int rowHandle)
        {
            if (selectedHandles.Remove(rowHandle)) OnSelectionChanged();
        }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++)
                if (IsValidRowHandle(h) && !selectedHandles.Contains(h)) selectedHandles.Add(h);
            OnSelectionChanged();
        }

        public void SelectAll() => SelectRange(0, Rows.Count - 1);

        public void UnselectAll()
        {
            if (selectedHandles.Count == 0) return;
            selectedHandles.Clear();
            OnSelectionChanged();
        }

        void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
            (View as GridViewBase)?.RaiseSelectionChanged();
        }

        // ---- master-detail rows and groups are only drawn: expanding or collapsing them changes no data ----

        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        /// <summary>Re-reads the items source (the stand-in keeps no copy of it) and moves the focused row back into range.</summary>
        public virtual void RefreshData()
        {
            listSourceRows = null;
            int count = Rows.Count;
            selectedHandles.RemoveAll(h => h >= count);
            if (View != null && View.FocusedRowHandle >= count)
                View.FocusedRowHandle = count > 0 ? count - 1 : InvalidRowHandle;
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            AsyncOperationStarted?.Invoke(this, new RoutedEventArgs());
            listSourceRows = null;
            selectedHandles.Clear();
            if (AutoGenerateColumns == AutoGenerateColumnsMode.AddNew) AddColumnsForRows();
            if (View != null) View.FocusedRowHandle = Rows.Count > 0 ? 0 : InvalidRowHandle;
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs());
            AsyncOperationCompleted?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>AddNew: a column for each property of the rows (of the list's item type, else of its first row) that
        /// no column has yet.</summary>
        void AddColumnsForRows()
        {
            IList rows = Rows;
            Type itemType = rows.GetType().GetInterface("IList`1")?.GetGenericArguments()[0];
            PropertyDescriptorCollection properties = rows is ITypedList typed ? typed.GetItemProperties(null)
                : itemType != null && itemType != typeof(object) ? TypeDescriptor.GetProperties(itemType)
                : rows.Count > 0 ? TypeDescriptor.GetProperties(rows[0]) : PropertyDescriptorCollection.Empty;
            foreach (PropertyDescriptor p in properties)
                if (Columns[p.Name] == null) Columns.Add(new GridColumn { FieldName = p.Name });
        }

        /// <summary>Works out the total summaries again: the stand-in draws no footer, so this runs the CustomSummary
        /// process (start, each row, finalize) for the Custom items.</summary>
        public void UpdateTotalSummary()
        {
            IList rows = Rows;
            foreach (GridSummaryItem item in TotalSummary)
            {
                // Only Custom items are run here, so Sum, Count and the other summary types get no
                // value; DevExpress works those out itself.
                if (item.SummaryType != SummaryItemType.Custom || CustomSummary == null) continue;
                var e = new CustomSummaryEventArgs { Item = item, IsTotalSummary = true, SummaryProcess = CustomSummaryProcess.Start };
                CustomSummary(this, e);
                for (int i = 0; i < rows.Count; i++)
                {
                    e.SummaryProcess = CustomSummaryProcess.Calculate;
                    e.Row = rows[i];
                    CustomSummary(this, e);
                }
                e.SummaryProcess = CustomSummaryProcess.Finalize;
                CustomSummary(this, e);
            }
        }
    }

    public class GridControl : DataControlBase
    {
    }

    public class TreeListControl : DataControlBase
    {
    }

    // ---- views ----

    /// <summary>A view of a data control: keeps the focused row and the state of its (undrawn) cell editor.</summary>
    public class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowHandleProperty = Dp.Reg<DataViewBase, int>(nameof(FocusedRowHandle), DataControlBase.InvalidRowHandle,
            (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged((int)e.OldValue, (int)e.NewValue));
        public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }

        public static readonly DependencyProperty FocusedRowProperty = Dp.Reg<DataViewBase, object>(nameof(FocusedRow));
        public object FocusedRow { get => GetValue(FocusedRowProperty); set => SetValue(FocusedRowProperty, value); }

        public static readonly DependencyProperty AllowEditingProperty = Dp.Reg<DataViewBase, bool>(nameof(AllowEditing), true);
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }

        public DataControlBase DataControl { get; internal set; }
        public GridControl Grid => DataControl as GridControl;
        public GridViewNavigationStyle NavigationStyle { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool ShowTotalSummary { get; set; }
        public bool ShowFixedTotalSummary { get; set; }
        public bool ShowBorder { get; set; } = true;
        public object DetailHeaderContent { get; set; }
        public object ExporterStyle { get; set; }
        public ScrollBarVisibility VerticalScrollbarVisibility { get; set; }

        /// <summary>The editor of the cell being edited; the stand-in draws no editors, so there is none.</summary>
        public BaseEdit ActiveEditor { get; protected set; }
        public bool IsEditing { get; protected set; }
        public RowData FocusedRowData => new RowData(FocusedRowHandle) { Row = DataControl?.GetRow(FocusedRowHandle) };

        public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

        protected virtual void OnFocusedRowHandleChanged(int oldHandle, int newHandle)
        {
            FocusedRow = DataControl?.GetRow(newHandle);
            FocusedRowHandleChanged?.Invoke(this, new FocusedRowHandleChangedEventArgs());
        }

        internal virtual void RaiseCellValueChanged(int rowHandle, object row, ColumnBase column, object value) { }

        public void MoveFirstRow() { if (DataControl != null && DataControl.Rows.Count > 0) FocusedRowHandle = 0; }
        public void MoveLastRow() { if (DataControl != null && DataControl.Rows.Count > 0) FocusedRowHandle = DataControl.Rows.Count - 1; }

        public void ScrollIntoView(int rowHandle) { }

        /// <summary>Ends the edit under way and commits the focused row.</summary>
        public virtual bool CommitEditing()
        {
            IsEditing = false;
            ActiveEditor = null;
            return true;
        }

        public void CloseEditor() { IsEditing = false; ActiveEditor = null; }

        /// <summary>Closes the editor without posting its value.</summary>
        public void HideEditor() { IsEditing = false; ActiveEditor = null; }

        public void CancelRowEdit() { IsEditing = false; ActiveEditor = null; }

        /// <summary>The row handle of the row that an element (a cell's content) belongs to.</summary>
        public int GetRowHandleByTreeElement(DependencyObject element)
        {
            for (DependencyObject d = element; d != null; d = VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d))
            {
                object context = (d as FrameworkElement)?.DataContext ?? (d as FrameworkContentElement)?.DataContext;
                if (context is RowData rd) return rd.RowHandle.Value;
                if (context != null && DataControl != null)
                {
                    IList rows = DataControl.Rows;
                    for (int i = 0; i < rows.Count; i++) if (Equals(rows[i], context)) return i;
                }
            }
            return DataControlBase.InvalidRowHandle;
        }

        /// <summary>Writes the rows' column values as tab-separated text.</summary>
        public void ExportToXls(string filePath)
        {
            // Writes tab-separated text despite the method's name; DevExpress writes an XLS
            // workbook.
            var columns = new List<ColumnBase>();
            foreach (GridColumn c in DataControl.Columns) if (c.Visible && !string.IsNullOrEmpty(c.FieldName)) columns.Add(c);
            using (var w = new System.IO.StreamWriter(filePath))
            {
                w.WriteLine(string.Join("\t", columns.ConvertAll(c => Convert.ToString(c.Header ?? c.FieldName))));
                IList rows = DataControl.Rows;
                for (int i = 0; i < rows.Count; i++)
                    w.WriteLine(string.Join("\t", columns.ConvertAll(c => Convert.ToString(CellValue.Read(rows[i], c.FieldName)))));
            }
        }
    }

    [ContentProperty(nameof(FormatConditions))]
    public class GridViewBase : DataViewBase
    {
        public ObservableCollection<FormatCondition> FormatConditions { get; } = new ObservableCollection<FormatCondition>();
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool AutoCellMerge { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public bool AllowFixedColumnMenu { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }

        public event GridSelectionChangedEventHandler SelectionChanged;
        public event RowDoubleClickEventHandler RowDoubleClick;
        public event InitNewRowEventHandler InitNewRow;
        public event RowEventHandler RowUpdated;
        public event ShowingEditorEventHandler ShowingEditor;
        public event EditorEventHandler ShownEditor;
        public event GridCellValidationEventHandler ValidateCell;
        public event GridRowValidationEventHandler ValidateRow;
        public event ColumnHeaderClickEventHandler ColumnHeaderClick;
        public event CustomCellAppearanceEventHandler CustomCellAppearance;
        public event CellValueChangedEventHandler CellValueChanged;

        protected void RaiseInitNewRow(int rowHandle) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));

        internal override void RaiseCellValueChanged(int rowHandle, object row, ColumnBase column, object value) =>
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, row, column, value));

        internal void RaiseSelectionChanged() =>
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());

        /// <summary>The selected rows (the focused one when none is selected).</summary>
        public IList<RowData> GetSelectedRows()
        {
            var rows = new List<RowData>();
            if (DataControl == null) return rows;
            foreach (int h in DataControl.GetSelectedRowHandles()) rows.Add(new RowData(h) { Row = DataControl.GetRow(h) });
            return rows;
        }

        /// <summary>Opens the focused cell's editor unless ShowingEditor cancels.</summary>
        public void ShowEditor()
        {
            object row = DataControl?.GetRow(FocusedRowHandle);
            if (row == null || !AllowEditing) return;
            // ShowingEditor and ShownEditor get a null column and value here, so a handler that
            // reads e.Column sees null; DevExpress passes the focused column and its value.
            var e = new ShowingEditorEventArgs(FocusedRowHandle, row, null, null);
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel) return;
            IsEditing = true;
            ShownEditor?.Invoke(this, new EditorEventArgs(FocusedRowHandle, row, null, null));
        }

        /// <summary>Validates the focused row (ValidateRow) and, when it is valid, ends editing and raises RowUpdated.</summary>
        public override bool CommitEditing()
        {
            object row = DataControl?.GetRow(FocusedRowHandle);
            if (row != null)
            {
                var v = new GridRowValidationEventArgs(FocusedRowHandle, row);
                ValidateRow?.Invoke(this, v);
                if (!v.IsValid) return false;
            }
            base.CommitEditing();
            if (row != null) RowUpdated?.Invoke(this, new RowEventArgs(FocusedRowHandle, row));
            return true;
        }

        public void UpdateRow() => CommitEditing();

        /// <summary>Removes the row from the items source.</summary>
        public void DeleteRow(int rowHandle)
        {
            if (DataControl?.Rows is IList rows && !rows.IsReadOnly && !rows.IsFixedSize && DataControl.IsValidRowHandle(rowHandle))
            {
                rows.RemoveAt(rowHandle);
                DataControl.RefreshData();
            }
        }

        public TableViewHitInfo CalcHitInfo(DependencyObject element) => new TableViewHitInfo(GetRowHandleByTreeElement(element), null);
    }

    public class GridDataViewBase : GridViewBase
    {
    }

    public class TableView : GridDataViewBase
    {
        public bool AutoWidth { get; set; }
        public bool ShowCheckBoxSelectorColumn { get; set; }

        /// <summary>Rows shown pinned above the others.</summary>
        public IList FixedTopRows { get; set; }

        /// <summary>The presenter that scrolls the rows; the stand-in draws no rows, so there is none.</summary>
        public object ScrollContentPresenter => null;

        /// <summary>
        /// Does nothing here; DevExpress resizes the columns to fit their content.
        /// </summary>
        public void BestFitColumns() { }

        /// <summary>
        /// A page here is a fixed PageRows of 20 rows; DevExpress moves by the number of rows that
        /// fit in the view.
        /// </summary>
        public void MoveNextPage() { if (DataControl != null) FocusedRowHandle = Math.Min(Math.Max(FocusedRowHandle, 0) + PageRows, DataControl.Rows.Count - 1); }
        public void MovePrevPage() { if (DataControl != null && DataControl.Rows.Count > 0) FocusedRowHandle = Math.Max(FocusedRowHandle - PageRows, 0); }

        const int PageRows = 20;

        /// <summary>Adds a new row (of the list's item type) to the items source, raises InitNewRow and focuses it.</summary>
        public void AddNewRow()
        {
            if (!(DataControl?.Rows is IList rows) || rows.IsReadOnly || rows.IsFixedSize) return;
            Type itemType = rows.GetType().IsGenericType ? rows.GetType().GetGenericArguments()[0] : null;
            if (itemType == null || itemType.IsAbstract || itemType.GetConstructor(Type.EmptyTypes) == null) return;
            int handle = rows.Add(Activator.CreateInstance(itemType));
            RaiseInitNewRow(handle);
            FocusedRowHandle = handle;
        }
    }

    public class CardView : GridDataViewBase
    {
    }

    public class TreeListNode
    {
        public TreeListNode() { }
        public TreeListNode(object content) { Content = content; }
        public object Content { get; set; }
        public bool IsExpanded { get; set; }
        public ImageSource Image { get; set; }
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();
    }

    public class TreeListNodeCollection : ObservableCollection<TreeListNode>
    {
    }

    public class TreeListView : DataViewBase
    {
        public bool AutoWidth { get; set; }
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();

        public event DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventHandler CellValueChanged;

        internal override void RaiseCellValueChanged(int rowHandle, object row, ColumnBase column, object value) =>
            CellValueChanged?.Invoke(this, new DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs(rowHandle, row, column, value));

        public void ExpandAllNodes() => SetExpanded(Nodes, true);
        public void CollapseAllNodes() => SetExpanded(Nodes, false);

        static void SetExpanded(TreeListNodeCollection nodes, bool expanded)
        {
            foreach (TreeListNode n in nodes) { n.IsExpanded = expanded; SetExpanded(n.Nodes, expanded); }
        }
    }

    /// <summary>A cell editor that the grid draws directly.</summary>
    public class LightweightCellEditor : ContentControl
    {
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListCellValueChangedEventArgs : DevExpress.Xpf.Grid.CellValueChangedEventArgs
    {
        public TreeListCellValueChangedEventArgs(int rowHandle, object row, DevExpress.Xpf.Grid.ColumnBase column, object value)
            : base(rowHandle, row, column, value) { }
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}

namespace DevExpress.Xpf.Grid.Themes
{
    /// <summary>The style that exporting gives the grid's cells; the stand-in keeps its font size.</summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class GridExporterStyleExtension : MarkupExtension
    {
        [TypeConverter(typeof(FontSizeConverter))]
        public double DefaultFontSize { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
