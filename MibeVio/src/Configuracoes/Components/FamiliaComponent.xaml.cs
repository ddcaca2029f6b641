/*
 * Lets the user select a Familia, either by entering its code or through a modal search dialog,
 * and displays the code and name of the result. Whichever path changes the selection (the Familia
 * setter, the dialog or losing focus on the code box) finishes by calling fillFamilia to update
 * the editor and label. Exceptions from the code lookup are reported to the window obtained when
 * the control loads.
 */
using System;
using DevExpress.Xpf.Editors;
using Entity;
using Util;
using Util.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio.Estoque.FamiliaUIs;

namespace MibeVio.Configuracoes.Components
{
    /// <summary>
    /// Interaction logic for FamiliaComponent.xaml
    /// </summary>
    public partial class FamiliaComponent : UserControl
    {
        public FamiliaComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set directly by the search and focus-loss paths, each of which calls fillFamilia
        /// afterwards.
        /// </summary>
        private Familia familia;

        public Familia Familia
        {
            get { return familia; }
            set { familia = value; fillFamilia(); }
        }

        /// <summary>
        /// Editor width as a dependency property so it can be set in XAML; the default is 90.0.
        /// </summary>
        public static readonly DependencyProperty buttonEditWidthProperty = DependencyProperty.Register("buttonEditWidth", typeof(double), typeof(FamiliaComponent), new FrameworkPropertyMetadata(90.0));
        public double buttonEditWidth
        {
            get { return (double)GetValue(buttonEditWidthProperty); }
            set { SetValue(buttonEditWidthProperty, value); }
        }

        public static readonly DependencyProperty addButtonVisibilityProperty = DependencyProperty.Register("addButtonVisibility", typeof(Visibility), typeof(FamiliaComponent), new PropertyMetadata(Visibility.Collapsed));
        public Visibility addButtonVisibility
        {
            get { return (Visibility)GetValue(addButtonVisibilityProperty); }
            set { SetValue(addButtonVisibilityProperty, value); }
        }

        Window owner;

        private void callFamiliaSearch(string start_filtro)
        {
            using (FamiliaSearchUI familiaSearchUI = new FamiliaSearchUI(start_filtro))
            {
                // Blocks until the dialog closes; selectedObject is then taken as the new
                // selection before the dialog is disposed.
                familiaSearchUI.ShowDialog();
                familia = familiaSearchUI.selectedObject;
                fillFamilia();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            owner = Window.GetWindow(this);
        }

        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the box as an integer code and fetches the matching record. Exceptions
                // from the read, the fetch or fillFamilia are all caught here.
                familia = BLL.FamiliaBLL.get(txtFamilia.getIntValue());
                fillFamilia();
            }
            catch (Exception ex)
            {
                // owner is only filled in by UserControl_Loaded, so this path assumes the control
                // has loaded.
                owner.callWithParameter("setStatus", ex.getExceptionMessage());
            }
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            callFamiliaSearch(txtFamilia.getStringValue());
        }

        private void fillFamilia()
        {
            txtFamilia.EditValue = Familia.Codigo.emptyIfZero();

            lblFamilia__Nome.Label = Familia.Nome;
        }

        private void txtFamilia_KeyUp(object sender, KeyEventArgs e)
        {
            // Down arrow opens the search dialog, prefilled with the current text.
            if (e.Key.Equals(Key.Down))
                callFamiliaSearch(txtFamilia.getStringValue());
        }
    }
}
