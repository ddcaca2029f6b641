// Stand-in for WpfKb.Controls: on-screen keyboards that draw a button for each key on a grid.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WpfKb.LogicalKeys;

namespace WpfKb.Controls
{
    public delegate void OnScreenKeyPressEventHandler(DependencyObject sender, OnScreenKeyEventArgs e);

    public class OnScreenKeyEventArgs : EventArgs
    {
        public OnScreenKey OnScreenKey { get; }
        public OnScreenKeyEventArgs(OnScreenKey onScreenKey) { OnScreenKey = onScreenKey; }
    }

    /// <summary>
    /// One key of a keyboard: where it sits, how wide it is and what it types. The keyboard draws it.
    /// </summary>
    public class OnScreenKey
    {
        // Kept apart from GridLength so a key can be made without the WPF assemblies loaded.
        private double width = 1;
        private int widthUnit = (int)GridUnitType.Star;

        public int GridRow { get; set; }
        public int GridColumn { get; set; }
        public ILogicalKey Key { get; set; }
        public event OnScreenKeyPressEventHandler OnScreenKeyPress;

        public GridLength GridWidth
        {
            get => new GridLength(width, (GridUnitType)widthUnit);
            set { width = value.Value; widthUnit = (int)value.GridUnitType; }
        }

        internal Button createButton()
        {
            var button = new Button { Focusable = false };
            button.SetBinding(ContentControl.ContentProperty, new Binding(nameof(ILogicalKey.DisplayName)) { Source = Key });
            button.Click += (sender, e) =>
            {
                Key?.Press();
                OnScreenKeyPress?.Invoke(button, new OnScreenKeyEventArgs(this));
            };
            return button;
        }
    }

    /// <summary>Keys in rows; each row shares its width among its keys by their GridWidth.</summary>
    public class OnScreenKeyboardSection : Grid
    {
        private ObservableCollection<OnScreenKey> keys = new ObservableCollection<OnScreenKey>();

        public ObservableCollection<OnScreenKey> Keys
        {
            get => keys;
            set
            {
                keys = value;
                Children.Clear();
                RowDefinitions.Clear();
                foreach (var row in keys.GroupBy(k => k.GridRow).OrderBy(g => g.Key))
                {
                    RowDefinitions.Add(new RowDefinition());
                    var rowGrid = new Grid();
                    foreach (var k in row.OrderBy(k => k.GridColumn))
                    {
                        rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = k.GridWidth });
                        var button = k.createButton();
                        SetColumn(button, rowGrid.ColumnDefinitions.Count - 1);
                        rowGrid.Children.Add(button);
                    }
                    SetRow(rowGrid, RowDefinitions.Count - 1);
                    Children.Add(rowGrid);
                }
            }
        }
    }

    /// <summary>Keys on a grid of equal cells, at their GridRow and GridColumn.</summary>
    public class UniformOnScreenKeyboard : Grid
    {
        private ObservableCollection<OnScreenKey> keys = new ObservableCollection<OnScreenKey>();

        public ObservableCollection<OnScreenKey> Keys
        {
            get => keys;
            set
            {
                keys = value;
                Children.Clear();
                RowDefinitions.Clear();
                ColumnDefinitions.Clear();
                if (keys.Count == 0) return;
                for (int i = 0; i <= keys.Max(k => k.GridRow); i++) RowDefinitions.Add(new RowDefinition());
                for (int i = 0; i <= keys.Max(k => k.GridColumn); i++) ColumnDefinitions.Add(new ColumnDefinition());
                foreach (var k in keys)
                {
                    var button = k.createButton();
                    SetRow(button, k.GridRow);
                    SetColumn(button, k.GridColumn);
                    Children.Add(button);
                }
            }
        }
    }

    /// <summary>Keyboard made of sections added to its Children.</summary>
    public class OnScreenKeyboard : Grid
    {
    }
}
