/*
 * Lets the user choose a Grupo by typing its code or through a modal search dialog, and displays
 * the result's code and name. Every change of selection (the Grupo setter, the dialog and leaving
 * the code box) is followed by fillGrupo, which writes the record into the editor and label.
 * Errors in the code lookup are handed to the window captured on load.
 */
using System;
using DevExpress.Xpf.Editors;
using Entity;
using Util;
using Util.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MibeVio.Estoque.GrupoUIs;

namespace MibeVio.Configuracoes.Components
{
    /// <summary>
    /// Interaction logic for GrupoComponent.xaml
    /// </summary>
    public partial class GrupoComponent : UserControl
    {
        public GrupoComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The search and focus-loss handlers write this field directly and then call fillGrupo.
        /// </summary>
        Grupo grupo;

        public Grupo Grupo
        {
            get { return grupo; }
            set { grupo = value; fillGrupo(); }
        }

        /// <summary>
        /// Editor width exposed as a dependency property for XAML; it defaults to 90.0.
        /// </summary>
        public static readonly DependencyProperty buttonEditWidthProperty = DependencyProperty.Register("buttonEditWidth", typeof(double), 
            typeof(GrupoComponent), new FrameworkPropertyMetadata(90.0));
        public double buttonEditWidth
        {
            get { return (double)GetValue(buttonEditWidthProperty); }
            set { SetValue(buttonEditWidthProperty, value); }
        }

        public static readonly DependencyProperty addButtonVisibilityProperty = DependencyProperty.Register("addButtonVisibility", typeof(Visibility),
            typeof(GrupoComponent), new PropertyMetadata(Visibility.Collapsed));
        public Visibility addButtonVisibility
        {
            get { return (Visibility)GetValue(addButtonVisibilityProperty); }
            set { SetValue(addButtonVisibilityProperty, value); }
        }

        Window owner;

        private void callGrupoSearch(string start_filtro)
        {
            using (GrupoSearchUI grupoSearchUI = new GrupoSearchUI(start_filtro))
            {
                // Because ShowDialog is modal, selectedObject holds the user's final choice when
                // it is read.
                grupoSearchUI.ShowDialog();
                grupo = grupoSearchUI.selectedObject;
                fillGrupo();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            owner = Window.GetWindow(this);
        }

        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Converts the box contents to an integer code and fetches the record. Exceptions
                // from any of these steps, including fillGrupo, are caught.
                grupo = BLL.GrupoBLL.get(txtGrupo.getIntValue());
                fillGrupo();
            }
            catch (Exception ex)
            {
                // Relies on owner from UserControl_Loaded to show the message in the window's
                // status.
                owner.callWithParameter("setStatus", ex.getExceptionMessage());
            }
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            callGrupoSearch(txtGrupo.getStringValue());
        }

        private void fillGrupo()
        {
            txtGrupo.EditValue = Grupo.Codigo.emptyIfZero();

            lblGrupo__Nome.Label = Grupo.Nome;
        }

        private void txtGrupo_KeyUp(object sender, KeyEventArgs e)
        {
            // Down arrow opens the search, seeded with the current text.
            if (e.Key.Equals(Key.Down))
                callGrupoSearch(txtGrupo.getStringValue());
        }
    }

}
