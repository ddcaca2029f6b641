/*
 * Collects a numeric password on an on-screen keypad and hands it back in the password field. The
 * OK key (F13) or Enter confirms, but only when something was typed, and X (F14) closes with a
 * false dialog result.
 */
using DevExpress.Xpf.Core;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using WindowsInput;
using WpfKb.Controls;
using WpfKb.LogicalKeys;

namespace MibeVio.KeyboardsUIs
{
    /// <summary>
    /// Interaction logic for Teclado_Password.xaml
    /// </summary>
    public partial class Teclado_Password : DXWindow
    {
        /// <summary>
        /// Filled only when confirming with text present, and stays null after a cancel.
        /// </summary>
        public string password;

        public Teclado_Password()
        {
            InitializeComponent();
            criaTeclado();
            txtPassword.Focus();
        }
        private void criaTeclado()
        {
            // Uses the same digit layout as the other keypads, with no comma. OK sends F13 and X
            // sends F14, which DXWindow_KeyUp handles.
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
                new OnScreenKey() { GridRow = 3, GridColumn = 0,Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },//backspace
                new OnScreenKey() { GridRow = 3, GridColumn = 1,Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey() { GridRow = 3, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.F13, "OK") },
                // row 5
                new OnScreenKey() { GridRow = 5, GridColumn = 2,Key = new VirtualKey(VirtualKeyCode.F14, "X") },
            };
            Keyboard.Keys = keys;
        }


        /// <summary>
        /// Enter is accepted alongside F13, so a physical keyboard can confirm as well as the
        /// on-screen OK.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F14))
            {
                this.DialogResult = false;
                this.Close();
            }
            else if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
            {
                // An empty entry is ignored and the window stays open.
                if (!txtPassword.Text.Equals(string.Empty))
                {
                    this.password = txtPassword.Text;
                    e.Handled = true;
                    // When the window was opened with ShowDialog, this closes it and the caller
                    // can read password.
                    this.DialogResult = true;
                }
            }
        }
    }
}
