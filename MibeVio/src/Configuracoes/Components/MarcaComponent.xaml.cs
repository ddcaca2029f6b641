/*
 * Lets the user choose a Marca by typing its code or through a modal search dialog, and shows its
 * code and name. The dialog path writes the backing field and calls fillMarca. The focus-loss path
 * assigns through the Marca property, whose setter already fills the display, and then calls
 * fillMarca again. Lookup errors are sent as status to the window captured at load.
 */
using System;
using DevExpress.Xpf.Editors;
using Entity;
using Util;
using Util.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio.Estoque.MarcaUIs;

namespace MibeVio.Configuracoes.Components
{
    /// <summary>
    /// Interaction logic for MarcaComponent.xaml
    /// </summary>
    public partial class MarcaComponent : UserControl
    {
        public MarcaComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field. The dialog path writes it directly, bypassing the setter's refresh.
        /// </summary>
        Marca marca;

        public Marca Marca
        {
            get { return marca; }
            set { marca = value; fillMarca(); }
        }

        /// <summary>
        /// Dependency property so the editor width can be set in XAML; the default is 90.0.
        /// </summary>
        public static readonly DependencyProperty buttonEditWidthProperty = DependencyProperty.Register("buttonEditWidth", typeof(double), 
            typeof(MarcaComponent), new FrameworkPropertyMetadata(90.0));
        public double buttonEditWidth
        {
            get { return (double)GetValue(buttonEditWidthProperty); }
            set { SetValue(buttonEditWidthProperty, value); }
        }

        public static readonly DependencyProperty addButtonVisibilityProperty = DependencyProperty.Register("addButtonVisibility", typeof(Visibility), 
            typeof(MarcaComponent), new PropertyMetadata(Visibility.Collapsed));
        public Visibility addButtonVisibility
        {
            get { return (Visibility)GetValue(addButtonVisibilityProperty); }
            set { SetValue(addButtonVisibilityProperty, value); }
        }

        Window owner;

        private void callMarcaSearch(string start_filtro)
        {
            using (MarcaUISearch marcaUI_Search = new MarcaUISearch(start_filtro))
            {
                marcaUI_Search.ShowDialog();
                // This dialog returns its choice as marcaSelected once the modal call ends.
                marca = marcaUI_Search.marcaSelected;
                fillMarca();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            owner = Window.GetWindow(this);
        }

        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Assigning through the property triggers fillMarca in the setter, so with the
                // next line the display is filled twice.
                Marca = BLL.MarcaBLL.get(txtMarca.getIntValue());
                fillMarca();
            }
            catch (Exception ex)
            {
                // owner comes from UserControl_Loaded, so this report needs the control to have
                // loaded first.
                owner.callWithParameter("setStatus", ex.getExceptionMessage());
            }
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            callMarcaSearch(txtMarca.getStringValue());
        }

        private void fillMarca()
        {
            txtMarca.EditValue = Marca.Codigo.emptyIfZero();

            lblMarca__Nome.Label = Marca.Nome;
        }

        private void txtMarca_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Down opens the search, filtered by the current text.
            if (e.Key.Equals(Key.Down))
                callMarcaSearch(txtMarca.getStringValue());
        }
    }

}
