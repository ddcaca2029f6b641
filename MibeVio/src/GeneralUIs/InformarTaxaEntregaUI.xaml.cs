/*
 * Collects a delivery fee as a decimal through a modal window with a numeric on-screen keypad. The
 * field starts with the caller's value selected. Enter or the confirm button reads the value into
 * valorTaxaEntrega, checks it with Movimento_MesaBLL, and sets DialogResult to true, which closes
 * the window. Escape or the cancel button closes it without setting a result. Once the window has
 * loaded, its close button and title are hidden.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Entity;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using WindowsInput;
using WpfKb.Controls;
using WpfKb.LogicalKeys;

namespace MibeVio.GeneralUIs
{
    /// <summary>
    /// Interaction logic for InformarTaxaEntregaUI.xaml
    /// </summary>
    public partial class InformarTaxaEntregaUI : ThemedWindow, IDisposable
    {

        /// <summary>
        /// Holds the constructor's default until a confirm attempt; that attempt assigns the
        /// entered value before validating, so after a rejected entry this field keeps the rejected
        /// value.
        /// </summary>
        public decimal valorTaxaEntrega;
        public InformarTaxaEntregaUI(decimal defaultValue)
        {
            this.InitializeComponent();

            ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            txtDinheiro.EditValue = valorTaxaEntrega = defaultValue;

            criaTeclado();

            // Selecting the whole default lets the first typed digit replace it.
            txtDinheiro.focusAndSelectAll();
        }

        public void Dispose()
        {

        }

        private void confirmForm()
        {
            try
            {
                valorTaxaEntrega = this.txtDinheiro.getDecimalValue();

                Movimento_MesaBLL.validValorNegativoInformarDelivery(valorTaxaEntrega);

                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                // A rejected value keeps the window open and shows the message in bStatus.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void callClose()
        {
            this.Close();
        }

        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter confirms and Escape closes; other keys are left to the focused field.
            if (e.Key == System.Windows.Input.Key.Enter)
                this.confirmForm();
            else if (e.Key == System.Windows.Input.Key.Escape)
                this.callClose();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            callClose();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void criaTeclado()
        {
            // Builds a 4x3 keypad in calculator order, with 7-8-9 on the top row and 1-2-3 on the
            // third row. The bottom row holds backspace, 0 and comma, and each key sends its
            // VirtualKeyCode.
            var lol = new ObservableCollection<OnScreenKey>
            {
                new OnScreenKey { GridRow = 0, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_7, "7") },
                new OnScreenKey { GridRow = 0, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_8, "8") },
                new OnScreenKey { GridRow = 0, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_9, "9") },
                new OnScreenKey { GridRow = 1, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_4, "4") },
                new OnScreenKey { GridRow = 1, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_5, "5") },
                new OnScreenKey { GridRow = 1, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_6, "6") },
                new OnScreenKey { GridRow = 2, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_1, "1") },
                new OnScreenKey { GridRow = 2, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_2, "2") },
                new OnScreenKey { GridRow = 2, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_3, "3") },
                new OnScreenKey { GridRow = 3, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },
                new OnScreenKey { GridRow = 3, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey { GridRow = 3, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.OEM_COMMA, ",") },

            };

            Keyboard.Keys = lol;
        }

        private void removeCloseButton()
        {
            try
            {
                // The lookup is queued on the dispatcher so it runs after Loaded returns, when the
                // themed template parts can be found by name. Exceptions thrown inside the queued
                // action occur later and fall outside this try block.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var closeButton = (System.Windows.Controls.Button)LayoutHelper
                     .FindElementByName(this, DXWindow.ButtonParts.PART_CloseButton.ToString());
                    if (closeButton != null)
                    {
                        // The close button is made unclickable, transparent and collapsed, so it
                        // can neither be seen nor clicked.
                        closeButton.IsHitTestVisible = false;
                        closeButton.Opacity = 0;
                        closeButton.Visibility = Visibility.Collapsed;
                    }

                    var titleElement = (System.Windows.Controls.Grid)LayoutHelper
                     .FindElementByName(this, "PART_Title");
                    if (titleElement != null)
                        titleElement.Visibility = Visibility.Collapsed;
                }));
            }
            catch (System.Exception e)
            {
                bStatus.Content = e.getCompleteExceptionMessage();
            }
        }

        private void ThemedWindow_Loaded(object sender, RoutedEventArgs e)
        {
            removeCloseButton();
        }
    }
}
