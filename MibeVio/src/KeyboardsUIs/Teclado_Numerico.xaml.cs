/*
 * Shows an on-screen numeric keypad over a masked input and returns what was entered. The caller
 * supplies the mask and reads Valor after a true dialog result. OK (F13) stores the editor's
 * value, and X (F14) closes with false.
 */
using DevExpress.Xpf.Core;
using MibeVio.Properties;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using WindowsInput;
using WpfKb.Controls;
using WpfKb.LogicalKeys;

namespace MibeVio.KeyboardsUIs
{
    /// <summary>
    /// Interaction logic for Teclado_Numerico.xaml
    /// </summary>
    public partial class Teclado_Numerico : DXWindow
    {
        /// <summary>
        /// Set only on confirm, and left null after a cancel.
        /// </summary>
        public string Valor;

        /// <summary>
        /// The mask is applied to txtValor before it takes focus, so keypad input is formatted from
        /// the first key.
        /// </summary>
        public Teclado_Numerico(string maskPadrao)
        {
            InitializeComponent();
            criaTeclado();
            txtValor.Mask = maskPadrao;
            txtValor.Focus();
        }

        private void criaTeclado()
        {
            // Follows the same layout as the other keypads, but row 4 adds a comma key for decimal
            // entry and moves X to column 0.
            var keys = new ObservableCollection<OnScreenKey>()
            {
                // row 0
                new OnScreenKey() { GridRow = 0, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_7, "7") },
                new OnScreenKey() { GridRow = 0, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_8, "8") },
                new OnScreenKey() { GridRow = 0, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_9, "9") },
                // row 1
                new OnScreenKey() { GridRow = 1, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_4, "4") },
                new OnScreenKey() { GridRow = 1, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_5, "5") },
                new OnScreenKey() { GridRow = 1, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_6, "6") },
                // row 2
                new OnScreenKey() { GridRow = 2, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.VK_1, "1") },
                new OnScreenKey() { GridRow = 2, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_2, "2") },
                new OnScreenKey() { GridRow = 2, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.VK_3, "3") },
                // row 3
                new OnScreenKey() { GridRow = 3, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },
                new OnScreenKey() { GridRow = 3, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey() { GridRow = 3, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.F13, "OK") },
                // row 4
                new OnScreenKey() { GridRow = 4, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.OEM_COMMA, ",") }, // comma
                new OnScreenKey() { GridRow = 4, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.F14, "X") },
            };
            Keyboard.Keys = keys;
        }


        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F14)
            {
                this.DialogResult = false;
                this.Close();
            }
            else if (e.Key == Key.F13)
            {
                // A null EditValue becomes an empty string, so Valor is never null after a
                // confirm.
                this.Valor = txtValor.EditValue == null ? string.Empty : txtValor.EditValue.ToString();
                // Setting DialogResult closes a window opened with ShowDialog, so no Close call is
                // needed here.
                this.DialogResult = true;
            }
        }
    }
}
