// Stand-in for DevExpress WPF v21.1 editors (DevExpress is not served by any registry): controls that keep
// their edit value and raise the change events of the real editors; they draw nothing of their own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Only the new value is carried in this stub, while the DevExpress arguments also give the
    /// OldValue.
    /// </summary>
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
        public bool IsCancel { get; set; }
    }

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value) { Value = value; IsValid = true; }
        public object Value { get; }
        public bool IsValid { get; set; }
    }

    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    public class SpinEventArgs : RoutedEventArgs
    {
        public bool IsSpinUp { get; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);

    public class ClosePopupEventArgs : RoutedEventArgs
    {
        public object EditValue { get; set; }
    }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public class ProcessNewValueEventArgs : RoutedEventArgs
    {
        public string DisplayText { get; }
    }

    public delegate void ProcessNewValueEventHandler(DependencyObject sender, ProcessNewValueEventArgs e);

    public enum MaskType { None, Simple, Regular, RegEx, DateTime, Numeric, TimeSpan }

    public enum GlyphKind { None, User, Cancel, Apply, Plus, Redo, Refresh, Search, Last, First, Edit, Regular, Up, Down, Left, Right, Remove }

    /// <summary>Base of the editors: holds EditValue, raising EditValueChanging (cancelable), Validate (may reject)
    /// and EditValueChanged.</summary>
    public class BaseEdit : Control
    {
        public BaseEdit() { SetValue(OwnerEditProperty, this); }

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged, CoerceEditValue));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }

        /// <summary>The editor that an element belongs to (inherited down the editor's tree).</summary>
        public static readonly DependencyProperty OwnerEditProperty = DependencyProperty.RegisterAttached(
            "OwnerEdit", typeof(BaseEdit), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));


        public static readonly DependencyProperty IsReadOnlyProperty = Dp.Reg<BaseEdit, bool>(nameof(IsReadOnly));
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        public static readonly DependencyProperty DisplayFormatStringProperty = Dp.Reg<BaseEdit, string>(nameof(DisplayFormatString));
        public string DisplayFormatString { get => (string)GetValue(DisplayFormatStringProperty); set => SetValue(DisplayFormatStringProperty, value); }

        public bool ShowBorder { get; set; } = true;
        public bool ShowNullText { get; set; } = true;
        public string NullText { get; set; }
        public ControlTemplate EditTemplate { get; set; }
        public bool HasValidationError { get; private set; }

        /// <summary>The text the editor shows for its value.</summary>
        public string DisplayText => GetDisplayText(EditValue);

        protected virtual string GetDisplayText(object value) => Convert.ToString(value);

        public event EditValueChangedEventHandler EditValueChanged;
        public event EditValueChangingEventHandler EditValueChanging;
        public event ValidationEventHandler Validate;

        public virtual void Clear() => EditValue = null;

        static object CoerceEditValue(DependencyObject d, object value)
        {
            var edit = (BaseEdit)d;
            object current = edit.GetValue(EditValueProperty);
            if (Equals(current, value)) return value;
            if (edit.EditValueChanging != null)
            {
                var e = new EditValueChangingEventArgs(current, value);
                edit.EditValueChanging(edit, e);
                if (e.IsCancel) return current;
            }
            if (edit.Validate != null)
            {
                var v = new ValidationEventArgs(value);
                edit.Validate(edit, v);
                edit.HasValidationError = !v.IsValid;
                if (!v.IsValid) return current;
            }
            return value;
        }

        static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (BaseEdit)d;
            edit.OnEditValueChanged(e.OldValue, e.NewValue);
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue) { }
    }

    /// <summary>Text editors: Text follows EditValue (formatted by DisplayFormatString) and typing sets EditValue.</summary>
    public class TextEditBase : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(TextEditBase),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        /// <summary>
        /// MaxLength, Mask, MaskType and CharacterCasing are only stored here and never limit or
        /// change typed text; DevExpress enforces them on input.
        /// </summary>
        public int MaxLength { get; set; }
        public string Mask { get; set; }
        public MaskType MaskType { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public CultureInfo MaskCulture { get; set; }
        public bool AcceptsReturn { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public bool AllowNullInput { get; set; }
        public object NullValue { get; set; }
        public char MaskPlaceHolder { get; set; } = '_';
        public bool SelectAllOnGotFocus { get; set; } = true;
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }
        /// <summary>Setting it replaces the selection with the value, which becomes the selection.</summary>
        public string SelectedText
        {
            get => Text == null || SelectionStart >= Text.Length ? string.Empty : Text.Substring(SelectionStart, Math.Min(SelectionLength, Text.Length - SelectionStart));
            set
            {
                string text = Text ?? string.Empty;
                int start = Math.Min(SelectionStart, text.Length);
                Text = text.Remove(start, Math.Min(SelectionLength, text.Length - start)).Insert(start, value ?? string.Empty);
                SelectionStart = start;
                SelectionLength = (value ?? string.Empty).Length;
            }
        }

        /// <summary>The text being edited (the editor's Text).</summary>
        public string EditText => Text;

        bool syncing;

        static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEditBase)d;
            if (edit.syncing) return;
            edit.syncing = true;
            try { edit.EditValue = edit.ParseText((string)e.NewValue); }
            finally { edit.syncing = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (syncing) return;
            syncing = true;
            try { Text = FormatValue(newValue); }
            finally { syncing = false; }
        }

        protected virtual object ParseText(string text) => text;

        protected override string GetDisplayText(object value) => FormatValue(value);

        protected virtual string FormatValue(object value)
        {
            if (value == null) return string.Empty;
            string format = DisplayFormatString;
            if (string.IsNullOrEmpty(format) && MaskUseAsDisplayFormat && MaskType != MaskType.None && MaskType != MaskType.Simple) format = Mask;
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
                return format.Contains("{") ? string.Format(format, value) : f.ToString(format, MaskCulture ?? CultureInfo.CurrentCulture);
            return Convert.ToString(value);
        }

        public void SelectAll()
        {
            SelectionStart = 0;
            SelectionLength = Text?.Length ?? 0;
        }

        public void Select(int start, int length)
        {
            SelectionStart = start;
            SelectionLength = length;
        }
    }

    public class TextEdit : TextEditBase
    {
    }

    public class PasswordBoxEdit : TextEdit
    {
        public string Password { get => Text; set => Text = value; }
    }

    public class ButtonInfoBase : FrameworkContentElement
    {
        public static readonly DependencyProperty VisibilityProperty = Dp.Reg<ButtonInfoBase, Visibility>(nameof(Visibility), Visibility.Visible);
        public Visibility Visibility { get => (Visibility)GetValue(VisibilityProperty); set => SetValue(VisibilityProperty, value); }

        public object Content { get; set; }
        public bool IsDefaultButton { get; set; }
        public Thickness Padding { get; set; }
    }

    public class CommandButtonInfo : ButtonInfoBase
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CommandButtonInfo));

        public event RoutedEventHandler Click { add => AddHandler(ClickEvent, value); remove => RemoveHandler(ClickEvent, value); }
    }

    public class ButtonInfo : CommandButtonInfo
    {
        public GlyphKind GlyphKind { get; set; }
    }

    public class ButtonInfoCollection : ObservableCollection<ButtonInfoBase>
    {
    }

    [ContentProperty(nameof(Buttons))]
    public class ButtonEdit : TextEdit
    {
        public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();
        public bool AllowDefaultButton { get; set; } = true;
        public bool ShowDefaultButton { get; set; } = true;
        public bool ShowEditorButtons { get; set; } = true;
        public bool IsTextEditable { get; set; } = true;
        public bool ShowText { get; set; } = true;

        /// <summary>
        /// No code here raises Spin, so IsSpinUp always stays false; in DevExpress, spinning the
        /// editor raises it.
        /// </summary>
        public event SpinEventHandler Spin;
    }

    public class PopupBaseEdit : ButtonEdit
    {
        bool isPopupOpen;

        /// <summary>Whether the drop-down is open; closing it raises PopupClosed.</summary>
        public bool IsPopupOpen
        {
            get => isPopupOpen;
            set
            {
                bool closing = isPopupOpen && !value;
                isPopupOpen = value;
                if (closing) PopupClosed?.Invoke(this, new ClosePopupEventArgs { EditValue = EditValue });
            }
        }

        public event ClosePopupEventHandler PopupClosed;
    }

    public class ComboBoxEditItem : ContentControl
    {
    }

    public class BaseEditStyleSettings : DependencyObject
    {
    }

    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    public class RadioListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class ProgressBarStyleSettings : BaseEditStyleSettings
    {
    }

    public class ProgressBarMarqueeStyleSettings : ProgressBarStyleSettings
    {
    }

    public class SparklineStyleSettings : BaseEditStyleSettings
    {
        public bool HighlightMaxPoint { get; set; }
        public bool HighlightMinPoint { get; set; }
    }

    public class AreaSparklineStyleSettings : SparklineStyleSettings
    {
    }

    /// <summary>A list editor: EditValue is the ValueMember of the selected item (the item itself when no ValueMember).</summary>
    [ContentProperty(nameof(Items))]
    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = Dp.Reg<LookUpEditBase, object>(nameof(ItemsSource), null, (d, e) => ((LookUpEditBase)d).RefreshData());
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        public static readonly DependencyProperty DisplayMemberProperty = Dp.Reg<LookUpEditBase, string>(nameof(DisplayMember));
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }

        public static readonly DependencyProperty ValueMemberProperty = Dp.Reg<LookUpEditBase, string>(nameof(ValueMember));
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }

        public static readonly RoutedEvent SelectedIndexChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedIndexChanged), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(LookUpEditBase));

        public event RoutedEventHandler SelectedIndexChanged
        {
            add => AddHandler(SelectedIndexChangedEvent, value);
            remove => RemoveHandler(SelectedIndexChangedEvent, value);
        }

        public ListItemCollection Items { get; } = new ListItemCollection();
        public bool AutoComplete { get; set; }
        public BaseEditStyleSettings StyleSettings { get; set; }

        /// <summary>Items whose ValueMember value the filter leaves out are not offered (criteria of the form Value='x').</summary>
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get; set; }

        /// <summary>
        /// ProcessNewValue is never raised in this stub, while DevExpress raises it when the typed
        /// text matches no item.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue;

        int selectedIndex = -1;
        bool selecting;

        internal IList ItemList
        {
            get
            {
                IEnumerable source = ItemsSource as IEnumerable ?? Items;
                var list = new List<object>();
                foreach (object o in source)
                    if (FilterCriteria == null || FilterCriteria.Fit(o)) list.Add(o);
                return list;
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                IList list = ItemList;
                int index = value >= 0 && value < list.Count ? value : -1;
                if (index == selectedIndex) return;
                selectedIndex = index;
                selecting = true;
                try { EditValue = index < 0 ? null : MemberValue(list[index], ValueMember); }
                finally { selecting = false; }
                RaiseEvent(new RoutedEventArgs(SelectedIndexChangedEvent, this));
            }
        }

        public object SelectedItem
        {
            get { IList list = ItemList; return selectedIndex >= 0 && selectedIndex < list.Count ? list[selectedIndex] : null; }
            set => SelectedIndex = ItemList.IndexOf(value);
        }

        /// <summary>The ValueMember value of the selected item.</summary>
        public object SelectedItemValue => SelectedItem == null ? null : MemberValue(SelectedItem, ValueMember);

        /// <summary>The checked items of a multi-select (checked combo box) editor.</summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        /// <summary>
        /// SelectedItems is kept apart from EditValue here, so checking all items leaves EditValue
        /// as it was; in a DevExpress checked combo box, EditValue holds the checked values.
        /// </summary>
        public void SelectAllItems()
        {
            SelectedItems.Clear();
            foreach (object o in ItemList) SelectedItems.Add(o);
        }

        /// <summary>Re-reads the items and selects again the item that holds the current value.</summary>
        public void RefreshData() => SyncSelection(EditValue);

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!selecting) SyncSelection(newValue);
            base.OnEditValueChanged(oldValue, newValue);
        }

        void SyncSelection(object value)
        {
            IList list = ItemList;
            int index = -1;
            for (int i = 0; i < list.Count && value != null; i++)
                if (Equals(MemberValue(list[i], ValueMember), value)) { index = i; break; }
            if (index != selectedIndex)
            {
                selectedIndex = index;
                RaiseEvent(new RoutedEventArgs(SelectedIndexChangedEvent, this));
            }
        }

        protected override string FormatValue(object value)
        {
            object item = SelectedItem;
            return item != null ? Convert.ToString(MemberValue(item, DisplayMember)) : base.FormatValue(value);
        }

        internal static object MemberValue(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item;
            if (item is ContentControl cc && member == "Content") return cc.Content;
            var prop = item.GetType().GetProperty(member);
            return prop != null ? prop.GetValue(item, null) : item;
        }
    }

    public class ComboBoxEdit : LookUpEditBase
    {
    }

    public class DateEdit : PopupBaseEdit
    {
        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }
    }

    public class SpinEdit : ButtonEdit
    {
        public decimal Value
        {
            get => EditValue == null || EditValue is string s && s.Length == 0 ? 0m : Convert.ToDecimal(EditValue);
            set => EditValue = value;
        }

        public decimal Increment { get; set; } = 1m;
        /// <summary>
        /// MinValue, MaxValue and Increment are only stored, and Value is never clamped to the
        /// range here, unlike the DevExpress SpinEdit.
        /// </summary>
        public decimal? MinValue { get; set; }
        public decimal? MaxValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
        public bool AllowNullInput { get; set; }
    }

    public class PopupCalcEdit : PopupBaseEdit
    {
        public decimal Value
        {
            get => EditValue == null || EditValue is string s && s.Length == 0 ? 0m : Convert.ToDecimal(EditValue);
            set => EditValue = value;
        }
    }

    public class PopupColorEdit : PopupBaseEdit
    {
        public static readonly DependencyProperty ColorProperty = Dp.Reg<PopupColorEdit, Color>(nameof(Color), Colors.Transparent,
            (d, e) => ((PopupColorEdit)d).ColorChanged?.Invoke(d, new RoutedEventArgs()));

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

        public event RoutedEventHandler ColorChanged;
    }

    /// <summary>A check box editor: EditValue and IsChecked are the same state.</summary>
    public class CheckEdit : BaseEdit
    {
        public object Content { get; set; }
        public bool IsThreeState { get; set; }

        public bool? IsChecked
        {
            get => EditValue as bool?;
            set => EditValue = value;
        }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (newValue is bool b)
                (b ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class HyperlinkEdit : TextEditBase
    {
        /// <summary>
        /// Nothing in this stub navigates, whatever AllowAutoNavigate says; DevExpress opens the
        /// link on click when it is set.
        /// </summary>
        public bool AllowAutoNavigate { get; set; } = true;
    }

    public class ImageEdit : BaseEdit
    {
        public ImageSource Source { get => EditValue as ImageSource; set => EditValue = value; }
        public bool ShowMenu { get; set; } = true;
        public bool HasImage => EditValue != null;
        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }

    [ContentProperty(nameof(Items))]
    public class ListBoxEdit : BaseEdit
    {
        public ListItemCollection Items { get; } = new ListItemCollection();
        public object ItemsSource { get; set; }
        public BaseEditStyleSettings StyleSettings { get; set; }

        public int SelectedIndex
        {
            get { IList list = ItemsSource as IList ?? Items; return EditValue == null ? -1 : list.IndexOf(EditValue); }
            set { IList list = ItemsSource as IList ?? Items; EditValue = value >= 0 && value < list.Count ? list[value] : null; }
        }
    }

    public class ListBoxRadioButton : RadioButton
    {
    }

    public class ProgressBarEdit : BaseEdit
    {
        public BaseEditStyleSettings StyleSettings { get; set; }
        public double Value
        {
            get => EditValue == null ? 0 : Convert.ToDouble(EditValue);
            set => EditValue = value;
        }
    }

    public class EnumMemberInfo
    {
        public EnumMemberInfo(object id, string name) { Id = id; Name = name; }
        public object Id { get; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    /// <summary>The members of an enum as items with Id and Name.</summary>
    [MarkupExtensionReturnType(typeof(IEnumerable))]
    public class EnumItemsSourceExtension : MarkupExtension
    {
        public Type EnumType { get; set; }
        public bool UseNumericEnumValue { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var items = new List<EnumMemberInfo>();
            if (EnumType == null) return items;
            foreach (object value in Enum.GetValues(EnumType))
                items.Add(new EnumMemberInfo(UseNumericEnumValue ? Convert.ChangeType(value, Enum.GetUnderlyingType(EnumType)) : value, value.ToString()));
            return items;
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment { Default, Left, Right, Center, Stretch }

    public class BaseEditSettings : DependencyObject
    {
        public string DisplayFormat { get; set; }
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
        public bool ValidateOnTextInput { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public string DisplayFormatString { get => DisplayFormat; set => DisplayFormat = value; }
        public string Mask { get; set; }
        public DevExpress.Xpf.Editors.MaskType MaskType { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public CultureInfo MaskCulture { get; set; }
    }

    [ContentProperty(nameof(Buttons))]
    public class ButtonEditSettings : TextEditSettings
    {
        public DevExpress.Xpf.Editors.ButtonInfoCollection Buttons { get; } = new DevExpress.Xpf.Editors.ButtonInfoCollection();
        public bool AllowDefaultButton { get; set; } = true;
        public bool IsTextEditable { get; set; } = true;
    }

    public class CalcEditSettings : ButtonEditSettings
    {
    }

    public class DateEditSettings : ButtonEditSettings
    {
    }

    public class CheckEditSettings : BaseEditSettings
    {
    }

    public class SparklineEditSettings : BaseEditSettings
    {
        public DevExpress.Xpf.Editors.BaseEditStyleSettings StyleSettings { get; set; }
    }

    public class ComboBoxEditSettings : ButtonEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = Dp.Reg<ComboBoxEditSettings, object>(nameof(ItemsSource));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool AutoComplete { get; set; }
        public bool IncrementalFiltering { get; set; }
        public VerticalAlignment VerticalContentAlignment { get; set; }
    }
}
