/*
 * Lets the user pick a Filial by its code or through a modal search dialog, and shows its code and
 * name. The Filial setter, the dialog and the focus-loss lookup all finish by calling fillFilial,
 * which, unlike the property, reads the backing field directly. Lookup failures are reported as
 * status text to the window captured when the control loads.
 */
using System;
using DevExpress.Xpf.Editors;
using Entity;
using Util;
using Util.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Configuracoes.Components
{
    /// <summary>
    /// Interaction logic for FilialComponent.xaml
    /// </summary>
    public partial class FilialComponent : UserControl
    {
        public FilialComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selection state. The dialog and focus-loss paths assign it without going through the
        /// setter and refresh the display themselves.
        /// </summary>
        Filial filial;

        public Filial Filial
        {
            get { return filial; }
            set { filial = value; fillFilial(); }
        }

        /// <summary>
        /// Dependency property so XAML can size the editor; the default is 90.0.
        /// </summary>
        public static readonly DependencyProperty buttonEditWidthProperty = DependencyProperty.Register("buttonEditWidth", typeof(double),
            typeof(FilialComponent), new FrameworkPropertyMetadata(90.0));
        public double buttonEditWidth
        {
            get { return (double)GetValue(buttonEditWidthProperty); }
            set { SetValue(buttonEditWidthProperty, value); }
        }


        public static readonly DependencyProperty addButtonVisibilityProperty = DependencyProperty.Register("addButtonVisibility", typeof(Visibility),
            typeof(FilialComponent), new PropertyMetadata(Visibility.Collapsed));
        public Visibility addButtonVisibility
        {
            get { return (Visibility)GetValue(addButtonVisibilityProperty); }
            set { SetValue(addButtonVisibilityProperty, value); }
        }

        Window owner;

        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search filialUI_Search = new FilialUI_Search(start_filtro))
            {
                filialUI_Search.ShowDialog();
                // This dialog exposes its pick as filialSelected, read once the modal call
                // returns.
                filial = filialUI_Search.filialSelected;
                fillFilial();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            owner = Window.GetWindow(this);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The typed text becomes an integer code for the lookup. Errors from the
                // conversion, the lookup or fillFilial are caught below.
                filial = BLL.FilialBLL.get(txtFilial.getIntValue());
                fillFilial();
            }
            catch (Exception ex)
            {
                // Uses owner, set in UserControl_Loaded, to show the exception text as status.
                owner.callWithParameter("setStatus", ex.getExceptionMessage());
            }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.getStringValue());
        }

        private void fillFilial()
        {
            txtFilial.EditValue = filial.Codigo.emptyIfZero();

            lblFilial__Nome.Label = filial.Nome;
        }

        private void txtFilial_KeyUp(object sender, KeyEventArgs e)
        {
            // Down arrow starts the search with the current text as filter.
            if (e.Key.Equals(Key.Down))
                callFilialSearch(txtFilial.getStringValue());
        }
    }

}
